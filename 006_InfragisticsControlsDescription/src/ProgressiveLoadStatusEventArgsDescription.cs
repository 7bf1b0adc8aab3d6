/*
 * Describes progressive load status event arguments with one int, CurrentStatus, whose setter
 * marks that key dirty on every assignment, and a Type string equal to the name its metadata class
 * registers.
 */
using System;

namespace Infragistics.Controls.Description
{
		[System.Runtime.CompilerServices.DontObfuscateAttribute()]
		[System.Runtime.CompilerServices.DontHideAttribute()]
		public class ProgressiveLoadStatusEventArgsDescription : Description
		{
		#region Fields
		private int _currentStatus;
		#endregion Fields
		#region Public Methods
		#endregion Public Methods
			#region Properties
		public virtual string Type
		{
			get
			{
				return "ProgressiveLoadStatusEventArgs";
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("currentStatus")]
		public int CurrentStatus
		{
			get
			{
				return _currentStatus;
			}

			set
			{
				_currentStatus = value;
				MarkDirty("CurrentStatus");
			}
		}
		#endregion Properties
		}
	}
