/*
 * Holds the data presenter's internal helpers for deleting records, selection, record activation,
 * resource lookup, operation gating during export and rebuilding generated styles and formats.
 * DeleteSelectedRecords drops records whose selected ancestor will be deleted anyway, then calls
 * DeleteRecords. DeleteRecords either runs as an undoable History action or deletes directly: it
 * raises RecordsDeleting, may show a Yes/No prompt, deletes each record, reselects a neighbor and
 * raises RecordsDeleted. Activation changes raise cancelable activating and deactivating events
 * before _activeRecord is updated, and may scroll and focus the record presenter. Style
 * regeneration can be deferred through the dispatcher; its pending flags live in shared fields and
 * are merged into the next synchronous run.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Infragistics.Windows.DataPresenter.Events;

using System.Windows.Data;
using System.Windows.Markup;
using System.ComponentModel;
using System.Windows.Controls.Primitives;


using Infragistics.Collections;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Calculations;
using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Windows.Internal;

using Infragistics.Windows.Editors;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Automation.Peers.DataPresenter;
using System.Windows.Automation.Peers;
using System.Windows.Threading;
using Infragistics.Windows.Themes;

namespace Infragistics.Windows.DataPresenter
{
	#region DataPresenterBase Class

	/// <summary>
	/// The base class for all controls in the DataPresenter family.
	/// </summary>
	public abstract partial class DataPresenterBase : IGControlBase, IResizeHost, ISelectionHost, Infragistics.Windows.Commands.ICommandHost, Infragistics.Windows.Scrolling.IDeferredScrollHost, IViewPanelInfo, IAutoResizeHost, System.Windows.IWeakEventListener, Infragistics.Controls.ISupportScrollHelper,
		Infragistics.Windows.Reporting.IEmbeddedVisualPaginatorFactory, 
		Infragistics.Windows.DataSources.IAsyncPagingDataSourceConsumer, Infragistics.IComplexFocusableControl
	{
		#region Private Methods

		/// <summary>
		/// With addToUndo set and undo enabled, the deletion is wrapped in a DeleteRecordsAction
		/// and run through History so it can be undone. Otherwise the records are deleted directly,
		/// no undo action is built and the out results are discarded.
		/// </summary>
		internal bool DeleteRecords(System.Collections.Generic.IList<Record> recordList, bool displayPromptMessage, bool addToUndo)
		{
			if (addToUndo && this.IsUndoEnabled)
			{
				DeleteRecordsAction action = new DeleteRecordsAction(this, recordList, displayPromptMessage);

				return this.History.PerformAction(action, null);
			}
			else
			{
				UndeleteRecordsAction undoAction;
				int countDeleted;

				return this.DeleteRecords(recordList, displayPromptMessage, false, out undoAction, out countDeleted);
			}


		}

		/// <summary>
		/// Returns false when nothing is deletable, a RecordsDeleting handler cancels, or the
		/// prompt is declined. Otherwise it returns true, even if single deletes fail and are
		/// reported through RaiseDataError. undoAction is set only when createUndoAction is true,
		/// the event args supply an UndeleteStrategy and at least one record was really deleted.
		/// deletionCount counts the records confirmed deleted.
		/// </summary>
		internal bool DeleteRecords(System.Collections.Generic.IList<Record> recordList, bool displayPromptMessage, bool createUndoAction, out UndeleteRecordsAction undoAction, out int deletionCount)
		{
			// Out parameters must be assigned before any of the early returns below.
			undoAction = null;
			deletionCount = 0;			

			if (recordList == null)
				return false;

			#region Get the list of deletable DataRecords

			// Only DataRecords with CanDelete true are kept; other record kinds are dropped
			// silently. If none qualify, false is returned before any event is raised.
			List<DataRecord> recordsToDelete = new List<DataRecord>();
			foreach (Record record in recordList)
			{
				DataRecord dataRecord = record as DataRecord;
				if (dataRecord != null && dataRecord.CanDelete)
					recordsToDelete.Add(dataRecord);
			}

			if (recordsToDelete.Count == 0)
				return false;

			#endregion Get the list of deletable DataRecords

			#region Raise RecordsDeleting

			// This array is handed to the RecordsDeleting event and is also indexed in step with
			// undeleteRecordInfos below, so its order must not change after this point.
			DataRecord[] undirectlyAffectedRecs = recordsToDelete.ToArray();

			RecordsDeletingEventArgs recordsDeletingArgs = 
				new RecordsDeletingEventArgs(undirectlyAffectedRecs, displayPromptMessage);

			this.RaiseRecordsDeleting(recordsDeletingArgs);

			// A cancelling handler stops everything before any prompt or deletion happens.
			if (recordsDeletingArgs.Cancel)
				return false;

			#endregion Raise RecordsDeleting

			#region Display prompt

			// A handler may change DisplayPromptMessage, so the value is read from the args rather
			// than from the parameter.
			if (recordsDeletingArgs.DisplayPromptMessage)
			{
				string msg;
				string caption;

				// With more than one record the plural prompt is formatted with the count; for
				// example, three records give the multiple-record text with 3 inserted.
				if (recordsDeletingArgs.Records.Count > 1)
				{
					msg = GetString("DeleteMultipleRecordsPrompt", undirectlyAffectedRecs.Length);
					caption = GetString("DeleteRecordsMessageTitle");
				}
				else 
				{
					msg = GetString("DeleteSingleRecordPrompt");
					caption = GetString("DeleteSingleRecordMessageTitle");
				}

				MessageBoxResult messageBoxResult = Utilities.ShowMessageBox(this, msg, caption,
					MessageBoxButton.YesNo, MessageBoxImage.Question);
				
				// Any answer other than Yes aborts with nothing deleted, and RecordsDeleted is not
				// raised.
				if (messageBoxResult != MessageBoxResult.Yes)
					return false;
			}

			#endregion Display prompt

			// The strategy comes only from the event args, so a handler that supplies one is what
			// makes undo information get captured.
			UndeleteRecordsStrategy undeleteStrategy = recordsDeletingArgs.UndeleteStrategy;

			UndeleteRecordsStrategy.RecordInfo[] undeleteRecordInfos = null;
			List<UndeleteRecordsStrategy.RecordInfo> recordsActuallyDeleted = null;
			DescendantRecordInfo childActionUndoInfo = null;

			// Undelete information has to be captured before the records are deleted.
			// undeleteRecordInfos[i] always describes undirectlyAffectedRecs[i].
			if (undeleteStrategy != null && createUndoAction)
			{
				recordsActuallyDeleted = new List<UndeleteRecordsStrategy.RecordInfo>();

				int countWithChildren = 0;

				undeleteRecordInfos = new UndeleteRecordsStrategy.RecordInfo[undirectlyAffectedRecs.Length];

				// The loop also counts the records that have children, so descendant undo
				// information is gathered only when some record has any.
				for (int i = undirectlyAffectedRecs.Length - 1; i >= 0; --i)
				{
					DataRecord rcd = undirectlyAffectedRecs[i];

					UndeleteRecordsStrategy.RecordInfo undeleteInfo = UndeleteRecordsStrategy.RecordInfo.Create(rcd);
					undeleteRecordInfos[i] = undeleteInfo;

					if (rcd.HasChildren)
						countWithChildren++;
				}

				// When the strategy restores descendant actions, History builds a single
				// DescendantRecordInfo for the whole set. Each record's info then attaches its own
				// children from it.
				if (countWithChildren > 0 && undeleteStrategy.RestoreDescendantActions)
				{
					childActionUndoInfo = this.History.CreateUndeleteDescendantInfo(undirectlyAffectedRecs);

					for (int i = 0; i < undirectlyAffectedRecs.Length; i++)
					{
						UndeleteRecordsStrategy.RecordInfo undeleteInfo = undeleteRecordInfos[i];
						// Create may yield null. Such records get no children attached here and
						// are left out of recordsActuallyDeleted below.
						if (undeleteInfo != null)
							undeleteInfo.AddChildren(undirectlyAffectedRecs[i], childActionUndoInfo);
					}
				}
			}			

			#region Delete the records

			#region Get the strategy for selecting afterwards

			// Tracks where selection should land afterwards: the parent RecordManager and sort
			// index of a deleted record that is active or is an ancestor of the active record.
			RecordManager selectionStrategyRecordManager = null;
			int selectionStrategyTargetSortIndex = -1;
			// Read once before the loop, so every record is tested against the record that was
			// active when deletion started.
			Record activeRecord = this.ActiveRecord;

			#endregion Get the strategy for selecting afterwards

			// Records are deleted from last to first, so recordsActuallyDeleted is built in
			// reverse and is flipped after the loop.
			for (int i = undirectlyAffectedRecs.Length - 1; i >= 0; --i)
			{
				DataRecord dataRecord = undirectlyAffectedRecs[i];


				try
				{
					#region Get the RecordManager and SortIndex of the active record

					int adjacentSortIndex = -1;

					// Deleting either the active record or one of its ancestors removes the active
					// record from view, so both cases set the reselection target.
					if (dataRecord.IsActive || (activeRecord != null && dataRecord.IsAncestorOf(activeRecord)))
					{
						selectionStrategyRecordManager = dataRecord.ParentCollection.ParentRecordManager;
						adjacentSortIndex = dataRecord.SortIndex;
					}

					#endregion Get the RecordManager and SortIndex of the active record

					// store this so we can do a proper comparison
					bool originallyWasAddRow = dataRecord.IsAddRecord;
					object originalDataItem = dataRecord.DataItem;

					// Success is judged after the call, not from the call itself. A record counts
					// as deleted if it is flagged deleted, or if it was the add record and
					// afterwards is either the add-record template or holds a different data item
					// than before.
					dataRecord.DeleteHelper();

					// record really was deleted.
					if (dataRecord.IsDeleted || (originallyWasAddRow && 
						(dataRecord.IsAddRecordTemplate || !GridUtilities.AreEqual(dataRecord.DataItem, originalDataItem))))
					{
						// Only records with captured undo information are kept for the undo
						// action, but deletionCount counts every confirmed deletion.
						if (undeleteRecordInfos != null && undeleteRecordInfos[i] != null)
							recordsActuallyDeleted.Add(undeleteRecordInfos[i]);

						deletionCount++;
					}

					#region Set the strategy for selecting afterwards

					// If several records qualify, the one processed last, which is the earliest in
					// the array, sets the final sort index.
					if (adjacentSortIndex >= 0)
					{
						selectionStrategyTargetSortIndex = adjacentSortIndex;
					}

					#endregion Set the strategy for selecting afterwards
				}
				catch (Exception error)
				{
					// A failure on one record is reported as a data error, and the loop goes on
					// with the remaining records.
					this.RaiseDataError(
						dataRecord, 
						null, 
						error, 
						DataErrorOperation.RecordDelete, 
						GetString("DataErrorDeleteRecordUnableToDelete", error.Message));
				}
				

			}

			if (recordsActuallyDeleted != null && recordsActuallyDeleted.Count > 0)
			{
				// the undelete assumes the original order so we'll reverse the list.
				recordsActuallyDeleted.Reverse();

				// The list is in its original order again at this point, which the undelete relies
				// on.
				undoAction = new UndeleteRecordsAction(this, recordsActuallyDeleted, undeleteStrategy);
			}

			#endregion Delete the records

			#region Reselect a neighbor/parent after deleting

			// The record selection is cleared even when no record was actually deleted.
			this.SelectedItems.Records.InternalClear();

			if (selectionStrategyRecordManager != null)
			{
				// Passes the sort index recorded above to the manager that held the deleted active
				// record or ancestor. When no deleted record was or contained the active record,
				// nothing is reselected.
				selectionStrategyRecordManager.ReselectRecordAtSortedIndex(selectionStrategyTargetSortIndex);
			}

			#endregion Reselect a neighbor/parent after deleting

			#region Raise RecordsDeleted

			// Raised once per call after the prompt is accepted, even if every single delete
			// failed.
			this.RaiseRecordsDeleted(new RecordsDeletedEventArgs());

			#endregion Raise RecordsDeleted

			return true;
		}

		/// <summary>
		/// Deletes the current record selection with undo support and returns false when nothing is
		/// selected.
		/// </summary>
		internal bool DeleteSelectedRecords(bool displayPromptMessage)
		{
			if (this.SelectedItems.Records.Count == 0)
				return false;

			// Takes a snapshot of the selection, because deletion clears the selected records.
			Record[] selectedRecords = this.SelectedItems.Records.ToArray();

			var view = this.CurrentViewInternal;

			// Only views that support cross-level selection can hold both a record and its
			// descendants in the selection, so the pruning is needed only there.
			if (view.IsCrossLevelSelectionSupported && selectedRecords.Length > 1)
			{
				var list = new List<Record>(selectedRecords);
				var set = new HashSet<Record>(selectedRecords);

				// remove records whose ancestor is selected as well since they are deleted with it.
				bool isAncestorSelected = false;
				// parentRcd caches the last parent that was checked, so consecutive siblings reuse
				// its result. For example, with A, A1 and A2 selected, the chain is walked once
				// for A1, the result is reused for A2, and both are removed.
				Record parentRcd = null;
				for (int i = 0; i < list.Count; i++)
				{
					var rcd = list[i];
					var parent = rcd.ParentDataRecord;

					if (!object.ReferenceEquals(parent, parentRcd))
					{
						parentRcd = parent;
						isAncestorSelected = false;

						// The walk follows the whole ancestor chain, so a selected grandparent
						// also removes the record.
						for (; parent != null; parent = parent.ParentDataRecord)
						{
							if (set.Contains(parent))
							{
								isAncestorSelected = true;
								break;
							}
						}
					}

					if (isAncestorSelected)
					{
						list.RemoveAt(i);
						// Steps the index back after RemoveAt so the element that moved into slot
						// i is not skipped.
						i--;
					}
				}

				// When nothing was pruned, the original array is kept.
				if (list.Count < selectedRecords.Length)
					selectedRecords = list.ToArray();
			}

			return this.DeleteRecords(selectedRecords, displayPromptMessage, true);
		}

		/// <summary>
		/// Asks each registered field chooser to rebuild its list of fields; null entries in the
		/// weak list are skipped.
		/// </summary>
		internal void DirtyFieldChooserFields()
		{
			WeakList<FieldChooser> fieldChoosers = _registeredFieldChoosers;

			if (fieldChoosers != null)
			{
				foreach (FieldChooser fc in fieldChoosers)
				{
					if (fc != null)
						fc.ReInitializeCurrentFields();
				}
			}
		}

		/// <summary>
		/// Returns whatever the active cell's EndEditMode returns. When no cell is in edit mode it
		/// returns true, so callers can read true as "no edit is pending".
		/// </summary>
		internal bool EndEditMode(bool acceptChanges, bool force)
		{
			Cell activeCell = this.ActiveCell;

			if (activeCell != null && activeCell.IsInEditMode)
				return activeCell.EndEditMode(acceptChanges, force);
			else
				return true;
		}

		/// <summary>
		/// Forwards a CalculateAllFormulas notification to the calculation adapter through
		/// GridUtilities.
		/// </summary>
		internal void EnsureAllFormulasCalculated()
		{
			GridUtilities.NotifyCalcAdapter(this, this, "CalculateAllFormulas",
				null);
		}

		/// <summary>
		/// A non-null entry in the theme-registered set wins. A null entry is returned as is when
		/// walkResourceChain is false; otherwise lookup falls back to FrameworkElement.FindResource
		/// with the type as key, which throws if nothing is found.
		/// </summary>
		internal object FindResourceForStylingPoint(Type elementType, bool walkResourceChain)
		{
			if (_themeRegistered_DP_ResourceSet != null && _themeRegistered_DP_ResourceSet.Contains(elementType))
			{
				object result = _themeRegistered_DP_ResourceSet[elementType];

				if (result != null || walkResourceChain == false)
					return result;
			}

			return this.FindResource(elementType);
		}

		/// <summary>
		/// An iterator that hands out records assumed to be filtered out until unbound formula
		/// fields used in filter criteria finish calculating. Nothing is yielded while
		/// _assumedFilteredOutTimer is non-null.
		/// </summary>
		internal IEnumerator<DataRecord> GetAssumedFilteredOutRcds()
		{
			// The flag is set only when a timer is actually started. When no qualifying field
			// exists, this check is repeated on every call.
			if (_wasAssumedFilteredOutTimerStarted == false)
			{
				RecordManager rm = this.RecordManager;

				if (rm != null && rm.FieldLayout != null && rm.FieldLayout.AssumeFilteredOutUntilInitialCalculationsCompleteResolved)
				{
					bool hasUnboundFormulaFieldInFilterCriteria = false;
					
					if (rm.FieldLayout.Fields.UnboundFieldsWithFormulasCount > 0)
					{
						foreach (Field field in rm.FieldLayout.Fields.UnboundFields)
						{
							FieldCalculationSettings calcSettings = field.CalculationSettings;

							if (calcSettings != null && calcSettings.HasFormula && rm.IsFieldUsedinFilterCriteria(field))
							{
								hasUnboundFormulaFieldInFilterCriteria = true;
								break;
							}
						}
					}

					if (hasUnboundFormulaFieldInFilterCriteria)
					{
						// At ApplicationIdle priority, ticks are processed only once the
						// dispatcher has no higher-priority work. Combined with the 20 ms
						// interval, this lets the initial calculations settle first.
						this._assumedFilteredOutTimer = new DispatcherTimer(DispatcherPriority.ApplicationIdle);
						this._wasAssumedFilteredOutTimerStarted = true;

						this._assumedFilteredOutTimer.Interval = new TimeSpan(0, 0, 0, 0, 20);

						this._assumedFilteredOutTimer.Tick += new EventHandler(OnAssumedFilteredOutTimerTick);

						this._assumedFilteredOutTimer.Start();
					}
				}
			}

			if (this._assumedFilteredOutTimer == null && _assumedFilteredOutRecords != null && _assumedFilteredOutRecords.Count > 0)
			{
				int rcdsReturned = 0;
				// The cap is the smaller of the constant and the current queue length. Pending
				// records are always yielded in full and count toward it: if the cap works out to
				// 5 and 3 records are pending, only 2 more are dequeued.
				int maxRcdsToReturn = Math.Min(
					DataPresenterBase.MAX_PENDING_ASSUMED_FILTERED_OUT_RCSDS, 
					this._assumedFilteredOutRecordsQueue.Count);

				// Walks backward so RemoveAt(i) does not disturb entries not yet visited. Records
				// whose unbound formula cells are all set are released.
				// RemoveAssumedFilteredOutRecord may null the whole set, which ends the iteration.
				for (int i = _assumedFilteredOutRecordsPending.Count - 1; i >= 0; i--)
				{
					DataRecord record = _assumedFilteredOutRecordsPending[i];

					if (record.GetAreAllUnboundFormulaCellsSet(false))
					{
						this.RemoveAssumedFilteredOutRecord(record);

						if (this._assumedFilteredOutRecords == null)
							yield break; // we've completed now
					}

					// Drops from pending any record that is no longer in the set, whether it was
					// released just now or removed elsewhere.
					if (!_assumedFilteredOutRecords.Contains(record))
					{
						_assumedFilteredOutRecordsPending.RemoveAt(i);
					}
				}

				// The count is captured so that only records pending before this pass are yielded
				// by this loop.
				int currentPendingCount = this._assumedFilteredOutRecordsPending.Count;

				for (int i = 0; i < currentPendingCount; i++)
				{
					DataRecord ret = this._assumedFilteredOutRecordsPending[i];
					rcdsReturned++;

					yield return ret;
				}

				// now the remainder will just have stuff thrown into a queue so if
				// we haven't returned enough records yet we will walk the queue
				//
				while (rcdsReturned < maxRcdsToReturn && this._assumedFilteredOutRecordsQueue.Count > 0)
				{
					// Dequeued records that are null or no longer in the set are discarded. The
					// rest move to pending, so they are rechecked on the next call.
					DataRecord ret = this._assumedFilteredOutRecordsQueue.Dequeue();

					if (ret == null || _assumedFilteredOutRecords.Contains(ret) == false)
						continue;

					this._assumedFilteredOutRecordsPending.Add(ret);
					rcdsReturned++;

					yield return ret;
				}

				// As with any C# iterator, this line runs only if the caller enumerates to the
				// end.
				this.VerifyAssumedFilteredOutCache();
			}
		}

		/// <summary>
		/// Passes null as the first argument of the three-argument overload.
		/// </summary>
		internal IEnumerable<Record> GetCrossLevelRecordsInRange(Record startingRecord, bool forward)
		{
			return this.GetCrossLevelRecordsInRange(null, startingRecord, forward);
		}

		/// <summary>
		/// When a theme resource set is registered, it is searched with the optional walk up the
		/// resource chain. Otherwise only the static generic sets are searched.
		/// </summary>
		internal object GetDefaultResource(Type key, bool walkResourceChain)
		{
			if (this._themeRegistered_DP_ResourceSet != null)
				return this.FindResourceForStylingPoint(key, walkResourceChain);

			return GetGenericResource(key);
		}

		/// <summary>
		/// Returns null when the presenter's field layout is missing or does not enable fixed
		/// fields; otherwise the current view decides.
		/// </summary>
		internal FixedFieldInfo GetFixedFieldInfo(RecordPresenter rp)
		{
			if (rp.FieldLayout == null || !rp.FieldLayout.IsFixedFieldsEnabled)
				return null;

			return this.CurrentViewInternal.GetFixedFieldInfo(rp);
		}

		/// <summary>
		/// Returns null when the view does not support grouping, or when an async paging source
		/// cannot group. In DefaultFieldLayoutOnly mode, allocation is done by returning the
		/// GroupByArea property rather than the field. Other modes create a GroupByAreaMulti here
		/// on demand. With location None nothing is allocated and the existing field, possibly
		/// null, is returned.
		/// </summary>
		internal GroupByAreaBase GetGroupByAreaResolved(bool allocateIfNecessary)
		{
			ViewBase view = this.CurrentViewInternal;

			if (view != null && view.IsGroupBySupported == false)
				return null;

			if (this.IsDataSourceAsyncPaging && ((System.ComponentModel.ICollectionView)this.AsyncPagingDataSource).CanGroup == false)
				return null;

			if (GroupByAreaMode.DefaultFieldLayoutOnly == this.GroupByAreaMode)
			{
				if (null == _groupByArea && allocateIfNecessary && this.GroupByAreaLocation != GroupByAreaLocation.None)
					return this.GroupByArea;
				else
					return _groupByArea;
			}
			else 
			{
				if (_groupByAreaMulti == null && allocateIfNecessary && this.GroupByAreaLocation != GroupByAreaLocation.None)
					this.GroupByAreaMulti = new GroupByAreaMulti();

				return _groupByAreaMulti;
			}
		}

		/// <summary>
		/// Checks the DataPresenter, Primitives and Editors generic sets in that order; the first
		/// set containing the key wins, and null is returned when none does.
		/// </summary>
		internal static object GetGenericResource(Type key)
		{
			if (DataPresenterGeneric.Instance.Contains(key))
				return DataPresenterGeneric.Instance[key];

			if (PrimitivesGeneric.Instance.Contains(key))
				return PrimitivesGeneric.Instance[key];

			if (EditorsGeneric.Instance.Contains(key))
				return EditorsGeneric.Instance[key];

			return null;
		}

		/// <summary>
		/// Resolution order: field layout settings, then the presenter's FieldLayoutSettings, then
		/// the kind of template generator. A grid view generator gives false, any other generator
		/// gives true, and no generator gives false.
		/// </summary>
		internal bool GetHighlightPrimaryFieldResolved(FieldLayout layout)
		{
			HighlightPrimaryField mode = HighlightPrimaryField.Default;

			// if we have a specific field layout, check whether it has settings
			// with a non-default value
			if (layout != null)
			{
				if (layout.HasSettings)
					mode = layout.Settings.HighlightPrimaryField;
			}

			// if it is still default, check the DP settings
			if (mode == HighlightPrimaryField.Default && this.HasFieldLayoutSettings)
				mode = this.FieldLayoutSettings.HighlightPrimaryField;

			// Example: with Default at both settings levels and a layout whose generator is a
			// GridViewFieldLayoutTemplateGenerator, the result is false.
			switch (mode)
			{
				case HighlightPrimaryField.Highlight:
					return true;
				case HighlightPrimaryField.SameAsOtherFields:
					return false;
				default:
					// now get the field layout template from the view
					if (null == layout)
						layout = this.DefaultFieldLayout;

					// layout is still null when no layout was passed and no default field layout
					// exists; the result is then false.
					if (null != layout)
					{
						FieldLayoutTemplateGenerator gen = layout.StyleGenerator;
						if (null != gen)
						{
							// the default is tricky so we'll default based on the type of field layout template.
							// if were not using a GridViewFieldLayout then we'll go with true and if we are 
							// using a GridViewFieldLayout then we'll go with false
							//
							if (gen is GridViewFieldLayoutTemplateGenerator)
								return false;
							else
								return true;
						}
					}


					return false;
			}
		}

		internal static string GetString(string name)
		{
			return GetString(name, null);
		}

		/// <summary>
		/// A null args array is passed on to SR.GetString unchanged.
		/// </summary>
		internal static string GetString(string name, params object[] args)
		{
			return SR.GetString(name, args);
		}

		/// <summary>
		/// _logicalChildren records what was added to the logical tree, so adding the same object
		/// again does nothing.
		/// </summary>
		internal void InternalAddLogicalChild(object child)
		{
			// Don't add the child if we already did so.
			//
			if (this._logicalChildren.Contains(child))
				return;

			base.AddLogicalChild(child);
			this._logicalChildren.Add(child);
		}

		/// <summary>
		/// Builds a new root RecordListControl and items panel only when none exists yet or the
		/// view wants a different panel type. It does nothing before the template has supplied the
		/// content site grid.
		/// </summary>
		internal void InitializeItemsPanel()
		{
			// If our template hasn't been applied then we shouldn't try to access the
			// content site grid.
			//
			if (_contentSiteGrid == null)
				return;

			ViewBase view = this.CurrentViewInternal;

			Type panelType = view.ItemsPanelType;

            // The view's panel type must be a concrete Panel subclass; otherwise an
            // ArgumentException is thrown.
            if (panelType.IsAbstract || !typeof(Panel).IsAssignableFrom(panelType))
                throw new ArgumentException(DataPresenterBase.GetString("LE_ArgumentException_8"));

			// Only do this if we don't have one or if the ItemsPanel type doesn't match
			// the panel type to be created.
			// 
			if (null == _itemsPanel || _itemsPanel.VisualTree.Type != panelType)
			{
				// An existing root list means the view is changing, so grouping is cleared and the
				// group-by area style version is bumped.
				RecordListControl oldRlc = _rootRecordListControl;

				// clear the group by when the view changes
				if (null != oldRlc)
				{
					this.ClearGroupBy();

					this.BumpGroupByAreaStyleVersion();
				}

				// Removes the old control's ItemsPanel binding so it no longer follows this
				// presenter's ItemsPanel property.
				if (_currentRecordListControl != null)
					BindingOperations.ClearBinding(_currentRecordListControl, RecordListControl.ItemsPanelProperty);

				// The root and current list controls are set to the same new control.
				_rootRecordListControl = _currentRecordListControl = new RecordListControl(this, true);
				
				_itemsPanel = InitializeRecordListControlPanel(this._currentRecordListControl, panelType);

				// ItemsPanel is written through its read-only key. The new list control binds to
				// it one-way, so later changes to the property reach the control.
				SetValue(DataPresenterBase.ItemsPanelPropertyKey, _itemsPanel);

				this._currentRecordListControl.SetBinding(RecordListControl.ItemsPanelProperty,
					Utilities.CreateBindingObject(ItemsPanelProperty, System.Windows.Data.BindingMode.OneWay, this));


				this._currentRecordListControl.InvalidateMeasure();

				UpdateScrollBarVisibility();

				// propagate the scrollbar visibilities as well.
				//
				this._currentRecordListControl.SetBinding(RecordListControl.HorizontalScrollBarVisibilityProperty,
					Utilities.CreateBindingObject(DataPresenterBase.HorizontalScrollBarVisibilityProperty, System.Windows.Data.BindingMode.OneWay, this));

				this._currentRecordListControl.SetBinding(RecordListControl.VerticalScrollBarVisibilityProperty,
					Utilities.CreateBindingObject(DataPresenterBase.VerticalScrollBarVisibilityProperty, System.Windows.Data.BindingMode.OneWay, this));
			}
		}

		internal void InternalRemoveLogicalChild(object child)
		{
			// RemoveLogicalChild is called for any child that is not a DependencyObject, or when
			// this control is the child's logical parent. The tracking list entry is removed
			// either way.
			DependencyObject dobj = child as DependencyObject;

			// Only remove the logical child if we are its logical parent.
			if (null == dobj || LogicalTreeHelper.GetParent(dobj) == this)
				base.RemoveLogicalChild(child);

			// We always want to remove the child from the _logicalChildren collection.
			if (this._logicalChildren.Contains(child))
				this._logicalChildren.Remove(child);
		}

		/// <summary>
		/// Returns true when the selection changed, was already as requested, or was deferred.
		/// Returns false when the item is not selectable or the change was cancelled.
		/// </summary>
		internal bool InternalSelectItem(ISelectableItem item, bool clearExistingSelection, bool select)
		{
			// If a deleted record is being selected and deleted records can be resurrected then
			// we defer its selection.
			//
			if (select && !clearExistingSelection)
			{
				DataRecord dataRcd = item as DataRecord;

				// Selecting a deleted record that the manager can resurrect is queued. The first
				// request creates the list and posts one Send-priority callback; later requests
				// only append. The callback selects the records that are no longer deleted and are
				// still valid.
				if (dataRcd != null && dataRcd.IsDeleted && this.RecordManager.CanResurrectDeletedRecords)
				{
					VerifyActiveRecordNotDeleted();

					if (this._deletedRecordsPendingSelection != null)
					{
						this._deletedRecordsPendingSelection.Add(dataRcd);
					}
					else
					{
						this._deletedRecordsPendingSelection = new List<DataRecord>();
						this._deletedRecordsPendingSelection.Add(dataRcd);

						this.Dispatcher.BeginInvoke((Action)delegate()
						{
							if (this._deletedRecordsPendingSelection == null)
								return;

							List<DataRecord> toSelect = this._deletedRecordsPendingSelection;
							// The field is cleared before iterating, so selections made during the
							// callback start a new batch.
							this._deletedRecordsPendingSelection = null;

							toSelect.ForEach(delegate(DataRecord selRow)
							{
								// Only select if the record is not deleted and is still valid.
								if (!selRow.IsDeleted && selRow.IsStillValid)
								{
									// This recursive call takes the normal path, because the
									// record is no longer deleted.
									this.InternalSelectItem(selRow, false, true);
								}
							});
						}, DispatcherPriority.Send);
					}
					return true;
				}
			}

			// For an item that cannot be selected, existing selections of the same type are
			// cleared only when clearExistingSelection is set, and false is returned.
			if (item != null && !item.IsSelectable)
			{
				if (clearExistingSelection)
					this.ClearSelectedItemsOfType(item);

				return false;
			}

			// An item that is already selected and present in the collection needs no change.
			if (!clearExistingSelection && select && item.IsSelected	&&
			    this._selectedItems != null && this.SelectedItems.IsItemInCollection(item))
			{
			    return true;
			}

			// When adding to the selection, an item incompatible with the current selection first
			// clears all selected items of its type; the rules are in
			// IsItemSelectableWithCurrentSelection.
			if (!clearExistingSelection && !this.IsItemSelectableWithCurrentSelection(item))
				this.SelectedItems.ClearItemsOfType(item);

			// The resulting selection is computed first. If it matches the current selection for
			// this item type, true is returned without raising any selection change.
			DataPresenterBase.SelectedItemHolder itemHolder
				= this.CalculateNewSelection(item, clearExistingSelection, select);

			if (_selectedItems != null &&
				_selectedItems != null &&
				item != null &&
				_selectedItems.IsSelectionSameForItemType(item.GetType(), itemHolder))
				return true;

			// SelectNewSelection returns false when the change is cancelled.
			bool cancelled = !this.SelectNewSelection(item.GetType(), itemHolder);

			if (cancelled)
				return false;

			return true;
		}

		/// <summary>
		/// The range variant skips the deleted-record deferral and the selectable checks, and goes
		/// straight to computing and applying the range.
		/// </summary>
		internal bool InternalSelectRange(ISelectableItem item, bool clearExistingSelection, bool select)
		{
			DataPresenterBase.SelectedItemHolder itemHolder
				= this.CalculateNewSelectionRange(item, clearExistingSelection, select);

			bool? cancelled = !this.SelectNewSelection(item.GetType(), itemHolder);

			if (cancelled == true)
				return false;

			return true;
		}

		/// <summary>
		/// Used internally to let providers and caches know that formattings have been 
		/// modified (usually via the style properties).
		/// </summary>
		internal void InvalidateFormatSettings()
		{
			// Commits any edit in progress, forcing the end, before the layouts are reset.
			this.EndEditMode(true, true);

			FieldLayout layout = this.DefaultFieldLayout;

			ViewBase view = this.CurrentViewInternal;

			if (layout != null)
			{
				// The default layout is reset. When a panel exists, it is also reinitialized from
				// the view's template generator.
				layout.OnCurrentViewChanged(true);
				layout.Reset();

				Panel itemsPanel = this.CurrentPanel;

				bool layoutIsInitialized = layout.IsInitialized;

				if (itemsPanel != null)
				{
					itemsPanel.InvalidateMeasure();

					FieldLayoutTemplateGenerator styleGenerator = view.GetFieldLayoutTemplateGenerator(layout);
					if (styleGenerator != null)
					{
						layout.Initialize(styleGenerator);
						// A freshly reinitialized layout does not need a version bump. Only a
						// layout that was already initialized and was not reinitialized gets
						// InternalVersion incremented.
						layoutIsInitialized = false;
					}
				}

				if (layoutIsInitialized) // is initialized
					layout.InternalVersion += 1;

				// do specialRecords too
				layout.BumpSpecialRecordsVersion();

				// now cascade to child field layouts if there are any
				if (this.FieldLayouts.Count > 1)
				{
					// The other layouts get the same reset and reinitialization even without a
					// panel, but no InternalVersion bump.
					foreach (FieldLayout fl in this.FieldLayouts)
					{
						if (fl != layout)
						{
							fl.OnCurrentViewChanged(true);
							fl.BumpSpecialRecordsVersion();

							fl.Reset();

							FieldLayoutTemplateGenerator styleGenerator = view.GetFieldLayoutTemplateGenerator(fl);
							if (styleGenerator != null)
							{
								fl.Initialize(styleGenerator);
							}
						}
					}
				}
			}

			// Group-by settings are reset last, after every layout has been rebuilt.
			ResetGroupBySettings();
		}

		/// <summary>
		/// Used to regenerate generated styles including group by area styles, area field headers
		/// and field layout styles.
		/// </summary>
		internal void InvalidateGeneratedStyles(bool bumpVersion, bool clearGroupBy)
		{
			// The two-argument form always regenerates templates.
			this.InvalidateGeneratedStyles(bumpVersion, clearGroupBy, true);
		}

		internal void InvalidateGeneratedStyles(bool bumpVersion, bool clearGroupBy, bool regenerateTemplates)
		{
			// We don't need to do this yet since we have no field layouts.
			//
			if (this.HasFieldLayouts == false)
				return;

			// Grouping is cleared before edit mode ends and before styles are rebuilt.
			if (clearGroupBy)
				this.ClearGroupBy();

			// exit edit mode before we redo anything
			this.EndEditMode(true, true);

			// Drops any pending active record presenter before the styles it depends on are
			// regenerated.
			this.ClearPendingActiveRecordPresenter();

			// If we have a pending regen request that didn't yet execute, we need to
			// honor it.
			//
			bool invalidateTemplates;

			// A deferred request that has not run yet is folded in here. Unless it explicitly
			// asked not to invalidate templates (false), templates are regenerated; a null flag
			// counts as yes.
			if (this._invalidateGeneratedStylesPending)
			{
				bool? invalidateTemplatesWithPendingGeneratedStyles = this._invalidateTemplatesWithPendingGeneratedStyles;

				if (invalidateTemplatesWithPendingGeneratedStyles != false)
					regenerateTemplates = true;
			}

			// Templates are invalidated whenever a request was pending. For example, a pending
			// request with false and regenerateTemplates false still gives invalidateTemplates
			// true, while regenerateTemplates stays false.
			invalidateTemplates = regenerateTemplates || this._invalidateGeneratedStylesPending;

			// clear the flag in case we do regen now
			this._invalidateTemplatesWithPendingGeneratedStyles = null;
			// Both flags are cleared before regenerating, so any request made during regeneration
			// is treated as a new one.
			this._invalidateGeneratedStylesPending = false;

			FieldLayouts.InvalidateGeneratedStyles(bumpVersion, regenerateTemplates, false,
				invalidateTemplates);

			Panel panel = this.CurrentPanel;

			if (panel != null)
			{
				// The measure is invalidated and the records-in-view version bumped only when a
				// current panel exists.
				panel.InvalidateMeasure();

				// Need to bump this as well to notify any dependents.
				//
				this.BumpRecordsInViewVersion();
			}
		}

		/// <summary>
		/// Posts a deferred request to invalidate the generated styles.
		/// </summary>
		internal void InvalidateGeneratedStylesAsync(bool invalidateTemplates = true)
		{
			// We don't need to regenerate the styles if we've never created any.
			//
			if (this._haveAnyTemplatesBeenGenerated == false)
				return;

			// cache this until the next time we regen
			if (this._invalidateTemplatesWithPendingGeneratedStyles != true)
				this._invalidateTemplatesWithPendingGeneratedStyles = invalidateTemplates;

			// A true template flag, merged above, stays true until regeneration runs: calls with
			// false then true, or true then false, both leave true. A request that is already
			// posted is not posted again.
			if (this._invalidateGeneratedStylesPending)
				return;

			// A synchronous control regenerates immediately and never sets the pending flag.
			if (this.IsSynchronousControl)
			{
				this.InvalidateGeneratedStyles(true, false, invalidateTemplates);
				return;
			}

			// Posted at Normal priority. The pending flag set afterwards blocks duplicate posts
			// until the regeneration runs.
			this.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
				new GridUtilities.MethodDelegate(this.OnInvalidateGeneratedStyles));

			this._invalidateGeneratedStylesPending = true;
		}

		/// <summary>
		/// ScrollVersion is bumped even when there is no panel whose measure can be invalidated.
		/// </summary>
		internal void InvalidateItemsHost()
		{
			Panel itemsHost = CurrentPanel;

			if (itemsHost != null)
				itemsHost.InvalidateMeasure();

			this.ScrollVersion++;
		}

		/// <summary>
		/// Indicates whether a particular routed event is being suppressed locally.
		/// </summary>
		/// <param name="routedEvent">The routed event to be checked</param>
		/// <returns>True if the routed event is being suppressed</returns>
		internal bool IsEventSuppressed(RoutedEvent routedEvent)
		{
			// Without a suppression list, no event is suppressed.
			if (this._suppressedEvents == null)
				return false;

			return this._suppressedEvents.IsEventSuppressed(routedEvent);
		}

		internal bool IsInitializeRecordSuspendedFor(Record record)
		{
			// A record is suspended if it is either the single suspended record or a member of the
			// suspended list.
			return this._initializeRecordSuspendedFor == record || (this._initializeRecordSuspendedFor_List != null && this._initializeRecordSuspendedFor_List.Contains(record));
		}

		/// <summary>
		/// Checks whether an item may join the existing selection; an empty selection of the item's
		/// kind accepts anything.
		/// </summary>
		internal bool IsItemSelectableWithCurrentSelection(ISelectableItem item)
		{
			Record record = item as Record;

			if (record != null)
			{
				// The first selected record is the reference for compatibility. Without
				// cross-level support, a record must share its field layout and nesting depth.
				if (this.SelectedItems.Records.Count < 1)
					return true;

				if (this.CurrentViewInternal.IsCrossLevelSelectionSupported)
					return true;

				if (this.SelectedItems.Records[0].FieldLayout != record.FieldLayout)
					return false;

				return record.NestingDepth == this.SelectedItems.Records[0].NestingDepth;
			}

			Cell cell = item as Cell;

			if (cell != null)
			{
				if (this.SelectedItems.Cells.Count < 1)
					return true;

				// Cells from another field owner are allowed only with cross-level selection.
				// Mixing cells of add-record templates with normal records is rejected even with
				// cross-level selection.
				if (this.SelectedItems.Cells[0].Field.Owner != cell.Field.Owner && false == this.CurrentViewInternal.IsCrossLevelSelectionSupported )
					return false;

				if (GridUtilities.IsAddRecordTemplate(this.SelectedItems.Cells[0].Record) != GridUtilities.IsAddRecordTemplate(cell.Record))
					return false;

				// If cross-level selection is supported by 
				// the view then don't impose the below restriction.
				// 
				if (this.CurrentViewInternal.IsCrossLevelSelectionSupported)
					return true;

				return this.SelectedItems.Cells[0].Record.NestingDepth == cell.Record.NestingDepth;
			}

            Field field = item as Field;

            if (field != null)
            {
                // Fields can be added only when they share the owner of the first selected field.
                if (this.SelectedItems.Fields.Count < 1)
                    return true;

                return this.SelectedItems.Fields[0].Owner == field.Owner;
            }

			// Item types other than records, cells and fields are not restricted.
			return true;
		}

		internal bool IsFixedFieldsSupportedResolved
		{
			get
			{
				ViewBase view = this.CurrentViewInternal;

				// Fixed fields also require the view to have a logical orientation.
				return null != view && view.IsFixedFieldsSupported && view.HasLogicalOrientation;
			}
		}

		internal bool IsFixedRecordsSupportedResolved
		{
			get
			{
				ViewBase view = this.CurrentViewInternal;
				return null != view && view.IsFixedRecordsSupported;
			}
		}

		internal bool IsFilterRecordSupportedResolved
		{
			get
			{
				ViewBase view = this.CurrentViewInternal;
				return null != view && view.IsFilterRecordSupported;
			}
		}

		/// <summary>
		/// Determines whether the specified operation is allowed.
		/// </summary>
		/// <param name="operation">The operation for which to check the status</param>
		/// <returns>True if the operation is allowed; otherwise false.</returns>
		/// <remarks>
		/// <para class="body">While exporting is progressing the export status of the 
		/// data presenter may be modified to indicate that a given operation is
		/// not permitted until the export is complete.</para>
		/// </remarks>
		internal bool IsOperationAllowed(UIOperation operation)
		{
			// While the export status is anything but Ready, copying is allowed and editing-style
			// operations are blocked. Field layout operations are allowed only when the status is
			// Exporting. An unknown operation only triggers a debug failure and falls through to
			// true.
			if (this._cachedExportStatus != RecordExportStatus.Ready)
			{
				switch (operation)
				{
					case UIOperation.Copy:
					case UIOperation.CopyWithHeaders:
						return true;

					case UIOperation.ClearCellContents:
					case UIOperation.Edit:
					case UIOperation.FieldGrouping:
					case UIOperation.Paste:
					case UIOperation.RecordResizing:
					case UIOperation.RecordFixing:
					case UIOperation.RecordFiltering:
					case UIOperation.RecordExpandCollapse:
					case UIOperation.DeleteRecord:
					case UIOperation.Undo:
						return false;

					case UIOperation.FieldMoving:
					case UIOperation.FieldFixing:	
					case UIOperation.FieldVisibility:
					case UIOperation.FieldResizing:
					case UIOperation.FieldAutoSizing:
					case UIOperation.FieldSorting:
					case UIOperation.FieldSummaries:
						// For example, FieldSorting is allowed when the status is Exporting but
						// blocked under any other non-Ready status.
						return this._cachedExportStatus == RecordExportStatus.Exporting;
					default:
						Utilities.DebugFail("Unknown operation:" + operation.ToString());
						break;
				}
			}

			return true;
		}

		/// <summary>
		/// Returns false for a null record, when RecordActivating is cancelled, or when the active
		/// record is cleared during notification or scrolling.
		/// </summary>
		internal bool OnActiveRecordChange(Record newActiveRecord, bool scrollIntoView)
		{
			if (newActiveRecord == null)
				return false;

			RecordActivatingEventArgs e = new RecordActivatingEventArgs(newActiveRecord);
			this.RaiseRecordActivating(e);
			if (e.Cancel) return false;

			// The field is set before the public property, so code reacting to the property change
			// sees the same record.
			this._activeRecord = newActiveRecord;

			// Immediately update the ActiveRecord public property.
			//
			this.ActiveRecord = _activeRecord;

            if (_activeRecord != null)
            {	
                // OnActiveRecordChanged can clear _activeRecord, so the field is checked again
                // afterwards.
                _activeRecord.OnActiveRecordChanged();
                if (_activeRecord == null)
					return false;
            }

			RecordActivatedEventArgs e1 = new RecordActivatedEventArgs(newActiveRecord);
			this.RaiseRecordActivated(e1);

            if (_activeRecord != null)
            {	
                RecordPresenter activeRecordPresenter = _activeRecord.AssociatedRecordPresenter;

                // Scrolling is skipped when the far edge already fits. For example, with a
                // vertical layout, a presenter at Y=300 that is 40 high in a 400-high host ends at
                // 340, which is 400 or less, so no scroll happens. Only the bottom or right edge
                // is compared.
                if (null != activeRecordPresenter && activeRecordPresenter.IsVisible)
                {
                    System.Windows.Controls.ScrollContentPresenter scrollHost 
                        = Utilities.GetAncestorFromType(activeRecordPresenter, typeof(System.Windows.Controls.ScrollContentPresenter), false) as System.Windows.Controls.ScrollContentPresenter;

                    if (null != scrollHost)
                    {
                        FieldLayout fieldLayout = _activeRecord.FieldLayout;

						Point presenterOffset = activeRecordPresenter.TranslatePoint(new Point(0, 0), scrollHost);

                        // Don't scroll if the record already fits within the scrollable area.
						//
						if (!fieldLayout.IsHorizontal && (presenterOffset.Y + activeRecordPresenter.ActualHeight <= scrollHost.ActualHeight))
							scrollIntoView = false;
						else if (fieldLayout.IsHorizontal && (presenterOffset.X + activeRecordPresenter.ActualWidth <= scrollHost.ActualWidth))
							scrollIntoView = false;
					}
				}

				if (scrollIntoView == true)
				{
					this.BringRecordIntoView(_activeRecord);
					// UpdateLayout makes the scroll take effect so that the presenter read below
					// is current; the active record is checked again afterwards.
					base.UpdateLayout();

                    if (_activeRecord == null)
						return false;
				}

				// The presenter is read again, since scrolling may have created or replaced it.
				activeRecordPresenter = _activeRecord.AssociatedRecordPresenter;

				if (activeRecordPresenter != null && activeRecordPresenter.IsVisible)
					activeRecordPresenter.FocusIfAppropriate();

                if (_activeRecord != null)
                {
				    // The panel is notified last, after scrolling and focus.
				    IViewPanel vp = this.CurrentPanel as IViewPanel;
				    if (vp != null)
				        vp.OnActiveRecordChanged(_activeRecord);

                }
			}

			return true;
		}

		/// <summary>
		/// Returns false when the active cell cannot be cleared, RecordDeactivating is cancelled,
		/// or the record update fails.
		/// </summary>
		internal bool OnActiveRecordCleared(bool update)
		{
			if (this.ClearActiveCell() == false)
				return false;

			if (this._activeRecord != null)
			{
				Record oldActiveRecord = this._activeRecord;

				if (oldActiveRecord != null)
				{
					RecordDeactivatingEventArgs e = new RecordDeactivatingEventArgs(this._activeRecord);
					this.RaiseRecordDeactivating(e);

					if (e.Cancel) return false;

					DataRecord dataRecord = oldActiveRecord as DataRecord;

					// Unless UpdateMode is OnUpdate, pending changes are committed. Before that,
					// an add record above the scroll position raises OverallScrollPosition by one
					// so the records in view do not shift.
					if (dataRecord != null && dataRecord.IsDataChanged)
					{
						// If the add record is above the current scroll position then adjust
						// the scroll position so the records in view are preserved.
						//
						if (dataRecord.IsAddRecord
							&& this.ScrollBehaviorOnListChange == ScrollBehaviorOnListChange.PreserveRecordsInView
							&& dataRecord.OverallScrollPosition < ((IViewPanelInfo)this).OverallScrollPosition )
						{
							((IViewPanelInfo)this).OverallScrollPosition++;
						}

						// Update the record if the UpdateMode is other than OnUpdate.
						//
						if (this.UpdateMode != UpdateMode.OnUpdate && dataRecord.Update() == false)
							return false;
					}
				}

				Record tmp = _activeRecord;

				// The field is cleared before the old record is notified, so the old record sees
				// that it is no longer active.
				_activeRecord = null;

				if (tmp != null)
					tmp.OnActiveRecordChanged();

				// The old record is handed to the pending-filter helper after it has been
				// deactivated.
				ProcessRecordWithPendingFilterHelper(tmp);
			}

			return true;
		}

		internal void OnAfterApplyCustomizations()
		{
			// After customizations are applied, styles are regenerated through the deferred path
			// without invalidating templates.
			this.InvalidateGeneratedStylesAsync(false);
		}

		internal void OnBeforeApplyCustomizations()
		{
			
		}

		#endregion Private Methods
	}

	#endregion DataPresenterBase Class
}
