/*
 * Describes the arguments of a template section header cell update by type name only. It has no
 * properties; its Type string "TemplateSectionHeaderCellUpdatingEventArgs" matches the key used
 * when TemplateSectionHeaderDescriptionMetadata registers it.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public partial class TemplateSectionHeaderCellUpdatingEventArgsDescription : Description
	{
		#region Members

		#endregion //Members

		#region Constructor
		public TemplateSectionHeaderCellUpdatingEventArgsDescription() : base() { }
		#endregion // Constructor
		#region Type
		public virtual string Type
		{
			get
			{
				return "TemplateSectionHeaderCellUpdatingEventArgs";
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
