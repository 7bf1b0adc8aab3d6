/*
 * Describes a text header cell. It extends TextCellInfoDescription, so it inherits TextValue and
 * the CellInfo properties, and it adds a filter-UI visibility flag and a sort indicator style
 * string. Its Type is "TextHeaderCellInfo", and each setter calls MarkDirty with the key used in
 * TextHeaderCellInfoDescriptionMetadata.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public partial class TextHeaderCellInfoDescription : TextCellInfoDescription
	{
		#region Members

		private bool _isFilterUIVisible;
		/// <summary>
		/// Held as a plain string; the metadata names SortIndicatorStyle as its exported type, but
		/// nothing here restricts which text may be stored.
		/// </summary>
		private string _sortIndicatorStyle;
		#endregion //Members

		#region Constructor
		public TextHeaderCellInfoDescription() : base() { }
		#endregion // Constructor
		#region Type
		public override string Type
		{
			get
			{
				return "TextHeaderCellInfo";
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
			set
			{
				_isFilterUIVisible = value;
				MarkDirty("IsFilterUIVisible");
			}
		}
		#endregion //IsFilterUIVisible

		#region SortIndicatorStyle
		[ClientName("sortIndicatorStyle")]
		public string SortIndicatorStyle
		{
			get { return _sortIndicatorStyle; }
			// Accepts null or any text and calls MarkDirty with "SortIndicatorStyle" on every
			// assignment.
			set
			{
				_sortIndicatorStyle = value;
				MarkDirty("SortIndicatorStyle");
			}
		}
		#endregion //SortIndicatorStyle

		#region JsonImplementation
		// JsonImplementation Region
		#endregion // JsonImplementation

		#region NativeImplementation
		// NativeImplementation Region
		#endregion // NativeImplementation

	}
}
