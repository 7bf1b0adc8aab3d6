using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Puts deleted records back when their deletion is undone. Assign one to <see cref="Events.RecordsDeletingEventArgs.UndeleteStrategy"/>
	/// to make a deletion undoable.
	/// </summary>
	/// <remarks>
	/// <p class="body">By default the data item of each deleted record is inserted again at its former index into the list it was
	/// removed from (the data source, or the source collection of a collection view). Override <see cref="Undelete"/> for data
	/// sources that can't take the item back that way.</p>
	/// </remarks>
	public class UndeleteRecordsStrategy
	{
		#region Properties

		#region RestoreDescendantActions

		/// <summary>
		/// Returns true if undoing the deletion also makes the undo history's actions on descendants of the deleted records
		/// (e.g. expanding a child record) apply to the descendants of the restored records. True by default.
		/// </summary>
		public virtual bool RestoreDescendantActions
		{
			get { return true; }
		}

		#endregion //RestoreDescendantActions

		#endregion //Properties

		#region Methods

		#region Undelete

		/// <summary>
		/// Puts the data item of a deleted record back into its data source.
		/// </summary>
		/// <param name="recordInfo">What is known about the deleted record.</param>
		/// <returns>The data item now in the data source in place of the deleted one, or null if it was not put back.</returns>
		public virtual object Undelete(RecordInfo recordInfo)
		{
			IList list = RecordInfo.GetList(recordInfo.DataSource);

			if (null == list || list.IsReadOnly || list.IsFixedSize)
				return null;

			int index = recordInfo.DataSourceIndex;

			if (index < 0 || index > list.Count)
				index = list.Count;

			try
			{
				list.Insert(index, recordInfo.DataItem);
			}
			catch (ArgumentException)
			{
				// a list that takes no items from outside (e.g. a DataView) can't take it back
				return null;
			}
			catch (NotSupportedException)
			{
				return null;
			}

			return recordInfo.DataItem;
		}

		#endregion //Undelete

		#endregion //Methods

		#region RecordInfo

		/// <summary>
		/// What is known about a deleted record that is needed to put it back.
		/// </summary>
		public class RecordInfo
		{
			#region Member Variables

			private readonly object _dataItem;
			private readonly IEnumerable _dataSource;
			private readonly int _dataSourceIndex;
			private readonly RecordManager _recordManager;
			private IList<KeyValuePair<Record, int[]>> _descendants;

			#endregion //Member Variables

			#region Constructor

			private RecordInfo(DataRecord record)
			{
				_dataItem = record.DataItem;
				_recordManager = record.RecordManager;
				_dataSource = null != _recordManager ? _recordManager.DataSource : null;

				IList list = GetList(_dataSource);
				_dataSourceIndex = null != list ? list.IndexOf(_dataItem) : -1;
			}

			#endregion //Constructor

			#region Properties

			/// <summary>
			/// Returns the data item of the deleted record.
			/// </summary>
			public object DataItem
			{
				get { return _dataItem; }
			}

			/// <summary>
			/// Returns the data source the data item was in.
			/// </summary>
			public IEnumerable DataSource
			{
				get { return _dataSource; }
			}

			/// <summary>
			/// Returns the index the data item had in the list of the data source before it was deleted, or -1 if unknown.
			/// </summary>
			public int DataSourceIndex
			{
				get { return _dataSourceIndex; }
			}

			#endregion //Properties

			#region Methods

			#region AddChildren

			/// <summary>
			/// Takes the descendants of the record that the undo history refers to from the info.
			/// </summary>
			internal void AddChildren(DataRecord record, DescendantRecordInfo info)
			{
				_descendants = info.GetDescendants(record);
			}

			#endregion //AddChildren

			#region Create

			/// <summary>
			/// Returns the info of a record about to be deleted, or null if it has no data item that could be put back.
			/// </summary>
			internal static RecordInfo Create(DataRecord record)
			{
				if (null == record || record.IsAddRecord || null == record.DataItem)
					return null;

				return new RecordInfo(record);
			}

			#endregion //Create

			#region FindRestoredRecord

			/// <summary>
			/// Returns the record that shows the data item put back, or null if the presenter has none (yet).
			/// </summary>
			internal DataRecord FindRestoredRecord(DataPresenterBase dataPresenter, object dataItem)
			{
				// a list without change notifications gives the item a record only when it is read again
				if (null != _recordManager)
					_recordManager.OnDataSourceChangedByPresenter();

				DataRecord record = null != _recordManager ? _recordManager.GetDataRecordFromDataItem(dataItem) : null;

				if (null == record || record.DataPresenter != dataPresenter)
					record = dataPresenter.GetRecordFromDataItem(dataItem, true);

				return record;
			}

			#endregion //FindRestoredRecord

			#region GetDescendantMap

			/// <summary>
			/// Adds to the map, for each noted descendant of the deleted record, the same descendant of the restored record.
			/// </summary>
			internal void GetDescendantMap(DataRecord restoredRecord, IDictionary<Record, Record> map)
			{
				if (null == _descendants)
					return;

				foreach (KeyValuePair<Record, int[]> descendant in _descendants)
				{
					Record restored = DescendantRecordInfo.Resolve(restoredRecord, descendant.Value);

					if (null != restored)
						map[descendant.Key] = restored;
				}
			}

			#endregion //GetDescendantMap

			#region GetList

			/// <summary>
			/// Returns the list of a data source: the source itself, or the source collection of a collection view.
			/// </summary>
			internal static IList GetList(IEnumerable dataSource)
			{
				ICollectionView view = dataSource as ICollectionView;

				if (null != view)
					return view.SourceCollection as IList;

				return dataSource as IList;
			}

			#endregion //GetList

			#endregion //Methods
		}

		#endregion //RecordInfo
	}
}
