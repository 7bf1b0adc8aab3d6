/*
 * Implements the host-side interfaces the grid's helpers call back into. Selection requests are
 * routed to a strategy filter or the item's field layout, and field drags go to the field drag
 * manager. Pivot, snaking and pending-scroll state is shared between the selection callbacks.
 * Command availability comes from a state bitmask and per-command checks. The overall scroll
 * position, cached from the viewable records, feeds the panels, the touch scroll helper and async
 * paging sources, and setting it restarts a timer tied to the IsScrolling property. Changes to the
 * records in view go to the auto-size logic and are then processed either at once or through one
 * posted dispatcher operation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using Infragistics.Controls;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataSources;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Reporting;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	#region DataPresenterBase

	public abstract partial class DataPresenterBase : IGControlBase,
		IResizeHost, ISelectionHost, ICommandHost, 
		IDeferredScrollHost, IViewPanelInfo, IAutoResizeHost, IWeakEventListener, ISupportScrollHelper, IEmbeddedVisualPaginatorFactory, IAsyncPagingDataSourceConsumer,
		Infragistics.IComplexFocusableControl
	{
		#region ISelectionHost Members

		/// <summary>
		/// Asks the selection strategy filter first, and any non-null strategy it returns wins.
		/// Otherwise the item's field layout decides. Returns null when there is neither a filter
		/// answer nor a field layout.
		/// </summary>
		SelectionStrategyBase ISelectionHost.GetSelectionStrategyForItem(ISelectableItem item)
		{
			SelectionStrategyBase strategy = null;

			if (null != _selectionStrategyFilter)
			{
				strategy = _selectionStrategyFilter.GetSelectionStrategyForItem(item);

				if (null != strategy)
					return strategy;
			}


			FieldLayout fieldLayout = GetFieldLayoutForSelectableItem(item);

			if (null != fieldLayout)
				return fieldLayout.GetSelectionStrategyForItem(item);

			return null;
		}		

		/// <summary>
		/// Null items and items whose IsSelectable is false are rejected here, before the instance
		/// check against the current selection runs.
		/// </summary>
		bool ISelectionHost.IsItemSelectableWithCurrentSelection(ISelectableItem item)
		{
			if (null == item)
				return false;

			if (false == item.IsSelectable)
				return false;

			return this.IsItemSelectableWithCurrentSelection(item);
		}

		/// <summary>
		/// Only records and cells can hit a limit; fields and other items always return false. The
		/// count compared is that of all currently selected records or cells, against the limit
		/// resolved on the item's layout. For example, with MaxSelectedRecordsResolved of 5 and 5
		/// records already selected, the next record reports the limit as reached.
		/// </summary>
		bool ISelectionHost.IsMaxSelectedItemsReached(ISelectableItem item)
		{
			Record record = item as Record;

			if (null != record)
			{
				FieldLayout fieldLayout = record.FieldLayout;
				if (null == fieldLayout)
					return false;

				int maxSelectedRecords = fieldLayout.MaxSelectedRecordsResolved;

				if (this._selectedItems != null && this._selectedItems.HasRecords && this._selectedItems.Records.Count >= maxSelectedRecords)
					return true;

				return false;
			}

			Cell cell = item as Cell;

			if (null != cell)
			{
				// A cell's layout is taken from its field's Owner rather than from its record.
				FieldLayout fieldLayout = cell.Field.Owner;
				if (null == fieldLayout)
					return false;

				int maxSelectedCells = fieldLayout.MaxSelectedCellsResolved;

				if (this._selectedItems != null && this._selectedItems.HasCells && this._selectedItems.Cells.Count >= maxSelectedCells)
					return true;

				return false;
			}

			return false;
		}

		/// <summary>
		/// A field drag starts only when at most one field is selected or the dragged field is not
		/// part of the selection. Dragging one of several selected fields, and any record or cell,
		/// returns false.
		/// </summary>
		bool ISelectionHost.OnDragStart(ISelectableItem item, MouseEventArgs e)
		{
			Field field = item as Field;
			if (field != null)
			{
				SelectedFieldCollection selectedFields = this.SelectedItems.Fields;

				int count = selectedFields.Count;

				if (count <= 1 || !selectedFields.Contains(field))
				{
					return this.StartFieldDragHelper(field, e);
				}
			}

			return false;
		}

		void ISelectionHost.OnDragMove(MouseEventArgs e)
		{
			if (null != this._fieldDragManager)
			{
				// Keeps the latest move arguments so OnDragEnd can hand them to the drag manager,
				// which has no event arguments of its own at that point.
				this._fieldDragManager._selectionHost_LastDragMoveEventArgs = e;

				this._fieldDragManager.OnMouseMove(e);
			}
		}

		void ISelectionHost.OnDragEnd(bool canceled)
		{
			if (null != this._fieldDragManager)
			{
				MouseEventArgs e = this._fieldDragManager._selectionHost_LastDragMoveEventArgs;

				// If no move happened after the drag started, the stored arguments are null and
				// the drop is forced to be treated as canceled.
				this._fieldDragManager.OnDragEnd(e, canceled || null == e);
			}
		}

		void ISelectionHost.OnMouseUp(MouseEventArgs e, bool preventScrollItemIntoView)
		{
			// Unless the caller suppresses it, releasing the mouse brings the item noted during
			// selection into view.
			if ( !preventScrollItemIntoView )
				( (ISelectionHost)this ).ScrollPendingItemIntoView( );
		}

		void ISelectionHost.ScrollPendingItemIntoView()
		{
			// if there is a pending item to scroll into view
			if (null != this._itemPendingScrollItemIntoView)
			{
				try
				{
					// A cell or record is scrolled to only if it is still the active one, so an
					// item that lost activation since it was noted is dropped. A field needs a
					// non-negative Index. The early returns still run the finally block, so each
					// pending item is handled at most once.
					Cell cell = this._itemPendingScrollItemIntoView as Cell;

					if (null != cell && cell == this.ActiveCell)
					{
						this.BringCellIntoView(cell);
						return;
					}

					Record record = this._itemPendingScrollItemIntoView as Record;

					if (null != record && record == this.ActiveRecord)
					{
						this.BringRecordIntoView(record);
						return;
					}

					Field field = this._itemPendingScrollItemIntoView as Field;

					if (null != field && field.Index >= 0)
						this.BringFieldIntoView(field);
				}
				finally
				{
					// reset it in any case
					this._itemPendingScrollItemIntoView = null;
				}
			}
		}

		bool ISelectionHost.SelectItem(ISelectableItem item, bool clearExistingSelection)
		{
			// A plain single-item select always ends snaking selection; only range selection can
			// keep it going.
			this._snaking = false;

			return this.InternalSelectItem(item, clearExistingSelection, true);
		}

		bool ISelectionHost.SelectRange(ISelectableItem item, bool clearExistingSelection)
		{
			// Pivots are checked before the range is built because InternalSelectRange measures
			// the range from them.
			this.VerifyPivots();

			bool result = this.InternalSelectRange(item, clearExistingSelection, true);

			// Snaking stays on while the range runs across tiers. Once the target cell lies on the
			// same tier as the pivot cell, judged by the view's logical orientation, snaking is
			// switched off.
			if (this._snaking && null != this._pivotCell)
			{
				Cell cell = item as Cell;

				ViewBase view = this.CurrentViewInternal;

				if (null != cell && null != view && this._pivotCell.IsOnSameTier(cell, view.LogicalOrientation))
				{
					this._snaking = false;
				}
			}

			return result;
		}

		void ISelectionHost.SetPivotItem(ISelectableItem item, bool isRangeSelect)
		{
			// The selection point is cleared on every call. During a range select an existing
			// pivot is kept, so repeated shift-clicks grow from the same anchor.
			ISelectableItem pivotItem = ((ISelectionHost)this).GetPivotItem(item);

			// Reset the selection point when setting the pivot item.
			//
			this._selectionPoint = null;

			// When range selecting, keep the old pivot record/cell rather than replacing it.
			if (isRangeSelect && null != pivotItem)
				return;

			// Pivot cell and pivot record are mutually exclusive, so setting one clears the other.
			// The pivot field is tracked on its own and leaves both untouched.
			if (item is Cell)
			{
				this.SetPivotMember(ref _pivotCell, item as Cell);
				this.SetPivotMember(ref _pivotRecord, null);
			}
			else if (item is Record)
			{
				this.SetPivotMember(ref _pivotRecord, item as Record);
				this.SetPivotMember(ref _pivotCell, null);
			}
			else if (item is Field)
			{
				this.SetPivotMember(ref _pivotField, item as Field);
			}
		}

		void ISelectionHost.SnapshotSelection(ISelectableItem item)
		{
			// Copies the current selection of the same kind as the item into SelectionSnapshot.
			// Nothing is added when that kind has no selected items.
			if (item is Record)
			{
				if (this.SelectedItems.Records.Count > 0)
					this.SelectionSnapshot.Records.InternalAddRange(this.SelectedItems.Records);
			}
			else if (item is Cell)
			{
				if (this.SelectedItems.Cells.Count > 0)
					this.SelectionSnapshot.Cells.InternalAddRange(this.SelectedItems.Cells);
			}
			else if (item is Field)
			{
				if (this.SelectedItems.Fields.Count > 0)
					this.SelectionSnapshot.Fields.InternalAddRange(this.SelectedItems.Fields);
			}
		}

		ISelectableItem ISelectionHost.TranslateItem(ISelectableItem item)
		{
			// A cell whose resolved click action is SelectRecord is swapped for its parent record,
			// so clicking such a cell selects the whole record.
			Cell cell = item as Cell;

			if (cell != null)
			{
				DataRecord parentRecord = cell.Record;

				if (parentRecord.GetCellClickActionResolved(cell.Field) == CellClickAction.SelectRecord) 
					return parentRecord;
			}
			return item;
		}
		#endregion
		#region ICommandHost

		#region ICommandHost properties

		/// <summary>
		/// Builds a States bitmask for command enabling. Costly tests run only when their bit is in
		/// statesToQuery. Cheap bits such as ItemsSelected, Record, Cell and the layout-style flags
		/// are set regardless, and the final mask removes any that were not asked for.
		/// </summary>
		long ICommandHost.GetCurrentState(long statesToQueryLong)
		{
			States states = 0;
			States statesToQuery = (States)statesToQueryLong;

			DataPresenterBase.SelectedItemHolder si = this.SelectedItems;
			if ( si.HasSelection )
			{
				states |= States.ItemsSelected;

				if ( States.DataRecordsSelected == ( States.DataRecordsSelected & statesToQuery ) )
				{
					// Only the first selected record is examined to decide whether data records
					// are selected.
					if (si.HasRecords && si.Records[0] is DataRecord)
						states |= States.DataRecordsSelected;
				}

				if ( States.CellsSelected == ( States.CellsSelected & statesToQuery ) )
				{
					if ( si.HasCells )
						states |= States.CellsSelected;
				}
			}

#region Record
			if ( States.Records == ( States.Records & statesToQuery ) )
			{
				// Records is reported only when the root record manager has at least one viewable
				// record.
				if (this.RecordManager.ViewableRecords.Count > 0)
					states |= States.Records;
			}
#endregion //Record

			// The panel may not be a view panel; then every displayed-record and navigation-layout
			// test below is skipped.
			IViewPanel panel = this.CurrentPanel as IViewPanel;

			Record record = this.ActiveRecord;

			if (null != record)
			{
				states |= States.Record;

				DataRecord dataRecord = record as DataRecord;

				if (States.RecordExpandable == (States.RecordExpandable & statesToQuery))
				{
					// A record counts as expandable only when its expansion indicator is actually
					// visible, not merely when it has children.
					if (record.ExpansionIndicatorVisibility == Visibility.Visible)
						states |= States.RecordExpandable;
				}

				if (States.RecordHasPendingChanges == (States.RecordHasPendingChanges & statesToQuery) &&
					null != dataRecord)
				{
					if (dataRecord.IsDataChanged)
						states |= States.RecordHasPendingChanges;
				}

				if (States.RecordExpanded == (States.RecordExpanded & statesToQuery))
				{
					if (record.IsExpanded)
						states |= States.RecordExpanded;
				}

				if (States.GroupByRecord == (States.GroupByRecord & statesToQuery))
				{
					if (record is GroupByRecord)
						states |= States.GroupByRecord;
				}

				// Each of these compares the active record with the record the panel reports at
				// one edge, either of what is displayed or of everything.
				if ( null != panel )
				{
					if ( States.RecordFirstDisplayed == (States.RecordFirstDisplayed & statesToQuery ) )
					{
						if ( record == panel.GetFirstDisplayedRecord( typeof( Record ) ) )
							states |= States.RecordFirstDisplayed;
					}
					
					if ( States.RecordLastDisplayed == (States.RecordLastDisplayed & statesToQuery ) )
					{
						if ( record == panel.GetLastDisplayedRecord( typeof( Record ) ) )
							states |= States.RecordLastDisplayed;
					}

					if ( States.RecordFirstOverall == (States.RecordFirstOverall & statesToQuery ) )
					{
						if ( record == panel.GetFirstOverallRecord( typeof( Record ) ) )
							states |= States.RecordFirstOverall;
					}

					if ( States.RecordLastOverall == (States.RecordLastOverall & statesToQuery ) )
					{
						if ( record == panel.GetLastOverallRecord( typeof( Record ) ) )
							states |= States.RecordLastOverall;
					}
				}

				if (States.ExpandableFieldRecord == (States.ExpandableFieldRecord & statesToQuery))
				{
					if (record is ExpandableFieldRecord)
						states |= States.ExpandableFieldRecord;
				}

				FilterRecord filterRecord = record as FilterRecord;

				if (null != filterRecord)
				{
					states |= States.FilterRecord;

					if (States.FilterRecordHasActiveFilters == (States.FilterRecordHasActiveFilters & statesToQuery))
					{
						if (filterRecord.HasActiveFilters)
							states |= States.FilterRecordHasActiveFilters;
					}
				}
				
#region Cell
				Cell cell = this.ActiveCell;

				if ( null != cell )
				{
					states |= States.Cell;

					// Edit mode is inferred from the edit helper holding a cell value presenter.
					// Both edit bits depend on it, so neither can be set without one.
					if ( 0 != ( ( States.IsInEditMode | States.EditorAcceptsArrowKeys ) & statesToQuery ) )
					{
						if ( null != this.EditHelper.CellValuePresenter )
						{
							if ( States.IsInEditMode == ( States.IsInEditMode & statesToQuery ) )
								states |= States.IsInEditMode;

							if ( States.EditorAcceptsArrowKeys == ( States.EditorAcceptsArrowKeys & statesToQuery ) )
							{
								if ( this.EditHelper.CellValuePresenter.AcceptsArrowKeysInEditMode )
									states |= States.EditorAcceptsArrowKeys;
							}
						}
					}

					if ( null != panel )
					{
						if ( States.CellFirstDisplayed == ( States.CellFirstDisplayed & statesToQuery ) )
						{
							// Only available on records
							DataRecord firstDisplayedRecord = panel.GetFirstDisplayedRecord( typeof( DataRecord ) ) as DataRecord;

							if ( null != firstDisplayedRecord )
							{
								if ( firstDisplayedRecord.IsFirstDisplayedCell( cell ) )
									states |= States.CellFirstDisplayed;
							}
						}

						if ( States.CellLastDisplayed == ( States.CellLastDisplayed & statesToQuery ) )
						{
							DataRecord lastDisplayedRecord = panel.GetLastDisplayedRecord( typeof( DataRecord ) ) as DataRecord;
							if ( lastDisplayedRecord != null )
							{
								if ( lastDisplayedRecord.IsLastDisplayedCell( cell ) )
									states |= States.CellLastDisplayed;
							}
						}
					}

					// The overall first and last cell tests use the presenter's own first and last
					// data records and do not need a panel.
					if ( States.CellFirstOverall == ( States.CellFirstOverall & statesToQuery ) )
					{
						// Only available on records
						DataRecord firstOverallRecord = this.FirstOverallDataRecord;

						if ( null != firstOverallRecord )
						{
							if ( firstOverallRecord.IsFirstDisplayedCell( cell ) )
								states |= States.CellFirstOverall;
						}
					}

					if ( States.CellLastOverall == ( States.CellLastOverall & statesToQuery ) )
					{
						// Only available on records
						DataRecord lastOverallRecord = this.LastOverallDataRecord;
						if ( lastOverallRecord != null )
						{
							if ( lastOverallRecord.IsLastDisplayedCell( cell ) )
								states |= States.CellLastOverall;
						}
					}

					// The first and last cell within the record are checked only when the active
					// record is a data record.
					if (null != dataRecord)
					{
						if ( States.CellFirstInRecord == ( States.CellFirstInRecord & statesToQuery ) )
						{
							if ( dataRecord.IsFirstDisplayedCell( cell ) )
								states |= States.CellFirstInRecord;
						}

						if ( States.CellLastInRecord == ( States.CellLastInRecord & statesToQuery ) )
						{
							if ( dataRecord.IsLastDisplayedCell( cell ) )
								states |= States.CellLastInRecord;
						}
					}

					FilterCell filterCell = cell as FilterCell;

					if (null != filterCell)
					{
						states |= States.FilterCell;

						if (States.FilterCellHasActiveFilters == (States.FilterCellHasActiveFilters & statesToQuery))
						{
							if (filterCell.HasActiveFilters)
								states |= States.FilterCellHasActiveFilters;
						}
					}
				}
#endregion //Cell
			}

			if ( null != panel )
			{

#region Record Navigation
				ViewBase currentView = this.CurrentViewInternal;

				// Flipping orientation is offered only in grid and card views, matching the
				// FlipOrientation check in CanExecute.
				if (currentView is GridView ||
					currentView is CardView)
					states |= States.CanFlipOrientation;

				// Grid layouts map directly from the panel's layout style. For a card view the
				// navigation bit is picked from the card settings' Orientation.
				if (panel.LayoutStyle == PanelLayoutStyle.GridViewHorizontal)
					states |= States.NavigationLayoutStyleGridViewHorizontal;
				else if (panel.LayoutStyle == PanelLayoutStyle.GridViewVertical)
					states |= States.NavigationLayoutStyleGridViewVertical;
				else if (currentView is CardView)
				{
					CardViewSettings cardViewSettings = ((CardView)this.CurrentViewInternal).ViewSettings;

					if (cardViewSettings.Orientation == System.Windows.Controls.Orientation.Vertical)
						states |= States.NavigationLayoutStyleCardViewHorizontal;
					else
						states |= States.NavigationLayoutStyleCardViewVertical;
				}

#endregion //Record Navigation
			}

			if (States.IsExporting == (States.IsExporting & statesToQuery))
			{
				// Is the Grid currently exporting?
				if (this.IsExporting)
					states |= States.IsExporting;
			}

			if (States.IsExportingInitializing == (States.IsExportingInitializing & statesToQuery))
			{
				// Set only while an export is running and the cached export status is not yet
				// Exporting.
				if (this.IsExporting &&
					this._cachedExportStatus != RecordExportStatus.Exporting)
					states |= States.IsExportingInitializing;
			}

			// The mask keeps only the requested bits, so callers never see states they did not ask
			// for.
			return (long)states & statesToQueryLong;
		}

		/// <summary>
		/// Each listed command answers with its own check. Fix and unfix commands fall through to
		/// the field test below. Any other command owned by DataPresenterCommands is enabled,
		/// commands of other owners are not, and a null routed command is never enabled.
		/// </summary>
		bool ICommandHost.CanExecute(ExecuteCommandInfo commandInfo)
		{
			RoutedCommand routedCommand = commandInfo.RoutedCommand;

			if (null != routedCommand)
			{
				#region DataPresenterCommands command logic

				// See if this is one of the standard DataPresenter commands

				FixedFieldLocation? fixedFieldLocation = null;


				if (routedCommand == DataPresenterCommands.FixFieldNear)
					fixedFieldLocation = FixedFieldLocation.FixedToNearEdge;

				else if (routedCommand == DataPresenterCommands.FixFieldFar)
					fixedFieldLocation = FixedFieldLocation.FixedToFarEdge;

				else if (routedCommand == DataPresenterCommands.UnfixField)
					fixedFieldLocation = FixedFieldLocation.Scrollable;

				else if (routedCommand == DataPresenterCommands.Undo)
				{
					// Undo and Redo share one availability check, which is given the command info
					// so it can tell the two apart.
					return CanExecuteUndoCommand(commandInfo);
				}
				else if (routedCommand == DataPresenterCommands.Redo)
				{
					return CanExecuteUndoCommand(commandInfo);
				}

				else if (routedCommand == DataPresenterCommands.Cut)
				{
					return this.ClipboardOperationInfo.CanPerformOperation(ClipboardOperation.Cut);
				}

				else if (routedCommand == DataPresenterCommands.Copy)
				{
					return this.ClipboardOperationInfo.CanPerformOperation(ClipboardOperation.Copy);
				}

				else if (routedCommand == DataPresenterCommands.Paste)
				{
					return this.ClipboardOperationInfo.CanPerformOperation(ClipboardOperation.Paste);
				}

				else if (routedCommand == DataPresenterCommands.ClearCellContents)
				{
					return this.ClipboardOperationInfo.CanPerformOperation(ClipboardOperation.ClearContents);
				}

				else if (routedCommand == DataPresenterCommands.ToggleRecordIsExpanded)
				{
					return CanToggleIsExpanded(commandInfo);
				}

				else if (routedCommand == DataPresenterCommands.AutoSizeField)
				{
					return this.CanAutoSizeField(commandInfo);
				}

				else if (routedCommand == DataPresenterCommands.ToggleCardCollapsedState)
				{
					return CanToggleCardCollapsedState(commandInfo);
				}

				else if (routedCommand == DataPresenterCommands.ToggleEmptyCardCellsCollapsedState)
				{
					return CanToggleEmptyCardCellsCollapsedState(commandInfo);
				}

				else if (routedCommand == DataPresenterCommands.FlipOrientation)
				{
					// Only enable the command if the current view is a grid or a card view
					return this.CurrentViewInternal is GridView || this.CurrentViewInternal is CardView;
				}

				else if (routedCommand == DataPresenterCommands.ShowCrossFieldRecordFilters)
				{
					return true;
				}
				else if (routedCommand == DataPresenterCommands.ClearCrossFieldRecordFilters)
				{
					FieldLayout fieldLayout;
					RecordManager recordManager;

					// The field layout and record manager are resolved from the command parameter.
					// The command is enabled only when both resolve and a cross-field filter group
					// already exists for that layout.
					this.GetRecordManagerFromCommandParameter( routedCommand, commandInfo.Parameter, out fieldLayout, out recordManager );

					if ( null != fieldLayout && null != recordManager )
					{
						CrossFieldRecordFilterGroup group = recordManager.GetCrossFieldRecordFilters( fieldLayout );

						return null != group;
					}

					return false;
				}
				#endregion //DataPresenterCommands command logic

				// If a FixedFieldLocation was determined above, this must be a fix field
				// or unfix field command
				if (fixedFieldLocation != null)
				{
					// Fix and unfix need a FieldItem as the parameter. Anything else disables
					// them, and otherwise the item itself decides whether the target location is
					// allowed.
					FieldItem fieldItem = commandInfo.Parameter as FieldItem;

					if (null == fieldItem)
						return false;

					return fieldItem.IsFixedLocationAllowed((FixedFieldLocation)fixedFieldLocation);
				}
			}

			return null != routedCommand && routedCommand.OwnerType == typeof(DataPresenterCommands);
		}

		bool ICommandHost.Execute(ExecuteCommandInfo commandInfo)
		{
			// A null routed command is refused before dispatching to ExecuteCommandImpl.
			if (null == commandInfo.RoutedCommand)
				return false;

			return this.ExecuteCommandImpl(commandInfo, true);
		}

		#endregion // ICommandHost properties

		#endregion // ICommandHost
		#region IDeferredScrollHost Members

		IDeferredScrollPanel IDeferredScrollHost.ScrollPanel { get { return this.CurrentPanel as IDeferredScrollPanel; } }

		#endregion
		#region IViewPanelInfo Members

		int IViewPanelInfo.OverallScrollCount
		{
			get 
			{
				// The count is recomputed only after the dirty flag has been set. With no viewable
				// records it is 0.
				if (this._cachedOverallScrollCountDirty)
				{
					this._cachedOverallScrollCount = this.ViewableRecords != null ? this.ViewableRecords.ScrollCount : 0;
					this._cachedOverallScrollCountDirty = false;
				}

				return this._cachedOverallScrollCount;
			}
		}

		int IViewPanelInfo.OverallScrollPosition
		{
			get
			{
				// Clamped to the range 0 to count minus 1. For example, a stored 120 with a count
				// of 100 reads as 99. With a count of 0 the inner Min gives -1 and the outer Max
				// turns it into 0.
				return Math.Max(0, Math.Min(this._overallScrollPosition, ((IViewPanelInfo)this).OverallScrollCount - 1));
			}
			set
			{
				if (value != this._overallScrollPosition)
				{
					// Predict base on last scroll change how long it would take for records to be loaded
					int scrollMagnitude = Math.Abs(value - this._overallScrollPosition);
					// The timer delay grows with the size of the jump: the distance times
					// MAX_PENDING_ASSUMED_FILTERED_OUT_RCSDS, capped at 350 ms and never below
					// that constant. A one-position step therefore waits exactly the constant,
					// while large jumps wait 350 ms.
					int milliseconds = Math.Max(Math.Min(350, scrollMagnitude * MAX_PENDING_ASSUMED_FILTERED_OUT_RCSDS), MAX_PENDING_ASSUMED_FILTERED_OUT_RCSDS);
					// On first use the timer is created and IsScrolling is raised before the
					// position changes. Later calls either stop a running timer or raise
					// IsScrolling again if the timer had stopped.
					if (this._isScrollingTimer == null)
					{
						this._isScrollingTimer = new DispatcherTimer(DispatcherPriority.Render, this.Dispatcher);
						this._isScrollingTimer.Tick += OnIsScrollingTimerTick;
						// set this property first so that the scroll tip has an opportunity to pick up the new version
						this.SetValue(IsScrollingPropertyKey, KnownBoxes.TrueBox);
					}
					else
					{
						if (this._isScrollingTimer.IsEnabled)
						{
							// if the timer is already in progress, stop it while we change the property
							this._isScrollingTimer.Stop();
						}
						else
						{
							// if it's not in progress then do it after setting the value so the scroll tip will have 
							// better info about the desired record
							this.SetValue(IsScrollingPropertyKey, KnownBoxes.TrueBox);
						}
					}

					// set the interval and delay to evaluate
					this._isScrollingTimer.Interval = TimeSpan.FromMilliseconds(milliseconds);
					// Restarting the timer on every change delays its Tick until scrolling pauses
					// for the whole interval.
					this._isScrollingTimer.Start();
					// The stored position is clamped the same way the getter clamps it, and the
					// scroll tip is given that clamped value.
					this._overallScrollPosition = Math.Max(0, Math.Min(value, ((IViewPanelInfo)this).OverallScrollCount - 1));
					this.ScrollTipPosition = this._overallScrollPosition;

					// A card view panel is pushed the new position directly rather than waiting
					// for a layout pass.
					if (this.CurrentPanel is CardViewPanel)
					{
						((CardViewPanel)this.CurrentPanel).SetScrollPosition(this._overallScrollPosition);
					}

					// Bumping the records-in-view version lets dependents detect that the visible
					// set changed.
					this.BumpRecordsInViewVersion();
				}
			}
		}

		bool IViewPanelInfo.IsOkToScroll()
		{
			// Check if the cell is in edit mode and, if it is, try to end edit mode before scrolling
			Cell cell = this.ActiveCell;

			// Scrolling with a cell in edit mode first tries to commit the edit, unless
			// end-edit-on-scroll is suspended. Fixed root records are not committed here.
			if (null != cell &&
				cell.IsInEditMode &&
				this._endEditOnScrollSuspendCount == 0)
			{
				Record record = cell.Record;

				if (null != record && (!record.IsFixed || record.ParentRecord != null))
				{
					cell.EndEditMode(true, false);

					// If the edit could not end, for example because the value failed validation,
					// the scroll is refused.
					if (cell.IsInEditMode)
						return false;
				}
			}

			return true;
		}

		int IViewPanelInfo.GetOverallScrollPositionForRecord(Record record)
		{
			// If the record is null, we throw an exception because
			// the panel has nowhere to 'bring' the record since we
			// don't know the record's position
			if (null == record)
				throw new ArgumentNullException("record");

			// Only records owned by this presenter have a meaningful overall scroll position here.
			if (record.DataPresenter != this)
				throw new ArgumentException(GetString("LE_ArgumentException_13"), "record");

			return record.OverallScrollPosition;
		}

		Record IViewPanelInfo.GetRecordAtOverallScrollPosition(int scrollPosition)
		{
			// Return the record at the specified position
			if (scrollPosition < 0)
				return null;

			// Positions outside 0 to count minus 1 give null rather than throwing.
			int overallScrollCount = ((IViewPanelInfo)this).OverallScrollCount;

			if (scrollPosition >= overallScrollCount)
				return null;

			return this.ViewableRecords.GetRecordAtScrollPosition(scrollPosition);
		}

		void IViewPanelInfo.OnRecordsInViewChanged()
		{
			this.BumpRecordsInViewVersion();

			// Synchronous controls process the change immediately. Otherwise a single
			// Render-priority operation is posted, and further changes while it is pending add
			// nothing.
			if (this.IsSynchronousControl)
			{
				this.NotifyAutoSizeInViewRecordsChanged();
				this.ProcessPostedRecordsInViewChanged(null);
				return;
			}

			// Only queue the operation once.
			if (null == this._postRecordsInViewChangedOperation)
			{
				this.NotifyAutoSizeInViewRecordsChanged();

				// Pass along the scroll version so it can be checked later.
				object state = this.CellContainerGenerationMode != CellContainerGenerationMode.PreLoad
					? base.GetValue(ScrollVersionProperty) as object
					: null;
				this._postRecordsInViewChangedOperation = this.Dispatcher.BeginInvoke(DispatcherPriority.Render, new DispatcherOperationCallback(ProcessPostedRecordsInViewChanged), state);
			}
		}

		private void NotifyAutoSizeInViewRecordsChanged()
		{
			// Work is done only when some layout auto-sizes by records in view, and layouts that
			// have not loaded their first record are skipped.
			if (this.FieldLayoutAutoSizeRecordsInViewCount > 0)
			{
				for (int i = 0, count = this._fieldLayouts.Count; i < count; i++)
				{
					FieldLayout fieldLayout = this._fieldLayouts[i];
					
					if ( fieldLayout.IsInitialRecordLoaded )
						fieldLayout.AutoSizeInfo.OnRecordsInViewChanged();
				}
			}
		}

		#endregion // IViewPanelInfo Members
		#region IEmbeddedVisualPaginatorFactory Members

		IEmbeddedVisualPaginator IEmbeddedVisualPaginatorFactory.Create()
		{
			// Each call creates a new report control bound to this presenter for printing and
			// export pagination.
			return new DataPresenterReportControl(this);
		}

		#endregion // IEmbeddedVisualPaginatorFactory Members
		#region IWeakEventListener Members

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			// Weak event deliveries are forwarded to OnReceiveWeakEvent, whose result is returned
			// as the handled flag.
			return this.OnReceiveWeakEvent(managerType, sender, e);
		}

		#endregion

		#region ISupportScrollHelper Members

		double ISupportScrollHelper.HorizontalMax
		{
			get
			{
				IScrollInfo panel = this.CurrentPanel as IScrollInfo;

				// The scrollable range is the extent minus the viewport, never below 0, and 0 when
				// the panel cannot scroll that way. For example, an extent of 1500 and a viewport
				// of 400 give 1100.
				return panel != null && panel.CanHorizontallyScroll ? Math.Max( panel.ExtentWidth - panel.ViewportWidth, 0 ) : 0;
			}
		}

		ScrollType ISupportScrollHelper.HorizontalScrollType
		{
			get
			{
				var view = this.CurrentViewInternal;
				// In a horizontally oriented view, horizontal scrolling moves by arrow and
				// vertical scrolling is normal; a vertical view is the reverse. Views without a
				// logical orientation use MoveByArrow both ways.
				if ( view.HasLogicalOrientation )
					return view.LogicalOrientation == Orientation.Horizontal
						? ScrollType.MoveByArrow
						: ScrollType.Normal;

				return ScrollType.MoveByArrow;
			}
		}

		double ISupportScrollHelper.HorizontalValue
		{
			get
			{
				IScrollInfo panel = this.CurrentPanel as IScrollInfo;
				// The cached value written by the setter is handed to GetScrollValueHelper along
				// with the panel offset. It stays until OnPanComplete clears it.
				return null != panel ? GetScrollValueHelper( panel.HorizontalOffset, ref _cachedHorizValue ) : 0;
			}
			set
			{
				_cachedHorizValue = value;
				IScrollInfo panel = this.CurrentPanel as IScrollInfo;
				if ( null != panel )
					panel.SetHorizontalOffset( value );
			}
		}

		double ISupportScrollHelper.VerticalMax
		{
			get
			{
				IScrollInfo panel = this.CurrentPanel as IScrollInfo;
				return panel != null && panel.CanVerticallyScroll ? Math.Max( panel.ExtentHeight - panel.ViewportHeight, 0 ) : 0;
			}
		}

		/// <summary>
		/// Indiates the way the scrolling should be done for vertically scrolling the view. 
		/// </summary>
		ScrollType ISupportScrollHelper.VerticalScrollType
		{
			get
			{
				var view = this.CurrentViewInternal;
				if ( view.HasLogicalOrientation )
					return view.LogicalOrientation == Orientation.Horizontal 
						? ScrollType.Normal
						: ScrollType.MoveByArrow;

				return ScrollType.MoveByArrow;
			}
		}

		double ISupportScrollHelper.VerticalValue
		{
			get
			{
				IScrollInfo panel = this.CurrentPanel as IScrollInfo;
				return null != panel ? GetScrollValueHelper( panel.VerticalOffset, ref _cachedVertValue ) : 0;
			}
			set
			{
				_cachedVertValue = value;
				IScrollInfo panel = this.CurrentPanel as IScrollInfo;
				if ( null != panel )
					panel.SetVerticalOffset( value );
			}
		}

		double ISupportScrollHelper.GetFirstItemHeight()
		{
			return this.GetFirstItemExtentHelper( false );
		}

		double ISupportScrollHelper.GetFirstItemWidth()
		{
			return this.GetFirstItemExtentHelper( true );
		}

		TouchScrollMode ISupportScrollHelper.GetScrollModeFromPoint( Point point, UIElement elementDirectlyOver )
		{
			// Decides the touch panning direction at a point. Cells in edit mode, views without
			// panning support and points over no element give None. Group-by-area labels are
			// ignored.
			if ( null == elementDirectlyOver || !this.CurrentViewInternal.IsPanningModeSupported )
				return TouchScrollMode.None;

			var view = this.CurrentViewInternal;
			Field field = null;
			Record record = null;

			DataItemPresenter presenter = Utilities.GetAncestorFromType( elementDirectlyOver, typeof( DataItemPresenter ), true, this ) as DataItemPresenter;
			if ( null != presenter )
			{
				CellValuePresenter cellPresenter = presenter as CellValuePresenter;
				if ( null != cellPresenter )
				{
					if ( cellPresenter.IsInEditMode )
						return TouchScrollMode.None;

					record = cellPresenter.Record;
					field = cellPresenter.Field;
				}
				else
				{
					// If the label is in the group by area, it is ignored since the items there are always in view.
					//
					LabelPresenter labelPresenter = presenter as LabelPresenter;

					if (null != labelPresenter && !labelPresenter.IsInGroupByArea)
					{
						field = labelPresenter.Field;

						RecordPresenter recordPresenter = Utilities.GetAncestorFromType( labelPresenter, typeof(RecordPresenter), true, this ) as RecordPresenter;
						if ( null != recordPresenter )
							record = recordPresenter.Record;
					}
				}
			}
			else
			{
				RecordPresenter recordPresenter = Utilities.GetAncestorFromType( elementDirectlyOver, typeof(RecordPresenter), true, this ) as RecordPresenter;
				if ( null != recordPresenter )
					record = recordPresenter.Record;
			}

			// Records can pan if the record is not fixed or has a NestingDepth greater than 0. Cells
			// can pan over a record with no field, or over a field that is not fixed.
			bool canScrollRecords = null != record && ( record.NestingDepth > 0 || !record.IsFixed );
			bool canScrollCells = (null == field && null != record) || (null != field && !field.IsFixed);

			if ( !canScrollRecords && !canScrollCells )
				return TouchScrollMode.None;

			bool isVertical;

			if ( view.HasLogicalOrientation )
				isVertical = view.LogicalOrientation == Orientation.Vertical;
			else
			{
				// Without a logical orientation, the direction comes from whether vertical
				// scrolling is possible at all, and cells never pan on their own.
				isVertical = ((ISupportScrollHelper)this).VerticalMax > 0;
				canScrollCells = false;
			}

			// Records pan along the orientation and cells across it. For example, in a vertical
			// view an unfixed field on a fixed root record (NestingDepth 0) gives Horizontal,
			// while a fixed field on a scrollable record gives Vertical.
			if ( canScrollRecords )
			{
				if ( canScrollCells )
					return TouchScrollMode.Both;
				else if ( isVertical )
					return TouchScrollMode.Vertical;
				return TouchScrollMode.Horizontal;
			}
			else
			{
				if ( !canScrollCells )
					return TouchScrollMode.None;
				if ( isVertical )
					return TouchScrollMode.Horizontal;
				return TouchScrollMode.Vertical;
			}
		}

		void ISupportScrollHelper.InvalidateScrollLayout()
		{
			// no-op
		}

		void ISupportScrollHelper.OnPanComplete()
		{
			// Clearing the cached values makes later reads use the panel offsets again.
			this._cachedHorizValue = null;
			this._cachedVertValue = null;
		}

		void ISupportScrollHelper.OnStateChanged( TouchState newState, TouchState oldState )
		{
			// no-op
		}

		#endregion // ISupportScrollHelper Members

		#region IAsyncPagingDataSourceConsumer Members

		void IAsyncPagingDataSourceConsumer.OnDataSourceStatusChanged(AsyncPagingDataSourceStatus newStatus)
		{
			// When the status goes back to idle, and there is a deferred INotifyPropertyChanged notification, raise it now.
			if (newStatus == AsyncPagingDataSourceStatus.Idle && this._deferredDataSourceInternalChangeInfo != null)
			{
				this.OnPropertyChanged(this._deferredDataSourceInternalChangeInfo.PropertyChangedEventArgs);
			}
		}

		List<Tuple<string, Type>> IAsyncPagingDataSourceConsumer.GetRequestedFieldNamesAndTypes()
		{
			FieldLayout defaultFieldLayout = this.DefaultFieldLayout;

			if (defaultFieldLayout == null)
				return null;

			if (defaultFieldLayout.AutoGenerateFieldsResolved)
				return null;

			List<Tuple<string, Type>> requestedTuples = new List<Tuple<string, Type>>(defaultFieldLayout.Fields.Count);

			foreach (Field field in defaultFieldLayout.Fields)
			{
				if (field.BindingType != BindingType.Unbound)
					requestedTuples.Add(new Tuple<string, Type>(field.Name, field.DataType));
			}

			return requestedTuples;
		}

		int IAsyncPagingDataSourceConsumer.GetFirstVisibleIndex()
		{
			// The paging source is given the clamped overall scroll position as the first visible
			// index.
			return ((IViewPanelInfo)this).OverallScrollPosition;
		}

		#endregion // IAsyncPagingDataSourceConsumer

		#region IComplexFocusableControl Members

		bool IComplexFocusableControl.CanTabInternally(bool previous)
		{
			// Tabbing inside the control runs the cell tab command for the given direction, and
			// that command's result tells whether focus can stay within the control.
			return this.ExecuteCommand(previous ? DataPresenterCommands.CellPreviousByTab : DataPresenterCommands.CellNextByTab);
		}

		#endregion // IComplexFocusableControl Members

		#region CellsInViewChangedNotifier

		internal partial class CellsInViewChangedNotifier : PropertyChangeNotifier
		{
			/// <summary>
			/// Exposes HasListeners so code outside the notifier can check whether anyone is
			/// listening before raising changes.
			/// </summary>
			public bool HasActiveListeners { get { return this.HasListeners; } }
		}

		#endregion // CellsInViewChangedNotifier
	} 

	#endregion // DataPresenterBase
}
