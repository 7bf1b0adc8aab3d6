/*
 * Keeps the selected cells; the base list calls SelectItem to set a cell's selected state when the
 * presenter's live selection changes or an internal clear resets states.
 */
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Collection of the selected <see cref="Cell"/>s.
	/// </summary>
	/// <seealso cref="DataPresenterBase.SelectedItemHolder.Cells"/>
	public class SelectedCellCollection : SelectedItemCollectionBase<Cell>
	{
		#region Constructor

		/// <summary>
		/// A host other than a DataPresenterBase leaves this a plain list that never changes a
		/// cell's selected state.
		/// </summary>
		internal SelectedCellCollection(ISelectionHost selectionHost)
			: base(selectionHost)
		{
		}

		#endregion //Constructor

		#region Methods

		#region SelectItem

		internal override void SelectItem(Cell item, bool select)
		{
			item.InternalSelect(select);
		}

		#endregion //SelectItem

		#endregion //Methods
	}
}
