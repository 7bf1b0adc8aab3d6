/*
 * Describes a template section header cell as a SectionHeaderCellInfoDescription with no added
 * properties. The only change is its Type, "TemplateSectionHeaderCellInfo", which matches the key
 * under which its metadata class registers the factory.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public partial class TemplateSectionHeaderCellInfoDescription : SectionHeaderCellInfoDescription
	{
		#region Members

		#endregion //Members

		#region Constructor
		public TemplateSectionHeaderCellInfoDescription() : base() { }
		#endregion // Constructor
		#region Type
		public override string Type
		{
			get
			{
				return "TemplateSectionHeaderCellInfo";
			}
		}
		#endregion //Type
		#region DescriptionBase

		#endregion // DescriptionBase


		#region JsonImplementation
		// JsonImplementation Region
		#endregion // JsonImplementation

		#region NativeImplementation
		// NativeImplementation Region
		#endregion // NativeImplementation

	}
}
