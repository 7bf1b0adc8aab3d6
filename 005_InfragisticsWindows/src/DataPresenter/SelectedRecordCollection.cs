using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Collection of the selected <see cref="Record"/>s.
	/// </summary>
	/// <seealso cref="DataPresenterBase.SelectedItemHolder.Records"/>
	public class SelectedRecordCollection : SelectedItemCollectionBase<Record>
	{
		#region Constructor

		internal SelectedRecordCollection(ISelectionHost selectionHost)
			: base(selectionHost)
		{
		}

		#endregion //Constructor

		#region Methods

		#region SelectItem

		internal override void SelectItem(Record item, bool select)
		{
			item.InternalSelect(select);
		}

		#endregion //SelectItem

		#region ToArray

		/// <summary>
		/// Returns the selected records in an array.
		/// </summary>
		public Record[] ToArray()
		{
			Record[] records = new Record[this.Count];

			this.CopyTo(records, 0);

			return records;
		}

		#endregion //ToArray

		#endregion //Methods
	}
}
