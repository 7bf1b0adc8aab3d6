using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The records of a <see cref="RecordCollectionBase"/> that are shown, in display order: special records and records
	/// fixed on top first, then the scrolling records, then the records fixed on the bottom and the special records on the
	/// bottom. Collapsed records (hidden or filtered out with the hide action) are left out.
	/// </summary>
	/// <remarks>
	/// <p class="body">Each record takes up one scroll position plus those of its expanded child records; <see cref="ScrollCount"/>
	/// is their total and <see cref="GetRecordAtScrollPosition"/> returns the record (or descendant) at a position.</p>
	/// </remarks>
	/// <seealso cref="RecordCollectionBase.ViewableRecords"/>
	/// <seealso cref="DataPresenterBase.ViewableRecords"/>
	public class ViewableRecordCollection : PropertyChangeNotifier, IList<Record>, IList, INotifyCollectionChanged
	{
		#region Member Variables

		private readonly RecordCollectionBase _records;
		private List<Record> _list;
		private int _countOfSpecialRecordsOnTop;
		private int _countOfSpecialRecordsOnBottom;
		private int _countOfFixedRecordsOnTop;
		private int _countOfFixedRecordsOnBottom;
		private int _scrollCount = -1;
		private bool _isVerifying;
		private WeakReference _lastRecordList;

		#endregion //Member Variables

		#region Constructor

		internal ViewableRecordCollection(RecordCollectionBase records)
		{
			_records = records;
		}

		#endregion //Constructor

		#region Events

		/// <summary>
		/// Raised after the viewable records changed (always as a reset).
		/// </summary>
		public event NotifyCollectionChangedEventHandler CollectionChanged;

		#endregion //Events

		#region Properties

		#region Public Properties

		/// <summary>
		/// Returns the number of viewable records.
		/// </summary>
		public int Count
		{
			get
			{
				this.Verify();
				return _list.Count;
			}
		}

		/// <summary>
		/// Returns the number of records fixed on the bottom (special records excluded).
		/// </summary>
		public int CountOfFixedRecordsOnBottom
		{
			get
			{
				this.Verify();
				return _countOfFixedRecordsOnBottom;
			}
		}

		/// <summary>
		/// Returns the number of records fixed on top (special records excluded).
		/// </summary>
		public int CountOfFixedRecordsOnTop
		{
			get
			{
				this.Verify();
				return _countOfFixedRecordsOnTop;
			}
		}

		/// <summary>
		/// Returns the number of viewable records that are not special records.
		/// </summary>
		public int CountOfNonSpecialRecords
		{
			get
			{
				this.Verify();
				return _list.Count - _countOfSpecialRecordsOnTop - _countOfSpecialRecordsOnBottom;
			}
		}

		/// <summary>
		/// Returns the number of special records (e.g. filter or summary records) shown above the other records.
		/// </summary>
		public int CountOfSpecialRecordsOnTop
		{
			get
			{
				this.Verify();
				return _countOfSpecialRecordsOnTop;
			}
		}

		/// <summary>
		/// Returns the viewable record at the index.
		/// </summary>
		public Record this[int index]
		{
			get
			{
				this.Verify();
				return _list[index];
			}
		}

		/// <summary>
		/// Returns the number of scroll positions the viewable records take up, their expanded descendants included.
		/// </summary>
		public int ScrollCount
		{
			get
			{
				if (_scrollCount < 0)
				{
					this.Verify();

					int count = 0;

					foreach (Record record in _list)
						count += record.ScrollCountInternal;

					_scrollCount = count;
				}

				return _scrollCount;
			}
		}

		#endregion //Public Properties

		#region Internal Properties

		/// <summary>
		/// The record list control that last displayed these records (held weakly).
		/// </summary>
		internal RecordListControl LastRecordList
		{
			get { return CoreUtilities.GetWeakReferenceTargetSafe(_lastRecordList) as RecordListControl; }
			set { _lastRecordList = null != value ? new WeakReference(value) : null; }
		}

		/// <summary>
		/// Returns the collection whose records are shown.
		/// </summary>
		internal RecordCollectionBase RecordCollection
		{
			get { return _records; }
		}

		/// <summary>
		/// False while the records are being gathered or the record manager changes many records at once; record changes are
		/// then not reported one by one.
		/// </summary>
		internal bool ShouldRaiseCollectionNotifications
		{
			get
			{
				RecordManager rm = _records.ParentRecordManager;

				return !_isVerifying && (null == rm || !rm.IsInBatchUpdate);
			}
		}

		#endregion //Internal Properties

		#endregion //Properties

		#region Methods

		#region Public Methods

		/// <summary>
		/// Returns the record, or the descendant of an expanded record, at the scroll position; null if there is none.
		/// </summary>
		public Record GetRecordAtScrollPosition(int scrollPosition)
		{
			if (scrollPosition < 0)
				return null;

			this.Verify();

			foreach (Record record in _list)
			{
				int count = record.ScrollCountInternal;

				if (scrollPosition < count)
					return ((ISparseArrayMultiItem)record).GetItemAtScrollIndex(scrollPosition) as Record;

				scrollPosition -= count;
			}

			return null;
		}

		/// <summary>
		/// Returns the index of the record among the viewable records, or -1.
		/// </summary>
		public int IndexOf(Record record)
		{
			this.Verify();
			return _list.IndexOf(record);
		}

		/// <summary>
		/// Returns an enumerator over the viewable records.
		/// </summary>
		public IEnumerator<Record> GetEnumerator()
		{
			this.Verify();
			return _list.GetEnumerator();
		}

		#endregion //Public Methods

		#region Internal Methods

		#region Dirty / DirtyScrollCount / DirtySpecialRecords

		/// <summary>
		/// Drops the gathered records (they are gathered again when next asked for) and raises a reset.
		/// </summary>
		internal void Dirty()
		{
			if (_isVerifying)
				return;

			_list = null;
			_scrollCount = -1;

			this.RaisePropertyChangedEvent("Count");
			this.RaisePropertyChangedEvent("ScrollCount");

			NotifyCollectionChangedEventHandler handler = this.CollectionChanged;

			if (null != handler)
				handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		/// <summary>
		/// The number of scroll positions of a record changed (e.g. it was expanded): the total is counted again.
		/// </summary>
		internal void DirtyScrollCount()
		{
			_scrollCount = -1;

			if (this.ShouldRaiseCollectionNotifications)
				this.RaisePropertyChangedEvent("ScrollCount");
		}

		/// <summary>
		/// The special or fixed records changed; with <paramref name="scrollCountOnly"/> only the scroll count is recounted,
		/// otherwise the records are gathered again.
		/// </summary>
		internal void DirtySpecialRecords(bool scrollCountOnly)
		{
			if (scrollCountOnly)
				this.DirtyScrollCount();
			else
				this.Dirty();
		}

		#endregion //Dirty / DirtyScrollCount / DirtySpecialRecords

		#region GetIndexOf

		/// <summary>
		/// Returns the index of the record among the viewable records; without <paramref name="verify"/> the records are not
		/// gathered first, and -1 is returned if they need to be.
		/// </summary>
		internal int GetIndexOf(Record record, bool verify)
		{
			if (verify)
				this.Verify();

			return null != _list ? _list.IndexOf(record) : -1;
		}

		#endregion //GetIndexOf

		#region GetScopedScrollIndexOfRecord

		/// <summary>
		/// Returns the scroll position of the record relative to the first viewable record, or -1. A hidden record gets
		/// the position it would have when <paramref name="ignoreHiddenItemState"/> is true. When the child records are shown
		/// before their parent, the parent's own position follows its children unless <paramref name="getMinOfRecordAndFirstChild"/>.
		/// </summary>
		internal int GetScopedScrollIndexOfRecord(Record record, bool ignoreHiddenItemState, bool getMinOfRecordAndFirstChild)
		{
			this.Verify();

			int position = 0;
			bool found = false;

			foreach (Record r in _list)
			{
				if (r == record)
				{
					found = true;
					break;
				}

				position += r.ScrollCountInternal;
			}

			// a hidden record is placed after the records that precede it in the collection (hidden ones count 0)
			if (!found && ignoreHiddenItemState)
			{
				position = 0;

				foreach (Record r in _records)
				{
					if (r == record)
					{
						found = true;
						break;
					}

					if (null != r)
						position += r.ScrollCountInternal;
				}
			}

			if (!found)
				return -1;

			if (!getMinOfRecordAndFirstChild && !record.AreChildrenAfterParent)
				position += Math.Max(0, record.ScrollCountInternal - 1);

			return position;
		}

		#endregion //GetScopedScrollIndexOfRecord

		#region InsertDataRecordInGroupBySlot

		/// <summary>
		/// Puts the data record into the group (created if needed, at each group level) whose value it has.
		/// </summary>
		internal void InsertDataRecordInGroupBySlot(DataRecord record)
		{
			_records.ParentRecordManager.InsertDataRecordInGroupBySlot(record, _records);
		}

		#endregion //InsertDataRecordInGroupBySlot

		#region OnFixedStatusChanged / OnRecordVisibilityChanged

		internal void OnFixedStatusChanged(Record record)
		{
			this.Dirty();
		}

		internal void OnRecordVisibilityChanged(Record record, Visibility oldVisibilityResolved, int oldIndex)
		{
			// only a record that became collapsed or stopped being collapsed enters or leaves the viewable records
			if ((oldVisibilityResolved == Visibility.Collapsed) != (record.GetVisibilityResolved(false) == Visibility.Collapsed))
				this.Dirty();
		}

		#endregion //OnFixedStatusChanged / OnRecordVisibilityChanged

		#region OnRecordRefreshSortPosition

		/// <summary>
		/// A sort value of the record changed: it is moved to its sorted position.
		/// </summary>
		internal void OnRecordRefreshSortPosition(Record record)
		{
			DataRecord dataRecord = record as DataRecord;

			if (null != dataRecord)
				_records.ParentRecordManager.RefreshSortPosition(dataRecord);
		}

		#endregion //OnRecordRefreshSortPosition

		#region RemoveRecord

		/// <summary>
		/// Removes the record from the collection; with <paramref name="removeEmptyGroups"/> the group-by records left without
		/// child records are removed too.
		/// </summary>
		internal void RemoveRecord(Record record, bool removeEmptyGroups)
		{
			RecordCollectionBase records = _records;
			int index = records.IndexOf(record);

			if (index < 0)
				return;

			records.RemoveAt(index);

			GroupByRecord group = records.ParentRecord as GroupByRecord;

			while (removeEmptyGroups && null != group && 0 == group.ChildRecords.Count)
			{
				records = group.ParentCollection;
				index = records.IndexOf(group);

				if (index >= 0)
					records.RemoveAt(index);

				group = records.ParentRecord as GroupByRecord;
			}
		}

		#endregion //RemoveRecord

		#endregion //Internal Methods

		#region Private Methods

		#region Verify

		/// <summary>
		/// Gathers the viewable records of the collection if they were dropped.
		/// </summary>
		private void Verify()
		{
			if (null != _list)
				return;

			List<Record> specialOnTop = new List<Record>();
			List<Record> fixedOnTop = new List<Record>();
			List<Record> scrolling = new List<Record>();
			List<Record> fixedOnBottom = new List<Record>();
			List<Record> specialOnBottom = new List<Record>();

			_isVerifying = true;

			try
			{
				// the filter, add and summary records the record manager shows with these records
				if (null != _records.ParentRecordManager)
					_records.ParentRecordManager.GetSpecialRecords(_records, specialOnTop, specialOnBottom);

				foreach (Record record in _records)
				{
					if (null == record || record.VisibilityResolved == Visibility.Collapsed)
						continue;

					if (record.IsSpecialRecord)
						(record.IsOnTopWhenFixed ? specialOnTop : specialOnBottom).Add(record);
					else if (record.FixedLocation != FixedRecordLocation.Scrollable)
						(record.IsOnTopWhenFixed ? fixedOnTop : fixedOnBottom).Add(record);
					else
						scrolling.Add(record);
				}
			}
			finally
			{
				_isVerifying = false;
			}

			List<Record> list = new List<Record>(specialOnTop);
			list.AddRange(fixedOnTop);
			list.AddRange(scrolling);
			list.AddRange(fixedOnBottom);
			list.AddRange(specialOnBottom);

			_countOfSpecialRecordsOnTop = specialOnTop.Count;
			_countOfSpecialRecordsOnBottom = specialOnBottom.Count;
			_countOfFixedRecordsOnTop = fixedOnTop.Count;
			_countOfFixedRecordsOnBottom = fixedOnBottom.Count;
			_scrollCount = -1;
			_list = list;
		}

		#endregion //Verify

		#endregion //Private Methods

		#endregion //Methods

		#region IList<Record> / IList members (read-only)

		bool ICollection<Record>.IsReadOnly { get { return true; } }
		bool IList.IsReadOnly { get { return true; } }
		bool IList.IsFixedSize { get { return false; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }

		Record IList<Record>.this[int index]
		{
			get { return this[index]; }
			set { throw new NotSupportedException(); }
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { throw new NotSupportedException(); }
		}

		bool ICollection<Record>.Contains(Record item) { return this.IndexOf(item) >= 0; }
		bool IList.Contains(object value) { return this.IndexOf(value as Record) >= 0; }
		int IList.IndexOf(object value) { return this.IndexOf(value as Record); }

		void ICollection<Record>.CopyTo(Record[] array, int arrayIndex)
		{
			this.Verify();
			_list.CopyTo(array, arrayIndex);
		}

		void ICollection.CopyTo(Array array, int index)
		{
			this.Verify();
			((ICollection)_list).CopyTo(array, index);
		}

		IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

		void ICollection<Record>.Add(Record item) { throw new NotSupportedException(); }
		int IList.Add(object value) { throw new NotSupportedException(); }
		void ICollection<Record>.Clear() { throw new NotSupportedException(); }
		void IList.Clear() { throw new NotSupportedException(); }
		void IList<Record>.Insert(int index, Record item) { throw new NotSupportedException(); }
		void IList.Insert(int index, object value) { throw new NotSupportedException(); }
		bool ICollection<Record>.Remove(Record item) { throw new NotSupportedException(); }
		void IList.Remove(object value) { throw new NotSupportedException(); }
		void IList<Record>.RemoveAt(int index) { throw new NotSupportedException(); }
		void IList.RemoveAt(int index) { throw new NotSupportedException(); }

		#endregion //IList<Record> / IList members (read-only)
	}
}
