/*
 * Turns the grid's internal notifications (list-control selection, focus changes, expand and
 * collapse, root collection and filter changes, auto-size requests) into updates of shared state
 * and into paired cancelable "-ing" and "-ed" events. Active cell and record changes go through
 * SetActiveCell and SetActiveRecord. These mark the item being activated, clear the old item
 * before raising activation events, and keep the current item of nested record managers in step
 * with the active record's ancestor chain. Filter passes, off-thread collection changes, auto-size
 * and layout callbacks are deferred to the dispatcher or LayoutUpdated and coalesced through
 * pending fields. Suspension counters and stacks must be paired with their resume calls.
 */
using Infragistics.Windows.DataPresenter.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Abstract base class for display object which populates itself with the data that is bound to it.
	/// </summary>
	/// <remarks>
	/// <para>The DataPresenterBase is a <see cref="System.Windows.Controls.Control"/> that can be used to
	/// visualize data objects in a logical way and to provide the user with the ability to interact with that data.
	/// It contains data objects that represent collections of records and logical fields that identify the various
	/// types of data values in each record along with multiple properties that provide the end user with the ability 
	/// to manipulate the display of data.</para>
	/// </remarks>
	/// <seealso cref="ViewableRecordCollection"/>
	/// <seealso cref="RecordManager"/>
	public abstract partial class DataPresenterBase : 
		Controls.IGControlBase, 
		Resizing.IResizeHost,
		Selection.ISelectionHost,
		Commands.ICommandHost, 
		Scrolling.IDeferredScrollHost,
		IViewPanelInfo,
		Resizing.IAutoResizeHost,
		IWeakEventListener, 
		Infragistics.Controls.ISupportScrollHelper,
		Infragistics.Windows.Reporting.IEmbeddedVisualPaginatorFactory,
        Infragistics.Windows.DataSources.IAsyncPagingDataSourceConsumer,
        Infragistics.IComplexFocusableControl
	{
		#region Member Variables

		#region Private/Internal


		#region Poublic-Internal

		internal void OnCurrentRecordListControlSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Only a single-item change is acted on: one added item becomes the active record
			// without scrolling, and a lone removal clears it. Multi-item changes are ignored, and
			// an added item that isn't a Record also clears the active record.
			if (e.AddedItems.Count == 1)
				this.SetActiveRecord(e.AddedItems[0] as Record, false);
			else if (e.RemovedItems.Count == 1)
				this.SetActiveRecord(null, false);
		}

		internal void OnAutoSizeAllRecordsChanged(FieldLayout fl, bool hasAllRecords)
		{
			// The counter tracks how many field layouts auto-size over all records. Removing one
			// resets the max depth to the -2 reset value rather than recomputing it. Adding one
			// only raises it: with depths 1 then 3 added the depth is 3, and after a removal it is
			// -2 again.
			_fieldLayoutAutoSizeAllRecordsCount += hasAllRecords ? 1 : -1;

			if (false == hasAllRecords)
				this.ResetAllRecordsAutoSizeMaxDepth();
			else
				_allRecordsAutoSizeMaxDepth = Math.Max(_allRecordsAutoSizeMaxDepth, fl.MaxRecordManagerDepth);
		}

		internal void OnAutoSizePending(FieldLayout fieldLayout)
		{
			if (null == _fieldLayoutsAutoSizePending)
				_fieldLayoutsAutoSizePending = new List<FieldLayout>();

			// The same layout can be queued more than once, since there is no duplicate check.
			_fieldLayoutsAutoSizePending.Add(fieldLayout);
			// While an auto-size pass is already running, the layout is only added to the list. A
			// new async pass is scheduled only when none is running or pending.
			if (false == _processingFieldAutoSize)
			{

				if ( null == _pendingFieldAutoSize)
					this.SetupAsyncAutoSize();
			}
		}

		internal void OnFieldLayoutTemplateGeneration()
		{
			// One-way flag; nothing here ever sets it back to false.
			_haveAnyTemplatesBeenGenerated = true;
		}

		internal void OnFormatSettingsInvalidated()
		{
			// Without a default field layout there is nothing to invalidate. Otherwise any format
			// change also drops all group-by.
			if (this.DefaultFieldLayout == null)
				return;

			this.InvalidateFormatSettings();
			this.ClearGroupBy();
		}

		internal void OnIsFocusWithinChanged(bool gotFocus)
		{
			if (false == gotFocus)
			{
				// Losing focus always ends edit mode, passing whether the control is hidden as the
				// second argument, before any commit is attempted.
				this.EndEditMode(true, false == this.IsVisible);

				UpdateMode updateMode = this.UpdateMode;

				// A pending edit to the active data record is committed on focus loss only in
				// these two update modes, and only if its data changed since the last commit
				// attempt.
				if (UpdateMode.Default == updateMode || UpdateMode.OnCellChangeOrLostFocus == updateMode)
				{
					DataRecord r = this.ActiveRecord as DataRecord;

					if (r != null && r.IsDataChangedSinceLastCommitAttempt)
						r.Update();
				}
			}
			else
			{
				// Only try and refocus the active cell if this control actually has 
				// focus. This can happen when one grid-based control hosts another one.
				DependencyObject focusScope = FocusManager.GetFocusScope(this);
				// Refocusing is skipped when focus landed on a descendant or another element in
				// the scope. Only when this control itself is the focused element is focus pushed
				// down to the active cell, or else to the active record.
				if (focusScope != null && FocusManager.GetFocusedElement(focusScope) == this)
				{
					Cell activeCell = this.ActiveCell;
					CellValuePresenter cp = activeCell == null ? null : activeCell.AssociatedCellValuePresenter;

					if (cp != null)
						cp.FocusIfAppropriate(false == cp.IsInEditMode);
					else
					{
						Record activeRecord = this.ActiveRecord;
						RecordPresenter rp = activeRecord == null ? null : activeRecord.AssociatedRecordPresenter;

						if (rp != null)
							rp.FocusIfAppropriate();
					}
				}
			}
		}

		/// <summary>
		/// For internal use.
		/// </summary>
		internal bool OnRecordExpandStateChanged(Record record, bool isExpanded)
		{
			// Convenience overload that never records an undo action.
			return this.OnRecordExpandStateChanged(record, isExpanded, false);
		}

		/// <summary>
		/// For internal use.
		/// </summary>
		internal bool OnRecordExpandStateChanged(Record record, bool isExpanded, bool addToUndo)
		{
			// The list is allocated only when undo is both requested and enabled. Passing null
			// lets the worker skip collecting changed records.
			List<Record> recordsChanged = addToUndo && this.IsUndoEnabled ? new List<Record>() : null;

			bool result = this.OnRecordExpandStateChanged(record, isExpanded, recordsChanged);

			// The undo action stores every record whose state changed and the opposite state, so
			// undoing an expand collapses them again. Nothing is recorded when the change was
			// canceled or didn't take.
			if (result && recordsChanged != null)
				this.History.AddUndoActionInternal(new RecordExpansionAction(recordsChanged, !isExpanded));

			return result;
		}

		/// <summary>
		/// For internal use.
		/// </summary>
		internal bool OnRecordExpandStateChanged(Record record, bool isExpanded, List<Record> recordsChanged)
		{
			// Expanding only needs the cancelable Expanding event. Collapsing must first get a
			// descendant cell out of edit mode, because that cell would be hidden.
			if (isExpanded)
			{
				RecordExpandingEventArgs e = new RecordExpandingEventArgs(record);
				this.RaiseRecordExpanding(e);

				if (e.Cancel)
					return false;
			}
			else
			{
				// check to see if we are in edit mode for a cell that is a 
				// descendent of this record, and if so cancel input
				Cell ac = this.ActiveCell;

				if (ac != null && ac.IsInEditMode && ac.Record != null && record.IsTrivialAncestorOf( ac.Record ) )
				{
					// If ending edit mode is refused, for example by a handler or validation, the
					// cell stays in edit mode and the collapse is aborted with false.
					ac.EndEditMode(true, false);

					if ( ac.IsInEditMode )
						return false;
				}

				RecordCollapsingEventArgs e = new RecordCollapsingEventArgs(record);
				this.RaiseRecordCollapsing(e);
				
				if (e.Cancel)
					return false;
			}

			// The changed records, if a list was given, are collected into recordsChanged for the
			// caller's undo action.
			record.SetIsExpanded(isExpanded, recordsChanged );

			// if the IsExpanded bit didn't change then its likely that the
			// record wasn't collapsable, so bail out
			if (record.IsExpanded != isExpanded)
				return false;

			// The after-event is raised only once the state has really changed, so handlers see
			// the new IsExpanded value.
			if (isExpanded)
			{
				RecordExpandedEventArgs e = new RecordExpandedEventArgs(record);
				this.RaiseRecordExpanded(e);
			}
			else
			{
				RecordCollapsedEventArgs e = new RecordCollapsedEventArgs(record);
				this.RaiseRecordCollapsed(e);
			}
			return true;
		}

		/// <summary>
		/// For Async data source.. Internal.  Re-paging is queued. When re-paging completes, page switches and 
		/// filter is re-evaluated.
		/// </summary>
		internal void OnRecordFilterLogicalOperatorChanged(FieldLayout fieldLayout)
		{
			// Only a change on the root field layout affects the async paging source; nested
			// layouts are ignored here.
			if (fieldLayout == this.DefaultFieldLayout)
			{
				ProcessRecordFilterChangeForAsyncPagingDataSource();
			}
		}

		internal void OnRootCollectionChanged()
		{
			// On the UI thread the data source is re-coerced at once. The pending operation is
			// cleared so a later off-thread change can schedule again.
			if (this.CheckAccess())
			{
				this.CoerceValue(DataSourceInternalProperty);
				_asyncChangePending = null;
			}
			else if (this.IsSynchronousControl)
			{
				// force update of the ItemsSource property
				this.Dispatcher.Invoke(DispatcherPriority.Send, new GridUtilities.MethodDelegate(this.OnRootCollectionChanged));
			}
			else
			{
				// Off-thread changes for a non-synchronous control are coalesced. While one
				// DataBind-priority call is queued, further changes add nothing, and the queued
				// call re-enters this method on the UI thread.
				if (_asyncChangePending == null)
					_asyncChangePending = this.Dispatcher.BeginInvoke(DispatcherPriority.DataBind, new GridUtilities.MethodDelegate(this.OnRootCollectionChanged));
			}
		}

		internal void OnRootDataRecordCreated(DataRecord dr)
		{
			// A new root record is tracked as assumed filtered out only while that timer runs and
			// once all its unbound formula cells have values.
			if (_wasAssumedFilteredOutTimerStarted && dr.GetAreAllUnboundFormulaCellsSet(false))
				AddAssumedFilteredOutRecord(dr);
		}

		// top level filters are evaluated in a deferred fashion
		internal void OnRootFilterCriteriaChanged()
		{
			// Root filter re-evaluation is coalesced into one Send-priority dispatcher call, and
			// only for tree view after initialization.
			if ( null == _pendingFilterCriteriaChanged && this.IsTreeView && this.IsInitialized )
				_pendingFilterCriteriaChanged = this.Dispatcher.BeginInvoke(new Action(() =>
				{ 
					// Cleared first so that a filter change made during this pass schedules a
					// fresh one.
					_pendingFilterCriteriaChanged = null;

					bool hasTreeFilterManager = null != _treeFilterManager;

					if ( hasTreeFilterManager )
						_treeFilterManager.Stop();

					FieldLayout fl = this.DefaultFieldLayout;
					if ( null != fl )
					{
						ResolvedRecordFilterCollection resolvedRecordFilters = this.RecordManager.RecordFiltersResolvedIfAllocated;
						// A running filter manager is always restarted after being stopped. A new
						// one starts only if the root layout has active record filters.
						if ( hasTreeFilterManager || null != resolvedRecordFilters && resolvedRecordFilters.HasActiveFilters( fl ) )
							this.StartAsyncTreeFilterManager( true );
					}
				})
				, DispatcherPriority.Send );
		}

		private void ProcessLayoutUpdatedCallbackList(object sender, EventArgs e)
		{
			// Unsubscribing first makes each wiring run the list once. Copying and clearing before
			// invoking lets callbacks queue new entries without changing the array being walked.
			this.LayoutUpdated -= this.ProcessLayoutUpdatedCallbackList;
			if (null != this._layoutUpdatedCallbacks && this._layoutUpdatedCallbacks.Count > 0)
			{
				GridUtilities.MethodDelegate[] delegatesCopy = this._layoutUpdatedCallbacks.Cast<GridUtilities.MethodDelegate>().ToArray();
				this._layoutUpdatedCallbacks.Clear();

				// The ordering ranks null entries first and delegates whose target is a
				// DataPresenterBase after those with other targets. All other pairs compare equal,
				// so the merge sort's ordering of equal items decides their relative order.
				Comparison<GridUtilities.MethodDelegate> comparison = delegate(GridUtilities.MethodDelegate d1, GridUtilities.MethodDelegate d2)
                {
                    if (d1 == null)
                    {
                        if (d2 != null)
                            return -1;
                        return 0;
                    }

                    if (d2 == null)
                        return 1;

                    if (d1.Target != d2.Target)
                    {
                        if (d1.Target is DataPresenterBase)
                            return 1;

                        if (d2.Target is DataPresenterBase)
                            return -1;
                    }

                    return 0;
                };

				CoreUtilities.SortMergeGeneric(delegatesCopy, CoreUtilities.CreateComparer(comparison));

				foreach (GridUtilities.MethodDelegate d in delegatesCopy)
					d.Invoke();
			}
		}

		internal bool ProcessPendingTreeViewFilterManager(int maxTicksPerSlice)
		{
			// Returns false when there is no tree filter manager or it isn't active. Otherwise the
			// manager processes records within the given tick budget and its result is returned.
			if (null == _treeFilterManager || !_treeFilterManager.IsActive)
				return false;

			return _treeFilterManager.ProcessRecords(maxTicksPerSlice);
		}

		internal void ProcessRecordWithPendingFilterHelper(Record record)
		{
			Record pendingRecord = this._activeRecordWithPendingDirtyFilterState;
			if (null != pendingRecord)
			{
				// A null record flushes whatever record is pending. A different record leaves the
				// pending one untouched.
				if (pendingRecord == record || null == record)
				{
					// The field is cleared before dirtying the filter state, so a re-entrant call
					// finds nothing pending.
					this._activeRecordWithPendingDirtyFilterState = null;

					FieldLayout fl = pendingRecord.FieldLayout;
					if (null != fl && fl.ReevaluateFiltersOnDataChangeResolved)
						pendingRecord.DirtyFilterState();
				}
			}
		}

		internal void QueueNestedContentInitializationRequest(RecordPresenter rp)
		{
			if (null == this._recordsPendingNestedContentInitialization)
				this._recordsPendingNestedContentInitialization = new Queue<RecordPresenter>();

			// LayoutUpdated is wired only when the queue goes from empty to non-empty, giving one
			// subscription per batch. Presenters are dequeued in FIFO order, and duplicates are
			// not filtered.
			if (this._recordsPendingNestedContentInitialization.Count == 0)
				this.WireLayoutUpdated(this.OnLayoutUpdated);

			this._recordsPendingNestedContentInitialization.Enqueue(rp);
		}

		internal void RemoveAssumedFilteredOutRecord(DataRecord dr)
		{
			if ( null == _assumedFilteredOutRecords )
				return;

			// The cache is re-verified only when the record was actually in the set.
			if ( _assumedFilteredOutRecords.Remove( dr ) )
				this.VerifyAssumedFilteredOutCache( );
		}

		internal void RemoveStatusControl(RecordExportStatusControl ctrl)
		{
			if (null != ctrl && null != _dataAreaGrid)
			{
				// The control is removed only if the data area grid is its direct visual parent;
				// otherwise nothing happens.
				if (System.Windows.Media.VisualTreeHelper.GetParent(ctrl) == _dataAreaGrid)
				{
					_dataAreaGrid.Children.Remove(ctrl);
				}
			}
		}

		internal void ResetAllRecordsAutoSizeMaxDepth()
		{
			// -2 is the reset value. OnAutoSizeAllRecordsChanged takes Math.Max against it, so the
			// next layout added with depth 0 sets it to 0.
			_allRecordsAutoSizeMaxDepth = -2;
		}

		internal void ResetGroupBySettings()
		{
			if (this.FieldLayouts != null)
			{
				foreach (FieldLayout fl in this.FieldLayouts)
				{
					// For any layout that groups, only the group-by sort descriptions are removed,
					// so plain sorts stay.
					if (fl.HasGroupBySortFields)
					{
						for (int i = fl.SortedFields.Count - 1; i >= 0; i--)
						{
							if (fl.SortedFields[i].IsGroupBy)
								fl.SortedFields.RemoveAt(i);
						}
					}
				}
			}
		}

		internal void ResetItemsPanel()
		{
			Panel currentPanel = this.CurrentPanel;

			if (null != currentPanel)
			{
				// Passing null discards the cached settings for the list control, so the panel is
				// looked up and cached again on the next VerifyCurrentPanel.
				currentPanel.InvalidateMeasure();
				SetPanelSettings(this._currentRecordListControl, null);
			}

			if (null != DefaultFieldLayout)
				DefaultFieldLayout.Reset();
		}

		internal void ResumeEndEditOnScroll()
		{
			// Pairs with SuspendEndEditOnScroll. The counter is not clamped, so an unmatched
			// resume drives it below zero.
			--_endEditOnScrollSuspendCount;
		}

		internal void ResumeInitializeRecordFor(Record record)
		{
			// The suspended records form a stack: the newest is in the field and older ones are in
			// the list. Resuming the newest pops the last list entry back into the field. For
			// example, Suspend A then Suspend B gives field B and list [A]. Resume B gives field
			// A, and since index was 0 the list is dropped.
			if (record == _initializeRecordSuspendedFor)
			{
				_initializeRecordSuspendedFor = null;

				if (_initializeRecordSuspendedFor_List != null)
				{
					int index = _initializeRecordSuspendedFor_List.Count - 1;
					if (index >= 0)
					{
						_initializeRecordSuspendedFor = _initializeRecordSuspendedFor_List[index];
						_initializeRecordSuspendedFor_List.RemoveAt(index);
					}
					if (index == 0)
					{
						_initializeRecordSuspendedFor_List = null;
					}
				}
			}
			else
			{
				if (_initializeRecordSuspendedFor_List != null)
				{
					// Resuming a record buried in the stack just removes it from the list. A
					// record not suspended at all changes nothing.
					_initializeRecordSuspendedFor_List.Remove(record);
					if (_initializeRecordSuspendedFor_List.Count == 0)
					{
						_initializeRecordSuspendedFor_List = null;
					}
				}
			}
		}

		internal bool SelectNewSelection(Type type, SelectedItemHolder selected)
		{
			// The type is exposed only while the active cell is ending edit mode. The finally
			// clears it even if ending edit throws.
			this._typeBeingSelected = type;
			try
			{
				// Selection is abandoned when the active cell refuses to leave edit mode or a
				// SelectedItemsChanging handler cancels.
				if (this.ActiveCell != null && !this.ActiveCell.EndEditMode())
					return false;
			}
			finally
			{
				this._typeBeingSelected = null;
			}

			SelectedItemsChangingEventArgs e = new SelectedItemsChangingEventArgs(type, selected);
			this.RaiseSelectedItemsChanging(e);
			if (e.Cancel)
				return false;

			this.UpdateSelectedItems(selected);
			SelectedItemsChangedEventArgs e2 = new SelectedItemsChangedEventArgs(type);
			this.RaiseSelectedItemsChanged(e2);

			return true;
		}

		/// <summary>
		/// For internal use.  Should not be called from user code.
		/// </summary>
		private void SetActiveCell(Cell newValue)
		{
			// Throws when called off the owning dispatcher's thread.
			this.VerifyAccess();

			if(newValue == this._activeCell)
			{
				return;
			}

			if ( null != newValue )
			{
				// A cell without a record is ignored silently, while a cell from another presenter
				// throws.
				if ( newValue.Record == null )
				{
					return;
				}

				if ( newValue.Record.DataPresenter != this )
					throw new ArgumentException(GetString("LE_ArgumentException_9"));
			}

			// Set the ActiveRecord first if the new cell is in a 
			// different record than the current active one.
			if (null != newValue && newValue.Record != this.ActiveRecord)
			{
				// Setting ActiveRecord raises its own events and can be refused. In that case
				// _activeCell is resynced from the ActiveCell property and nothing more is done.
				this.ActiveRecord = newValue.Record;
				if (this.ActiveRecord != newValue.Record)
				{
					// if the active record wasn't set then there is nothing
					// more to do so just set the _activeCell field
					this._activeCell = this.ActiveCell;
					return;
				}
			}

			// Marks what is being activated for the duration of the change and is always cleared
			// in the finally.
			_recordOrCellBeingActivated = newValue;

			try
			{
				Cell oldActiveCell = this._activeCell;
				if (null != oldActiveCell)
				{
					// If _activeCell is still set after clearing, the old cell refused
					// deactivation, and the new cell is not activated.
					this.ClearActiveCell(this._forceClearActiveRecord, true);

					if (null != this._activeCell)
						return;
				}
	
				if (null != newValue)
				{
					CellActivatingEventArgs e = new CellActivatingEventArgs(newValue);

					this.RaiseCellActivating(e);

					if (e.Cancel)
					{
						// When activation is canceled, the old cell is still notified if it was
						// cleared, so its state matches the now-empty active cell.
						if (_activeCell != oldActiveCell && oldActiveCell != null)
							oldActiveCell.OnActiveCellChanged();

						return;
					}
				}

				// If we were able to deactivate the old cell and the new active
				// cell wasn't set to null set a strong ref to the cell
				// 
				_activeCell = newValue;

				if (_activeCell != null)
				{
					// The cell is dropped if its record is no longer the active record, which
					// event handlers above could have changed.
					if (_activeRecord == null || _activeRecord != _activeCell.Record)
					{
						_activeCell = null;
					}
					else
					{
						// The cell's presenter is attached only when its record is displayed.
						// Otherwise the cell stays active without one.
						RecordPresenter rp = _activeRecord.AssociatedRecordPresenter;
						if (rp != null)
						{
							Field field = _activeCell.Field;
							CellValuePresenter cp = CellValuePresenter.FromRecordAndField(_activeCell.Record, field);
							if (cp != null)
								_activeCell.AssociatedCellValuePresenterInternal = cp;
						}

						if (_activeCell != null)
							_activeCell.OnActiveCellChanged();
					}
				}

                // The old cell is notified after the new one is installed, so it sees the new
                // active cell.
                if (oldActiveCell != null)
				    oldActiveCell.OnActiveCellChanged();

				if (_activeCell != null)
				{
					CellActivatedEventArgs e = new CellActivatedEventArgs(_activeCell);

					this.RaiseCellActivated(e);
				}
			}
			finally
			{
				_recordOrCellBeingActivated = null;

				// Runs on every exit, including early returns and cancellation. Passing null makes
				// the helper look up the record presenter itself.
				this.SynchronizeIsImeEnabledWithActiveCellEditor( null );
			}
		}

		/// <summary>
		/// For internal use.  Should not be called from user code.
		/// </summary>
		internal void SetActiveRecord(Record record, bool scrollIntoView)
		{
			this.VerifyAccess();

			// Re-activating the same record and activating a disabled record are both silent
			// no-ops.
			if (record == _activeRecord)
				return;

			if (record != null &&
				false == record.IsEnabledResolved)
				return;

			// A forced clear bypasses OnActiveRecordCleared and all activation events, and only
			// notifies the old cell and then the old record.
			if (null == record &&
				_forceClearActiveRecord)
			{
				Record oldActiveRecord = _activeRecord;
				Cell oldActiveCell = _activeCell;
				_activeRecord = null;
				_activeCell = null;

				if (null != oldActiveCell)
					oldActiveCell.OnActiveCellChanged();

				if (null != oldActiveRecord)
					oldActiveRecord.OnActiveRecordChanged();

				return;
			}

			if (record != null && record.DataPresenter != this)
				throw new ArgumentException(GetString("LE_ArgumentException_10"));

			_recordOrCellBeingActivated = record;
			try
			{
				// OnActiveRecordCleared returns false when the old record can't be deactivated,
				// and then the new record is not activated. Scrolling into view is suppressed
				// while _bypassScrollIntoView is set.
				if (this.OnActiveRecordCleared(true))
				{
					this.OnActiveRecordChange(record, scrollIntoView && !this._bypassScrollIntoView);

					if (this.IsSynchronizedWithCurrentItem)
					{
						if (record == null)
						{
							this.RecordManager.SetCurrentItemFromActiveRecord();
                        }
                        else
						{
							// For a non-data record, such as a group-by row, the nearest parent
							// data record stands in. The stack holds the ancestor chain so popping
							// walks from the outermost data record down.
							DataRecord currentRecord = record.RecordType == RecordType.DataRecord ? record as DataRecord : record.ParentDataRecord;
							Stack<DataRecord> stack = new Stack<DataRecord>();
							for (; currentRecord != null; currentRecord = currentRecord.ParentDataRecord)
							{
								stack.Push(currentRecord);
							}
							bool isRootManager = true;
							// With no data record in the chain, only the root manager's current
							// item is updated.
							if (stack.Count == 0)
							{
								this.RecordManager.SetCurrentItemFromActiveRecord();
							}
							else
							{
								do
								{
									currentRecord = stack.Pop();
									RecordManager recordManager = currentRecord.RecordManager;
									// Currency is pushed down level by level and stops at the
									// first manager that can't set its current item.
									if (!recordManager.SetCurrentItemFromActiveRecord())
									{
										break;
									}
									// The outermost manager is skipped for tracking. Nested
									// collection-view managers have their events wired once and
									// are kept in a weak list so they can be unwired later.
									if (isRootManager)
									{
										isRootManager = false;
									}
									else if (recordManager.IsCollectionView)
									{
										bool contains = false;
										if (this._nonRootCurrencyTrackingManagers == null)
										{
											this._nonRootCurrencyTrackingManagers = new Infragistics.Collections.WeakList<RecordManager>();
										}
										else
										{
											contains = this._nonRootCurrencyTrackingManagers.Contains(recordManager);
										}
										if (!contains)
										{
											recordManager.WireCollectionViewEvents();
											this._nonRootCurrencyTrackingManagers.Add(recordManager);
										}
									}
								}
								while (stack.Count > 0);
							}
						}
					}
					// This pruning runs whether or not currency sync is on. Managers that left the
					// active record chain are collected first and then unwired and removed,
					// because the weak list can't be changed while it is enumerated.
					if (this._nonRootCurrencyTrackingManagers != null && this._nonRootCurrencyTrackingManagers.Count > 0)
					{
						List<RecordManager> managersToRemove = null;
						foreach (RecordManager trackedManager in this._nonRootCurrencyTrackingManagers)
						{
							if (!trackedManager.IsInActiveRecordChain)
							{
								if (managersToRemove == null)
								{
									managersToRemove = new List<RecordManager>();
								}
								managersToRemove.Add(trackedManager);
							}
						}
						if (managersToRemove != null)
						{
							for (int count = managersToRemove.Count, index = 0; index < count; index++)
							{
								RecordManager managerToRemove = managersToRemove[index];
                                this._nonRootCurrencyTrackingManagers.Remove(managerToRemove);
								managerToRemove.UnwireCollectionViewEvents();
                            }
                        }
                    }
				}
			}
			finally
			{
				_recordOrCellBeingActivated = null;
			}
		}

		internal static bool SetDefaultValue(
			DataPresenterBase dp, 
			FrameworkElement target, 
			DependencyProperty targetProperty, 
			DependencyProperty sourceProperty, 
			bool extractTargetPropifSourceNotFound)
		{
			// With no presenter, the style comes from the generic resources for the target's type
			// instead of the presenter's defaults. With no style found, the result is false.
			Style defaultStyle = null != dp ? 
				dp.GetDefaultResource(target.GetType(), false) as Style :
				DataPresenterBase.GetGenericResource(target.GetType()) as Style;

			bool result = false;
			if (null != defaultStyle)
			{
				// First tries to copy the style's setter for sourceProperty into targetProperty.
				// If that fails and the flag allows, it falls back to the style's own setter for
				// targetProperty.
				result = Utilities.SetPropertyFromStyle(target, targetProperty, defaultStyle, sourceProperty, true);
				if (false == result)
					if (extractTargetPropifSourceNotFound)
						result = Utilities.SetPropertyFromStyle(target, targetProperty, defaultStyle, targetProperty, true);
			}

			return result;
		}

        internal void SetFieldDragManagerHelper( FieldDragManager fieldDragManager )
        {
            // The manager is stored before the choosers are notified, so each chooser reads the
            // new manager when refreshing its drag state.
            this._fieldDragManager = fieldDragManager;

            var registeredFieldChoosers = this._registeredFieldChoosers;
            if ( null != registeredFieldChoosers )
            {
                foreach ( FieldChooser fc in registeredFieldChoosers )
                    fc.UpdateIsDraggingItemFromDataPresenter( );
            }
        }

        internal bool ShouldDeactivateRecordContainer(Record record)
		{
			// Special records always return false. Permanent retention always returns true for the
			// others.
			if (false == record.IsSpecialRecord)
			{
				if (RecordContainerRetentionMode.RetainDeactivatedContainersPermanently == _cachedRecordContainerRetentionMode)
					return true;
				else
				{
					// There are some scenarios where it is necessary to not cache the
					// record container since otherwise it would contain stale info
					FieldLayout fieldLayout = record.FieldLayout;
					// Otherwise true requires the layout to be initialized after the data source
					// change, its initial records to be loaded and the record to be still valid.
					if (fieldLayout.HasBeenInitializedAfterDataSourceChange && fieldLayout.IsInitialRecordLoaded && record.IsStillValid )
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// For internal use.
		/// </summary>
		internal bool StartFieldDragHelper(Field field, MouseEventArgs e)
		{
			// first try the pending sourceElement
			DependencyObject sourceElement = e.Source as DependencyObject;

			// The LabelPresenter above the event source is tried first. A hit test at the mouse
			// position is the fallback when the source isn't inside one.
			LabelPresenter lp = sourceElement == null ? null : Utilities.GetAncestorFromType(sourceElement, typeof(LabelPresenter), true) as LabelPresenter;

			if (lp == null)
			{
				// next try an actual hit test of the mouse position
				sourceElement = this.InputHitTest(e.GetPosition(this)) as DependencyObject;

				lp = sourceElement == null ? null : Utilities.GetAncestorFromType(sourceElement, typeof(LabelPresenter), true) as LabelPresenter;
			}

			// Dragging starts only from a label showing the given field, and only if the label
			// agrees to start the drag.
			if (lp != null && lp.Field == field)
			{
				if (lp.StartDragHelper(e, false))
					return true;
			}

			return false;
		}

		/// <summary>
		/// For internal use.
		/// </summary>
		internal void SuspendEndEditOnScroll()
		{
			// Every call must be matched by ResumeEndEditOnScroll.
			++_endEditOnScrollSuspendCount;
		}

		internal bool SuspendInitializeRecordFor(Record record)
		{
			// Returns true when the record is already suspended, either on top or in the list, and
			// pushes nothing. Returns false when it is newly pushed.
			if (_initializeRecordSuspendedFor == null)
			{
				_initializeRecordSuspendedFor = record;
			}
			else if (record == _initializeRecordSuspendedFor)
				return true;
			else
			{
				if (_initializeRecordSuspendedFor_List == null)
				{
					_initializeRecordSuspendedFor_List = new List<Record>();
				}
				else if (_initializeRecordSuspendedFor_List.Contains(record))
				{
					return true;
				}

				// The previous top is pushed to the list before the new record replaces it. Resume
				// pops in reverse order.
				_initializeRecordSuspendedFor_List.Add(_initializeRecordSuspendedFor);
				_initializeRecordSuspendedFor = record;
			}

			return false;
		}

		/// <summary>
		/// For internal use.
		/// </summary>
		internal void SynchronizeIsImeEnabledWithActiveCellEditor( RecordPresenter rp )
		{
			// Runs only after initialization, with an active cell whose field resolves to auto
			// edit mode.
			if ( this.IsInitialized && null != _activeCell )
			{
				Field field = _activeCell.Field;
				if ( null != field && field.IsAutoEditModeEnabledResolved )
				{
					if ( null == rp )
						rp = RecordPresenter.FromRecord( _activeCell.Record );

					// Nothing is synced when the active cell's record isn't displayed.
					if ( null == rp )
						return;

					CellValuePresenter cellValuePresenter = CellValuePresenter.FromCell( _activeCell );
					// When the cell has no realized presenter, the field's template record
					// presenter supplies the editor whose IME settings are read.
					if ( null == cellValuePresenter )
						cellValuePresenter = field.Owner.TemplateDataRecordCache.GetCellValuePresenter( field );
					
					if ( null == cellValuePresenter )
						return;

					Editors.ValueEditor editor = cellValuePresenter.Editor;

					if ( null != editor )
					{
						bool isImeEnabled = InputMethod.GetIsInputMethodEnabled( editor );
						InputMethodState preferredImeState = InputMethod.GetPreferredImeState( editor );

						// The editor's IME enabled flag and preferred state are copied to the cell
						// presenter, record presenter, the grid itself and, if present, the cell
						// area.
						SynchronizeImeStateHelper( cellValuePresenter, isImeEnabled, preferredImeState );
						SynchronizeImeStateHelper( rp, isImeEnabled, preferredImeState );
						SynchronizeImeStateHelper( this, isImeEnabled, preferredImeState );

						RecordCellAreaBase cellArea = rp.CellArea;
						if ( null != cellArea )
							SynchronizeImeStateHelper( cellArea, isImeEnabled, preferredImeState );
					}
				}
			}
		}

		private static void SynchronizeImeStateHelper( DependencyObject dpo, bool isImeEnabled, InputMethodState preferredImeState )
		{
			// SetCurrentValue changes the effective value without replacing existing bindings or
			// their value source.
			dpo.SetCurrentValue( InputMethod.IsInputMethodEnabledProperty, isImeEnabled );
			dpo.SetCurrentValue( InputMethod.PreferredImeStateProperty, preferredImeState );
		}

		/// <summary>
		/// For internal use.
		/// </summary>
		internal void ToggleFieldGroupIsCollapsed(FieldGroup group, bool addToUndo)
		{
			// The event raised matches the new state. The undo action, which holds only the group,
			// is added after the handlers run.
			group.IsCollapsed = !group.IsCollapsed;

			if (group.IsCollapsed)
				this.RaiseFieldGroupCollapsed(new FieldGroupCollapsedEventArgs(group));
			else
				this.RaiseFieldGroupExpanded(new FieldGroupExpandedEventArgs(group));

			if (addToUndo && this.IsUndoEnabled)
				this.History.AddUndoActionInternal(new Infragistics.Windows.DataPresenter.FieldGroupExpansionAction(group));
		}

		/// <summary>
		/// For internal use.
		/// </summary>
		internal void ToggleFocusAsync()
		{
			Cell ac = this.ActiveCell;
			// Does nothing unless the active cell is in edit mode.
			if (ac != null && ac.IsInEditMode)
			{
				int? selectionStart = null;
				int? selectionLength = null;
				// The caret and selection of the focused text box are captured before focus moves
				// away, and stay null when there is none.
				TextBox tb = this.GetActiveCellTextBoxWithFocus();
				if (null != tb)
				{
					selectionStart = tb.SelectionStart;
					selectionLength = tb.SelectionLength;
				}
				// The refocus is queued at Render priority before the grid takes focus
				// synchronously, so it runs after the Focus call below has taken effect.
				this.Dispatcher.BeginInvoke(DispatcherPriority.Render, 
					new RefocusActiveCellDelegate(RefocusActiveCell), selectionStart, selectionLength);
				this.Focus();
			}
		}

		/// <summary>
		/// For internal use.
		/// </summary>
		internal Panel VerifyCurrentPanel()
		{
			ListBoxPanelSettings panelSettings;
			Panel newPanel;

			// Without a record list control there is no panel, and null is returned.
			if ( null == _currentRecordListControl )
				return null;

			panelSettings = GetPanelSettings( _currentRecordListControl );
			
			// Get a refernce to the current panel here because calls
			// to GetPanelSettings can cause the CoerceValue() which will 
			// reset the current panel to null and using the property
			// was causing infinate recursion and stack overflow.
			newPanel = _currentRecordListControl.Panel;

			// if the panelSettings.Panel is still up to date there is
			// nothing more to do
			if ( null != newPanel )
			{
				// If the cached settings already point at this panel it is returned unchanged;
				// otherwise the new panel is cached. A null panel is returned as is, without
				// caching.
				if ( null != panelSettings && panelSettings.Panel == newPanel )
					return newPanel;

				// cache the nmew panel
				if ( null != newPanel )
					CachePanelSettings( newPanel, _currentRecordListControl );

			}

			return newPanel;
		}

		/// <summary>
		/// For internal use.
		/// </summary>
		internal void VerifyCurrentPanel(object item, DependencyObject container )
		{
			// if we have the panel already we are done so quit
			if ( null != this.CurrentPanel )
				return;

			// look for a data item
			Visual itemVisual = container as Visual;
			// The container is preferred. The item itself is used only when the container isn't a
			// Visual.
			if ( null == itemVisual )
				itemVisual = item as Visual;

			// find the panel that contains this item
			Panel itemsPanel = null;
			if ( null != itemVisual )
				itemsPanel = Utilities.GetItemsHostFromItem( itemVisual ) as Panel;

			// if found update the cached panel settings
			if ( null != itemsPanel )
			{
				ListBoxPanelSettings panelSettings = null;
				ItemsControl itemsOwner = ItemsControl.GetItemsOwner( itemsPanel );
				if ( null != itemsOwner )
				{
					panelSettings = GetPanelSettings( itemsOwner );
					// Existing settings with a panel are never overwritten; they are cached only
					// when absent or without a panel.
					if ( null == panelSettings || null == panelSettings.Panel )
						this.CachePanelSettings( itemsPanel, itemsOwner );

				}
			}
		}

		/// <summary>
		/// For internal use.
		/// </summary>
		internal void VerifyInternalRecords()
		{
			// Without a current view, InternalRecords is left as it is.
			ViewBase view = this.CurrentViewInternal;
			if (view == null)
				return;

			bool isFlatView = this.IsFlatView;

			ViewableRecordCollection viewableRecords = this.ViewableRecords;

			RecordManager rm = this.RecordManager;

			if (isFlatView)
			{
				FlatScrollRecordsCollection internalRecords = this.InternalRecords as FlatScrollRecordsCollection;

				// In flat view the collection is rebuilt only when the root record manager
				// changed. SetValue also replaces the binding set by the non-flat branch.
				if (internalRecords != null && internalRecords.RecordManager == rm)
					return;

				this.SetValue(DataPresenterBase.InternalRecordsProperty, 
					new FlatScrollRecordsCollection(rm));
			}
			else
			{
				// Outside flat view, InternalRecords simply mirrors ViewableRecords through a
				// one-way binding to this control.
				this.SetBinding(DataPresenterBase.InternalRecordsProperty, 
					Utilities.CreateBindingObject(DataPresenterBase.ViewableRecordsProperty, 
					BindingMode.OneWay, 
					this));
			}
		}

		internal bool VerifyOperationIsAllowed(RoutedEventArgs args)
		{
			UIOperation operation;
			if (args is EditModeStartingEventArgs)
				operation = UIOperation.Edit;
			else if (args is FieldPositionChangingEventArgs)
			{
				FieldPositionChangingEventArgs fpc = args as FieldPositionChangingEventArgs;

				// Only move, visibility and fixing changes are checked. Any other position change
				// reason is allowed.
				switch (fpc.ChangeReason)
				{
					case FieldPositionChangeReason.Moved:
						operation = UIOperation.FieldMoving;
						break;
					case FieldPositionChangeReason.Hidden:
					case FieldPositionChangeReason.Displayed:
						operation = UIOperation.FieldVisibility;
						break;
					case FieldPositionChangeReason.Fixed:
					case FieldPositionChangeReason.Unfixed:
						operation = UIOperation.FieldFixing;
						break;
					default:
						return true;
				}
			}
			else if (args is GroupingEventArgs)
				operation = UIOperation.FieldGrouping;
			else if (args is RecordsDeletingEventArgs)
				operation = UIOperation.DeleteRecord;
			else if ( args is RecordFixedLocationChangingEventArgs )
				operation = UIOperation.RecordFixing;
			else if ( args is RecordFilterChangingEventArgs )
				operation = UIOperation.RecordFiltering;
			else if (args is RecordExpandingEventArgs || args is RecordCollapsingEventArgs)
				operation = UIOperation.RecordExpandCollapse;
			else if (args is SummarySelectionControlOpeningEventArgs)
				operation = UIOperation.FieldSummaries;
			else if (args is SortingEventArgs)
				operation = UIOperation.FieldSorting;
			else if (args is ClipboardPastingEventArgs)
				operation = UIOperation.Paste;
			else
				return true;

			// Argument types not mapped above are always allowed. When an operation is disallowed,
			// the args are canceled if they support it and false is returned.
			if (this.VerifyOperationIsAllowed(operation))
				return true;

			Infragistics.Windows.Controls.Events.CancelableRoutedEventArgs cArgs = args as Infragistics.Windows.Controls.Events.CancelableRoutedEventArgs;

			if (cArgs != null)
				cArgs.Cancel = true;
			else if( args is Infragistics.Windows.DataPresenter.Events.EditModeStartingEventArgs )
				((Infragistics.Windows.DataPresenter.Events.EditModeStartingEventArgs)args).Cancel = true;

			return false;
		}

		#endregion Poublic-Internal

		#endregion

		#endregion
	}
}
