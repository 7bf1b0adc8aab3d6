/*
 * Describes a text cell info as a CellInfoDescription with a TextValue string, reported under the
 * Type name "TextCellInfo". TextHeaderCellInfoDescription derives from it and so also carries
 * TextValue.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public partial class TextCellInfoDescription : CellInfoDescription
	{
		#region Members

		private string _textValue;
		#endregion //Members

		#region Constructor
		public TextCellInfoDescription() : base()
		{
		}
		#endregion // Constructor
		#region Type
		public override string Type
		{
			get
			{
				return "TextCellInfo";
			}
		}
		#endregion //Type
		#region DescriptionBase

		#endregion // DescriptionBase

		#region TextValue
		[ClientName("textValue")]
		public string TextValue
		{
			get { return _textValue; }
			// Any string is accepted, null included; the call to MarkDirty uses "TextValue", the
			// key that TextCellInfoDescriptionMetadata maps to "String".
			set
			{
				_textValue = value;
				MarkDirty("TextValue");
			}
		}
		#endregion //TextValue

		#region JsonImplementation
		// JsonImplementation Region
		#endregion // JsonImplementation

		#region NativeImplementation
		// NativeImplementation Region
		#endregion // NativeImplementation

	}
}
