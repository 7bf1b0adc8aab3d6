/*
 * Describes the arguments of a template header cell update by type name only. It declares no
 * properties, and its Type, "TemplateHeaderCellUpdatingEventArgs", matches the key that
 * TemplateHeaderDescriptionMetadata registers when it first builds its map.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public partial class TemplateHeaderCellUpdatingEventArgsDescription : Description
	{
		#region Members

		#endregion //Members

		#region Constructor
		public TemplateHeaderCellUpdatingEventArgsDescription() : base() { }
		#endregion // Constructor
		#region Type
		public virtual string Type
		{
			get
			{
				return "TemplateHeaderCellUpdatingEventArgs";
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
