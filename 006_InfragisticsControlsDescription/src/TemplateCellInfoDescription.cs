/*
 * Describes a template cell info as a CellInfoDescription with one extra string, ValueRef. Its
 * Type, "TemplateCellInfo", overrides the inherited name and matches the key
 * TemplateCellInfoDescriptionMetadata registers it under; TemplateHeaderCellInfoDescription builds
 * on it.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public partial class TemplateCellInfoDescription : CellInfoDescription
	{
		#region Members

		private string _valueRef;
		#endregion //Members

		#region Constructor
		public TemplateCellInfoDescription() : base()
		{
		}
		#endregion // Constructor
		#region Type
		public override string Type
		{
			get
			{
				return "TemplateCellInfo";
			}
		}
		#endregion //Type
		#region DescriptionBase

		#endregion // DescriptionBase

		#region ValueRef
		[ClientName("valueRef")]
		public string ValueRef
		{
			get { return _valueRef; }
			// Accepts any value, null included, then calls MarkDirty with "ValueRef", the same
			// string the metadata map uses as the key for this property.
			set
			{
				_valueRef = value;
				MarkDirty("ValueRef");
			}
		}
		#endregion //ValueRef

		#region JsonImplementation
		// JsonImplementation Region
		#endregion // JsonImplementation

		#region NativeImplementation
		// NativeImplementation Region
		#endregion // NativeImplementation

	}
}
