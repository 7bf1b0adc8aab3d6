/*
 * Mirrors a list of view groups into a record collection's sparse array of group header records,
 * one record per group, through callbacks registered with the base list synchronizer. Groups are
 * matched by name (CollectionViewGroupComparer), so a rebuilt group with the same name keeps its
 * record, and the record's info is repointed at the new group instance. When the source is cleared
 * while records exist, the reset is posted to the dispatcher rather than applied. Single-item Adds
 * that arrive before it runs can reattach existing records by name, and the reset is skipped if
 * those Adds rebuilt the whole list from index zero.
 */
using System;

using System.Collections.Generic;
using System.Collections.Specialized;

using System.Linq;
using System.Windows.Data;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	internal class GroupsSynchronizer : ListSynchronizer<object, GroupByRecord>
	{


		internal readonly RecordCollectionBase _groupByRecordsColl;
		internal readonly Field _groupByField;

		internal readonly SortedFieldsToCollectionViewSynchronizer _collectionViewSynchronizer;

		/// <summary>
		/// Name-to-info map of existing records still free to be claimed by incoming groups while a
		/// deferred reset is pending; null when no such rebuild is in progress.
		/// </summary>
		private Dictionary<object, CollectionViewGroupInfo> _oldGroupInfoMap = null;
		/// <summary>
		/// Set when a pending-reset Add starts at index 0 and cleared by any Add that cannot reuse
		/// a record at once, so the deferred reset is skipped only after an uninterrupted rebuild.
		/// </summary>
		private bool _eatPendingAsyncReset = false;



		internal GroupsSynchronizer(


			SortedFieldsToCollectionViewSynchronizer collectionViewSynchronizer,
			RecordCollectionBase groupByRecordsColl,
			IList<object> groups,
			Disposable disposable
		)
			: base(
				 groups,
				new CoreUtilities.TypedList<GroupByRecord>((System.Collections.IList)groupByRecordsColl.SparseArray),
				disposable
			)
		{


			_collectionViewSynchronizer = collectionViewSynchronizer;

			_groupByRecordsColl = groupByRecordsColl;
			_groupByField = _groupByRecordsColl.GroupByField;

			this.Initialize(
				this.CreateGroupByRecordCallback,
				this.InitGroupByRecordCallback,
				this.DisposeGroupByRecord,
				this.GetGroupObjectFromGroupByRecord,
				null,
				this.OnGroupRecycled,
				null
				);

		}

		/// <summary>
		/// Runs when an existing record is kept for an incoming group that the comparer calls
		/// equal, that is, one with the same name.
		/// </summary>
		private void OnGroupRecycled(GroupByRecord groupRecord, object dataItem)
		{



			CollectionViewGroup vg = dataItem as CollectionViewGroup;

			// If the groupRecord and dataItem are valid then we need to see if the
			// GroupByRecord's CollectionViewGroupInfo's underlying CollectionViewGroup instance
			// differs from the one we're getting.
			if (groupRecord != null && vg != null)
			{
				CollectionViewGroupInfo info = groupRecord.CommonValueInternal as CollectionViewGroupInfo;

				// Equal names but a different instance: the info is repointed so it reads from the
				// live group.
				if (info != null && info.CollectionViewGroup != vg)
					info.ReInitialize(vg);
			}
		}

		internal override RecordCollectionBase RecordCollection
		{
			get { return _groupByRecordsColl; }
		}

		private GroupByRecord CreateGroupByRecordCallback(object groupObj)
		{
			GroupInfo groupInfo = groupObj as GroupInfo;

			// Objects that are neither GroupInfo nor CollectionViewGroup still get a record, with
			// null info, and the next removal is flagged to be handled as a reset.
			if (groupInfo == null)
			{
				CollectionViewGroup cvg = groupObj as CollectionViewGroup;

				if (cvg != null)
					groupInfo = new CollectionViewGroupInfo(cvg);
				else
					_treatNextRemoveAsReset = true;
			}

			GroupByRecord groupByRecord = new GroupByRecord(
				_groupByRecordsColl.GroupByField,
				_groupByRecordsColl,
				groupInfo);

			if (groupInfo != null)
				groupInfo.GroupByRecord = groupByRecord;

			return groupByRecord;

		}

		/// <summary>
		/// Inverse of record creation: returns the group object that the comparer matches against
		/// the source list.
		/// </summary>
		private object GetGroupObjectFromGroupByRecord(GroupByRecord groupByRecord)
		{


			object commonValue = groupByRecord.CommonValueInternal;

			CollectionViewGroupInfo info = commonValue as CollectionViewGroupInfo;

			if (info != null)
				return info.CollectionViewGroup;

			return commonValue;
		}

		private void InitGroupByRecordCallback(GroupByRecord groupByRecord )
		{
			groupByRecord.FireInitializeRecord();
		}

		private void DisposeGroupByRecord(GroupByRecord groupByRecord)
		{
			CollectionViewGroupInfo info = groupByRecord.CommonValueInternal as CollectionViewGroupInfo;

			if (info != null)
			{
				info.Dispose();

				// Only records whose info has children notify the parent record manager.
				if (info.ChildCount > 0)
				{
					RecordManager groupManager = _groupByRecordsColl.ParentRecordManager;

					if (null != groupManager)
						groupManager.OnGroupyByRecordDisposed(groupByRecord);
				}
			}
		}

        internal override IEqualityComparer<object> Comparer
        {
            get
            {
                return CollectionViewGroupComparer.Instance;
            }
        }

        /// <summary>
        /// Before a Reset, or an Add into an empty source, the group descriptions must be in sync;
        /// if that cannot be ensured, false is returned.
        /// </summary>
        protected override bool PreProcess_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)		{
			if ( _disposable == null || !_disposable.IsDisposed )
			{
				if ( e.Action == NotifyCollectionChangedAction.Reset ||
					(e.Action == NotifyCollectionChangedAction.Add && _source.Count == 0 )
					)
				{
					if ( _collectionViewSynchronizer != null )
						if ( !_collectionViewSynchronizer.EnsureGroupDescriptionsSynchronized(  ) )
							return false;
				}
			}

			return true;
		}

		protected override void RaiseDestCollectionEvent(NotifyCollectionChangedEventArgs args)
		{
			_groupByRecordsColl.RaiseChangeEvents(true);
		}

		/// <summary>
		/// With existing records, the clear is deferred: the records stay in place, false is
		/// returned, and the reset is posted at Send priority with the same event args.
		/// </summary>
		protected override bool PreProcess_CollectionCleared(object sender, NotifyCollectionChangedEventArgs e)
		{
            if (_groupByRecordsColl != null && _groupByRecordsColl.Count > 0)
            {


                this._oldGroupInfoMap = null;
                this._asyncResetPending = true;
                _eatPendingAsyncReset = false;

                Delegate action = new Action<NotifyCollectionChangedEventArgs>(args =>
                    {
						// The reset is skipped only if the Adds rebuilt every position; e.g. three
						// records, then Adds of A, B, C at indexes 0 to 2 that all reuse records
						// give 3 == 3.
						bool eatReset = _eatPendingAsyncReset && _groupByRecordsColl.Count == _source.Count;

                        this._asyncResetPending = false;

                        _eatPendingAsyncReset = false;
                        this._oldGroupInfoMap = null;

                        // Otherwise the reset is replayed through the normal change path.
                        if ( !eatReset )
							this.OnSource_CollectionChanged(this, args);
                    });

                System.Windows.Threading.DispatcherPriority priority = 
					System.Windows.Threading.DispatcherPriority.Send;

                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                    action, priority, e);

                return false;
            }
            else
            {
                // With no records there is nothing to keep, so the clear goes ahead at once.
                this._oldGroupInfoMap = null;
                return true;
            }
		}

		protected override void Process_CollectionChangedWhenAsyncResetPending(object sender, NotifyCollectionChangedEventArgs e)
		{
			// It is normally assumed that if there is an async reset pending, it must have occurred
			// when the data is initially loaded, and thus no items have been moved/replaced/removed/inserted,
			// yet, in certain cases (such as when a parent record's children are reloaded) we can receive
			// and Add or Replace notification for an item where an async reset is pending. To correctly 
			// handle this situation, we need to ensure that if the pending async reset occurs, it will end
			// up calling OnSource_CollectionChanged. To accomplish this, we clear the _oldGroupInfoMap and
			// every time we discover a group info that has been changed we have to add it to that map, keying
			// on the group name rather than the group since the concept of something being changed does not
			// makes sense once we're replacing the entire collection, so we need to indicate that the old
			// data (by name and by bottom level state) is different.

			if (e.Action == NotifyCollectionChangedAction.Add &&
				e.NewItems.Count == 1)
			{
				// An Add at 0 marks the start of a rebuild that may make the deferred reset
				// unnecessary.
				if (e.NewStartingIndex == 0)
				{
					// This keeps track of whether we've eaten the async reset.
					this._eatPendingAsyncReset = true;
				}

				CollectionViewGroup cvgNew = e.NewItems[0] as CollectionViewGroup;

				if (cvgNew != null)
				{
					bool isBottomLevel = cvgNew.IsBottomLevel;
					object cvgNewName = cvgNew.Name;

					// If we already have a GBR in this position with a GroupInfo that has the same Name
					// and IsBottomLevel state as the incoming item, just reinitialize that 
					// GroupInfo and don't bother with the async magick.
					if (this._groupByRecordsColl.Count > e.NewStartingIndex)
					{
						GroupByRecord groupByRecord = this._groupByRecordsColl[e.NewStartingIndex] as GroupByRecord;

						// This should never be null but it worth checking just in case.
						if (groupByRecord == null)
							return;

						CollectionViewGroupInfo cvgInfo = groupByRecord.CommonValueInternal as CollectionViewGroupInfo;

						if (cvgInfo != null)
						{
							CollectionViewGroup oldCVG = cvgInfo.CollectionViewGroup;

							// Name and IsBottomLevel are compared with ==, so for these
							// object-typed values this is a reference comparison.
							if (oldCVG != cvgNew &&
								oldCVG.Name == cvgNewName &&
								oldCVG.IsBottomLevel == isBottomLevel)
							{
								cvgInfo.ReInitialize(cvgNew);
								return;
							}
						}
					}

					// We can't just return if we receive another new item notification since we defer
					// the actual rebuilding of the map.
					if (this._oldGroupInfoMap == null)
					{
						// The map is built only when the fast path above fails, and such a
						// mismatch means the deferred reset must run.
						this._eatPendingAsyncReset = false;

						// This keeps track of the CollectionViewGroupInfos that we're reusing that
						// have in fact changed (e.g. they are different instances than what they were when
						// we build this map).
						this._oldGroupInfoMap = new Dictionary<object, CollectionViewGroupInfo>();

						// Initialize the map of Name to CollectionViewGroupInfo
						for (int i = this._groupByRecordsColl.Count, j = e.NewStartingIndex; j < i; j++)
						{
							var gbr = this._groupByRecordsColl[j] as GroupByRecord;

							if (gbr != null)
							{
								CollectionViewGroupInfo cvgInfo = gbr.CommonValueInternal as CollectionViewGroupInfo;

								if (cvgInfo != null)
								{
									var cvg = cvgInfo.CollectionViewGroup;

									if (cvg != null && cvg.Name != null && cvg.IsBottomLevel == isBottomLevel)
										this._oldGroupInfoMap[cvg.Name] = cvgInfo;
								}
							}
						}
					}

					CollectionViewGroupInfo oldGroupInfo = null;

					if (cvgNewName != null && this._oldGroupInfoMap.TryGetValue(cvgNewName, out oldGroupInfo))
					{
						// Removing the entry stops a second group with the same name from claiming
						// the same record.
						this._oldGroupInfoMap.Remove(cvgNewName);
						oldGroupInfo.ReInitialize(cvgNew);

						var sa = this._groupByRecordsColl.SparseArray;

						// The sparse array is grown to the source count when it is no larger, so
						// that the write at NewStartingIndex has a slot.
						if (sa.Count <= this._source.Count)
							sa.Expand(this._source.Count);

						sa[e.NewStartingIndex] = oldGroupInfo.GroupByRecord;

						return;
					}
				}
			}

			// Any Add that took neither reuse path, or any other action, cancels skipping the
			// deferred reset.
			this._eatPendingAsyncReset = false;
		}
	}
}
