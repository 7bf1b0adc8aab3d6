/*
 * Keeps the selected fields; the base list calls SelectItem to set a field's selected state when
 * the presenter's live selection changes or an internal clear resets states.
 */
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Collection of the selected <see cref="Field"/>s.
	/// </summary>
	/// <seealso cref="DataPresenterBase.SelectedItemHolder.Fields"/>
	public class SelectedFieldCollection : SelectedItemCollectionBase<Field>
	{
		#region Constructor

		/// <summary>
		/// A host other than a DataPresenterBase leaves this a plain list that never changes a
		/// field's selected state.
		/// </summary>
		internal SelectedFieldCollection(ISelectionHost selectionHost)
			: base(selectionHost)
		{
		}

		#endregion //Constructor

		#region Methods

		#region SelectItem

		internal override void SelectItem(Field item, bool select)
		{
			item.InternalSelect(select);
		}

		#endregion //SelectItem

		#endregion //Methods
	}
}
