using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

using Infragistics.Windows.Automation.Peers.DataPresenter;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Reporting;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.DataSources;
using Infragistics.Windows.Scrolling;
using Infragistics.Controls;



namespace Infragistics.Windows.DataPresenter
{
	#region DataPresenterBase Class

	public abstract partial class DataPresenterBase : IGControlBase, IResizeHost, ISelectionHost, ICommandHost, IDeferredScrollHost, IViewPanelInfo, IAutoResizeHost, IWeakEventListener, ISupportScrollHelper, IEmbeddedVisualPaginatorFactory, IAsyncPagingDataSourceConsumer
		#region IComplexFocusableControl

		, IComplexFocusableControl
		#endregion // IComplexFocusableControl
	{
		#region Private Methods


		#region ProcessIsScrollingTimerTick

		private void ProcessIsScrollingTimerTick()
		{
			_isScrollingTimer.Stop();
			this.SetValue(IsScrollingPropertyKey, KnownBoxes.FalseBox);
		} 

		#endregion //ProcessIsScrollingTimerTick

		#region ProcessPendingAutoSizeOperations

		private void ProcessPendingAutoSizeOperations()
		{
			if (GridUtilities.HasItems(_fieldLayoutsAutoSizePending) == false)
				return;

			// if we are already processing the autosize infos then just return.
			if (_processingFieldAutoSize == true)
				return;

			_processingFieldAutoSize = true;

			try
			{
				// walk all of the autosize infos
				AutoSizeFieldLayoutInfo.WalkAllRecordItems(_fieldLayoutsAutoSizePending);

				AutoSizeFieldLayoutInfo.TransferViewableRecords(_fieldLayoutsAutoSizePending);

				// make sure the viewable records have been populated before processing
				int oldCount = this.ViewableRecords.ScrollCount;

				// cleanup the pending operation if it exists
				if (_pendingFieldAutoSize != null &&
					_pendingFieldAutoSize.Status == DispatcherOperationStatus.Pending)
					_pendingFieldAutoSize.Abort();


				List<FieldLayout> resizeData = _fieldLayoutsAutoSizePending;
				_fieldLayoutsAutoSizePending = null;


				RecordsInViewHelper records = new RecordsInViewHelper(this);

				AutoSizeFieldLayoutInfo.ProcessPendingOperations(resizeData, records);
			}
			finally
			{
				_processingFieldAutoSize = false;
				_pendingFieldAutoSize = null;
			}

			this.SetupAsyncAutoSize();
		} 
		#endregion //ProcessPendingAutoSizeOperations	
    
		#region ProcessPendingSelectedDataItems

		private void ProcessPendingSelectedDataItems()
		{
			// We should not be setting the selection during the data source initialization.
			//
			if (this.DataSource == null || !this.IsInitialized)
				return;

			bool modifiedSelection = false;

			object[] dataItems = _pendingSelectedDataItemsOperation as object[];

			try
			{
				DataRecord[] records = this.GetRecordsFromDataItems(dataItems, true);
				int count = records != null ? records.Length : 0;

				// Clear the selection if they passed null or we couldn't find any of the records
				// from the specified data items.
				if (count == 0)
				{
					this.ClearSelectedRecords();
					this.ClearSelectedCells();

					modifiedSelection = dataItems != null;

					if (!modifiedSelection)
					{
						_previousSelectedRecord = null;
						this.SetCurrentValue(DataPresenterBase.SelectedDataItemProperty, null);
						this.SetCurrentValue(DataPresenterBase.SelectedDataItemsProperty, null);
					}

					return;
				}

				this.SetPivotMember(ref _pivotRecord, records[count - 1]);

				// now select the resulting records
				SelectedItemHolder selected  = new SelectedItemHolder(this);
				selected.Records.InternalAddRange(records);
		
				// if they were previously selected some fields, then keep those too
				if (_selectedItems != null && _selectedItems.HasFields)
					selected.Fields.InternalAddRange(_selectedItems.Fields);




				// keep the other selected data item property in sync with the one that was set
				//
				if (_lastSelectedDataItemPropertySet != null)
				{
					object[] tmp = _pendingSelectedDataItemsOperation as object[];

					if (tmp != null && tmp.Length > 0)
					{
						DependencyProperty dpOther = _lastSelectedDataItemPropertySet == SelectedDataItemProperty
							? SelectedDataItemsProperty
							: SelectedDataItemProperty;

						object otherValue = dpOther == SelectedDataItemProperty
							? tmp[0]
							: tmp;

						this.SetCurrentValue(dpOther, otherValue);
					}
				}




				if (this.SelectNewSelection(typeof(Record), selected))
				{
					modifiedSelection = true;
					for (int i = 0; i < count; i++)
					{
						DataRecord record = records[i];
						
						if (record != null && record.IsSelected)
							record.EnsureAncestorsAreExpanded();
					}
				}
			}
			finally
			{
				// Clear the pending operation flag
				_pendingSelectedDataItemsOperation = null;

				// Update synchronizing watch property if we have successfully
				// modified the selection
				if (modifiedSelection)
					this.SetSelectedDataItemsInternal();
			}
		} 
		#endregion //ProcessPendingSelectedDataItems

		#region ProcessRecordFilterChangeForAsyncPagingDataSource

		private void ProcessRecordFilterChangeForAsyncPagingDataSource()
		{
			if (this.IsDataSourceAsyncPaging &&
				this.DefaultFieldLayout.FilterEvaluationModeResolved == FilterEvaluationMode.UseCollectionView)
			{
				FieldLayout fl = this.DefaultFieldLayout;

				List<Tuple<string, Type, ConditionGroup>> recordFilterInfoList = new List<Tuple<string, Type, ConditionGroup>>();


				foreach (RecordFilter rf in fl.RecordFilters)
				{
					if (rf.HasConditions)
						recordFilterInfoList.Add(new Tuple<string, Type, ConditionGroup>(rf.FieldName, rf.Field.DataType, rf.Conditions));
				}

				this.AsyncPagingDataSource.OnFilterCriteriaChanged(recordFilterInfoList, fl.RecordFiltersLogicalOperatorResolved);

			}
		}

		#endregion //ProcessRecordFilterChangeForAsyncPagingDataSource	
    
		#region RaiseCellsInViewChangedAsyncHelper

		internal void RaiseCellsInViewChangedAsyncHelper()
		{
			if (_pendingRaiseCellsInViewChangedAsyncHelperHandler)
				return;

			if (this.ShouldRaiseCellsInViewChanged == false)
				return;

			Dispatcher dispatcher = this.Dispatcher;

			if (dispatcher != null)
			{
				dispatcher.BeginInvoke(DispatcherPriority.Background, new GridUtilities.MethodDelegate(this.RaiseCellsInViewChangedAsyncHelperHandler));

				_pendingRaiseCellsInViewChangedAsyncHelperHandler = true;
			}
		}

		private void RaiseCellsInViewChangedAsyncHelperHandler()
		{
			_pendingRaiseCellsInViewChangedAsyncHelperHandler = false;

			if (this.ShouldRaiseCellsInViewChanged)
				VisibleDataBlock.RaiseCellsInViewChanged(this);
		}

		#endregion //RaiseCellsInViewChangedAsyncHelper

		#region RefocusActiveCell

		private void RefocusActiveCell(int? selectionStart, int? selectionLength)
		{
			Cell activeCell = this.ActiveCell;

			if (activeCell != null && this.IsFocused)
			{
				// Call FocusIfActive()
				activeCell.FocusIfActive();

				// This should focus the new cell editor (if it has one)
				TextBox newTextBox = this.GetActiveCellTextBoxWithFocus();

				if (newTextBox != null)
				{
					if (selectionStart != null)
						newTextBox.SelectionStart = (int)selectionStart;

					if (selectionLength != null)
						newTextBox.SelectionLength = (int)selectionLength;
				}

			}
		}

		#endregion	//RefocusActiveCell

		#region RefreshFieldLayout

		private void RefreshFieldLayout()
		{
			FieldLayout defaultFieldLayout = this.DefaultFieldLayout;

			if (defaultFieldLayout != null)
			{
				this.FieldLayouts.BumpSortVersions();

				// invalidate any of the generated styles
				this.InvalidateGeneratedStylesAsync(true);
			}
		}

		#endregion //RefreshFieldLayout

		#region RemoveFromSelectedCollection
		private void RemoveFromSelectedCollection(SelectedItemHolder selected, ISelectableItem item)
		{
			if (item is Record)
				selected.Records.Remove(item as Record);
			else if (item is Cell)
				selected.Cells.Remove(item as Cell);
			else if (item is Field)
				selected.Fields.Remove(item as Field);
		} 
		#endregion //RemoveFromSelectedCollection

		#region ReplaceDataAreaContent


		private void ReplaceDataAreaContent(FrameworkElement newDataAreaContent)
		{
			// get the index of the current content in the children for the data area grid.
			int index = _dataAreaGrid.Children.IndexOf(_contentSiteDataAreaContent);

			if (index >= 0)
				_dataAreaGrid.Children.Remove(_contentSiteDataAreaContent);

			_contentSiteDataAreaContent = newDataAreaContent;

			if (index >= 0)
				_dataAreaGrid.Children.Insert(index, _contentSiteDataAreaContent);
		}


		#endregion //ReplaceDataAreaContent

		#region SelectFirstOrLastDisplayedRecord

		// Selects the first or last data record displayed in the current panel
		// as if it had been selected via the keyboard.
		//
		private void SelectFirstOrLastDisplayedRecord(bool first, bool shiftKeyDown, bool ctlKeyDown)
		{
			IViewPanel panel = this.CurrentPanel as IViewPanel;

			// bail out if the current panel is not a view panel
			//
			if (null == panel)
				return;

			Record record;

			if (first)
				record = panel.GetFirstDisplayedRecord(typeof(DataRecord));
			else
				record = panel.GetLastDisplayedRecord(typeof(DataRecord));

			if (null != record)
			{
				SelectionStrategyBase newStrategy = ((ISelectionHost)this).GetSelectionStrategyForItem(record);

				if (null != newStrategy)
				{
					newStrategy.SelectItemViaKeyboard(record, shiftKeyDown, ctlKeyDown, false);
				}
			}
		}

		#endregion //SelectFirstOrLastDisplayedRecord

		#region SetSelectedDataItemsExternal

		private void SetSelectedDataItemsExternal(object[] newItems)
		{
			// set the pending value and try processing it right away.
			_pendingSelectedDataItemsOperation = newItems ?? (object)DBNull.Value;

			this.ProcessPendingSelectedDataItems();
		} 

		#endregion //SetSelectedDataItemsExternal
		
		#region SetSelectedDataItemsInternal

		private void SetSelectedDataItemsInternal()
		{
			if (this.VerifyPendingSelectedDataItems())
				return;

			_isSettingSelectedDataItems = true;

			try
			{
				SelectedDataItemsScope selectedDataItemsScope = this.SelectedDataItemsScope;
				if (selectedDataItemsScope != SelectedDataItemsScope.Records &&
					selectedDataItemsScope != SelectedDataItemsScope.RecordsOrCells)
				{
					return;
				}

				object[] selectedDataItems = this.SelectedDataItems;
				int selectedDataItemsCount = selectedDataItems == null
					? 0
					: selectedDataItems.Length;

				List<object> newDataItems = null;

				bool changed = false;

				// compare the selected objects to the selected data items property.
				if (_selectedItems != null)
				{
					if (_selectedItems.HasRecords == true)
					{
						SelectedRecordCollection records = _selectedItems.Records;

						int count = records.Count;

						// a different count is already a change
						changed = selectedDataItemsCount != count;
						newDataItems = new List<object>(count);

						for (int i = 0; i < count; i++)
						{
							DataRecord record = records[i] as DataRecord;

							if (record != null)
							{
								object dataItem = record.DataItem;
								newDataItems.Add(dataItem);

								// done once we encounter our first difference
								if (changed == false)
									changed = dataItem != selectedDataItems[i];
							}
							else
								changed = true;
						}
					}
					else if (selectedDataItemsScope == SelectedDataItemsScope.RecordsOrCells &&
						 _selectedItems.HasCells == true)
					{
						newDataItems = new List<object>();

						SelectedCellCollection selectedCells = _selectedItems.Cells;
						int count = selectedCells.Count;
						HashSet<DataRecord> dataRecords = new HashSet<DataRecord>();
						DataRecord lastRecord = null;

						for (int i = 0; i < count; i++)
						{
							DataRecord record = selectedCells[i].Record;

							// If last record added is same as this record then 
							// skip the calculation of this iteration however 
							// continue the loop. 
							if (record == lastRecord)
								continue;
							lastRecord = record;

							if (dataRecords.Contains(record) == false)
							{
								dataRecords.Add(record);

								object dataItem = record.DataItem;
								newDataItems.Add(dataItem);

								// done once we encounter our first difference
								if (changed == false)
									changed = newDataItems.Count > selectedDataItemsCount || dataItem != selectedDataItems[newDataItems.Count - 1];
							}


						}
					}
				}

				if (changed == false)
					changed = newDataItems != null ? newDataItems.Count != selectedDataItemsCount : selectedDataItemsCount > 0;

				if (changed == true)
				{
					object[] newValue = newDataItems != null ? newDataItems.ToArray() : null;

					this.SetCurrentValue(SelectedDataItemsProperty, newValue);
				}
			}
			finally
			{
				DataRecord selectedRecord = null;
				DataRecord prevRecord = CoreUtilities.GetWeakReferenceTargetSafe(_previousSelectedRecord) as DataRecord;

				bool prevStillSelected = false;



				// go through and find the first selected data item and set that on the selecteditem property.
				if (_selectedItems != null)
				{
					if (_selectedItems.HasRecords)
					{
						prevStillSelected = prevRecord != null && prevRecord.IsSelected;

						if (!prevStillSelected)
						{
							SelectedRecordCollection records = _selectedItems.Records;
							int count = records.Count;

							for (int i = 0; i < count; i++)
							{
								selectedRecord = records[i] as DataRecord;

								if (selectedRecord != null)
									break;
							}
						}
					}
					else if (_selectedItems.HasCells)
					{
                        // if last record which had selected cells still has selected cells use that instead.

                        if (prevRecord != null)
                            prevStillSelected = prevRecord.HasSelectedCells;

                        if (!prevStillSelected)
                        {
                            SelectedCellCollection cells = _selectedItems.Cells;
                            selectedRecord = cells[0].Record;
                        }
                    }
                }


                if (!prevStillSelected)
				{
					if (selectedRecord != null)
					{
						_previousSelectedRecord = new WeakReference(selectedRecord);
						this.SetCurrentValue(DataPresenterBase.SelectedDataItemProperty, selectedRecord.DataItem);
					}
					else
					{
						_previousSelectedRecord = null;
						this.SetCurrentValue(DataPresenterBase.SelectedDataItemProperty, null);
					}
				}

				_isSettingSelectedDataItems = false;
			}
		}
		#endregion //SetSelectedDataItemsInternal	
    
		#region SetupAsyncAutoSize

		private void SetupAsyncAutoSize()
		{
			// if we are already processing the autosize, just return.
			if (_processingFieldAutoSize == true)
				return;

			// if there are no items, then just return.
			if (_fieldLayoutsAutoSizePending == null || _fieldLayoutsAutoSizePending.Count == 0)
				return;

			// if there is a op already, just return.
			if (_pendingFieldAutoSize != null)
				return;

			_pendingFieldAutoSize = this.Dispatcher.BeginInvoke(

				DispatcherPriority.Normal,
				new DispatcherOperationCallback(this.OnPerformFieldAutoSize),
				null);

			this.WireLayoutUpdated(new GridUtilities.MethodDelegate(OnLayoutUpdated));
		}

		#endregion //SetupAsyncAutoSize	

		#region ShouldResizeSiblingField

		private bool ShouldResizeSiblingField(FrameworkElement resizableItem, DataItemPresenter siblingFieldItem, bool resizeInXAxis, ref Field.FieldGridPosition targetPosition, ref Field.FieldGridPosition siblingPosition)
		{
			bool isOnSameAxis = false;
			bool possiblyWithin = false;

			// the field will extend in the same direction of the axis that we are resizing in
			if (resizeInXAxis)
			{
				// determine if the sibling field item is on the same column axis as the field that is resizing
				// or spans across the same column as the field that is being resized.

				// E.g. First Name is in column 1 and Full Name is in column 0 and spans columns 0 and 1
				if (siblingPosition.Column + siblingPosition.ColumnSpan == targetPosition.Column + targetPosition.ColumnSpan)
				{
					isOnSameAxis = true;
				}
				else if (siblingPosition.Column <= targetPosition.Column &&
					siblingPosition.Column + siblingPosition.ColumnSpan > targetPosition.Column + targetPosition.ColumnSpan)
				{
					isOnSameAxis = true;
					possiblyWithin = true;
				}
			}
			else if (siblingPosition.Row + siblingPosition.RowSpan == targetPosition.Row + targetPosition.RowSpan)
			{
				isOnSameAxis = true;
			}
			else if (siblingPosition.Row <= targetPosition.Row &&
				siblingPosition.Row + siblingPosition.RowSpan > targetPosition.Row + targetPosition.RowSpan)
			{
				isOnSameAxis = true;
				possiblyWithin = true;
			}

			if (isOnSameAxis == true)
			{
				if (possiblyWithin == false)
					return true;

				// Check if the sibling field will be included in the resize operation. If the entire width/height of the field
				// resize item is within the bounds of the sibling field item, then resize the sibling field item at the same time.
				Point fieldOffset = new Point();
				Point fieldSize = new Point(resizableItem.ActualWidth, resizableItem.ActualHeight);

				Point siblingOffset = siblingFieldItem.TranslatePoint(new Point(), resizableItem);
				Point siblingSize = siblingFieldItem.TranslatePoint(new Point(siblingFieldItem.ActualWidth, siblingFieldItem.ActualHeight), resizableItem);

				if (resizeInXAxis)
				{
					if (siblingOffset.X <= fieldOffset.X && siblingSize.X >= fieldSize.X)
						return true;
				}
				else
				{
					if (siblingOffset.Y <= fieldOffset.Y && siblingSize.Y >= fieldSize.Y)
						return true;
				}
			}


			return false;
		}
		#endregion //ShouldResizeSiblingField

		#region StartAsyncTreeFilterManager

		private void StartAsyncTreeFilterManager(bool force)
		{
			// no need to do this during an export
			if (this.IsExportControl)
				return;

			if (this.IsTreeView && this.IsInitialized)
			{
				if (force || DefaultFieldLayout != null && DefaultFieldLayout.HasRecordFilters)
				{
					// create the filter manager if we don't have one yet
					if (_treeFilterManager == null)
						_treeFilterManager = new GridUtilities.TreeViewFilterManager(this);

					_treeFilterManager.Start();
				}
			}
		} 

		#endregion //StartAsyncTreeFilterManager

		#region UnwireDataSourceRootList
		private void UnwireDataSourceRootList()
		{
			if (_dataSourceRootList != null && _dataSourceRootListChangeListener != null)
			{
				if (_dataSourceRootList is INotifyCollectionChanged)
					CollectionChangedEventManager.RemoveListener(_dataSourceRootList as INotifyCollectionChanged, _dataSourceRootListChangeListener);

				if (_dataSourceRootList is IBindingList)
					BindingListChangedEventManager.RemoveListener(_dataSourceRootList as IBindingList, _dataSourceRootListChangeListener);

				_dataSourceRootList = null;
			}
		}
		#endregion //UnwireDataSourceRootList

		#region UpdateScrollBarVisibility

		private void UpdateScrollBarVisibility()
		{
			ViewBase currentView = this.CurrentViewInternal;

			// NOTE that we cannot bind to the Current_X_XScrollBarVisibility properties since
			// they may get triggered when there is no view resulting in a null reference
			// exception.
			//
			if (currentView == null)
				return;

			ScrollBarVisibility hsbv = currentView.HorizontalScrollBarVisibility;
			ScrollBarVisibility vsbv = currentView.VerticalScrollBarVisibility;

			this.SetValue(DataPresenterBase.HorizontalScrollBarVisibilityPropertyKey, KnownBoxes.FromValue(hsbv));
			this.SetValue(DataPresenterBase.VerticalScrollBarVisibilityPropertyKey, KnownBoxes.FromValue(vsbv));
		}


		#endregion //UpdateScrollBarVisibility

		#region UpdateSelectedItems

		private void UpdateSelectedItems(SelectedItemHolder selected)
		{
			SelectedItemHolder selectionActuallyChanged = null;

			if (AutomationPeer.ListenerExists(AutomationEvents.SelectionPatternOnInvalidated) ||
				AutomationPeer.ListenerExists(AutomationEvents.SelectionItemPatternOnElementAddedToSelection) ||
				AutomationPeer.ListenerExists(AutomationEvents.SelectionItemPatternOnElementRemovedFromSelection) ||
				AutomationPeer.ListenerExists(AutomationEvents.SelectionItemPatternOnElementSelected) )
			{
				selectionActuallyChanged = new SelectedItemHolder(this);

				if (this.SelectedItems.HasCells)
					selectionActuallyChanged.Cells.InternalAddRange(this.SelectedItems.Cells);

				if (this.SelectedItems.HasRecords)
					selectionActuallyChanged.Records.InternalAddRange(this.SelectedItems.Records);

				if (this.SelectedItems.HasFields)
					selectionActuallyChanged.Fields.InternalAddRange(this.SelectedItems.Fields);


			}

			// go through all of the selected cell items and
			// unselect those that aren't included in the given
			// collection.
			if (this.SelectedItems.HasCells == true)
			{
				SelectedCellCollection oldSelectedCells = this.SelectedItems.Cells;

				// go through each selected item in the collection 
				for (int i = 0; i < oldSelectedCells.Count; i++)
				{
					Cell cell = oldSelectedCells[i];

					// if the selected list doesn't have cells, or it 
					// doesn't contain the cell in the list then unselect
					// the cell.
					if (selected.HasCells == false ||
						selected.Cells.Contains(cell) == false)
					{
						cell.InternalSelect(false);
					}
				}
			}

			if (selected.HasCells)
			{
				foreach (Cell cell in selected.Cells)
					cell.InternalSelect(true);
			}


			if (this.SelectedItems.HasRecords == true)
			{
				SelectedRecordCollection oldSelectedRecords = this.SelectedItems.Records;

				// go through each selected item in the collection 
				for (int i = 0; i < oldSelectedRecords.Count; i++)
				{
					Record record = this.SelectedItems.Records[i];

					// if the selected list doesn't have records, or it 
					// doesn't contain the record in the list then unselect
					// the record.
					if (selected.HasRecords == false ||
						selected.Records.Contains(record) == false)
					{
						record.InternalSelect(false);
					}
				}
			}

			if (selected.HasRecords)
			{
				foreach (Record record in selected.Records)
					record.InternalSelect(true);
			}

			// do the same for the selected fields
			if (this.SelectedItems.HasFields == true &&
				this.SelectedItems.IsSelectionSameForItemType(typeof(Field), selected) == false)
			{
				// go through each selected item in the collection 
				for (int i = 0; i < this.SelectedItems.Fields.Count; i++)
				{
					Field field = this.SelectedItems.Fields[i];
					field.InternalSelect(false);
				}
			}

			if (selected.HasFields)
			{
				// go through each selected item in the collection 
				for (int i = 0; i < selected.Fields.Count; i++)
				{
					Field field = selected.Fields[i];
					field.InternalSelect(true);
				}
			}

			this.SelectedItems.Records.InternalSetList(selected.Records);
			this.SelectedItems.Cells.InternalSetList(selected.Cells);
			this.SelectedItems.Fields.InternalSetList(selected.Fields);

			if (selectionActuallyChanged != null)
				ListAutomationPeerHelper.RaiseAutomationSelectionEvents(selectionActuallyChanged, this.SelectedItems);
		}


		#endregion //UpdateSelectedItems

		#region VerifyActiveRecordNotDeleted

		private void VerifyActiveRecordNotDeleted()
		{
			DataRecord activeRecord = _activeRecord as DataRecord;

			if (activeRecord != null && activeRecord.IsDeleted == true)
			{
				if (_activeCell != null)
				{
					_activeCell = null;
					this.ActiveCell = null;
				}

				_activeRecord = null;
				this.ActiveRecord = null;
			}
		}

		#endregion VerifyActiveRecordNotDeleted



		#region VerifyAssumedFilteredOutCache

		private void VerifyAssumedFilteredOutCache()
		{
			// if we don't have a timer and we've processed all of the records in the queue then
			// we can remove the cache.
			// 
			if (_assumedFilteredOutTimer == null &&
				_assumedFilteredOutRecords != null &&
				_assumedFilteredOutRecords.Count == 0 &&
				_assumedFilteredOutRecordsPending.Count == 0 &&
				_assumedFilteredOutRecordsQueue.Count == 0)
			{
				_assumedFilteredOutRecords = null;
				_assumedFilteredOutRecordsQueue = null;
				_assumedFilteredOutRecordsPending = null;
			}
		}

		#endregion //VerifyAssumedFilteredOutCache

		#region VerifyDataSourceWithView

		private void VerifyDataSourceWithView()
		{
			ViewBase view = this.CurrentViewInternal;
			if (view != null)
			{
				if (view.IsTreeView && this.AsyncPagingDataSource != null)
					throw new NotSupportedException("An AsyncPagingDataSource is not supported by TreeView.");
			}
		}

		#endregion //VerifyDataSourceWithView

		#region VerifyContentSiteGrid

		private void VerifyContentSiteGrid()
		{
			this.RemoveStatusControl(this.ExportHelper.InternalStatusControl);

			Grid oldContentSiteGrid = _contentSiteGrid;

			if (oldContentSiteGrid != null)
				_logicalChildren.Remove(_contentSiteGrid);




			DependencyObject contentSiteGridElement = this.GetTemplateChild(DataPresenterBase.PartContentSiteGrid);

			if (contentSiteGridElement == null)
				return;

			Grid newContentSiteGrid = contentSiteGridElement as Grid;
			if (newContentSiteGrid == null)
				throw new NotSupportedException(GetString("LE_NotSupportedException_4", "Grid", "PART_ContentSiteGrid", "DataPresenterBase", contentSiteGridElement.GetType().Name));

			_contentSiteGrid = newContentSiteGrid;

			// clear the row definitions
			_contentSiteGrid.RowDefinitions.Clear();

			int groupByRow = 0;
			int dataAreaRow = 1;

			this.GetGroupByAndDataAreaRows(ref groupByRow, ref dataAreaRow);

			RowDefinition row = new RowDefinition();

			if (groupByRow == 0)
				row.Height = GridLength.Auto;
			else
				row.Height = new GridLength(1, GridUnitType.Star);

			_contentSiteGrid.RowDefinitions.Add(row);

			row = new RowDefinition();

			if (groupByRow == 1)
				row.Height = GridLength.Auto;
			else
				row.Height = new GridLength(1, GridUnitType.Star);

			_contentSiteGrid.RowDefinitions.Add(row);

			// create the data area grid and add a row to it to
			// contain the area. 
			_dataAreaGrid = new Grid();
			row = new RowDefinition();

			row.Height = GridLength.Auto;
			_dataAreaGrid.RowDefinitions.Add(row);

			// add another row for the paginator area
			row = new RowDefinition();
			row.Height = new GridLength(1, GridUnitType.Star);
			_dataAreaGrid.RowDefinitions.Add(row);

			Grid.SetRow(_dataAreaGrid, dataAreaRow);
			_contentSiteGrid.Children.Add(_dataAreaGrid);

			RecordListControl recordListControl = this.CurrentRecordListControl;

			if (recordListControl != null)
				_dataAreaGrid.Children.Add(recordListControl);

			// store a separate var for the content site content in the data area so that as we change the
			// visible content when we navigate, (e.g. hiding the data area) but we can still work with the
			// content assuming it should apply to the content even when it isn't visible.
			_contentSiteDataAreaContent = recordListControl;

			GroupByAreaBase p = this.GetGroupByAreaResolved(false);

			Grid groupByParent = null;

			if (p != null)
			{
				groupByParent = p.Parent as Grid;
			}




			if (groupByParent != null && groupByParent != _contentSiteGrid && groupByParent == oldContentSiteGrid)
			{
				groupByParent.Children.Remove(p);
			}

			this.VerifyGroupByAreaLocation();

			this.AddStatusControl(this.ExportHelper.InternalStatusControl);

			if (this.DataSource != null ||
				(_dataItems != null &&
				_dataItems.Count > 0))
			{
				this.InitializeRecordManagerDataSource();
			}
		}

		#endregion //VerifyContentSiteGrid

		#region VerifyGroupByAreaLocation

		private void VerifyGroupByAreaLocation()
		{
			ViewBase currentView = this.CurrentViewInternal;
			if (_contentSiteGrid != null && currentView != null)
			{
				bool removeOnly = currentView.IsGroupBySupported == false || 
								  GroupByAreaLocation == GroupByAreaLocation.None;

				// respect the CanGroup of the async paging data source
				if (removeOnly == false && this.IsDataSourceAsyncPaging)
				{
					removeOnly = ((ICollectionView)this.AsyncPagingDataSource).CanGroup == false;
				}

				GroupByAreaBase toHost = removeOnly == false ? this.GetGroupByAreaResolved(this.IsInitialized) : null;

				// copy into an array so we can remove while enumerating
				UIElement[] children = new UIElement[_contentSiteGrid.Children.Count];
				_contentSiteGrid.Children.CopyTo(children, 0);

				bool foundExisting = false;

				foreach (UIElement item in children)
				{
					GroupByAreaBase siblingItem = item as GroupByAreaBase;

                    if (siblingItem != null)
                    {
                        if (siblingItem == toHost && removeOnly == false)
                            foundExisting = true;
                        else
                        {
                            _contentSiteGrid.Children.Remove(siblingItem);

                            // keep the removed item as a logical child if it no longer has a parent
                            //
                            if (siblingItem.Parent == null)
                                this.InternalAddLogicalChild(siblingItem);
                        }
                    }
                }



				if (removeOnly == false && toHost != null)
				{
					int groupByRow = 0;
					int dataAreaRow = 1;

					this.GetGroupByAndDataAreaRows(ref groupByRow, ref dataAreaRow);

					if (foundExisting == false && VisualTreeHelper.GetParent(toHost) == null)
					{
						// the group by area must not still be a logical child of this control
						// before it is added to the content site grid.
						//
						if (toHost.Parent == (object)this)
							this.InternalRemoveLogicalChild(toHost);

						_contentSiteGrid.Children.Add(toHost);
					}




					if (this.GroupByAreaLocation == GroupByAreaLocation.AboveDataArea)
					{
						_contentSiteGrid.RowDefinitions[0].Height = GridLength.Auto;
						_contentSiteGrid.RowDefinitions[1].Height = new GridLength(1, GridUnitType.Star);
					}
					else
					{
						_contentSiteGrid.RowDefinitions[0].Height = new GridLength(1, GridUnitType.Star);
						_contentSiteGrid.RowDefinitions[1].Height = GridLength.Auto;
					}



					if (_contentSiteGrid.Children.Contains(toHost))
					{
						Grid.SetRow(toHost, groupByRow);
					}

					if (_dataAreaGrid != null)
						Grid.SetRow(_dataAreaGrid, dataAreaRow);
				}
			}
		}


		#endregion //VerifyGroupByAreaLocation	

		#region VerifyPendingSelectedDataItems

		private bool VerifyPendingSelectedDataItems()
		{
			if (_pendingSelectedDataItemsOperation == null)
				return false;

			object[] pendingSelectedDataItems = _pendingSelectedDataItemsOperation as object[];
			
			if (_selectedItems != null && _selectedItems.HasRecords == true)
			{
				if (pendingSelectedDataItems == null ||
					pendingSelectedDataItems.Length == 0)
				{
					return false;
				}

				SelectedRecordCollection selectedRecords = _selectedItems.Records;
				int count = selectedRecords.Count;

				if (count != pendingSelectedDataItems.Length)
					return false;

				// if we find a difference we know we do not have a match.
				//
				for (int i = 0; i < count; i++)
				{
					DataRecord record = selectedRecords[i] as DataRecord;

					if (record == null || pendingSelectedDataItems[i] != record.DataItem)
						return false;
				}

				return true;
			}
			else
			{
				if (pendingSelectedDataItems != null && pendingSelectedDataItems.Length > 0)
					return false;

				return true;
			}
		}
		#endregion //VerifyPendingSelectedDataItems

		#region VerifyPivots

		private void VerifyPivots()
		{
			if (_pivotRecord != null)
			{
				// make sure the record is in the initial load and is still valid
				// 
				if (_pivotRecord.FieldLayout.IsInitialRecordLoaded == false ||
					_pivotRecord.IsStillValid == false)
				{
					_pivotRecord = null;
				}
			}

			if (_pivotCell != null)
			{
				// make sure the record of the cell is in the initial load and is still valid
				// 
				if (_pivotCell.Field.Owner.IsInitialRecordLoaded == false ||
					_pivotCell.Record.IsStillValid == false)
				{
					_pivotCell = null;
				}

				// If the field is within a layout that has not been walked then we should 
				// not keep the pivot. The index of the layout is only set when it is walked.
				//
				if (_pivotCell != null && _pivotCell.Field.Owner.Index < 0)
					_pivotCell = null;
			}

            if (_pivotField != null && _pivotField.Owner.Index < 0)
            {
                _pivotField = null;
            }
		}


		#endregion //VerifyPivots

		#region WireDataSourceRootList
		private void WireDataSourceRootList(System.Collections.IEnumerable rootList)
		{
			if (_dataSourceRootList == rootList)
				return;

			this.UnwireDataSourceRootList();

			_dataSourceRootList = rootList;

			if (_dataSourceRootListChangeListener == null)
				_dataSourceRootListChangeListener = new DataSourceRootListChangeListener(this);

			if (_dataSourceRootList is INotifyCollectionChanged)
				CollectionChangedEventManager.AddListener(_dataSourceRootList as INotifyCollectionChanged, _dataSourceRootListChangeListener);

			if (_dataSourceRootList is IBindingList)
				BindingListChangedEventManager.AddListener(_dataSourceRootList as IBindingList, _dataSourceRootListChangeListener);
		}
		#endregion //WireDataSourceRootList
		#endregion //Private Methods
	}
		#endregion //DataPresenterBase Class
}
