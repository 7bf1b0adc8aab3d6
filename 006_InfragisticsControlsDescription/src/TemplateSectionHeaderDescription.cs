/*
 * Describes a template section header: a SectionHeaderDescription reported as
 * "TemplateSectionHeader", with an added CellUpdatingRef string. The same property appears on
 * TemplateHeaderDescription and TemplateColumnDescription, and each uses the metadata descriptor
 * "EventRef::cellUpdating".
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public partial class TemplateSectionHeaderDescription : SectionHeaderDescription
	{
		#region Members

		private string _cellUpdating;
		#endregion //Members

		#region Constructor
		public TemplateSectionHeaderDescription() : base()
		{
		}
		#endregion // Constructor
		#region Type
		public override string Type
		{
			get
			{
				return "TemplateSectionHeader";
			}
		}
		#endregion //Type
		#region DescriptionBase

		#endregion // DescriptionBase

		#region CellUpdatingRef
		[NativeProperty]
		[ClientName("cellUpdatingRef")]
		public string CellUpdatingRef
		{
			get { return _cellUpdating; }
			// Stores the value as given and calls MarkDirty with the property name, not the field
			// name, so the name matches the "CellUpdatingRef" key in the metadata map.
			set
			{
				_cellUpdating = value;
				MarkDirty("CellUpdatingRef");
			}
		}
		#endregion //CellUpdatingRef

		#region JsonImplementation
		// JsonImplementation Region
		#endregion // JsonImplementation

		#region NativeImplementation
		// NativeImplementation Region
		#endregion // NativeImplementation

	}
}
