using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Mirrors the data items of a bottom level collection view group into the child records of its group-by record. The
	/// records are those the record manager keeps for the items (created if an item has none yet).
	/// </summary>
	/// <seealso cref="GroupsSynchronizer"/>
	internal class DataRecordsSynchronizer : ListSynchronizer<object, DataRecord>
	{
		#region Member Variables

		private readonly RecordCollection _records;

		#endregion //Member Variables

		#region Constructor

		internal DataRecordsSynchronizer(RecordCollection records, IList<object> dataItems, Disposable disposable)
			: base(dataItems, new CoreUtilities.TypedList<DataRecord>((IList)records.SparseArray), disposable)
		{
			_records = records;

			this.Initialize(this.GetDataRecord, null, null, this.GetDataItem, null, null, null);
		}

		#endregion //Constructor

		#region Base Class Overrides

		internal override RecordCollectionBase RecordCollection
		{
			get { return _records; }
		}

		protected override void RaiseDestCollectionEvent(NotifyCollectionChangedEventArgs args)
		{
			_records.RaiseChangeEvents(true);
		}

		#endregion //Base Class Overrides

		#region Private Methods

		private DataRecord GetDataRecord(object dataItem)
		{
			return _records.ParentRecordManager.GetOrCreateDataRecord(dataItem, _records);
		}

		private object GetDataItem(DataRecord record)
		{
			return record.DataItem;
		}

		#endregion //Private Methods
	}
}
