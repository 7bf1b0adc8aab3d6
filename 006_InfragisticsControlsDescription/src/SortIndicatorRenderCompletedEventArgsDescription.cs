/*
 * Describes sort indicator render-completed event arguments with no properties, only a Type string
 * matching its registered name.
 */
using System;

namespace Infragistics.Controls.Description
{
		[System.Runtime.CompilerServices.DontHideAttribute()]
		[System.Runtime.CompilerServices.DontObfuscateAttribute()]
		public class SortIndicatorRenderCompletedEventArgsDescription : Description
		{
		#region Public Methods
		#endregion Public Methods
			#region Properties
		public virtual string Type
		{
			get
			{
				return "SortIndicatorRenderCompletedEventArgs";
			}
		}
		#endregion Properties
		}
	}
