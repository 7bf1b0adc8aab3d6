/*
 * Dispatches one routed command for the data grid and returns whether it was handled. The command
 * is first checked against the control's minimum required state, and an ExecutingCommand event is
 * raised that handlers may cancel. Then a single if/else chain picks the branch for the command
 * and sets a handled flag, which becomes both the return value and the gate for raising
 * ExecutedCommand. Most branches act on the active record or active cell, on the current
 * IViewPanel for navigation and scrolling, or on the object passed as the command parameter.
 * Selection changes go through the ISelectionHost selection strategy, so the Shift and Ctrl keys
 * decide whether a move extends or toggles the selection. A few branches call the dispatcher again
 * with events turned off, to chain one command into another.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics;
using Infragistics.Controls;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows.DataSources;
using Infragistics.Windows.Reporting;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	public abstract partial class DataPresenterBase : IGControlBase, IResizeHost, ISelectionHost, ICommandHost, IDeferredScrollHost, IViewPanelInfo, IAutoResizeHost, IWeakEventListener, ISupportScrollHelper, IEmbeddedVisualPaginatorFactory, IAsyncPagingDataSourceConsumer, IComplexFocusableControl
	{
		#region ExecuteCommandImpl

		/// <summary>
		/// Returns true when the command counts as handled, which tells the caller to stop routing
		/// the key. Returns false when the minimum state is missing or no branch acted. Chained
		/// calls from inside this method pass false for raising events, so only the outermost call
		/// raises ExecutingCommand and ExecutedCommand.
		/// </summary>
		private bool ExecuteCommandImpl(ExecuteCommandInfo commandInfo, bool raiseEvents)
		{
			RoutedCommand command = commandInfo.RoutedCommand;
			object parameter = commandInfo.Parameter;

			// A null command is a caller error: it throws before any counter changes or any event
			// is raised.
			if (null == command)
				throw new ArgumentNullException("command");

			// When the presenter is not in the states this command needs, nothing runs and no
			// event fires. Returning false lets the key keep routing.
			if (!Commands<DataPresenterBase>.IsMinimumStatePresentForCommand(this, command))
				return false;

			if (raiseEvents)
			{
				#region Raise ExecutingCommand
                
				ExecutingCommandEventArgs executingArgs = new ExecutingCommandEventArgs(command, parameter);
				bool raiseEndExecutingCommand = this.RaiseExecutingCommand(executingArgs);
				// A false result means a handler cancelled. The cancelled command still reports as
				// handled, which swallows the key, unless the handler set ContinueKeyRouting, in
				// which case false is returned so routing continues.
				if (!raiseEndExecutingCommand)
				{
					// Check ContinueKeyRouting instead of Cancel since we always
					// will want to treat the command as handled if the command wasn't canceled.
					return !executingArgs.ContinueKeyRouting;
				} 
				#endregion //Raise ExecutingCommand
			}

			// AS 12/15/08
			IViewPanel viewPanel = this.CurrentPanel as IViewPanel;

			// Modifier and Tab state are read once from the live keyboard, so every branch sees
			// the same values. Some branches then clear shiftKeyDown or ctrlDown locally, which
			// changes the selection behaviour for that branch only.
			bool shiftKeyDown = (Keyboard.Modifiers & ModifierKeys.Shift) != 0;
			bool ctrlDown = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
			bool tabKeyDown = Keyboard.IsKeyDown(Key.Tab);

			// AS 11/21/08
			// Increment the counter. It is decremented again before we raise the executed 
			// command.
			_commandsBeingExecuted++;

			// Stays false unless a branch sets it. It is both the result and the condition for
			// raising ExecutedCommand at the end.
			bool commandWasHandled = false;

			// AS 10/10/08 FlipOrientation Improvements
			if (DataPresenterCommands.FlipOrientation == command)
			{
				// In card view only the orientation toggles. In grid view every field layout also
				// has its field positions flipped before the orientation toggles, so both change
				// together. In any other view nothing happens and the flag stays false.
				CardView cardView = this.CurrentViewInternal as CardView;

				if (cardView != null)
				{
					// flip the orientation
					cardView.ViewSettings.Orientation = 
						cardView.ViewSettings.Orientation == Orientation.Vertical 
						? Orientation.Horizontal
						: Orientation.Vertical;

					commandWasHandled = true;
				}
				else
				{
					GridView gridView = this.CurrentViewInternal as GridView;

					if (gridView != null)
					{
						// Every field layout is flipped, not only the active one, because the
						// orientation being toggled belongs to the whole view's settings.
						foreach (FieldLayout layout in this.FieldLayouts)
							layout.FlipFieldPositions();

						gridView.ViewSettings.Orientation = 
							gridView.ViewSettings.Orientation == Orientation.Vertical 
							? Orientation.Horizontal
							: Orientation.Vertical;

						commandWasHandled = true;
					}
				}
			}

			// This is a separate if that runs before the main chain. No branch in the chain
			// matches this command, so commandWasHandled keeps its value from here.
			if (DataPresenterCommands.ClearCrossFieldRecordFilters == command)
			{
				FieldLayout associatedFieldLayout;
				RecordManager recordManager;

				// Resolves which field layout and record manager the parameter refers to. Filters
				// are changed only when both resolve.
				this.GetRecordManagerFromCommandParameter(command, parameter, out associatedFieldLayout, out recordManager);

				if (null != recordManager && null != associatedFieldLayout)
				{
					// Passing null sets the cross-field filters of that layout to none.
					recordManager.SetCrossFieldRecordFilters(associatedFieldLayout, null, true);
				}
			}

			if (command == DataPresenterCommands.ClearAllSelected)
			{
				// The handled flag is whatever ClearAllSelected reports, so an empty selection may
				// leave the command unhandled.
				commandWasHandled = this.ClearAllSelected();
			}
			else if (command == DataPresenterCommands.DeleteSelectedDataRecords)
			{
				commandWasHandled = this.DeleteSelectedRecords(true);
			}
			else if (command == DataPresenterCommands.CollapseRecord ||
					command == DataPresenterCommands.ExpandRecord)
			{
				// Expand and collapse share this branch: the first argument to ExpandCollapse is
				// true only for ExpandRecord. With no active record the command is unhandled.
				Record activeRecord = this.ActiveRecord;

				if (null != activeRecord)
				{
					commandWasHandled = activeRecord.ExpandCollapse(DataPresenterCommands.ExpandRecord == command, true, false);
				}
			}
			else if (command == DataPresenterCommands.StartEditMode)
			{
				Cell activeCell = this.ActiveCell;

				if (null != activeCell)
				{
					// Edit mode is started through the cell's CellValuePresenter. When the active
					// cell has no associated presenter, nothing happens and the command is
					// unhandled.
					CellValuePresenter cvp = activeCell.AssociatedCellValuePresenter;

					if ( null != cvp)
					{
						commandWasHandled = cvp.StartEditMode();
					}
				}
			}
			else if (command == DataPresenterCommands.EndEditModeAndAcceptChanges ||
				command == DataPresenterCommands.EndEditModeAndDiscardChanges ||
				command == DataPresenterCommands.EndEditModeAndCommitRecord)
			{
				Cell activeCell = this.ActiveCell;

				// JM 11-01-07
				if (activeCell != null)
				{
					// Both AcceptChanges and CommitRecord end editing and keep the edited value.
					// Only DiscardChanges passes false.
					if (command == DataPresenterCommands.EndEditModeAndAcceptChanges
						|| command == DataPresenterCommands.EndEditModeAndCommitRecord)
						activeCell.EndEditMode(true);
					else
						activeCell.EndEditMode(false);

					if (command == DataPresenterCommands.EndEditModeAndCommitRecord)
					{
						// The record is committed only when it has changes and the cell really
						// left edit mode. If EndEditMode(true) could not end the edit, the cell is
						// still editing and the commit is skipped.
						DataRecord record = activeCell.Record;

						if (record.IsDataChanged && !activeCell.IsInEditMode)
							this.CommitChangesToRecord(record);
					}

					// Counts as handled whenever there is an active cell, whatever the outcome of
					// ending edit mode or committing.
					commandWasHandled = true;
				}
			}
			else if (DataPresenterCommands.CommitChangesToActiveRecord == command)
			{
				DataRecord record = this.ActiveRecord as DataRecord;

				if (null != record)
				{
					this.CommitChangesToRecord(record);

					// Handled only if the commit cleared IsDataChanged. When the commit is
					// refused, the record stays dirty and the command is unhandled.
					commandWasHandled = !record.IsDataChanged;
				}
			}
			else if (DataPresenterCommands.CommitChangesToAllRecords == command)
			{
				if (null != this._recordManager)
				{
					// The first argument is false here and true in the discard-all branch below,
					// with the same second argument. This one call serves both committing and
					// discarding every record with pending changes.
					this._recordManager.UpdateRecordsWithPendingChanges(false, true);
				}

				// Handled even when there is no record manager to act on.
				commandWasHandled = true;
			}
			else if (DataPresenterCommands.DiscardChangesToActiveRecord == command)
			{
				DataRecord record = this.ActiveRecord as DataRecord;

				if (null != record)
				{
					this._recordWhoseChangesAreBeingDiscarded = record;

					if (record.IsDataChanged)
						record.CancelUpdate();

					this._recordWhoseChangesAreBeingDiscarded = null;

					// Handled only if the record ends with no pending changes. A record that had
					// no changes to begin with is handled at once.
					commandWasHandled = !record.IsDataChanged;
				}
			}
			else if (DataPresenterCommands.DiscardChangesToAllRecords == command)
			{
				if (null != this._recordManager)
				{
					this._recordManager.UpdateRecordsWithPendingChanges(true, true);
				}

				commandWasHandled = true;
			}
			// navigation commands handled by the active panel
			else if (command == DataPresenterCommands.RecordAbove ||
				command == DataPresenterCommands.RecordBelow ||
				command == DataPresenterCommands.RecordLeft ||
				command == DataPresenterCommands.RecordRight ||
				command == DataPresenterCommands.RecordNext ||
				command == DataPresenterCommands.RecordPrevious )
			{
				#region Moved

				// Record navigation needs the view panel. Without an IViewPanel nothing moves and
				// the command is unhandled.
				if (null != viewPanel)
				{
					// Up, Down, Left and Right map directly to panel directions. Next and Previous
					// depend on the panel layout: in a vertical grid Next is Down, in a horizontal
					// grid it is Right, and in a custom layout both become sibling moves. Example:
					// RecordPrevious in GridViewHorizontal resolves to Left.
					PanelNavigationDirection direction = command == DataPresenterCommands.RecordAbove
						? PanelNavigationDirection.Up
						: command == DataPresenterCommands.RecordBelow
							? PanelNavigationDirection.Down
							: command == DataPresenterCommands.RecordLeft
								? PanelNavigationDirection.Left
								: command == DataPresenterCommands.RecordRight
									? PanelNavigationDirection.Right
									: command == DataPresenterCommands.RecordNext && viewPanel.LayoutStyle == PanelLayoutStyle.GridViewVertical
										? PanelNavigationDirection.Down
										: command == DataPresenterCommands.RecordNext && viewPanel.LayoutStyle == PanelLayoutStyle.GridViewHorizontal
											? PanelNavigationDirection.Right
											: command == DataPresenterCommands.RecordPrevious && viewPanel.LayoutStyle == PanelLayoutStyle.GridViewVertical
												? PanelNavigationDirection.Up
												: command == DataPresenterCommands.RecordPrevious && viewPanel.LayoutStyle == PanelLayoutStyle.GridViewHorizontal
													? PanelNavigationDirection.Left
													: command == DataPresenterCommands.RecordNext && viewPanel.LayoutStyle == PanelLayoutStyle.Custom
														? PanelNavigationDirection.NextSibling
														: command == DataPresenterCommands.RecordPrevious && viewPanel.LayoutStyle == PanelLayoutStyle.Custom
															? PanelNavigationDirection.PreviousSibling
															: PanelNavigationDirection.PreviousSibling;

					// Sibling moves may cross parent boundaries but do not wrap at the ends, and
					// only Record targets are returned. The modifiers are passed through so the
					// panel can take them into account. The result is null when nothing lies in
					// that direction.
					Record targetRecord = viewPanel.GetNavigationTargetRecord(this.ActiveRecord, direction, this, shiftKeyDown, ctrlDown,
						PanelSiblingNavigationStyle.AcrossParentsNoWrap, typeof(Record));

					if (null != targetRecord)
					{
						SelectionStrategyBase selectionStrategy = ((ISelectionHost)this).GetSelectionStrategyForItem(targetRecord);

						if (null != selectionStrategy)
						{
							if (command == DataPresenterCommands.RecordPrevious)
								shiftKeyDown = false;

							// Pivots are verified before the shift check below reads _pivotRecord.
							// RecordPrevious has just had shift cleared, so it never extends a
							// range.
							this.VerifyPivots();

							if (shiftKeyDown && _pivotRecord == null && selectionStrategy.IsMultiSelect)
							{
								// The first shift move in a multi-select strategy has no pivot
								// yet. The active data record becomes the record pivot and the
								// cell pivot is cleared, so the range extends from where the user
								// started. Special records are never used as the pivot.
								DataRecord dr = this.ActiveRecord as DataRecord;

								if (dr != null && !dr.IsSpecialRecord)
								{
									this.SetPivotMember<Record>(ref _pivotRecord, dr);
									this.SetPivotMember<Cell>(ref _pivotCell, null);
								}
							}

							// The final false marks this as a plain keyboard move. The two
							// toggle-selection branches further down pass true instead.
							selectionStrategy.SelectItemViaKeyboard(targetRecord, shiftKeyDown, ctrlDown, false);

							commandWasHandled = true;
						}	

						// JJD 10/15/08 - FP and NA 8.3
						// Moved BringRecordIntoView call because we always want to bring the active record into view.
						this.BringRecordIntoView(targetRecord);

						// Focus moves to the new record only when keyboard focus is already inside
						// the control, so navigation does not pull focus in from elsewhere.
						if (null != targetRecord && this.IsKeyboardFocusWithin)
							targetRecord.FocusIfActive();
					}

					// AS 9/30/08
					// If the command was in a specific direction like up/down then
					// we should treat it as handled even if we are at the boundary.
					//
					if (command == DataPresenterCommands.RecordAbove ||
						command == DataPresenterCommands.RecordBelow ||
						command == DataPresenterCommands.RecordLeft ||
						command == DataPresenterCommands.RecordRight)
					{
						// Directional moves count as handled even at the edge where no target
						// exists, which stops the arrow key here. Next and Previous at the edge
						// stay unhandled so the key can route on.
						commandWasHandled = true;
					}
				}

				#endregion //Moved
			}
			else if (command == DataPresenterCommands.RecordFirstDisplayed ||
					command == DataPresenterCommands.RecordLastDisplayed ||
					command == DataPresenterCommands.RecordFirstOverall ||
					command == DataPresenterCommands.RecordLastOverall)
			{
				// With shift held, only DataRecord targets are considered, so extending a
				// selection skips records of other types.
				Type targetRecordType = shiftKeyDown ? typeof(DataRecord) : typeof(Record);

				// FirstDisplayed and LastDisplayed pick within the visible viewport. FirstOverall
				// and LastOverall pick across all records.
				Record targetRecord = 
					command == DataPresenterCommands.RecordFirstDisplayed ? viewPanel.GetFirstDisplayedRecord(targetRecordType) : 
					command == DataPresenterCommands.RecordLastDisplayed ? viewPanel.GetLastDisplayedRecord(targetRecordType) : 
					command == DataPresenterCommands.RecordFirstOverall ? viewPanel.GetFirstOverallRecord(targetRecordType) : 
						viewPanel.GetLastOverallRecord(targetRecordType);

				// When no strategy is returned for the target, nothing is selected or scrolled,
				// but the focus step below still runs.
				SelectionStrategyBase selectionStrategy = ((ISelectionHost)this).GetSelectionStrategyForItem(targetRecord);

				if (null != selectionStrategy)
				{
					selectionStrategy.SelectItemViaKeyboard(targetRecord, shiftKeyDown, ctrlDown, false);

					// AS 6/29/07
					// The RecordPresenter should already be pretty close. This forces it to size
					// based on the calculated size.
					//
					if (command == DataPresenterCommands.RecordFirstOverall || 
						command == DataPresenterCommands.RecordLastOverall)
					{
						// When we process the pending invalidation it could invalidate the measure.
						//
						if (_invalidateGeneratedStylesPending)
							this.OnInvalidateGeneratedStyles();

						// JJD 9/24/08 
						// Call UpdataLayout to assure the actual heights have been set on the
						// child RecordPresenters (if we are virtualizing records).
						// After that call BringRecordIntoView otherwise the call
						// to calculate the scroll amount by EnsureRecordIsVisible may be wrong.
						this.UpdateLayout();

						// JJD 9/24/08
						// Only call EnsureRecordIsVisible if the record is fixed
						// and will not be blindly scrolled into view.
						if (targetRecord.IsFixed)
						{
							// If the targetRecord is fixed then it will not be scrolled into view
							// so call EnsureRecordIsVisible to make sure it is in view.
							ViewableRecordCollection viewableRecords = targetRecord.ParentCollection.ViewableRecords;

							// A fixed record is not scrolled into view by the normal path, so the
							// scroll target is swapped for the first or last non-fixed record. The
							// swap is skipped when every viewable record is fixed. Example: Count
							// 10 with 2 fixed on top and 1 on bottom gives index 2 for
							// FirstOverall and index 10 - (1 + 1) = 8 for LastOverall.
							if (null != viewableRecords &&
								viewableRecords.Count > viewableRecords.CountOfFixedRecordsOnBottom + viewableRecords.CountOfFixedRecordsOnTop)
							{
								if (command == DataPresenterCommands.RecordFirstOverall)
								{
									// set the target record to the first non-fixed record
									targetRecord = viewableRecords[viewableRecords.CountOfFixedRecordsOnTop];
								}
								else
								{
									// set the target record to the last non-fixed record
									targetRecord = viewableRecords[viewableRecords.Count  - 
										(viewableRecords.CountOfFixedRecordsOnBottom + 1)];
								}
							}
						}

						if (targetRecord != null)
						{
							// The selection was already made on the original record; only the
							// scroll target can have changed. The focus step below uses that same,
							// possibly swapped record, and FocusIfActive only acts if it is
							// active.
							viewPanel.EnsureRecordIsVisible(targetRecord);
						} 
					}

					// Handled whenever a selection strategy existed, whether or not any scrolling
					// was needed.
					commandWasHandled = true;
				}

				if (null != targetRecord && this.IsKeyboardFocusWithin)
					targetRecord.FocusIfActive();
			}
			else if (command == DataPresenterCommands.RecordPageAbove ||
				command == DataPresenterCommands.RecordPageBelow ||
				command == DataPresenterCommands.RecordPageLeft ||
				command == DataPresenterCommands.RecordPageRight)
			{
				if (null != viewPanel)
				{
					// Reads the control's current state flags to learn whether the active record
					// is already the last or first displayed one.
					States currentState = (States)((ICommandHost)this).GetCurrentState((long)(States.RecordFirstDisplayed | States.RecordLastDisplayed));

					if ((DataPresenterCommands.RecordPageBelow == command || DataPresenterCommands.RecordPageRight == command) &&
						(currentState & States.RecordLastDisplayed) == 0)
					{
						// The first page-down or page-right press only moves to the last displayed
						// record, without scrolling. Only when the record is already there does
						// the next press scroll a page. The nested dispatch runs with events off.
						commandWasHandled = this.ExecuteCommandImpl(DataPresenterCommands.RecordLastDisplayed, null, false);
					}
					else if ((DataPresenterCommands.RecordPageAbove == command || DataPresenterCommands.RecordPageLeft == command) &&
						(currentState & States.RecordFirstDisplayed) == 0)
					{
						// The same two-step rule applies in the other direction: the first press
						// moves to the first displayed record, and a second press scrolls up or
						// left.
						commandWasHandled = this.ExecuteCommandImpl(DataPresenterCommands.RecordFirstDisplayed, null, false);
					}
					else
					{
						// Each page command maps to one panel scroll type. PageRight is the
						// remaining case.
						if (DataPresenterCommands.RecordPageAbove == command)
							viewPanel.Scroll(PanelNavigationScrollType.PageAbove);
						else if (DataPresenterCommands.RecordPageBelow == command)
							viewPanel.Scroll(PanelNavigationScrollType.PageBelow);
						else if (DataPresenterCommands.RecordPageLeft == command)
							viewPanel.Scroll(PanelNavigationScrollType.PageLeft);
						else
							viewPanel.Scroll(PanelNavigationScrollType.PageRight);

						// The panel is invalidated after scrolling so that it measures again and
						// produces presenters for the records that are now displayed.
						this.CurrentPanel.InvalidateMeasure();

						// We don't know when the critical moment is that we will need the
						// generated styles for so this needs to use the async invalidate 
						// callback.
						//
						if (!shiftKeyDown && !ctrlDown && _isInPageUpDown)
						{
							// With no modifiers while a page key is active, the command is stored
							// on one reused AsyncPageCommand instead of running layout and
							// selection synchronously here.
							if (null == _asyncCommand)
								_asyncCommand = new AsyncPageCommand(this);

							_asyncCommand.Command = command;
						}
						else
						{
							// If the pending invalidation hasn't occurred we want to cancel it before
							// and do a full update layout since the upcoming code will need the generated
							// elements for the sizing.
							if (null != _asyncCommand)
							{
								// Any stored async page command is detached and released before
								// the synchronous layout and selection below.
								_asyncCommand.Detach();
								_asyncCommand = null;
							}

							// UpdateLayout makes the scrolled panel generate its record presenters
							// now, because SelectFirstOrLastDisplayedRecord reads the displayed
							// records after the scroll.
							this.CurrentPanel.UpdateLayout();

							// AS 9/16/08 FP and NA 8.3
							this.SelectFirstOrLastDisplayedRecord(
								command == DataPresenterCommands.RecordPageAbove || command == DataPresenterCommands.RecordPageLeft,
								shiftKeyDown, ctrlDown);
						}

						// Handled whether selection ran synchronously or was left to the async
						// command.
						commandWasHandled = true;
					}
				}
			}
			else if (command == DataPresenterCommands.CellAbove ||
				command == DataPresenterCommands.CellBelow ||
				command == DataPresenterCommands.CellLeft ||
				command == DataPresenterCommands.CellRight ||
				command == DataPresenterCommands.CellNext ||
				command == DataPresenterCommands.CellPrevious ||
				command == DataPresenterCommands.CellNextByTab ||
				command == DataPresenterCommands.CellPreviousByTab)
			{
				// AS 10/15/08 RightToLeft
				// Calculations are based upon the UE's fast so we need to swap 
				// right/left when in a RTL layout.
				if (this.FlowDirection == FlowDirection.RightToLeft)
				{
					// In right-to-left flow the panel's left and right are mirrored against the
					// screen, so CellLeft and CellRight are swapped before mapping to a direction.
					// Example: CellRight in an RTL grid navigates as CellLeft.
					if (DataPresenterCommands.CellRight == command)
						command = DataPresenterCommands.CellLeft;
					else if (DataPresenterCommands.CellLeft == command)
						command = DataPresenterCommands.CellRight;
				}

				if (null != viewPanel)
				{
					// Edit state is captured before navigation changes the active cell. The tab
					// handling below uses it to decide whether editing carries on into the next
					// cell.
					Cell initialActiveCell = this.ActiveCell;

					// AS 12/5/08
					bool isEditing = initialActiveCell != null && initialActiveCell.IsInEditMode;

					// CellNext and CellNextByTab map to NextSibling. CellPrevious and
					// CellPreviousByTab map to PreviousSibling.
					PanelNavigationDirection direction = command == DataPresenterCommands.CellAbove
						? PanelNavigationDirection.Up
						: command == DataPresenterCommands.CellBelow
							? PanelNavigationDirection.Down
							: command == DataPresenterCommands.CellLeft
								? PanelNavigationDirection.Left
								: command == DataPresenterCommands.CellRight
									? PanelNavigationDirection.Right
									: command == DataPresenterCommands.CellNext || command == DataPresenterCommands.CellNextByTab
										? PanelNavigationDirection.NextSibling
										: command == DataPresenterCommands.CellPrevious || command == DataPresenterCommands.CellPreviousByTab
											? PanelNavigationDirection.PreviousSibling
											: PanelNavigationDirection.NextSibling;

					PanelSiblingNavigationStyle siblingNavigationStyle = PanelSiblingNavigationStyle.AcrossParentsNoWrap;

					// Set when the tab-off-add-record path below has already re-run the command,
					// so the handled flag from that re-run is not overwritten at the end.
					bool executedOnCommittedRecord = false;

					// For a Shift+Tab move the shift is part of the tab gesture, not a request to
					// extend the selection, so it is cleared.
					if (tabKeyDown && command == DataPresenterCommands.CellPreviousByTab)
						shiftKeyDown = false;

					// The target is found from the cell that was active before the move. It is
					// null when nothing lies in that direction.
					Cell targetCell = this.GetNavigationTargetCell(initialActiveCell, direction, this, shiftKeyDown, ctrlDown,
						siblingNavigationStyle);

					if (null != targetCell)
					{
						SelectionStrategyBase selectionStrategy = ((ISelectionHost)this).GetSelectionStrategyForItem(targetCell);

						if (null != selectionStrategy)
						{
							// Press shift on a selected cell and then ctrl+tab. It gets selection.
							if (shiftKeyDown && _pivotCell == null && initialActiveCell != null && selectionStrategy.IsMultiSelect)
							{
								// The first shift extension from a cell anchors the range at the
								// cell that was active before the move. The record pivot is
								// cleared so that only the cell pivot applies.
								this.SetPivotMember<Record>(ref _pivotRecord, null);
								this.SetPivotMember<Cell>(ref _pivotCell, initialActiveCell);
							}

							if (shiftKeyDown && _pivotCell != null)
							{
								// When the pivot and the active cell are on the same tier,
								// _snaking is set for moves along that tier. The tier runs along
								// the view's logical orientation: Left and Right moves in vertical
								// orientation, Up and Down moves otherwise.
								ViewBase view = this.CurrentViewInternal;

								if (view != null)
								{
									Orientation defaultRowTierOrientation = view.LogicalOrientation;

									if (_pivotCell.IsOnSameTier(initialActiveCell, defaultRowTierOrientation))
									{
										if (defaultRowTierOrientation == Orientation.Vertical)
										{
											// even though we use the pivot so we move correctly, if we are on the same tier then e want to do snaking
											if (command == DataPresenterCommands.CellLeft || command == DataPresenterCommands.CellRight)
												_snaking = true;
										}
										else if (command == DataPresenterCommands.CellAbove || command == DataPresenterCommands.CellBelow)
										{
											// make sure we are doing sticky selection
											_snaking = true;
										}
									}
								}
							}

							// AS 5/30/08 Virtualizing Combo
							if (selectionStrategy.SelectItemViaKeyboard(targetCell, shiftKeyDown, ctrlDown, false))
								this.BringCellIntoView(targetCell);

							// After a tab move that activated an editable cell, the field's click
							// action decides edit mode. For the two Edit actions editing continues
							// only if the previous cell was being edited. EnterEditModeIfAllowed
							// always starts editing, and any other action leaves the cell out of
							// edit mode.
							if ((command == DataPresenterCommands.CellPreviousByTab ||
								command == DataPresenterCommands.CellNextByTab) &&
								targetCell.IsEditingAllowed &&
								targetCell.IsActive)
							{
								bool startEdit = false;

								// Changed logic so that enter edit mode if required
								// before tabbing.

								CellClickAction cellClickAction = targetCell.Record.GetCellClickActionResolved(targetCell.Field);

								if (cellClickAction == CellClickAction.EditAndSelectText ||
									cellClickAction == CellClickAction.EditAndPositionCursorOnClick)
								{
									// If we were in edit mode and we tabbed then continue editing.
									startEdit = isEditing;
								}
								else if (cellClickAction == CellClickAction.EnterEditModeIfAllowed)
								{
									startEdit = true;
								}

								// Edit mode is requested as a separate StartEditMode command,
								// which goes through the StartEditMode branch above.
								if (startEdit)
									this.ExecuteCommand(DataPresenterCommands.StartEditMode);
							}
						}
						else
						{
							// AS 5/30/08 Virtualizing Combo
							this.BringCellIntoView(targetCell);
						}

						// As with records, focus follows the new cell only when keyboard focus is
						// already within the control.
						if (null != targetCell && this.IsKeyboardFocusWithin)
							targetCell.FocusIfActive();
					}
					else
					{
						// AS 12/8/08
						FieldLayout fl = initialActiveCell.Field.Owner;

						// If Tab finds no next cell while the current cell belongs to an add
						// record placed at the bottom, the record is committed and the same
						// command is dispatched again. The re-run has events off, so this block
						// does not run again inside it.
						if (tabKeyDown && command == DataPresenterCommands.CellNextByTab && initialActiveCell != null && initialActiveCell.Record.IsAddRecord)
						{
							// AS 12/8/08
							// Only do this for the add record which is on bottom. 
							//
							if (raiseEvents && fl != null && fl.AddNewRecordLocationResolved == AddNewRecordLocation.OnBottom)
							{
								// AS 12/8/08
								this.CommitChangesToRecord(initialActiveCell.Record);

								commandWasHandled = this.ExecuteCommandImpl(command, parameter, false);
								executedOnCommittedRecord = true;
							}							
						}
					}
							
					// With no target cell the command is still handled unless Tab is down. Arrow
					// keys therefore stop at the edge, while Tab is left unhandled so it can keep
					// routing.
					if (!executedOnCommittedRecord)
						commandWasHandled = null != targetCell || !tabKeyDown;
				}
			}
			else if (command == DataPresenterCommands.CellFirstDisplayed ||
					command == DataPresenterCommands.CellLastDisplayed ||
					command == DataPresenterCommands.CellFirstOverall ||
					command == DataPresenterCommands.CellLastOverall ||
					command == DataPresenterCommands.CellFirstInRecord ||
					command == DataPresenterCommands.CellLastInRecord )
			{
				// Each command picks a source data record: first or last displayed in the panel,
				// first or last overall, or the active record for the in-record commands. The
				// target is then that record's first or last displayed cell.
				DataRecord dataRecord = null;

				if (command == DataPresenterCommands.CellFirstDisplayed)
				{
					dataRecord = viewPanel.GetFirstDisplayedRecord(typeof(DataRecord)) as DataRecord;
				}
				else if (command == DataPresenterCommands.CellLastDisplayed)
				{
					dataRecord = viewPanel.GetLastDisplayedRecord(typeof(DataRecord)) as DataRecord;
				}
				else if (command == DataPresenterCommands.CellFirstOverall)
				{
					dataRecord = this.FirstOverallDataRecord;
				}
				else if (command == DataPresenterCommands.CellLastOverall)
				{
					dataRecord = this.LastOverallDataRecord;
				}
				else if (command == DataPresenterCommands.CellFirstInRecord ||
						command == DataPresenterCommands.CellLastInRecord)
				{
					dataRecord = this.ActiveRecord as DataRecord;
				}

				if (null != dataRecord)
				{
					Cell targetCell = null;

					if (command == DataPresenterCommands.CellFirstDisplayed ||
						command == DataPresenterCommands.CellFirstOverall ||
						command == DataPresenterCommands.CellFirstInRecord)
					{
						targetCell = dataRecord.FirstDisplayedCell;
					}
					else
					{
						targetCell = dataRecord.LastDisplayedCell;
					}

					if ( null != targetCell )
					{
						SelectionStrategyBase selectionStrategy = ((ISelectionHost)this).GetSelectionStrategyForItem(targetCell);

						if (null != selectionStrategy)
						{
							selectionStrategy.SelectItemViaKeyboard(targetCell, shiftKeyDown, ctrlDown, false);

							// Layout is updated after selecting so the presenters exist before
							// visibility is ensured. Only the overall commands scroll the record
							// into view first, since their record may lie outside the viewport.
							this.UpdateLayout();

							// JJD 9/24/08
							// Only need to bring record into view if its first or last overall command.
							if (command == DataPresenterCommands.CellFirstOverall ||
								command == DataPresenterCommands.CellLastOverall)
							{
								viewPanel.EnsureRecordIsVisible(dataRecord);
							}

							this.BringCellIntoView(targetCell);

							commandWasHandled = true;
						}

						// Focus follows the target cell even when no strategy selected it, but
						// only if focus is already within the control.
						if (this.IsKeyboardFocusWithin)
							targetCell.FocusIfActive();
					}
				}
			}
			else if (command == DataPresenterCommands.CellPageAbove || 
					command == DataPresenterCommands.CellPageBelow || 
					command == DataPresenterCommands.CellPageLeft || 
					command == DataPresenterCommands.CellPageRight)
			{
				if (null != viewPanel)
				{
					Cell activeCell = this.ActiveCell;

					// Paging by cell measures the on-screen position of the active cell's
					// presenter. Its record and the cell itself are made visible first, with a
					// layout pass between the two steps.
					if (null != activeCell && 
						null != viewPanel && 
						viewPanel.EnsureRecordIsVisible(activeCell.Record))
					{
						this.UpdateLayout();

						if (viewPanel.EnsureCellIsVisible(activeCell))
						{
							// pageDown covers Right and Below, and pageHorizontal covers Right and
							// Left. Example: CellPageLeft gives pageDown false and pageHorizontal
							// true.
							bool pageDown = DataPresenterCommands.CellPageRight == command || DataPresenterCommands.CellPageBelow == command;
							bool pageHorizontal = DataPresenterCommands.CellPageRight == command || DataPresenterCommands.CellPageLeft == command;

							this.UpdateLayout();

							// Collects the DataRecord presenters currently in view along the
							// paging axis. The index arithmetic below relies on their order.
							List<RecordPresenter> list = new List<RecordPresenter>();

							// This method is enumerating the record presenters in the listview and expecting to get back the indexes
							// by which we could treat them as index values into the _recordList. Clipping does not allow that since 
							// we don't internally keep track of clipped records so the index will be off.
							//
							GetRecordPresentersInViewHelper(this, this.CurrentPanel, list, true, pageHorizontal, !pageHorizontal, true, typeof(DataRecord), true, true);

							DataRecordPresenter targetDataRecordPresenter = null;
							int recordIndex = -1;

							// recordIndex is the position of the active cell's record among the
							// presenters in view. It stays -1 when the record is not among them,
							// and the command is then unhandled.
							for (int i = 0; i < list.Count; i++)
							{
								DataRecordPresenter drp = list[i] as DataRecordPresenter;

								if (drp != null && drp.Record == activeCell.Record)
								{
									recordIndex = i;
									targetDataRecordPresenter = drp;
									break;
								}
							}

							if (recordIndex >= 0)
							{
								CellValuePresenter targetCvp = activeCell.AssociatedCellValuePresenter;

								// cvpRect holds the active cell's bounds relative to this control.
								// It is used to find the cell in another record that lines up with
								// it, and it is Rect.Empty when the cell has no presenter.
								Rect cvpRect = targetCvp == null ?
									Rect.Empty :
									new Rect(targetCvp.TranslatePoint(new Point(0, 0), this), new Size(targetCvp.ActualWidth, targetCvp.ActualHeight));

								bool scrollRecord = false;

								// There's no point in scrolling by the page scroll if we are already at the edges. This could 
								// be for a variety of reasons but namely if the first or last record is fixed. In either case
								// this would trigger a scroll but the records and the active cell wouldn't change. Then we get
								// back into this loop and will stop when we've done the 2nd iteration.
								PanelNavigationScrollType scrollType = PanelNavigationScrollType.PageAbove;

								// A scroll is needed only when the active record is already at the
								// far end of the view: the last presenter for down or right, the
								// first for up or left. Example: 8 presenters in view and
								// recordIndex 3 on page down means no scroll, and the target
								// becomes the presenter at index 7.
								if (pageDown)
								{
									if (recordIndex >= list.Count - 1)
									{
										scrollRecord = true;

										if (pageHorizontal)
											scrollType = PanelNavigationScrollType.PageRight;
										else
											scrollType = PanelNavigationScrollType.PageBelow;
									}
								}
								else
								{
									if (recordIndex < 1)
									{
										scrollRecord = true;

										if (pageHorizontal)
											scrollType = PanelNavigationScrollType.PageLeft;
										else
											scrollType = PanelNavigationScrollType.PageAbove;
									}
								}

								RecordPresenter lastTargetRecordPresenter = null;
								List<RecordPresenter> previousList = new List<RecordPresenter>(list);
								int count = 0;

								// Scrolls at most two times. Each pass scrolls one page, runs
								// layout, and gathers the presenters in view again.
								while (scrollRecord && count < 2)
								{
									lastTargetRecordPresenter = null;

									viewPanel.Scroll(scrollType);
									count++;

									this.UpdateLayout();

									List<RecordPresenter> newPresenters = new List<RecordPresenter>();
									GetRecordPresentersInViewHelper(this, this.CurrentPanel, newPresenters, true, pageHorizontal, !pageHorizontal, true, typeof(DataRecord), true, false);

									// If no records were scrolled into view then stop.
									//
									if (previousList.Count == newPresenters.Count)
									{
										// When a pass leaves the same count and the same first
										// presenter as before, the scroll moved nothing, so the
										// loop stops. This happens at the very start or end, or
										// when the edge record is fixed.
										bool recordsDiffer = false;

										if (newPresenters.Count > 0)
											recordsDiffer = previousList[0] != newPresenters[0];

										if (!recordsDiffer)
										{
											// this means the first/last record's cell is active...there means there aren't any more
											// records in the requested direction so reset the current cell to the first or last. 
											if (previousList.Count == 0)
											{
												// clear the cvp so a new one will be generated around the new first/last cell
												this.ClearActiveCell();

												// we'll need to  get the new active cell in a moment and we want it to use
												// the cell's visual tree to determine the nav target
												activeCell = this.ActiveCell;
											}

											break;
										}
									}

									if (newPresenters.Count > 0 && newPresenters[0] != list[0])
									{
										// Once the first presenter differs from the original view,
										// the target is the last presenter for down or right. For
										// up or left it is the presenter at the old index, clamped
										// to the new count. The loop stops as soon as the target
										// holds a different record from the active cell. Example:
										// recordIndex 0 with 6 new presenters gives index 0.
										if (pageDown)
											lastTargetRecordPresenter = newPresenters[newPresenters.Count - 1];
										else
											lastTargetRecordPresenter = newPresenters[Math.Min(recordIndex, newPresenters.Count - 1)];

										if (lastTargetRecordPresenter != null && lastTargetRecordPresenter.Record != activeCell.Record)
											break;
									}

									// Stored to compare against the next pass, so a scroll that
									// changed nothing can be detected.
									previousList = new List<RecordPresenter>(newPresenters);
								}

								// If no pass produced a new target, or no scroll was needed, the
								// target falls back to the last or first presenter that was
								// originally in view.
								if (lastTargetRecordPresenter == null)
								{
									if (pageDown)
										lastTargetRecordPresenter = list[list.Count - 1];
									else
										lastTargetRecordPresenter = list[0];
								}

								if (lastTargetRecordPresenter != null)
								{
									DataRecordPresenter dr = lastTargetRecordPresenter as DataRecordPresenter;
									Cell newActiveCell = null;

									if (null != dr && null != activeCell)
									{
										if (dr.FieldLayout == activeCell.Field.Owner)
										{
											// When the target shares the active cell's field
											// layout, the new active cell is the same field in the
											// target record.
											newActiveCell = dr.DataRecord.Cells[activeCell.Field];
										}
										else
										{
											// Based on above we'd have to iterate one or two records even when only one record is scrolled in.
											CellValuePresenter[] cvps = dr.GetChildCellValuePresenters();
											
											// With a different layout, the target record's cell
											// presenters are walked to find the one lined up with
											// the old cell. Each rect is copied onto cvpRect along
											// the paging axis, so overlap is tested only across
											// it, and the first overlap wins. Otherwise the walk
											// stops once the offset from the old cell changes
											// direction between neighbours, meaning it has passed
											// the old position.
											if (cvps != null && cvps.Length > 0)
											{
												bool cvpsIncreaseToStart = true;
												bool cvpsIncreaseToEnd = true;

												// we we're scrolling in a direction other than where the cell is then this is calculating which cell
												// in a particular record would be closest. we also need to calculate whether as we go from top to
												// bottom or left to right whether it is closing in on the target cell
												for (int i = 0; i < cvps.Length; i++)
												{
													targetCvp = cvps[i];

													Rect localCvpRect = new Rect(targetCvp.TranslatePoint(new Point(0, 0), this), new Size(targetCvp.ActualWidth, targetCvp.ActualHeight));

													// for the test make the current record's rect and the target cvp's rect
													// the same in the direction we are scrolling
													if (pageHorizontal)
													{
														localCvpRect.Y = cvpRect.Y;
														localCvpRect.Height = cvpRect.Height;
													}
													else
													{
														localCvpRect.X = cvpRect.X;
														localCvpRect.Width = cvpRect.Width;
													}

													if (localCvpRect.IntersectsWith(cvpRect))
													{
														newActiveCell = targetCvp.Cell;
														break;
													}

													if (pageHorizontal)
														cvpsIncreaseToEnd = (cvpRect.Left < localCvpRect.Left);
													else
														cvpsIncreaseToEnd = (cvpRect.Top < localCvpRect.Top);

													if (i > 0 && cvpsIncreaseToEnd != cvpsIncreaseToStart)
													{
														newActiveCell = targetCvp.Cell;
														break;
													}

													cvpsIncreaseToStart = cvpsIncreaseToEnd;
												}

												// With no overlap and no change of direction, every
												// presenter lies on one side of the old cell. The
												// first presenter is chosen if they lie after it,
												// otherwise the last.
												if (newActiveCell == null)
												{
													if (cvpsIncreaseToStart)
														newActiveCell = cvps[0].Cell;
													else
														newActiveCell = cvps[cvps.Length - 1].Cell;
												}
											}
										}
									}

									ISelectableItem item;

									if (newActiveCell != null)
									{
										item = newActiveCell;
									}
									else
									{
										// When no cell was found, the record itself becomes the
										// selection target. The modifiers are cleared so the
										// record is selected plainly, without extending or
										// toggling.
										item = lastTargetRecordPresenter.Record;

										// AS 5/30/08 Virtualizing Combo
										shiftKeyDown = false;
										ctrlDown = false;
									}

									if (item == null)
									{
										commandWasHandled = true;
									}
									else
									{
										SelectionStrategyBase selectionStrategy = ((ISelectionHost)this).GetSelectionStrategyForItem(item);

										if (null != selectionStrategy)
											selectionStrategy.SelectItemViaKeyboard(item, shiftKeyDown, ctrlDown, false);

										// ActiveRecord is set directly in case the selection step
										// did not make the target record active, for instance when
										// no strategy was returned.
										if (!lastTargetRecordPresenter.Record.IsActive)
											this.ActiveRecord = lastTargetRecordPresenter.Record;

										// AS 10/30/09 NA 2010.1 - CardView
										// In some cases (often in areas without records) we were not able to bring the cell into view.
										// Previously we were bringing the record into view first so we'll do the same thing here.
										if (newActiveCell != null)
										{
											// The chosen cell, or failing that its record, is
											// scrolled into view, and then layout runs again.
											viewPanel.EnsureCellIsVisible(newActiveCell);
										}
										else if (lastTargetRecordPresenter.Record != null)
										{
											viewPanel.EnsureRecordIsVisible(lastTargetRecordPresenter.Record);
										}

										this.UpdateLayout();

										commandWasHandled = true;
									}
								}
							}
						}
					}
				}
			}
			else if (command == DataPresenterCommands.ToggleActiveCellSelectionState)
			{
				Cell activeCell = this.ActiveCell;

				if (activeCell != null && activeCell.IsSelectable)
				{
					SelectionStrategyBase selectionStrategy = ((ISelectionHost)this).GetSelectionStrategyForItem(activeCell);

					// The toggle needs a strategy that allows single or multiple selection. The
					// final true argument marks this as a toggle, where navigation passes false.
					if (selectionStrategy != null && (selectionStrategy.IsMultiSelect || selectionStrategy.IsSingleSelect))
					{
						bool oldIsSelected = activeCell.IsSelected;

						// Handled only if the cell's selected state actually changed. A strategy
						// that refuses the change leaves the command unhandled.
						selectionStrategy.SelectItemViaKeyboard(activeCell, shiftKeyDown, ctrlDown, true);

						// We need to inidicate whether the command was handled even
						// when we were not able to modify the selection state.
						//
						commandWasHandled = oldIsSelected != activeCell.IsSelected;
					}
				}
			}
			else if (command == DataPresenterCommands.ToggleActiveRecordSelectionState)
			{
				Record activeRecord = this.ActiveRecord;

				if (activeRecord != null && activeRecord.IsSelectable)
				{
					SelectionStrategyBase selectionStrategy = ((ISelectionHost)this).GetSelectionStrategyForItem(activeRecord);

					if (selectionStrategy != null && (selectionStrategy.IsMultiSelect || selectionStrategy.IsSingleSelect))
					{
						bool oldIsSelected = activeRecord.IsSelected;

						// We need to clear the active cell first.
						if (this.ActiveCell != null)
							this.ActiveCell = null;

						// The active cell is cleared first so that the record, not a cell, becomes
						// the selection target. If clearing is refused, the record is left
						// untouched and the command stays unhandled.
						if (this.ActiveCell == null)
						{
							selectionStrategy.SelectItemViaKeyboard(activeRecord, shiftKeyDown, ctrlDown, true);

							// We need to inidicate whether the command was handled even
							// when we were not able to modify the selection state.
							//
							commandWasHandled = oldIsSelected != activeRecord.IsSelected;
						}
					}
				}
			}
			else if (command == DataPresenterCommands.ClearActiveCellFilters ||
					command == DataPresenterCommands.ToggleFilterOperatorDropDown)
			{
				// Should use the parameter rather than the active cell.
				//
				FilterCell filterCell = parameter as FilterCell;

				// if we didn't get a filter cell as the parameter then maybe we got a 
				// field object as the parameter...
				if (filterCell == null)
				{
					// The filter cell is resolved in order: a FilterCell parameter, then a Field
					// matched against an active filter record of the same layout, then a
					// FilterCellValuePresenter parameter, and finally the active cell if it is a
					// filter cell.
					Field field = parameter as Field;

					if (field != null)
					{
						FilterRecord activeFilterRecord = this.ActiveRecord as FilterRecord;

						// if the active record is a filter record then let's use it and the field to
						// find the cell.
						if (activeFilterRecord != null && field.Owner == activeFilterRecord.FieldLayout)
						{
							filterCell = activeFilterRecord.Cells[field];
						}
					}
					else
					{
						FilterCellValuePresenter fcvp = parameter as FilterCellValuePresenter;

						if (fcvp != null)
						{
							filterCell = fcvp.Cell as FilterCell;
						}
					}
				}
				
				// if we still didn't have one then use the active cell
				if (filterCell == null)
				{
					filterCell = this.ActiveCell as FilterCell;
				}

				// The filter cell must already be in edit mode, or any current edit must end
				// successfully with changes kept. If ending the edit fails, nothing is done.
				if (null != filterCell && (filterCell.IsInEditMode || this.EndEditMode(true, false)))
				{
					if (command == DataPresenterCommands.ClearActiveCellFilters)
					{
						filterCell.ClearActiveFilters(true);
						commandWasHandled = true;
					}
					else
					{
						// AS 2/13/08
						// We need to bring the cell into view to layout the ui enough to call EnsureIsInView below.
						//
						BringCellIntoView(filterCell);

						// Make sure the control is laid out
						this.UpdateLayout();

						// The operator drop-down toggles only when the cell has a presenter after
						// layout and its field shows the operator. Otherwise the command is
						// unhandled.
						FilterCellValuePresenter fcvp = filterCell.AssociatedCellValuePresenter as FilterCellValuePresenter;

						if (fcvp != null && fcvp.Field != null && fcvp.Field.FilterOperatorVisibilityResolved == Visibility.Visible)
						{
							fcvp.IsOperatorDropDownOpen = !fcvp.IsOperatorDropDownOpen;
							commandWasHandled = true;
						}
					}
				}
			}
			else if (command == DataPresenterCommands.ClearActiveRecordCellFilters)
			{
				// The filter record is resolved from a FilterRecord parameter, then from a
				// RecordPresenter's record, and finally from the active record.
				FilterRecord filterRecord = parameter as FilterRecord;

				// if we didn't get a filter record as the parameter then maybe we got a 
				// record presenter...
				if (filterRecord == null)
				{
					RecordPresenter rp = parameter as RecordPresenter;

					if (rp != null)
						filterRecord = rp.Record as FilterRecord;
				}

				if (filterRecord == null)
					filterRecord = this.ActiveRecord as FilterRecord;

				if (null != filterRecord)
				{
					filterRecord.ClearActiveFilters(true);
					commandWasHandled = true;
				}
			}
			else if (command == DataPresenterCommands.FixFieldFar ||
				command == DataPresenterCommands.FixFieldNear ||
				command == DataPresenterCommands.UnfixField)
			{
				FieldItem field = parameter as FieldItem;

                if (null != field)
                {
					// Only a FieldItem parameter is acted on, and UnfixField maps to Scrollable.
					// Nothing happens if the field is already at that location or the location is
					// not allowed.
					FixedFieldLocation fixedLocation = command == DataPresenterCommands.FixFieldNear 
						? FixedFieldLocation.FixedToNearEdge
						: command == DataPresenterCommands.FixFieldFar
							? FixedFieldLocation.FixedToFarEdge
							: FixedFieldLocation.Scrollable;

					if (field.FixedLocation != fixedLocation && field.IsFixedLocationAllowed(fixedLocation))
					{
						FieldPositionChangeReason reason = fixedLocation == FixedFieldLocation.Scrollable
							? FieldPositionChangeReason.Unfixed
							: FieldPositionChangeReason.Fixed;

						Events.FieldPositionChangingEventArgs fpcArgs = new Events.FieldPositionChangingEventArgs(field, reason);

						// Handlers can cancel through FieldPositionChanging. The undo action
						// captures the layout info and the old location before SetFixedLocation
						// changes it, so undo can put the field back.
						this.RaiseFieldPositionChanging(fpcArgs);

						if (!fpcArgs.Cancel)
						{
							if (this.IsUndoEnabled)
							{
								FieldPositionAction undoAction = new FieldPositionAction(new FieldItem[] { field },
									field.Owner.GetFieldLayoutInfo(true, true),
									FieldPositionAction.GetUndoReason(reason),
									field.FixedLocation);

								this.History.AddUndoActionInternal(undoAction);
							}

							field.SetFixedLocation(fixedLocation);

							// refresh the styles since it may depend on whether the field is fixed or not
							if (null != field.Owner)
								field.Owner.InvalidateGeneratedStyles(false, false);

							commandWasHandled = true;

							// raise the field position changed event
							this.RaiseFieldPositionChanged(new Events.FieldPositionChangedEventArgs(field, reason));
						}
					}
				}
			}
			else if (command == DataPresenterCommands.FixRecordTop ||
				command == DataPresenterCommands.FixRecordBottom ||
				command == DataPresenterCommands.UnfixRecord)
			{
				Record record = parameter as Record;

				if (null != record)
				{
					FixedRecordLocation fixedLocation = command == DataPresenterCommands.FixRecordTop 
						? FixedRecordLocation.FixedToTop
						: command == DataPresenterCommands.FixRecordBottom
							? FixedRecordLocation.FixedToBottom
							: FixedRecordLocation.Scrollable;

					// Only a Record parameter is acted on. Nothing happens when the record is
					// already at the requested location or that location is not allowed.
					if (record.FixedLocation != fixedLocation && record.IsFixedLocationAllowed(fixedLocation))
					{
						Events.RecordFixedLocationChangingEventArgs rfcArgs = new Events.RecordFixedLocationChangingEventArgs(record, fixedLocation);

						this.RaiseRecordFixedLocationChanging(rfcArgs);

						if (!rfcArgs.Cancel)
						{
							if (this.IsUndoEnabled)
							{
								// The undo action stores the record's location before the change,
								// which is why it is created before FixedLocation is assigned.
								RecordFixedStateAction undoAction = new RecordFixedStateAction(new Record[] { record }, record.FixedLocation);

								this.History.AddUndoActionInternal(undoAction);
							}

							record.FixedLocation = fixedLocation;							

							commandWasHandled = true;

							// raise the record fixed location changed event
							this.RaiseRecordFixedLocationChanged(new Events.RecordFixedLocationChangedEventArgs(record));
						}
					}
				}
			}
			else if (DataPresenterCommands.Undo == command ||
					DataPresenterCommands.Redo == command)
			{
				// Without a history object, undo and redo are unhandled. Otherwise PerformUndoRedo
				// decides, where true means undo.
				commandWasHandled = this._history != null && this._history.PerformUndoRedo(DataPresenterCommands.Undo == command);
			}
			else if (DataPresenterCommands.Cut == command ||
					DataPresenterCommands.Copy == command ||
					DataPresenterCommands.Paste == command ||
					DataPresenterCommands.ClearCellContents == command)
			{
				// Cut, copy, paste and clearing cell contents all go to the clipboard helper,
				// whose result is the handled flag.
				commandWasHandled = this.ClipboardOperationInfo.PerformOperation(command);
			}
			else if (command == DataPresenterCommands.ToggleFieldGroupIsCollapsed)
			{
				FieldGroup fieldGroup = GetFieldGroup(commandInfo);

				if (null != fieldGroup)
				{
					this.ToggleFieldGroupIsCollapsed(fieldGroup, true);

					commandWasHandled = true;
				}
			}
			else if (command == DataPresenterCommands.ToggleRecordIsExpanded)
			{
				Record record = GetRecord(commandInfo);

				if (null != record)
				{
					// Expands the record when it is collapsed and collapses it when it is
					// expanded. The result of ExpandCollapse is the handled flag.
					commandWasHandled = record.ExpandCollapse(!record.IsExpanded, true, false);
				}
			}
            else if (command == DataPresenterCommands.AutoSizeField)
            {
                Field field = commandInfo.Parameter as Field;

                if (null != field)
                {
                    // Sizes the field with its resolved auto-size options and scope. Handled
                    // whenever a Field parameter was given.
                    field.PerformAutoSize(field.AutoSizeOptionsResolved, field.AutoSizeScopeResolved, true);

                    commandWasHandled = true;
                }
            }
            else if (DataPresenterCommands.ShowCrossFieldRecordFilters == command)
            {
                // AS 10/17/08
                // This logic is better suited to be within the FieldLayout class so it will be used
                // whether you invoke the command or if you click on the ... button
                //
                FieldLayout fieldLayout;
                RecordManager recordManager;

                this.GetRecordManagerFromCommandParameter(command, parameter, out fieldLayout, out recordManager);

                // The selection control is shown whenever a field layout resolves, even if no
                // record manager does.
                if (null != fieldLayout)
                {
                    fieldLayout.ShowCustomFilterSelectionControl(recordManager);
                }
            }
            else if (DataPresenterCommands.ShowFieldChooser == command)
            {
				FieldLayout fieldLayout = parameter as FieldLayout;

				// When the parameter is not a FieldLayout, null is passed on.
				this.ShowFieldChooser(fieldLayout, true, true);
            }
			// Added new CardCollapsed commands
			else if (command == DataPresenterCommands.ToggleCardCollapsedState)
			{
				Record record = GetRecord(commandInfo);

				if (null != record)
				{
					// The card-related commands work on the record resolved from the command info,
					// and their result is what the record reports.
					commandWasHandled = record.ToggleContainingCardCollapsedState(true);
				}
			}
			else if (command == DataPresenterCommands.ToggleEmptyCardCellsCollapsedState)
			{
				Record record = GetRecord(commandInfo);

				if (null != record)
				{
					commandWasHandled = record.ToggleContainingCardEmptyCellsCollapsedState(true);
				}
			}
			else if (command == DataPresenterCommands.CancelExport)
			{
				commandWasHandled = this.ExportHelper.CancelExport(this);
			}

			// AS 11/21/08
			// Make sure to decrement the _commandsBeingExecuted here before we
			// invoke the ExecutedCommand event.
			//
			this._commandsBeingExecuted--;

			// ExecutedCommand is raised only on calls that raise events and only for handled
			// commands. It comes after the counter is decremented, so handlers see this command as
			// finished.
			if (raiseEvents)
			{
				if ( commandWasHandled )
				{
					ExecutedCommandEventArgs executedArgs = new ExecutedCommandEventArgs(command, parameter);
					this.RaiseExecutedCommand(executedArgs);
				}
			} 

			return commandWasHandled;
		}

		#endregion //ExecuteCommandImpl
	}
}
