namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A collection of <see cref="DataRecord"/>s: the records of a data source, in source order (<see cref="RecordManager.Unsorted"/>)
	/// or sorted (<see cref="RecordManager.Sorted"/>).
	/// </summary>
	/// <seealso cref="RecordManager"/>
	public class DataRecordCollection : RecordCollectionBase
	{
		#region Constructor

		internal DataRecordCollection(Record parentRecord, RecordManager parentRecordManager)
			: base(parentRecord, parentRecordManager)
		{
		}

		#endregion //Constructor

		#region Indexer

		/// <summary>
		/// Returns the data record at the index.
		/// </summary>
		public new DataRecord this[int index]
		{
			get { return (DataRecord)base[index]; }
		}

		#endregion //Indexer

		#region GetDataRecordFromDataItem

		/// <summary>
		/// Returns the record of the data item, or null. With <paramref name="recursive"/> the child records of the records
		/// that have been loaded are searched too.
		/// </summary>
		internal DataRecord GetDataRecordFromDataItem(object dataItem, bool recursive)
		{
			RecordManager rm = this.ParentRecordManager;

			// every data record collection of a manager holds records of its unsorted list
			DataRecord record = rm.GetDataRecordFromDataItem(dataItem);

			if (null != record && this != rm.Unsorted && !this.Contains(record))
				record = null;

			if (null == record && recursive)
			{
				foreach (RecordManager childManager in rm.GetChildRecordManagers(this))
				{
					record = childManager.Unsorted.GetDataRecordFromDataItem(dataItem, true);

					if (null != record)
						break;
				}
			}

			return record;
		}

		#endregion //GetDataRecordFromDataItem

		#region LoadDataItemRecordMap

		/// <summary>
		/// Enters the records of the collection (and with <paramref name="recursive"/> the loaded child records) whose data items
		/// the map asks for.
		/// </summary>
		internal void LoadDataItemRecordMap(DataItemRecordMap map, bool recursive)
		{
			foreach (DataRecord record in this)
			{
				if (0 == map._itemsRemainingToBeMapped)
					return;

				map.TryMap(record);
			}

			if (recursive)
			{
				foreach (RecordManager childManager in this.ParentRecordManager.GetChildRecordManagers(this))
				{
					if (0 == map._itemsRemainingToBeMapped)
						return;

					childManager.Unsorted.LoadDataItemRecordMap(map, true);
				}
			}
		}

		#endregion //LoadDataItemRecordMap
	}
}
