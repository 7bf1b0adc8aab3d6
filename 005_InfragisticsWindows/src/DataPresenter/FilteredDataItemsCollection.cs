using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The data items of the records of a <see cref="RecordManager"/> that are not filtered out, in sorted order.
	/// </summary>
	/// <seealso cref="RecordManager.FilteredInDataItems"/>
	public class FilteredDataItemsCollection : IEnumerable, INotifyCollectionChanged
	{
		#region Member Variables

		private readonly RecordManager _recordManager;
		private List<object> _items;

		#endregion //Member Variables

		#region Constructor

		internal FilteredDataItemsCollection(RecordManager recordManager)
		{
			_recordManager = recordManager;
		}

		#endregion //Constructor

		#region Events

		/// <summary>
		/// Raised after the data items changed (always as a reset).
		/// </summary>
		public event NotifyCollectionChangedEventHandler CollectionChanged;

		#endregion //Events

		#region Properties

		private List<object> Items
		{
			get
			{
				if (null == _items)
				{
					List<object> items = new List<object>();

					foreach (DataRecord record in _recordManager.Sorted)
					{
						if (!record.InternalIsFilteredOut_Verify)
							items.Add(record.DataItem);
					}

					_items = items;
				}

				return _items;
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns an enumerator over the data items.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return this.Items.GetEnumerator();
		}

		/// <summary>
		/// The records or their order changed: the data items are gathered again when next asked for.
		/// </summary>
		internal void Dirty()
		{
			_items = null;

			NotifyCollectionChangedEventHandler handler = this.CollectionChanged;

			if (null != handler)
				handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// The record was filtered in or out.
		/// </summary>
		internal void OnRecordFilteredOutStateChanged(DataRecord record)
		{
			this.Dirty();
		}

		#endregion //Methods
	}
}
