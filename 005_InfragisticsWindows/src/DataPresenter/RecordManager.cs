using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Internal;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Creates and maintains the <see cref="DataRecord"/>s of a data source: one record for each data item, with the
	/// <see cref="FieldLayout"/> that fits the item. The records follow the source's change notifications and are sorted,
	/// grouped and filtered as the field layout's <see cref="FieldLayout.SortedFields"/> and record filters say.
	/// </summary>
	/// <remarks>
	/// <p class="body">The data source can be any list: an <see cref="IList"/>, an <see cref="IBindingList"/> (e.g. a DataView) or an
	/// <see cref="ICollectionView"/>. Changes are followed through <see cref="INotifyCollectionChanged"/>, or else through
	/// <see cref="IBindingList.ListChanged"/>. <see cref="Unsorted"/> holds the records in source order, <see cref="Sorted"/> in
	/// sorted order and <see cref="Groups"/> the group-by records when the records are grouped; <see cref="Current"/> is the one shown.</p>
	/// <p class="body">The top level records of a <see cref="DataPresenterBase"/> have the presenter's record manager; the child records
	/// of an expandable field have one of their own.</p>
	/// </remarks>
	/// <seealso cref="DataPresenterBase.RecordManager"/>
	public class RecordManager : PropertyChangeNotifier, IWeakEventListener
	{
		#region Member Variables

		private readonly DataPresenterBase _dataPresenter;
		private readonly Record _parentRecord;
		private readonly Field _field;
		private readonly DataRecordCollection _unsorted;
		private readonly DataRecordCollection _sorted;
		private GroupByRecordCollection _groups;
		private RecordCollectionBase _current;
		private IEnumerable _dataSource;
		private ICollectionView _collectionView;
		private FieldLayout _fieldLayout;
		private FieldLayout _lastMatchedFieldLayout;
		private Dictionary<object, DataRecord> _dataItemMap;
		private Dictionary<object, DataRecord> _recordsCreatedForGroups;
		private bool _isInReset;
		private bool _isResetPending;
		private bool _isSettingCurrentItem;
		private bool _areCollectionViewEventsWired;
		private int _batchUpdateCount;
		private int _sortVersion = -1;
		private ResolvedRecordFilterCollection _recordFiltersResolved;
		private PropertyValueTracker _recordFiltersTracker;
		private FilteredDataItemsCollection _filteredInDataItems;

		// The special records shown with the records of Current (see VerifySpecialRecords), and the field layout whose
		// SpecialRecordsVersion is tracked to build them again.
		private FilterRecord _filterRecord;
		private HeaderRecord _headerRecord;
		private DataRecord _templateAddRecord;
		private SummaryRecord _summaryRecord;
		private List<Record> _specialRecordsOnTop = new List<Record>();
		private List<Record> _specialRecordsOnBottom = new List<Record>();
		private FieldLayout _specialRecordsLayout;
		private PropertyValueTracker _specialRecordsTracker;
		private ViewBase _specialRecordsView;

		// Set while the sort and group-by fields are pushed into a collection view data source (see GroupsSynchronizer).
		internal SortedFieldsToCollectionViewSynchronizer _sortedFieldsToCollectionViewSynchronizer;

		// Set while the template add record creates its data item through the data source (see GetRecordForNewItem).
		internal bool _isCreatingAddRecordDataItem;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes the record manager of the top level records of a data presenter (<paramref name="parentRecord"/> and
		/// <paramref name="field"/> null) or of the child records of an expandable field.
		/// </summary>
		/// <param name="dataPresenter">The data presenter that shows the records.</param>
		/// <param name="parentRecord">The record whose child records are managed, or null.</param>
		/// <param name="field">The expandable field whose value is the data source, or null.</param>
		internal RecordManager(DataPresenterBase dataPresenter, Record parentRecord, Field field)
		{
			CoreUtilities.ValidateNotNull(dataPresenter, "dataPresenter");

			_dataPresenter = dataPresenter;
			_parentRecord = parentRecord;
			_field = field;
			_unsorted = new DataRecordCollection(parentRecord, this);
			_sorted = new DataRecordCollection(parentRecord, this);
			_current = _sorted;
		}

		#endregion //Constructor

		#region Properties

		#region Public Properties

		#region Current

		/// <summary>
		/// Returns the records that are shown: <see cref="Groups"/> when the records are grouped, otherwise <see cref="Sorted"/>.
		/// </summary>
		public RecordCollectionBase Current
		{
			get { return _current; }
		}

		#endregion //Current

		#region DataPresenter

		/// <summary>
		/// Returns the data presenter that shows the records.
		/// </summary>
		public DataPresenterBase DataPresenter
		{
			get { return _dataPresenter; }
		}

		#endregion //DataPresenter

		#region DataSource

		/// <summary>
		/// Returns or sets the list whose data items the records represent.
		/// </summary>
		public IEnumerable DataSource
		{
			get { return _dataSource; }
			set
			{
				if (value == _dataSource)
					return;

				this.HookSource(false);

				_dataSource = value;
				_collectionView = value as ICollectionView;
				_fieldLayout = null;
				_lastMatchedFieldLayout = null;
				_sortedFieldsToCollectionViewSynchronizer = null;

				if (null != _groups)
					_groups.ClearSynchronizers();

				this.HookSource(true);

				this.Reset(false);

				this.RaisePropertyChangedEvent("DataSource");
			}
		}

		#endregion //DataSource

		#region FieldLayout

		/// <summary>
		/// Returns the field layout of the records (that of the first record created), or null while there is none.
		/// </summary>
		public FieldLayout FieldLayout
		{
			get { return _fieldLayout; }
		}

		#endregion //FieldLayout

		#region FilteredInDataItems

		/// <summary>
		/// Returns the data items of the records that are not filtered out, in sorted order.
		/// </summary>
		public FilteredDataItemsCollection FilteredInDataItems
		{
			get
			{
				if (null == _filteredInDataItems)
					_filteredInDataItems = new FilteredDataItemsCollection(this);

				return _filteredInDataItems;
			}
		}

		#endregion //FilteredInDataItems

		#region Groups

		/// <summary>
		/// Returns the top level group-by records (empty while the records are not grouped).
		/// </summary>
		public GroupByRecordCollection Groups
		{
			get
			{
				if (null == _groups)
					_groups = new GroupByRecordCollection(_parentRecord, this);

				return _groups;
			}
		}

		#endregion //Groups

		#region HasGroups

		/// <summary>
		/// Returns true if the records are grouped and there is at least one group.
		/// </summary>
		public bool HasGroups
		{
			get { return null != _groups && _current == _groups && _groups.Count > 0; }
		}

		#endregion //HasGroups

		#region NestingDepth

		/// <summary>
		/// Returns the number of record managers above this one (0 for the top level records).
		/// </summary>
		public int NestingDepth
		{
			get { return null == _parentRecord ? 0 : _parentRecord.RecordManagerNestingDepth + 1; }
		}

		#endregion //NestingDepth

		#region RecordFiltersResolved

		/// <summary>
		/// Returns the record filters that apply to the records of this record manager.
		/// </summary>
		public ResolvedRecordFilterCollection RecordFiltersResolved
		{
			get
			{
				if (null == _recordFiltersResolved)
				{
					_recordFiltersResolved = new ResolvedRecordFilterCollection();
					_recordFiltersTracker = new PropertyValueTracker(_recordFiltersResolved, ResolvedRecordFilterCollection.VersionProperty, this.OnRecordFiltersChanged);
				}

				return _recordFiltersResolved;
			}
		}

		#endregion //RecordFiltersResolved

		#region Sorted

		/// <summary>
		/// Returns the data records in sorted order (source order when no field is sorted).
		/// </summary>
		public DataRecordCollection Sorted
		{
			get { return _sorted; }
		}

		#endregion //Sorted

		#region Unsorted

		/// <summary>
		/// Returns the data records in the order of the data source.
		/// </summary>
		public DataRecordCollection Unsorted
		{
			get { return _unsorted; }
		}

		#endregion //Unsorted

		#region ViewableRecords

		/// <summary>
		/// Returns the viewable records of <see cref="Current"/>.
		/// </summary>
		public ViewableRecordCollection ViewableRecords
		{
			get { return _current.ViewableRecords; }
		}

		#endregion //ViewableRecords

		#endregion //Public Properties

		#region Internal Properties

		/// <summary>
		/// A deleted record is dropped with its data item; when the item comes back a new record is created, so there is no
		/// deleted record to bring back.
		/// </summary>
		internal bool CanResurrectDeletedRecords
		{
			get { return false; }
		}

		internal RecordCollectionBase CurrentInternal
		{
			get { return _current; }
		}

		internal FilteredDataItemsCollection FilteredInDataItemsIfAllocated
		{
			get { return _filteredInDataItems; }
		}

		internal GroupByRecordCollection GroupsInternal
		{
			get { return _groups; }
		}

		/// <summary>
		/// True while many records change at once; the viewable records are then told once, at the end.
		/// </summary>
		internal bool IsInBatchUpdate
		{
			get { return _batchUpdateCount > 0; }
		}

		/// <summary>
		/// True if the active record of the data presenter, or one of its ancestors, belongs to this record manager.
		/// </summary>
		internal bool IsInActiveRecordChain
		{
			get
			{
				for (Record record = _dataPresenter.ActiveRecord; null != record; record = record.ParentRecord)
				{
					if (record.RecordManager == this)
						return true;
				}

				return false;
			}
		}

		internal bool IsCollectionView
		{
			get { return null != _collectionView; }
		}

		/// <summary>
		/// True while the records are being rebuilt from the data source.
		/// </summary>
		internal bool IsInReset
		{
			get { return _isInReset; }
		}

		/// <summary>
		/// True while a rebuild of the records is queued (a change arrived while the records were being rebuilt).
		/// </summary>
		internal bool IsResetPending
		{
			get { return _isResetPending; }
		}

		internal ResolvedRecordFilterCollection RecordFiltersResolvedIfAllocated
		{
			get { return _recordFiltersResolved; }
		}

		internal DataRecordCollection SortedInternal
		{
			get { return _sorted; }
		}

		/// <summary>
		/// The add record standing ready for a new data item (IsAddRecord true, no data item until it is edited), or null
		/// while the field layout allows no adding. <see cref="CreateTemplateAddRecord"/> puts a new one in its place.
		/// </summary>
		internal DataRecord TemplateAddRecord
		{
			get { return _templateAddRecord; }
		}

		#endregion //Internal Properties

		#region Private Properties

		private bool IsFilteredByCollectionView
		{
			get { return null != _collectionView && null != _fieldLayout && _fieldLayout.FilterEvaluationModeResolved == FilterEvaluationMode.UseCollectionView; }
		}

		private bool IsGroupedByCollectionView
		{
			get { return null != _sortedFieldsToCollectionViewSynchronizer && _sortedFieldsToCollectionViewSynchronizer.GroupsView; }
		}

		private bool IsSortedByCollectionView
		{
			get { return null != _sortedFieldsToCollectionViewSynchronizer && _sortedFieldsToCollectionViewSynchronizer.SortsView; }
		}

		private IEqualityComparer<object> DataItemComparer
		{
			get { return _dataPresenter.DataItemEqualityComparerResolved ?? EqualityComparer<object>.Default; }
		}

		#endregion //Private Properties

		#endregion //Properties

		#region Methods

		#region Public Methods

		#region GetCrossFieldRecordFilters

		/// <summary>
		/// Returns the cross-field record filters of the field layout that apply to these records, or null.
		/// </summary>
		public CrossFieldRecordFilterGroup GetCrossFieldRecordFilters(FieldLayout fieldLayout)
		{
			return this.RecordFiltersResolved.GetCrossFieldRecordFilters(fieldLayout);
		}

		#endregion //GetCrossFieldRecordFilters

		#region SetCrossFieldRecordFilters

		/// <summary>
		/// Sets the cross-field record filters of the field layout (null removes them); with <paramref name="raiseEvents"/> the
		/// CrossFieldRecordFilterChanging event can cancel the change and CrossFieldRecordFilterChanged follows it.
		/// </summary>
		public void SetCrossFieldRecordFilters(FieldLayout fieldLayout, CrossFieldRecordFilterGroup filters, bool raiseEvents)
		{
			if (raiseEvents)
			{
				CrossFieldRecordFilterChangingEventArgs args = new CrossFieldRecordFilterChangingEventArgs();

				_dataPresenter.RaiseCrossFieldRecordFilterChanging(args);

				if (args.Cancel)
					return;
			}

			this.RecordFiltersResolved.SetCrossFieldRecordFilters(fieldLayout, filters);

			if (raiseEvents)
				_dataPresenter.RaiseCrossFieldRecordFilterChanged(new CrossFieldRecordFilterChangedEventArgs());
		}

		#endregion //SetCrossFieldRecordFilters

		#endregion //Public Methods

		#region Internal Methods

		#region ClearCachedRecordsAndReset

		/// <summary>
		/// Drops all records and group-by records and creates them again from the data source.
		/// </summary>
		internal void ClearCachedRecordsAndReset()
		{
			if (null != _groups)
			{
				_groups.ClearSynchronizers();
				_groups.SetRecords(new Record[0]);
			}

			_fieldLayout = null;
			_lastMatchedFieldLayout = null;

			this.Reset(false);
		}

		#endregion //ClearCachedRecordsAndReset

		#region CreateTemplateAddRecord

		/// <summary>
		/// Puts a new template add record in the place of the current one once that one became an ordinary record (its new
		/// item committed): that record takes its place among the records, filtered, sorted and grouped with them. Returns
		/// the new template add record; null while the field layout allows no adding.
		/// </summary>
		internal DataRecord CreateTemplateAddRecord()
		{
			DataRecord committed = _templateAddRecord;

			_templateAddRecord = null;
			this.BeginBatch();

			try
			{
				if (null != committed)
				{
					committed.FixedRecordLocationOverride = FixedRecordLocationInternal.Default;
					committed.InvalidateExpansionIndicatorVisibility();
					this.ApplyFilters(new DataRecord[] { committed });
				}

				// builds the special records again, with a new template add record
				this.ApplySortAndGroups();
			}
			finally
			{
				this.EndBatch();
			}

			return _templateAddRecord;
		}

		#endregion //CreateTemplateAddRecord

		#region DirtySummaryResults

		/// <summary>
		/// The values summarized over the records changed (a record changed, moved to another collection or changed its
		/// visibility): the group-by records above them refresh the summaries in their descriptions, the summary record its
		/// results.
		/// </summary>
		/// <param name="record">The record that changed, or null.</param>
		/// <param name="field">The field whose values changed, or null for all.</param>
		/// <param name="records">The collection whose records changed; when null, that of <paramref name="record"/>.</param>
		/// <param name="summary">The summary affected, or null for all.</param>
		internal static void DirtySummaryResults(Record record, Field field, RecordCollectionBase records, SummaryDefinition summary)
		{
			if (null == records && null != record)
				records = record.ParentCollection;

			for (Record parent = null != records ? records.ParentRecord : null; null != parent; parent = parent.ParentRecord)
			{
				GroupByRecord group = parent as GroupByRecord;

				if (null != group)
					group.DirtyDescriptionWithSummaries();
			}

			// the summary record summarizes all the records of its record manager
			RecordManager rm = null != records ? records.ParentRecordManager : null;

			if (null != rm && null != rm._summaryRecord)
				rm._summaryRecord.RefreshSummaryResults();
		}

		#endregion //DirtySummaryResults

		#region GetChildRecordManagers

		/// <summary>
		/// Returns the record managers of the child records (of expandable fields) of the data records in the collection
		/// whose child records have been created.
		/// </summary>
		internal IEnumerable<RecordManager> GetChildRecordManagers(RecordCollectionBase records)
		{
			return this.GetChildRecordManagers(records, false);
		}

		private IEnumerable<RecordManager> GetChildRecordManagers(RecordCollectionBase records, bool expandedOnly)
		{
			foreach (Record record in records)
			{
				if (!(record is DataRecord) || (expandedOnly && !record.IsExpanded))
					continue;

				RecordCollectionBase children = record.ChildRecordsIfNeeded;

				if (null == children)
					continue;

				foreach (Record child in children)
				{
					RecordCollectionBase grandChildren = null != child ? child.ChildRecordsIfNeeded : null;
					RecordManager childManager = null != grandChildren ? grandChildren.ParentRecordManager : null;

					if (null != childManager && childManager != this)
						yield return childManager;
				}
			}
		}

		#endregion //GetChildRecordManagers

		#region GetSpecialRecords

		/// <summary>
		/// Adds the special records shown with the records of the collection (those of <see cref="Current"/>) to the
		/// records shown on top and to those shown at the bottom, in display order.
		/// </summary>
		internal void GetSpecialRecords(RecordCollectionBase records, List<Record> onTop, List<Record> onBottom)
		{
			if (records != _current)
				return;

			// the first view is set without a bump of the special records version
			if (_specialRecordsView != _dataPresenter.CurrentViewInternal)
				this.VerifySpecialRecords();

			onTop.AddRange(_specialRecordsOnTop);
			onBottom.AddRange(_specialRecordsOnBottom);
		}

		#endregion //GetSpecialRecords

		#region GetCrossLevelRecordsInRange

		/// <summary>
		/// Returns the records shown from <paramref name="pivotRecord"/> to <paramref name="selectThruRecord"/> (both included),
		/// at any level, in display order when <paramref name="forward"/>, otherwise in reverse display order.
		/// </summary>
		internal IEnumerable<Record> GetCrossLevelRecordsInRange(Record selectThruRecord, Record pivotRecord, bool forward)
		{
			List<Record> records = new List<Record>();

			this.GetRecordsInRange(selectThruRecord, pivotRecord, false, records);

			if (!forward)
				records.Reverse();

			return records;
		}

		#endregion //GetCrossLevelRecordsInRange

		#region GetDataRecordFromDataItem

		/// <summary>
		/// Returns the record of the data item among the records of this record manager, or null.
		/// </summary>
		internal DataRecord GetDataRecordFromDataItem(object dataItem)
		{
			object key = DataBindingUtilities.GetObjectForComparison(dataItem);

			if (null == key)
				return null;

			if (null == _dataItemMap)
				_dataItemMap = this.CreateDataItemMap();

			DataRecord match;
			_dataItemMap.TryGetValue(key, out match);

			return match;
		}

		#endregion //GetDataRecordFromDataItem

		#region GetExternalGroupingTemplateRecords

		/// <summary>
		/// Returns the records a group-by evaluator needs to evaluate a data item that a collection view groups: the field
		/// layout's template group-by record, and in <paramref name="templateRecord"/> the item's record (null if it has none yet,
		/// in which case the value read is used as it is).
		/// </summary>
		internal GroupByRecord GetExternalGroupingTemplateRecords(Field field, object dataItem, object commonValue, out DataRecord templateRecord)
		{
			FieldLayout fieldLayout = field.Owner;
			GroupByRecord groupByRecord = null != fieldLayout ? fieldLayout.TemplateGroupByRecord : null;

			templateRecord = null != groupByRecord ? this.GetDataRecordFromDataItem(dataItem) : null;

			return groupByRecord;
		}

		#endregion //GetExternalGroupingTemplateRecords

		#region GetOrCreateDataRecord

		/// <summary>
		/// Returns the record of a data item of a collection view group, created if the item has none yet, as a child record of
		/// <paramref name="parentCollection"/>.
		/// </summary>
		internal DataRecord GetOrCreateDataRecord(object dataItem, RecordCollectionBase parentCollection)
		{
			DataRecord record = this.GetDataRecordFromDataItem(dataItem);
			object key = DataBindingUtilities.GetObjectForComparison(dataItem);
			bool isNew = false;

			if (null == record && null != key && null != _recordsCreatedForGroups)
				_recordsCreatedForGroups.TryGetValue(key, out record);

			if (null == record)
			{
				// the group can announce the item before the list does; the list's notification takes this record then
				record = this.CreateDataRecord(dataItem);
				isNew = true;

				if (null != key)
				{
					if (null == _recordsCreatedForGroups)
						_recordsCreatedForGroups = new Dictionary<object, DataRecord>(this.DataItemComparer);

					_recordsCreatedForGroups[key] = record;
				}
			}

			record.InitializeParentCollection(parentCollection);

			if (isNew)
				record.FireInitializeRecord();

			return record;
		}

		#endregion //GetOrCreateDataRecord

		#region GetRecordsInRange

		/// <summary>
		/// Adds to <paramref name="records"/> the records shown between <paramref name="record"/> and <paramref name="pivotRecord"/>
		/// (both included) in display order; with <paramref name="sameLevelOnly"/> only those in the collection of
		/// <paramref name="record"/>.
		/// </summary>
		internal void GetRecordsInRange(Record record, Record pivotRecord, bool sameLevelOnly, List<Record> records)
		{
			ViewableRecordCollection rootRecords = _dataPresenter.RecordManager.ViewableRecords;
			int start = null != pivotRecord ? pivotRecord.OverallScrollPosition : -1;
			int end = null != record ? record.OverallScrollPosition : -1;

			if (start < 0 || end < 0)
			{
				// a record that is not shown has no position: the range is the record itself
				if (null != record)
					records.Add(record);

				return;
			}

			for (int i = Math.Min(start, end), last = Math.Max(start, end); i <= last; i++)
			{
				Record r = rootRecords.GetRecordAtScrollPosition(i);

				if (null != r && (!sameLevelOnly || r.ParentCollection == record.ParentCollection))
					records.Add(r);
			}
		}

		#endregion //GetRecordsInRange

		#region InsertDataRecordInGroupBySlot

		/// <summary>
		/// Puts the data record, at its sorted position, into the group-by record (found or created at each level under
		/// <paramref name="groups"/>) whose value it has.
		/// </summary>
		internal void InsertDataRecordInGroupBySlot(DataRecord record, RecordCollectionBase groups)
		{
			RecordCollectionBase records = groups;

			foreach (SortCriterion criterion in this.GetSortCriteria(_fieldLayout, true))
			{
				object value = criterion.GetValue(record);
				GroupByRecord group = null;

				foreach (Record r in records)
				{
					GroupByRecord g = r as GroupByRecord;

					if (null != g && g.GroupByField == criterion.Field && 0 == criterion.Compare(g.Value, value))
					{
						group = g;
						break;
					}
				}

				if (null == group)
				{
					records.GroupByField = criterion.Field;
					group = CreateGroupByRecord(criterion.Field, records, value);

					int insertAt = records.Count;

					for (int i = 0; i < records.Count; i++)
					{
						GroupByRecord g = records[i] as GroupByRecord;

						if (null != g && criterion.CompareGroups(group, g) < 0)
						{
							insertAt = i;
							break;
						}
					}

					records.InsertRecord(insertAt, group);
					group.FireInitializeRecord();
				}

				records = group.ChildRecords;
			}

			record.InitializeParentCollection(records);
			this.InsertSorted(records, record);
		}

		#endregion //InsertDataRecordInGroupBySlot

		#region IsFieldUsedinFilterCriteria

		/// <summary>
		/// Returns true if a record filter (or cross-field record filter) with conditions applies to the field.
		/// </summary>
		internal bool IsFieldUsedinFilterCriteria(Field field)
		{
			FieldLayout fieldLayout = field.Owner;

			if (null == fieldLayout)
				return false;

			foreach (RecordFilter filter in this.RecordFiltersResolved.GetRecordFilters(fieldLayout))
			{
				if (filter.Field == field && filter.HasConditions)
					return true;
			}

			CrossFieldRecordFilterGroup group = this.RecordFiltersResolved.GetCrossFieldRecordFilters(fieldLayout);

			if (null != group)
			{
				foreach (RecordFilter filter in group.Filters)
				{
					if (filter.Field == field && filter.HasConditions)
						return true;
				}
			}

			return false;
		}

		#endregion //IsFieldUsedinFilterCriteria

		#region OnDataSourceChangedByPresenter

		/// <summary>
		/// The data presenter itself removed a data item from the data source or put one back (deleting or undeleting records).
		/// A source that sends no change notifications (e.g. a List&lt;T&gt;) told the records nothing: they are read again
		/// from it, the records of the items still there kept.
		/// </summary>
		internal void OnDataSourceChangedByPresenter()
		{
			if (!(_dataSource is INotifyCollectionChanged) && !(_dataSource is IBindingList))
				this.Reset(true);
		}

		#endregion //OnDataSourceChangedByPresenter

		#region OnGroupyByRecordDisposed

		/// <summary>
		/// A group-by record of a collection view group was dropped: the active record is cleared if it was the group or in it.
		/// </summary>
		internal void OnGroupyByRecordDisposed(GroupByRecord groupByRecord)
		{
			Record active = _dataPresenter.ActiveRecord;

			if (null != active && (active == groupByRecord || groupByRecord.IsAncestorOf(active)))
				_dataPresenter.ClearActiveRecord(true);
		}

		#endregion //OnGroupyByRecordDisposed

		#region OnIsNestedDataDisplayEnabledChanged

		/// <summary>
		/// Whether records can be expanded changed: the expansion indicators and the scroll counts are recalculated.
		/// </summary>
		internal void OnIsNestedDataDisplayEnabledChanged()
		{
			foreach (DataRecord record in _unsorted)
				record.InvalidateExpansionIndicatorVisibility();

			this.RaiseChangeEventsRecursive(_current);
		}

		#endregion //OnIsNestedDataDisplayEnabledChanged

		#region OnIsSynchronizedWithCurrentItemSet

		/// <summary>
		/// The data presenter now follows the current item of a collection view: the active record is taken from it.
		/// </summary>
		internal void OnIsSynchronizedWithCurrentItemSet()
		{
			this.WireCollectionViewEvents();
			this.SetActiveRecordFromCurrentItem();
		}

		#endregion //OnIsSynchronizedWithCurrentItemSet

		#region RefreshSortPosition

		/// <summary>
		/// A sort value of the record changed: it is moved to its sorted position in its collection and in <see cref="Sorted"/>.
		/// </summary>
		internal void RefreshSortPosition(DataRecord record)
		{
			if (_isInReset || this.IsSortedByCollectionView || 0 == this.GetSortCriteria(_fieldLayout, false).Count)
				return;

			RecordCollectionBase parent = record.ParentCollection;

			this.MoveToSortedPosition(parent, record);

			if (parent != _sorted)
				this.MoveToSortedPosition(_sorted, record);

			if (null != _filteredInDataItems)
				_filteredInDataItems.Dirty();
		}

		#endregion //RefreshSortPosition

		#region ReselectRecordAtSortedIndex

		/// <summary>
		/// After records were deleted: activates and selects the record now at the sorted index (the last one if the index is
		/// past the end), or the parent record if no record is left.
		/// </summary>
		internal void ReselectRecordAtSortedIndex(int sortedIndex)
		{
			if (sortedIndex < 0)
				return;

			Record record = _sorted.Count > 0
				? _sorted[Math.Min(sortedIndex, _sorted.Count - 1)]
				: _parentRecord;

			if (null == record)
				return;

			record.IsActive = true;
			record.IsSelected = true;
		}

		#endregion //ReselectRecordAtSortedIndex

		#region SetActiveRecordFromCurrentItem

		/// <summary>
		/// When the data presenter follows the current item of a collection view data source, activates the record of the
		/// view's current item.
		/// </summary>
		internal void SetActiveRecordFromCurrentItem()
		{
			if (null == _collectionView || _isSettingCurrentItem || !_dataPresenter.IsSynchronizedWithCurrentItem)
				return;

			object currentItem = _collectionView.CurrentItem;
			DataRecord record = null != currentItem ? this.GetDataRecordFromDataItem(currentItem) : null;

			if (null != record && record != _dataPresenter.ActiveRecord)
			{
				record.EnsureAncestorsAreExpanded();
				_dataPresenter.ActiveRecord = record;
			}
		}

		#endregion //SetActiveRecordFromCurrentItem

		#region SetCurrentItemFromActiveRecord

		/// <summary>
		/// Makes the data item of the record of this record manager that is (or contains) the active record the current item
		/// of the collection view data source; with no such record the view gets no current item. Returns false if the data
		/// source is not a collection view or the item could not be made current.
		/// </summary>
		internal bool SetCurrentItemFromActiveRecord()
		{
			if (null == _collectionView)
				return false;

			DataRecord record = null;

			for (Record r = _dataPresenter.ActiveRecord; null != r; r = r.ParentRecord)
			{
				if (r is DataRecord && r.RecordManager == this)
				{
					record = (DataRecord)r;
					break;
				}
			}

			_isSettingCurrentItem = true;

			try
			{
				if (null != record)
					return _collectionView.MoveCurrentTo(record.DataItem);

				_collectionView.MoveCurrentToPosition(-1);
				return true;
			}
			finally
			{
				_isSettingCurrentItem = false;
			}
		}

		#endregion //SetCurrentItemFromActiveRecord

		#region UpdateRecordsWithPendingChanges

		/// <summary>
		/// Commits (or with <paramref name="cancelChanges"/> discards) the pending changes of every record, with
		/// <paramref name="recursive"/> those of the child records that have been created too.
		/// </summary>
		internal void UpdateRecordsWithPendingChanges(bool cancelChanges, bool recursive)
		{
			List<DataRecord> records = this.GetRecords();

			foreach (DataRecord record in records)
			{
				if (!record.IsDataChanged)
					continue;

				if (cancelChanges)
					record.CancelUpdate();
				else
					record.Update();
			}

			if (recursive)
			{
				foreach (RecordManager childManager in new List<RecordManager>(this.GetChildRecordManagers(_unsorted, false)))
					childManager.UpdateRecordsWithPendingChanges(cancelChanges, true);
			}
		}

		#endregion //UpdateRecordsWithPendingChanges

		#region VerifySort

		/// <summary>
		/// Sorts and groups the records again if the sort criteria of the field layout changed since they were last applied,
		/// then does the same for the child records of the expanded records.
		/// </summary>
		internal void VerifySort()
		{
			if (_isInReset)
				return;

			if (null != _fieldLayout && _fieldLayout.SortVersion != _sortVersion)
			{
				this.BeginBatch();

				try
				{
					this.ApplySortAndGroups();
				}
				finally
				{
					this.EndBatch();
				}
			}

			foreach (RecordManager childManager in new List<RecordManager>(this.GetChildRecordManagers(_unsorted, true)))
				childManager.VerifySort();
		}

		#endregion //VerifySort

		#region WireCollectionViewEvents / UnwireCollectionViewEvents

		/// <summary>
		/// Starts following the current item of the collection view data source (see <see cref="SetActiveRecordFromCurrentItem"/>).
		/// </summary>
		internal void WireCollectionViewEvents()
		{
			if (_areCollectionViewEventsWired || null == _collectionView)
				return;

			CurrentChangedEventManager.AddListener(_collectionView, this);
			_areCollectionViewEventsWired = true;
		}

		internal void UnwireCollectionViewEvents()
		{
			if (!_areCollectionViewEventsWired)
				return;

			CurrentChangedEventManager.RemoveListener(_collectionView, this);
			_areCollectionViewEventsWired = false;
		}

		#endregion //WireCollectionViewEvents / UnwireCollectionViewEvents

		#endregion //Internal Methods

		#region Private Methods

		#region ApplyFilters

		/// <summary>
		/// Evaluates the record filters for the records and sets their filtered in/out state. Records of field layouts without
		/// active filters are only changed if they were filtered out.
		/// </summary>
		private void ApplyFilters(IEnumerable<DataRecord> records)
		{
			if (this.IsFilteredByCollectionView)
				return;

			ResolvedRecordFilterCollection filters = this.RecordFiltersResolved;
			Dictionary<FieldLayout, bool> hasActiveFilters = new Dictionary<FieldLayout, bool>();

			foreach (DataRecord record in records)
			{
				FieldLayout fieldLayout = record.FieldLayout;
				bool hasFilters;

				if (!hasActiveFilters.TryGetValue(fieldLayout, out hasFilters))
					hasActiveFilters[fieldLayout] = hasFilters = filters.HasActiveFilters(fieldLayout);

				if (!hasFilters && !record.InternalIsFilteredOut_NoVerify)
					continue;

				Record.FilterState state = !hasFilters || filters.MeetsCriteria(record)
					? Record.FilterState.FilteredIn
					: Record.FilterState.FilteredOut;

				record.InternalSetFilterState(state, true);
			}
		}

		#endregion //ApplyFilters

		#region ApplySortAndGroups

		/// <summary>
		/// Puts the records in sorted order into <see cref="Sorted"/>, builds the group-by records if the records are grouped
		/// and makes the collection to show <see cref="Current"/>.
		/// </summary>
		private void ApplySortAndGroups()
		{
			this.VerifyCollectionViewSynchronizer();

			FieldLayout fieldLayout = _fieldLayout;

			// an add record whose new item is not committed yet stays in the add record's place
			List<DataRecord> records = this.SortRecords(this.GetRecords().FindAll(r => !r.IsAddRecord));

			_sorted.SetRecords(records);
			_sortVersion = null != fieldLayout ? fieldLayout.SortVersion : -1;

			List<SortCriterion> groupCriteria = this.GetSortCriteria(fieldLayout, true);
			RecordCollectionBase current = _sorted;

			if (this.IsGroupedByCollectionView && null != _collectionView.Groups)
			{
				// the view's groups are mirrored; their data records are loaded when a group is expanded
				VUtils.CreateGroupByRecordsSynchronizerHelper(_sortedFieldsToCollectionViewSynchronizer, this.Groups, _collectionView.Groups);
				current = _groups;
			}
			else if (groupCriteria.Count > 0 && !this.IsGroupedByCollectionView)
			{
				List<GroupByRecord> newGroups = new List<GroupByRecord>();

				this.Groups.ClearSynchronizers();
				this.BuildGroups(_groups, records, groupCriteria, 0, newGroups);

				foreach (GroupByRecord group in newGroups)
					group.FireInitializeRecord();

				current = _groups;
			}
			else
			{
				foreach (DataRecord record in records)
					record.InitializeParentCollection(_sorted);

				if (null != _groups)
				{
					_groups.ClearSynchronizers();

					if (_groups.Count > 0)
						_groups.SetRecords(new Record[0]);
				}
			}

			this.SetCurrent(current);
			this.VerifySpecialRecords();
			this.RefreshSummaries();

			if (null != _filteredInDataItems)
				_filteredInDataItems.Dirty();
		}

		#endregion //ApplySortAndGroups

		#region BeginBatch / EndBatch

		private void BeginBatch()
		{
			_batchUpdateCount++;
		}

		private void EndBatch()
		{
			_batchUpdateCount--;
		}

		#endregion //BeginBatch / EndBatch

		#region BuildGroups

		/// <summary>
		/// Puts into <paramref name="groups"/> one group-by record for each value of the criterion's field among the (sorted)
		/// records, and below it the next level of groups or the records themselves. Existing group-by records with the same
		/// value are kept, so that their expanded state is kept.
		/// </summary>
		private void BuildGroups(RecordCollectionBase groups, List<DataRecord> records, List<SortCriterion> criteria, int level, List<GroupByRecord> newGroups)
		{
			SortCriterion criterion = criteria[level];
			List<GroupByRecord> oldGroups = new List<GroupByRecord>();
			List<GroupByRecord> groupList = new List<GroupByRecord>();
			List<List<DataRecord>> members = new List<List<DataRecord>>();
			GroupByRecord group = null;
			object groupValue = null;

			foreach (Record r in groups)
			{
				GroupByRecord oldGroup = r as GroupByRecord;

				if (null != oldGroup && oldGroup.GroupByField == criterion.Field)
					oldGroups.Add(oldGroup);
			}

			groups.GroupByField = criterion.Field;

			foreach (DataRecord record in records)
			{
				object value = criterion.GetValue(record);

				// the records are sorted by the group values first, so equal values are next to each other
				if (null == group || 0 != criterion.Compare(groupValue, value))
				{
					group = null;

					for (int i = 0; i < oldGroups.Count; i++)
					{
						if (0 == criterion.Compare(oldGroups[i].Value, value))
						{
							group = oldGroups[i];
							oldGroups.RemoveAt(i);
							break;
						}
					}

					if (null == group)
					{
						group = CreateGroupByRecord(criterion.Field, groups, value);
						newGroups.Add(group);
					}

					groupValue = value;
					groupList.Add(group);
					members.Add(new List<DataRecord>());
				}

				members[members.Count - 1].Add(record);
			}

			// the group-by comparer, if any, orders the group-by records (stable: equal ones keep the value order)
			int[] order = new int[groupList.Count];

			for (int i = 0; i < order.Length; i++)
				order[i] = i;

			CoreUtilities.SortMergeGeneric(order, CoreUtilities.CreateComparer<int>((x, y) => criterion.CompareGroups(groupList[x], groupList[y])));

			List<GroupByRecord> orderedGroups = new List<GroupByRecord>();
			List<List<DataRecord>> orderedMembers = new List<List<DataRecord>>();

			foreach (int i in order)
			{
				orderedGroups.Add(groupList[i]);
				orderedMembers.Add(members[i]);
			}

			groupList = orderedGroups;
			members = orderedMembers;

			groups.SetRecords(groupList);

			for (int i = 0; i < groupList.Count; i++)
			{
				RecordCollection children = groupList[i].ChildRecords;
				GroupInfo info = groupList[i].CommonValueInternal as GroupInfo;

				if (level + 1 < criteria.Count)
				{
					this.BuildGroups(children, members[i], criteria, level + 1, newGroups);
				}
				else
				{
					children.GroupByField = null;

					foreach (DataRecord record in members[i])
						record.InitializeParentCollection(children);

					children.SetRecords(members[i]);
				}

				if (null != info)
				{
					info.ChildDataRecordCount = members[i].Count;
					info.ChildGroupCount = level + 1 < criteria.Count ? children.Count : 0;
				}
			}
		}

		#endregion //BuildGroups

		#region CreateDataRecord

		private DataRecord CreateDataRecord(object dataItem)
		{
			FieldLayout fieldLayout = this.GetFieldLayoutForItem(dataItem);
			DataRecord record = new DataRecord(fieldLayout, _sorted, dataItem);

			if (null == _fieldLayout)
				_fieldLayout = fieldLayout;

			fieldLayout.OnDataRecordLoaded();

			return record;
		}

		#endregion //CreateDataRecord

		#region CreateDataItemMap

		/// <summary>
		/// Returns the records of <see cref="Unsorted"/> keyed by their data items (in their comparison form); of records with
		/// equal items the first one.
		/// </summary>
		private Dictionary<object, DataRecord> CreateDataItemMap()
		{
			Dictionary<object, DataRecord> map = new Dictionary<object, DataRecord>(this.DataItemComparer);

			foreach (DataRecord record in _unsorted)
			{
				object key = record.DataItemForComparison;

				if (null != key && !map.ContainsKey(key))
					map[key] = record;
			}

			return map;
		}

		#endregion //CreateDataItemMap

		#region CreateGroupByRecord

		private static GroupByRecord CreateGroupByRecord(Field field, RecordCollectionBase parentCollection, object value)
		{
			GroupInfo info = new GroupInfo();
			info.Value = value;

			GroupByRecord group = new GroupByRecord(field, parentCollection, info);
			info.GroupByRecord = group;

			return group;
		}

		#endregion //CreateGroupByRecord

		#region GetFieldLayoutForItem

		/// <summary>
		/// Returns the field layout of the data presenter that fits the data item, initializing its fields from the item;
		/// if none fits, a field layout is created and added. A field layout whose key matches the item is taken first, then
		/// one whose fields fit the item's properties. For child records only layouts of the parent field qualify.
		/// </summary>
		private FieldLayout GetFieldLayoutForItem(object dataItem)
		{
			FieldLayoutCollection fieldLayouts = _dataPresenter.FieldLayouts;
			PropertyDescriptorProvider provider = fieldLayouts.GetPropertyDescriptorProvider(dataItem, _dataSource);
			FieldLayout fieldLayout = _lastMatchedFieldLayout;

			// items of the same kind as the previous one share its layout
			if (null == fieldLayout || null == provider || !fieldLayout.IsProviderCached(provider) || !fieldLayouts.Contains(fieldLayout))
			{
				fieldLayout = null;

				if (null != provider)
				{
					foreach (FieldLayout fl in fieldLayouts)
					{
						if (this.DoesParentMatch(fl) && (fl.DoesProviderMatchKeyExactly(provider) || fl.DoesProviderMatchKeyByName(provider)))
						{
							fieldLayout = fl;
							break;
						}
					}

					if (null == fieldLayout)
					{
						foreach (FieldLayout fl in fieldLayouts)
						{
							if (this.DoesParentMatch(fl) && fl.IsListObjectCompatible(dataItem, _dataSource, false, provider))
							{
								fieldLayout = fl;
								break;
							}
						}
					}
				}
				else if (null != _lastMatchedFieldLayout && fieldLayouts.Contains(_lastMatchedFieldLayout))
				{
					// an item without properties (null) takes the layout of the items before it
					fieldLayout = _lastMatchedFieldLayout;
				}

				if (null == fieldLayout)
				{
					fieldLayout = new FieldLayout(true);
					fieldLayouts.Add(fieldLayout);
				}

				_lastMatchedFieldLayout = fieldLayout;
			}

			if (null != provider)
				fieldLayout.InitializeFields(dataItem, _dataSource, _sorted, provider);

			return fieldLayout;
		}

		private bool DoesParentMatch(FieldLayout fieldLayout)
		{
			return fieldLayout.DoesParentFieldMatch(_field)
				&& fieldLayout.DoesParentFieldLayoutMatch(null != _field ? _field.Owner : null);
		}

		#endregion //GetFieldLayoutForItem

		#region GetRecords

		private List<DataRecord> GetRecords()
		{
			List<DataRecord> records = new List<DataRecord>(_unsorted.Count);

			foreach (DataRecord record in _unsorted)
				records.Add(record);

			return records;
		}

		#endregion //GetRecords

		#region GetSortCriteria

		/// <summary>
		/// Returns the sort criteria of the field layout: the group-by fields first, in order, then (unless
		/// <paramref name="groupByOnly"/>) the other sorted fields.
		/// </summary>
		private List<SortCriterion> GetSortCriteria(FieldLayout fieldLayout, bool groupByOnly)
		{
			List<SortCriterion> criteria = new List<SortCriterion>();

			if (null == fieldLayout || !fieldLayout.HasSortedFields)
				return criteria;

			foreach (bool isGroupBy in new bool[] { true, false })
			{
				if (!isGroupBy && groupByOnly)
					break;

				foreach (FieldSortDescription description in fieldLayout.SortedFields)
				{
					if (description.IsGroupBy == isGroupBy && null != description.Field)
						criteria.Add(new SortCriterion(description.Field, description.Direction == ListSortDirection.Descending, isGroupBy));
				}
			}

			return criteria;
		}

		#endregion //GetSortCriteria

		#region HookSource

		/// <summary>
		/// Starts or stops listening (weakly) to the changes of the data source, and for a top level collection view, to its
		/// current item.
		/// </summary>
		private void HookSource(bool hook)
		{
			INotifyCollectionChanged notifyingList = _dataSource as INotifyCollectionChanged;
			IBindingList bindingList = _dataSource as IBindingList;

			if (null != notifyingList)
			{
				if (hook)
					CollectionChangedEventManager.AddListener(notifyingList, this);
				else
					CollectionChangedEventManager.RemoveListener(notifyingList, this);
			}
			else if (null != bindingList)
			{
				if (hook)
					BindingListChangedEventManager.AddListener(bindingList, this);
				else
					BindingListChangedEventManager.RemoveListener(bindingList, this);
			}

			if (!hook)
				this.UnwireCollectionViewEvents();
			else if (null == _parentRecord)
				this.WireCollectionViewEvents();
		}

		#endregion //HookSource

		#region InsertSorted / MoveToSortedPosition

		/// <summary>
		/// Inserts the data record into the collection before the first record that sorts after it (at the end when the
		/// records are not sorted).
		/// </summary>
		private void InsertSorted(RecordCollectionBase records, DataRecord record)
		{
			List<SortCriterion> criteria = this.IsSortedByCollectionView ? new List<SortCriterion>() : this.GetSortCriteria(_fieldLayout, false);
			int index = records.Count;

			if (criteria.Count > 0)
			{
				object[] key = this.GetSortKey(record, criteria);

				for (int i = 0; i < records.Count; i++)
				{
					DataRecord other = records[i] as DataRecord;

					if (null != other && other != record && CompareKeys(key, this.GetSortKey(other, criteria), criteria) < 0)
					{
						index = i;
						break;
					}
				}
			}

			records.InsertRecord(index, record);
		}

		private void MoveToSortedPosition(RecordCollectionBase records, DataRecord record)
		{
			int index = records.IndexOf(record);

			if (index < 0)
				return;

			records.BeginUpdate();

			try
			{
				records.RemoveAt(index);
				this.InsertSorted(records, record);
			}
			finally
			{
				records.EndUpdate(true);
			}
		}

		#endregion //InsertSorted / MoveToSortedPosition

		#region OnDataItemChanged

		/// <summary>
		/// A data item's values changed: its record is filtered again and moved to its sorted position.
		/// </summary>
		private void OnDataItemChanged(DataRecord record)
		{
			this.ApplyFilters(new DataRecord[] { record });
			record.RefreshSortPosition();
		}

		#endregion //OnDataItemChanged

		#region OnRecordFiltersChanged

		/// <summary>
		/// The record filters changed: all records are filtered again and the viewable records gathered again.
		/// </summary>
		private void OnRecordFiltersChanged()
		{
			if (_isInReset)
				return;

			this.BeginBatch();

			try
			{
				this.ApplyFilters(this.GetRecords());
			}
			finally
			{
				this.EndBatch();
			}

			if (_current != _sorted)
				_sorted.RaiseChangeEvents(false);

			this.RaiseChangeEventsRecursive(_current);
			this.RefreshSummaries();

			if (null != _filteredInDataItems)
				_filteredInDataItems.Dirty();
		}

		#endregion //OnRecordFiltersChanged

		#region OnRecordRemoved

		/// <summary>
		/// The data item of the record left the data source: the record is marked deleted and stops being active and selected.
		/// </summary>
		private void OnRecordRemoved(DataRecord record)
		{
			// the add record whose new item was canceled stands ready again as the template (CancelUpdate clears its item)
			if (record == _templateAddRecord)
				return;

			record.OnDataItemRemoved();

			Record active = _dataPresenter.ActiveRecord;

			if (null != active && (active == record || record.IsAncestorOf(active)))
				_dataPresenter.ClearActiveRecord(true);

			if (record.IsSelected)
				record.IsSelected = false;

			record.OnRemoved(true);
		}

		#endregion //OnRecordRemoved

		#region OnRecordsChanged / OnRecordsMoved

		/// <summary>
		/// Replaces <paramref name="removeCount"/> records at the index with records for <paramref name="newItems"/>, then sorts
		/// and groups the records again.
		/// </summary>
		private void OnRecordsChanged(int index, int removeCount, IList newItems)
		{
			List<DataRecord> removed = new List<DataRecord>();
			List<DataRecord> created = new List<DataRecord>();
			List<DataRecord> added = new List<DataRecord>();

			_isInReset = true;
			this.BeginBatch();

			try
			{
				_unsorted.BeginUpdate();

				for (int i = 0; i < removeCount; i++)
				{
					removed.Add(_unsorted[index]);
					_unsorted.RemoveAt(index);
				}

				for (int i = 0, count = null != newItems ? newItems.Count : 0; i < count; i++)
				{
					DataRecord record = this.GetRecordForNewItem(newItems[i], created);

					added.Add(record);
					_unsorted.InsertRecord(index + i, record);
				}

				_unsorted.EndUpdate(true);
				_dataItemMap = null;

				this.ApplyFilters(added);
				this.ApplySortAndGroups();
			}
			finally
			{
				_isInReset = false;
				this.EndBatch();
			}

			foreach (DataRecord record in removed)
				this.OnRecordRemoved(record);

			foreach (DataRecord record in created)
				record.FireInitializeRecord();
		}

		private void OnRecordsMoved(int oldIndex, int newIndex, int count)
		{
			List<DataRecord> moved = new List<DataRecord>();

			this.BeginBatch();

			try
			{
				_unsorted.BeginUpdate();

				for (int i = 0; i < count; i++)
				{
					moved.Add(_unsorted[oldIndex]);
					_unsorted.RemoveAt(oldIndex);
				}

				for (int i = 0; i < count; i++)
					_unsorted.InsertRecord(newIndex + i, moved[i]);

				_unsorted.EndUpdate(true);

				this.ApplySortAndGroups();
			}
			finally
			{
				this.EndBatch();
			}
		}

		#endregion //OnRecordsChanged / OnRecordsMoved

		#region OnSourceCollectionChanged

		private void OnSourceCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			if (_isInReset)
			{
				this.PostReset();
				return;
			}

			int count = _unsorted.Count;

			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					if (null != e.NewItems && e.NewStartingIndex >= 0 && e.NewStartingIndex <= count)
					{
						this.OnRecordsChanged(e.NewStartingIndex, 0, e.NewItems);
						return;
					}
					break;

				case NotifyCollectionChangedAction.Remove:
					if (null != e.OldItems && e.OldStartingIndex >= 0 && e.OldStartingIndex + e.OldItems.Count <= count)
					{
						this.OnRecordsChanged(e.OldStartingIndex, e.OldItems.Count, null);
						return;
					}
					break;

				case NotifyCollectionChangedAction.Replace:
					if (null != e.OldItems && null != e.NewItems && e.NewStartingIndex >= 0 && e.NewStartingIndex + e.OldItems.Count <= count)
					{
						this.OnRecordsChanged(e.NewStartingIndex, e.OldItems.Count, e.NewItems);
						return;
					}
					break;

				case NotifyCollectionChangedAction.Move:
					if (null != e.OldItems && e.OldStartingIndex >= 0 && e.NewStartingIndex >= 0
						&& Math.Max(e.OldStartingIndex, e.NewStartingIndex) + e.OldItems.Count <= count)
					{
						this.OnRecordsMoved(e.OldStartingIndex, e.NewStartingIndex, e.OldItems.Count);
						return;
					}
					break;
			}

			// a reset, or a change whose indexes don't fit the records
			this.Reset(true);
		}

		#endregion //OnSourceCollectionChanged

		#region OnSourceListChanged

		private void OnSourceListChanged(ListChangedEventArgs e)
		{
			if (_isInReset)
			{
				this.PostReset();
				return;
			}

			IList list = _dataSource as IList;
			int count = _unsorted.Count;
			int index = e.NewIndex;

			switch (e.ListChangedType)
			{
				case ListChangedType.ItemAdded:
					if (null != list && index >= 0 && index <= count && index < list.Count)
					{
						// a DataView announces a new row again when its edit ends: the item has its record already
						if (count < list.Count || null == this.GetDataRecordFromDataItem(list[index]))
							this.OnRecordsChanged(index, 0, new object[] { list[index] });

						return;
					}
					break;

				case ListChangedType.ItemDeleted:
					if (index >= 0 && index < count)
					{
						this.OnRecordsChanged(index, 1, null);
						return;
					}
					break;

				case ListChangedType.ItemMoved:
					if (e.OldIndex >= 0 && e.OldIndex < count && index >= 0 && index < count)
					{
						this.OnRecordsMoved(e.OldIndex, index, 1);
						return;
					}
					break;

				case ListChangedType.ItemChanged:
					if (null != list && index >= 0 && index < count && index < list.Count)
					{
						DataRecord record = _unsorted[index];

						if (this.DataItemComparer.Equals(record.DataItemForComparison, DataBindingUtilities.GetObjectForComparison(list[index])))
							this.OnDataItemChanged(record);
						else
							this.OnRecordsChanged(index, 1, new object[] { list[index] });

						return;
					}
					break;
			}

			this.Reset(true);
		}

		#endregion //OnSourceListChanged

		#region GetRecordForNewItem

		/// <summary>
		/// Returns the record for an item that entered the data source: the template add record while it creates its item,
		/// the one a collection view group created for it already, or a new one (added to <paramref name="created"/>).
		/// </summary>
		private DataRecord GetRecordForNewItem(object dataItem, List<DataRecord> created)
		{
			object key = DataBindingUtilities.GetObjectForComparison(dataItem);
			DataRecord record = _templateAddRecord;

			// the item the source announces (or a list without notifications shows when read again) while the template add
			// record creates it is that record's, so it gets no record of its own
			if (_isCreatingAddRecordDataItem && null != record && null == record.DataItem)
			{
				record.InitializeDataItem(dataItem);
				return record;
			}

			if (null != key && null != _recordsCreatedForGroups && _recordsCreatedForGroups.TryGetValue(key, out record))
			{
				_recordsCreatedForGroups.Remove(key);
				return record;
			}

			record = this.CreateDataRecord(dataItem);
			created.Add(record);

			return record;
		}

		#endregion //GetRecordForNewItem

		#region PostReset

		/// <summary>
		/// The data source changed while the records were being built (e.g. from an event handler): the records are built
		/// again once that is done.
		/// </summary>
		private void PostReset()
		{
			if (_isResetPending)
				return;

			_isResetPending = true;

			_dataPresenter.Dispatcher.BeginInvoke(DispatcherPriority.Send, new Action(delegate()
			{
				if (_isResetPending)
					this.Reset(true);
			}));
		}

		#endregion //PostReset

		#region RaiseChangeEventsRecursive

		private void RaiseChangeEventsRecursive(RecordCollectionBase records)
		{
			records.RaiseChangeEvents(true);

			foreach (Record record in records)
			{
				GroupByRecord group = record as GroupByRecord;

				if (null != group)
					this.RaiseChangeEventsRecursive(group.ChildRecords);
			}
		}

		#endregion //RaiseChangeEventsRecursive

		#region Reset

		/// <summary>
		/// Builds the records from the data source: with <paramref name="reuseRecords"/> the records of the items that are still
		/// there are kept (with their state), the others are created. Then the records are filtered, sorted and grouped.
		/// </summary>
		private void Reset(bool reuseRecords)
		{
			if (_isInReset)
			{
				this.PostReset();
				return;
			}

			_isResetPending = false;

			List<DataRecord> oldRecords = this.GetRecords();
			List<DataRecord> records = new List<DataRecord>();
			List<DataRecord> created = new List<DataRecord>();
			Dictionary<object, DataRecord> reusable = reuseRecords ? this.CreateDataItemMap() : new Dictionary<object, DataRecord>(this.DataItemComparer);

			_isInReset = true;
			this.BeginBatch();

			try
			{
				foreach (object dataItem in _dataSource ?? new object[0])
				{
					object key = DataBindingUtilities.GetObjectForComparison(dataItem);
					DataRecord record;

					if (null != key && reusable.TryGetValue(key, out record))
						reusable.Remove(key);
					else
						record = this.GetRecordForNewItem(dataItem, created);

					records.Add(record);
				}

				_recordsCreatedForGroups = null;
				_dataItemMap = null;

				_unsorted.SetRecords(records);

				this.ApplyFilters(records);
				this.ApplySortAndGroups();
			}
			finally
			{
				_isInReset = false;
				this.EndBatch();
			}

			HashSet<DataRecord> kept = new HashSet<DataRecord>(records);

			foreach (DataRecord record in oldRecords)
			{
				if (!kept.Contains(record))
					this.OnRecordRemoved(record);
			}

			foreach (DataRecord record in created)
				record.FireInitializeRecord();
		}

		#endregion //Reset

		#region SetCurrent

		private void SetCurrent(RecordCollectionBase current)
		{
			if (_current == current)
				return;

			_current = current;

			this.RaisePropertyChangedEvent("Current");
			this.RaisePropertyChangedEvent("ViewableRecords");

			if (null != _parentRecord)
			{
				_parentRecord.DirtyScrollCount();
				_parentRecord.OnViewableChildRecordsChanged();
			}
		}

		#endregion //SetCurrent

		#region SortRecords / GetSortKey / CompareKeys

		/// <summary>
		/// Returns the records in the order of the sort criteria of the field layout (stable: equal records keep their source
		/// order). Records of other field layouts follow those of the layout.
		/// </summary>
		private List<DataRecord> SortRecords(List<DataRecord> records)
		{
			List<SortCriterion> criteria = this.IsSortedByCollectionView ? null : this.GetSortCriteria(_fieldLayout, false);

			if (null == criteria || 0 == criteria.Count)
				return records;

			int count = records.Count;
			object[][] keys = new object[count][];
			int[] order = new int[count];

			for (int i = 0; i < count; i++)
			{
				keys[i] = this.GetSortKey(records[i], criteria);
				order[i] = i;
			}

			CoreUtilities.SortMergeGeneric(order, CoreUtilities.CreateComparer<int>((x, y) => CompareKeys(keys[x], keys[y], criteria)));

			List<DataRecord> sorted = new List<DataRecord>(count);

			foreach (int i in order)
				sorted.Add(records[i]);

			return sorted;
		}

		private object[] GetSortKey(DataRecord record, List<SortCriterion> criteria)
		{
			if (record.FieldLayout != _fieldLayout)
				return null;

			object[] key = new object[criteria.Count];

			for (int i = 0; i < key.Length; i++)
				key[i] = criteria[i].GetValue(record);

			return key;
		}

		private static int CompareKeys(object[] x, object[] y, List<SortCriterion> criteria)
		{
			if (null == x || null == y)
				return (null == x) == (null == y) ? 0 : (null == x ? 1 : -1);

			for (int i = 0; i < criteria.Count; i++)
			{
				SortCriterion criterion = criteria[i];
				int result = criterion.Compare(x[i], y[i]);

				if (0 != result)
					return criterion.Descending ? -result : result;
			}

			return 0;
		}

		#endregion //SortRecords / GetSortKey / CompareKeys

		#region VerifySpecialRecords

		/// <summary>
		/// Creates the special records the field layout and the view ask for and drops the others: the filter record (a
		/// filter record UI with a field that allows filtering) on top, the template add record (AllowAddNew) where
		/// AddNewRecordLocation says, the summary record (visible summary definitions) at the bottom; on each side in the
		/// order of the SpecialRecordOrder. Above them the header record, when the top-level records are group-by records
		/// under a separate header placed on top only. They are built again whenever the layout's SpecialRecordsVersion
		/// changes.
		/// </summary>
		private void VerifySpecialRecords()
		{
			FieldLayout fl = _fieldLayout;
			ViewBase view = _dataPresenter.CurrentViewInternal;

			_specialRecordsView = view;

			if (fl != _specialRecordsLayout)
			{
				_specialRecordsLayout = fl;
				_specialRecordsTracker = null != fl ? new PropertyValueTracker(fl, FieldLayout.SpecialRecordsVersionProperty, this.OnSpecialRecordsVersionChanged) : null;
			}

			bool hasFilterRecord = null != fl && _dataPresenter.IsFilterRecordSupportedResolved && FilterUIType.FilterRecord == fl.FilterUITypeResolved;
			bool hasSummaryRecord = false;

			if (hasFilterRecord)
			{
				hasFilterRecord = false;

				foreach (Field field in fl.Fields)
					hasFilterRecord |= field.AllowRecordFilteringResolved;
			}

			if (null != fl && null != view && view.IsSummaryRecordSupported && null != fl.SummaryDefinitionsIfAllocated)
			{
				foreach (SummaryDefinition definition in fl.SummaryDefinitionsIfAllocated)
					hasSummaryRecord |= definition.IsVisible;
			}

			if (!hasFilterRecord || (null != _filterRecord && _filterRecord.FieldLayout != fl))
				_filterRecord = null;

			if (!hasSummaryRecord || (null != _summaryRecord && _summaryRecord.FieldLayout != fl))
				_summaryRecord = null;

			if (null == fl || !fl.AllowAddNewResolved || (null != _templateAddRecord && _templateAddRecord.FieldLayout != fl))
				_templateAddRecord = null;

			// a group-by record can't carry the labels of the data records (the first record of a list carries the header,
			// see RecordPresenter.VerifyHeaderContent), so a header record heads top-level group-by records
			bool hasHeaderRecord = null != fl && null == _parentRecord && _current == _groups
				&& LabelLocation.SeparateHeader == fl.LabelLocationResolved
				&& HeaderPlacementInGroupBy.OnTopOnly == fl.HeaderPlacementInGroupByResolved;

			if (!hasHeaderRecord || (null != _headerRecord && _headerRecord.FieldLayout != fl))
				_headerRecord = null;

			if (hasHeaderRecord && null == _headerRecord)
				_headerRecord = new HeaderRecord(fl, _current);

			if (hasFilterRecord && null == _filterRecord)
				_filterRecord = new FilterRecord(fl, _current);

			if (hasSummaryRecord && null == _summaryRecord)
				_summaryRecord = new SummaryRecord(fl, _current);

			bool isAddRecordNew = null != fl && fl.AllowAddNewResolved && null == _templateAddRecord;

			if (isAddRecordNew)
				_templateAddRecord = new DataRecord(fl, _current, null, true);

			// filter, add, summary: the order of records of equal position
			Record[] records = { _filterRecord, _templateAddRecord, _summaryRecord };
			SpecialRecordOrder order = null != fl ? fl.GetResolvedValue<SpecialRecordOrder>(FieldLayoutSettings.SpecialRecordOrderProperty, null, null) : null;
			int[] positions = null != order ? new int[] { order.FilterRecord, order.AddRecord, order.SummaryRecord } : new int[3];
			List<Record> onTop = new List<Record>();
			List<Record> onBottom = new List<Record>();

			if (null != _templateAddRecord)
				_templateAddRecord.FixedRecordLocationOverride = AddNewRecordLocation.OnBottom == fl.AddNewRecordLocationResolved
					? FixedRecordLocationInternal.Bottom
					: FixedRecordLocationInternal.Top;

			if (null != _filterRecord)
				_filterRecord.FixedRecordLocationOverride = FixedRecordLocationInternal.Top;

			if (null != _summaryRecord)
				_summaryRecord.FixedRecordLocationOverride = FixedRecordLocationInternal.Bottom;

			// -1 (or a position past the others) puts a record after the others of its side
			foreach (int i in new int[] { 0, 1, 2 }.OrderBy(i => positions[i] < 0 ? int.MaxValue : positions[i]))
			{
				Record record = records[i];

				if (null == record)
					continue;

				record.InitializeParentCollection(_current);
				(record.IsOnTopWhenFixed ? onTop : onBottom).Add(record);
			}

			// the header above the others, placed and sized like the first data record, whose cells its labels head
			if (null != _headerRecord)
			{
				_headerRecord.FixedRecordLocationOverride = FixedRecordLocationInternal.Top;
				_headerRecord.AttachedToRecord = _sorted.Count > 0 ? _sorted[0] : null;
				_headerRecord.InitializeParentCollection(_current);
				onTop.Insert(0, _headerRecord);
			}

			bool changed = !onTop.SequenceEqual(_specialRecordsOnTop) || !onBottom.SequenceEqual(_specialRecordsOnBottom);

			_specialRecordsOnTop = onTop;
			_specialRecordsOnBottom = onBottom;

			if (isAddRecordNew)
				_dataPresenter.RaiseInitializeTemplateAddRecord(_templateAddRecord);

			if (changed && null != _current.ViewableRecordsIfAllocated)
				_current.ViewableRecordsIfAllocated.Dirty();
		}

		/// <summary>
		/// The field layout's special records changed (e.g. filtering was allowed, a summary defined, the add location
		/// set): they are built again, and the summaries of the records refreshed.
		/// </summary>
		private void OnSpecialRecordsVersionChanged()
		{
			this.VerifySpecialRecords();
			this.RefreshSummaries();
		}

		#endregion //VerifySpecialRecords

		#region RefreshSummaries

		/// <summary>
		/// The summaries shown changed (definitions added or removed, records filtered): the summary record and every
		/// group-by record (whose description counts and summarizes its records) calculate them again.
		/// </summary>
		private void RefreshSummaries()
		{
			if (null != _summaryRecord)
				_summaryRecord.RefreshSummaryResults();

			if (null != _groups)
				DirtyGroupSummaries(_groups);
		}

		private static void DirtyGroupSummaries(RecordCollectionBase records)
		{
			foreach (Record record in records)
			{
				GroupByRecord group = record as GroupByRecord;

				if (null == group)
					continue;

				group.DirtyDescriptionWithSummaries();

				// the child records of a collection view group are not loaded until it is expanded
				if (null != group.ChildRecordsIfNeeded)
					DirtyGroupSummaries(group.ChildRecordsIfNeeded);
			}
		}

		#endregion //RefreshSummaries

		#region VerifyCollectionViewSynchronizer

		/// <summary>
		/// When the data source is a collection view and the field layout sorts or groups through it, the sorted and group-by
		/// fields are pushed into the view (which then resets, so the records follow its order and groups).
		/// </summary>
		private void VerifyCollectionViewSynchronizer()
		{
			ICollectionView view = _collectionView;
			FieldLayout fieldLayout = _fieldLayout;

			bool sortsView = null != view && null != fieldLayout && view.CanSort
				&& fieldLayout.SortEvaluationModeResolvedDefault == SortEvaluationMode.UseCollectionView;
			bool groupsView = null != view && null != fieldLayout && view.CanGroup
				&& fieldLayout.GroupByEvaluationModeResolvedDefault == GroupByEvaluationMode.UseCollectionView;

			if (!sortsView && !groupsView)
			{
				_sortedFieldsToCollectionViewSynchronizer = null;
				return;
			}

			SortedFieldsToCollectionViewSynchronizer synchronizer = _sortedFieldsToCollectionViewSynchronizer;

			if (null == synchronizer || synchronizer.FieldLayout != fieldLayout || synchronizer.SortsView != sortsView || synchronizer.GroupsView != groupsView)
				_sortedFieldsToCollectionViewSynchronizer = synchronizer = new SortedFieldsToCollectionViewSynchronizer(this, fieldLayout, view, sortsView, groupsView);

			synchronizer.Synchronize();
		}

		#endregion //VerifyCollectionViewSynchronizer

		#endregion //Private Methods

		#endregion //Methods

		#region IWeakEventListener Members

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (managerType == typeof(CurrentChangedEventManager))
			{
				this.SetActiveRecordFromCurrentItem();
				return true;
			}

			// a notification of a list that is no longer the data source
			if (sender != _dataSource)
				return true;

			NotifyCollectionChangedEventArgs collectionChangedArgs = e as NotifyCollectionChangedEventArgs;

			if (null != collectionChangedArgs)
				this.OnSourceCollectionChanged(collectionChangedArgs);
			else if (e is ListChangedEventArgs)
				this.OnSourceListChanged((ListChangedEventArgs)e);

			return true;
		}

		#endregion //IWeakEventListener Members

		#region SortCriterion class

		/// <summary>
		/// A field the records are sorted (or grouped) by: its direction, its comparer and, for a group-by field, the evaluator
		/// of the group values and the comparer that orders the group-by records.
		/// </summary>
		private sealed class SortCriterion
		{
			internal readonly Field Field;
			internal readonly bool Descending;
			private readonly IComparer _comparer;
			private readonly IComparer _groupComparer;
			private readonly IGroupByEvaluator _evaluator;

			internal SortCriterion(Field field, bool descending, bool isGroupBy)
			{
				this.Field = field;
				this.Descending = descending;
				_comparer = isGroupBy ? null : field.SortComparerResolved;
				_groupComparer = isGroupBy ? field.GroupByComparerResolved : null;
				_evaluator = isGroupBy ? field.GroupByEvaluatorResolved : null;
			}

			/// <summary>
			/// Returns whether the group-by record <paramref name="x"/> comes before (negative) or after <paramref name="y"/>,
			/// by the field's group-by comparer if it has one, else by their values, in the sort direction.
			/// </summary>
			internal int CompareGroups(GroupByRecord x, GroupByRecord y)
			{
				int result = null != _groupComparer ? _groupComparer.Compare(x, y) : this.Compare(x.Value, y.Value);

				return this.Descending ? -result : result;
			}

			/// <summary>
			/// Returns the value the record is sorted by: its group value for a group-by field, else its cell value (null for a
			/// record of another field layout).
			/// </summary>
			internal object GetValue(DataRecord record)
			{
				if (record.FieldLayout != this.Field.Owner)
					return null;

				return null != _evaluator ? _evaluator.GetGroupByValue(null, record) : record.GetCellValue(this.Field, true);
			}

			/// <summary>
			/// Compares two values in ascending order: through the field's comparer if it has one; otherwise null first, strings
			/// as the field's sort comparison type says, values of the same comparable type by themselves, others by their text.
			/// </summary>
			internal int Compare(object x, object y)
			{
				if (x is DBNull)
					x = null;

				if (y is DBNull)
					y = null;

				if (null != _comparer)
					return _comparer.Compare(x, y);

				if (null == x)
					return null == y ? 0 : -1;

				if (null == y)
					return 1;

				string xText = x as string;
				string yText = y as string;

				if (null != xText && null != yText)
				{
					StringComparison comparison = this.Field.SortComparisonTypeResolved == FieldSortComparisonType.CaseInsensitive
						? StringComparison.CurrentCultureIgnoreCase
						: StringComparison.CurrentCulture;

					return string.Compare(xText, yText, comparison);
				}

				IComparable comparable = x as IComparable;

				if (null != comparable && x.GetType() == y.GetType())
					return comparable.CompareTo(y);

				return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
			}
		}

		#endregion //SortCriterion class
	}
}
