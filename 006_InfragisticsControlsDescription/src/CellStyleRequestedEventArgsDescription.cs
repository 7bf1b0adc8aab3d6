/*
 * Carries three values for a cell style request: StyleKey, ResolvedValueRef and RowNumber. Each
 * setter stores its value in a field and passes the PascalCase property name to the base class's
 * MarkDirty. Type returns "CellStyleRequestedEventArgs", the key its metadata class registers
 * under.
 */
using Infragistics.Controls.Description;
using System;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class CellStyleRequestedEventArgsDescription: Description 
	{
		public virtual string Type { get { return "CellStyleRequestedEventArgs"; } }

		public CellStyleRequestedEventArgsDescription
		(
		) : base()
		{
		}


				[ClientName("styleKey")]
		public string	StyleKey
		{ 
			get 
			{return _styleKey;}
			set
			{ 
				_styleKey = value; 
				MarkDirty("StyleKey");
			} 
		}
		[ClientName("resolvedValueRef")]
		public string	ResolvedValueRef
		{ 
			get 
			{return _resolvedValueRef;}
			set
			{ 
				_resolvedValueRef = value; 
				MarkDirty("ResolvedValueRef");
			} 
		}
		/// <summary>
		/// Defaults to 0 and accepts any int, with no range check.
		/// </summary>
		[ClientName("rowNumber")]
		public int	RowNumber
		{ 
			get 
			{return _rowNumber;}
			set
			{ 
				_rowNumber = value; 
				MarkDirty("RowNumber");
			} 
		}
		#region members
		private string _styleKey = default(string);
		private string _resolvedValueRef = default(string);
		private int _rowNumber = default(int);
		#endregion // members
	}
}
