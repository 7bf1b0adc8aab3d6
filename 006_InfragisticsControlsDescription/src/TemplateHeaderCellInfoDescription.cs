/*
 * Describes a template header cell. It derives from TemplateCellInfoDescription, so it keeps
 * ValueRef and the CellInfo properties, adds an IsFilterUIVisible flag, and reports the Type name
 * "TemplateHeaderCellInfo" in place of its parent's.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public partial class TemplateHeaderCellInfoDescription : TemplateCellInfoDescription
	{
		#region Members

		/// <summary>
		/// Stays false until the setter runs.
		/// </summary>
		private bool _isFilterUIVisible;
		#endregion //Members

		#region Constructor
		public TemplateHeaderCellInfoDescription() : base()
		{
		}
		#endregion // Constructor
		#region Type
		public override string Type
		{
			get
			{
				return "TemplateHeaderCellInfo";
			}
		}
		#endregion //Type
		#region DescriptionBase

		#endregion // DescriptionBase

		#region IsFilterUIVisible
		[ClientName("isFilterUIVisible")]
		public bool IsFilterUIVisible
		{
			get { return _isFilterUIVisible; }
			// Each assignment calls MarkDirty, even when it writes the same value again, because
			// the old and new values are never compared.
			set
			{
				_isFilterUIVisible = value;
				MarkDirty("IsFilterUIVisible");
			}
		}
		#endregion //IsFilterUIVisible

		#region JsonImplementation
		// JsonImplementation Region
		#endregion // JsonImplementation

		#region NativeImplementation
		// NativeImplementation Region
		#endregion // NativeImplementation

	}
}
