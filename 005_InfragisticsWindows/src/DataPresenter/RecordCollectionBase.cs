using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using Infragistics.Collections;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base class for the collections of <see cref="Record"/>s that a <see cref="RecordManager"/> maintains: the data records
	/// of a list, the group-by records of a grouped list and the child records of a group-by record.
	/// </summary>
	/// <remarks>
	/// <p class="body">The records are kept in a <see cref="Infragistics.Collections.SparseArray"/>. Changes made between
	/// <see cref="BeginUpdate"/> and <see cref="EndUpdate"/> are reported once, as a reset.</p>
	/// </remarks>
	/// <seealso cref="RecordManager"/>
	/// <seealso cref="ViewableRecordCollection"/>
	public abstract class RecordCollectionBase : PropertyChangeNotifier, IEnumerable<Record>, INotifyCollectionChanged
	{
		#region Member Variables

		private readonly Record _parentRecord;
		private readonly RecordManager _parentRecordManager;
		private readonly RecordSparseArray _sparseArray;
		private ViewableRecordCollection _viewableRecords;
		private Field _groupByField;
		private int _collectionVersion;
		private int _updateCount;
		private bool _changedDuringUpdate;
		private WeakReference _lastRecordList;

		#endregion //Member Variables

		#region Constructor

		internal RecordCollectionBase(Record parentRecord, RecordManager parentRecordManager)
		{
			_parentRecord = parentRecord;
			_parentRecordManager = parentRecordManager;
			_sparseArray = new RecordSparseArray(this);
		}

		#endregion //Constructor

		#region Events

		/// <summary>
		/// Raised after the records of the collection changed (always as a reset).
		/// </summary>
		public event NotifyCollectionChangedEventHandler CollectionChanged;

		#endregion //Events

		#region Properties

		#region Public Properties

		#region CollectionVersion

		/// <summary>
		/// Bumped each time the records of the collection change.
		/// </summary>
		public int CollectionVersion
		{
			get { return _collectionVersion; }
		}

		#endregion //CollectionVersion

		#region Count

		/// <summary>
		/// Returns the number of records in the collection.
		/// </summary>
		public int Count
		{
			get { return _sparseArray.Count; }
		}

		#endregion //Count

		#region GroupByField

		/// <summary>
		/// Returns the field by which the records of the collection are grouped, or null when the collection holds data records.
		/// </summary>
		public Field GroupByField
		{
			get { return _groupByField; }
			internal set { _groupByField = value; }
		}

		#endregion //GroupByField

		#region Indexer

		/// <summary>
		/// Returns the record at the index.
		/// </summary>
		public Record this[int index]
		{
			get { return (Record)_sparseArray[index]; }
		}

		#endregion //Indexer

		#region ParentDataRecord

		/// <summary>
		/// Returns the nearest <see cref="DataRecord"/> among the ancestors of the records, or null.
		/// </summary>
		public DataRecord ParentDataRecord
		{
			get
			{
				for (Record record = _parentRecord; null != record; record = record.ParentRecord)
				{
					if (record is DataRecord)
						return (DataRecord)record;
				}

				return null;
			}
		}

		#endregion //ParentDataRecord

		#region ParentRecord

		/// <summary>
		/// Returns the record whose child records the collection holds, or null for the top level records.
		/// </summary>
		public Record ParentRecord
		{
			get { return _parentRecord; }
		}

		#endregion //ParentRecord

		#region ParentRecordManager

		/// <summary>
		/// Returns the <see cref="RecordManager"/> that owns the collection.
		/// </summary>
		public RecordManager ParentRecordManager
		{
			get { return _parentRecordManager; }
		}

		#endregion //ParentRecordManager

		#region RecordsType

		/// <summary>
		/// Returns the type of the records the collection holds.
		/// </summary>
		public virtual RecordType RecordsType
		{
			get { return null != _groupByField ? RecordType.GroupByField : RecordType.DataRecord; }
		}

		#endregion //RecordsType

		#region ViewableRecords

		/// <summary>
		/// Returns the records of the collection that are shown, in display order.
		/// </summary>
		public ViewableRecordCollection ViewableRecords
		{
			get
			{
				if (null == _viewableRecords)
					_viewableRecords = new ViewableRecordCollection(this);

				return _viewableRecords;
			}
		}

		#endregion //ViewableRecords

		#endregion //Public Properties

		#region Internal Properties

		#region LastRecordList

		/// <summary>
		/// The record list control that last displayed the records (held weakly).
		/// </summary>
		internal RecordListControl LastRecordList
		{
			get { return CoreUtilities.GetWeakReferenceTargetSafe(_lastRecordList) as RecordListControl; }
			set { _lastRecordList = null != value ? new WeakReference(value) : null; }
		}

		#endregion //LastRecordList

		#region SparseArray

		/// <summary>
		/// The storage of the records. Callers that change it directly call <see cref="RaiseChangeEvents"/> afterwards.
		/// </summary>
		internal SparseArray SparseArray
		{
			get { return _sparseArray; }
		}

		#endregion //SparseArray

		#region ViewableRecordsIfAllocated

		internal ViewableRecordCollection ViewableRecordsIfAllocated
		{
			get { return _viewableRecords; }
		}

		#endregion //ViewableRecordsIfAllocated

		#endregion //Internal Properties

		#endregion //Properties

		#region Methods

		#region Public Methods

		/// <summary>
		/// Returns true if the record is in the collection.
		/// </summary>
		public bool Contains(Record record)
		{
			return this.IndexOf(record) >= 0;
		}

		/// <summary>
		/// Returns an enumerator over the records.
		/// </summary>
		public IEnumerator<Record> GetEnumerator()
		{
			for (int i = 0, count = _sparseArray.Count; i < count; i++)
				yield return (Record)_sparseArray[i];
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Returns the index of the record in the collection, or -1.
		/// </summary>
		public int IndexOf(Record record)
		{
			return ((IList)_sparseArray).IndexOf(record);
		}

		#endregion //Public Methods

		#region Internal Methods

		#region AddRecord / InsertRecord / RemoveAt / SetRecords

		internal void AddRecord(Record record)
		{
			this.InsertRecord(_sparseArray.Count, record);
		}

		internal void InsertRecord(int index, Record record)
		{
			((IList)_sparseArray).Insert(index, record);
			this.OnChanged();
		}

		internal void RemoveAt(int index)
		{
			_sparseArray.RemoveAt(index);
			this.OnChanged();
		}

		/// <summary>
		/// Replaces the records of the collection with the specified ones.
		/// </summary>
		internal void SetRecords(IEnumerable<Record> records)
		{
			this.BeginUpdate();

			try
			{
				_sparseArray.Clear();

				foreach (Record record in records)
					((IList)_sparseArray).Add(record);

				_changedDuringUpdate = true;
			}
			finally
			{
				this.EndUpdate(true);
			}
		}

		#endregion //AddRecord / InsertRecord / RemoveAt / SetRecords

		#region BeginUpdate / EndUpdate

		/// <summary>
		/// Suspends the change notifications until the matching <see cref="EndUpdate"/>.
		/// </summary>
		internal void BeginUpdate()
		{
			_updateCount++;
		}

		/// <summary>
		/// Ends a <see cref="BeginUpdate"/>. The outermost call raises the change notifications if the records changed
		/// meanwhile and <paramref name="raiseChangeEvents"/> is true.
		/// </summary>
		internal void EndUpdate(bool raiseChangeEvents)
		{
			if (_updateCount == 0 || --_updateCount > 0)
				return;

			if (_changedDuringUpdate && raiseChangeEvents)
			{
				_changedDuringUpdate = false;
				this.RaiseChangeEvents(true);
			}
		}

		#endregion //BeginUpdate / EndUpdate

		#region OnItemScrollCountChanged

		/// <summary>
		/// Called (through the sparse array) when the number of scroll positions a record takes up changed: the viewable
		/// records recount and the parent record, whose count includes these records, is told too.
		/// </summary>
		private void OnItemScrollCountChanged()
		{
			if (null != _viewableRecords)
				_viewableRecords.DirtyScrollCount();

			if (null != _parentRecord && (null == _parentRecordManager || !_parentRecordManager.IsInBatchUpdate))
				_parentRecord.DirtyScrollCount();
		}

		#endregion //OnItemScrollCountChanged

		#region RaiseChangeEvents

		/// <summary>
		/// Bumps the <see cref="CollectionVersion"/>, rebuilds the viewable records and raises a reset. With
		/// <paramref name="notifyParentRecord"/> the parent record recounts its scroll positions.
		/// </summary>
		internal void RaiseChangeEvents(bool notifyParentRecord)
		{
			_collectionVersion++;

			if (null != _viewableRecords)
				_viewableRecords.Dirty();

			this.RaisePropertyChangedEvent("Count");
			this.RaisePropertyChangedEvent("CollectionVersion");

			NotifyCollectionChangedEventHandler handler = this.CollectionChanged;

			if (null != handler)
				handler(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

			if (notifyParentRecord && null != _parentRecord)
				_parentRecord.DirtyScrollCount();
		}

		#endregion //RaiseChangeEvents

		#endregion //Internal Methods

		#region Private Methods

		private void OnChanged()
		{
			if (_updateCount > 0)
				_changedDuringUpdate = true;
			else
				this.RaiseChangeEvents(true);
		}

		#endregion //Private Methods

		#endregion //Methods

		#region RecordSparseArray class

		/// <summary>
		/// The sparse array of the records; tells its collection when a record's scroll count changed.
		/// </summary>
		private sealed class RecordSparseArray : SparseArray
		{
			private readonly RecordCollectionBase _owner;

			internal RecordSparseArray(RecordCollectionBase owner)
			{
				_owner = owner;
			}

			public override void NotifyItemScrollCountChanged(object item)
			{
				_owner.OnItemScrollCountChanged();
			}
		}

		#endregion //RecordSparseArray class
	}
}
