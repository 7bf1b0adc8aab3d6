using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.DataSources;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Reporting;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base class for the XamDataGrid and XamDataPresenter controls.
	/// </summary>
	public abstract partial class DataPresenterBase : IGControlBase, 
		Infragistics.Windows.Resizing.IResizeHost,
		Infragistics.Windows.Selection.ISelectionHost, 
		Infragistics.Windows.Commands.ICommandHost,
		Infragistics.Windows.Scrolling.IDeferredScrollHost,
		IViewPanelInfo,
		Infragistics.Windows.Resizing.IAutoResizeHost,
		IWeakEventListener,
        Infragistics.Controls.ISupportScrollHelper,
        IEmbeddedVisualPaginatorFactory, 
        IAsyncPagingDataSourceConsumer, 
        IComplexFocusableControl
	{
		#region Private Members

		private List<object> _logicalChildren  = new List<object>();
		private double _previousFirstItemWidth = 20.0;
		private double _previousFirstItemHeight = 20.0;
		internal bool _cachedOverallScrollCountDirty = true;
		private int _allRecordsAutoSizeMaxDepth = -1;

		private double _cachedRecordSelectorExtent = double.NaN;
		private double _cachedRecordSelectorFixButtonExtent = double.NaN;
		private double _cachedRecordSelectorErrorIconExtent = double.NaN;
		private double _fastestScrollOffset = 3.0;

		internal readonly CellsInViewChangedNotifier _cellsInViewChangeNotifier = new CellsInViewChangedNotifier();

        #endregion // Private Members

        #region Constructor

		/// <summary>
		/// Initializes a new <see cref="DataPresenterBase"/>
		/// </summary>
		protected DataPresenterBase()
        {
			this._isDerived = this.GetType() != typeof(XamDataGrid) && this.GetType() != typeof( XamDataPresenter );

			// cache the default values for these properties so we don't have to use the slower GetValueSource method
			this._cachedAutoFit = (bool?)AutoFitProperty.GetMetadata( this ).DefaultValue;
			this._cachedIsNestedDataDisplayEnabled = (bool)IsNestedDataDisplayEnabledProperty.GetMetadata( this ).DefaultValue;
			this._cachedCellContainerGenerationMode = (CellContainerGenerationMode)CellContainerGenerationModeProperty.GetMetadata(this).DefaultValue;
            this._cachedIsUndoEnabled = (bool)this.GetValue(IsUndoEnabledProperty);

			this.InitializeDataItemEqualityComparerResolved();

			this.Unloaded += new RoutedEventHandler( this.OnUnloaded );

			// set the GroupByArea value before the ViewableRecords and IsReadOnly values
            // so those values don't needlessly invalidate the GroupByArea
			this.SetValue( GroupByAreaProperty, new GroupByArea( this ) );
			this._fixedScrollHelper = new FixedAreaScrollHelper( this );

			_hadApplicationCurrent = Application.Current != null;

			// enable manipulation so that touch events are intercepted as manipulation events
            this.SetCurrentValue(UIElement.IsManipulationEnabledProperty, KnownBoxes.TrueBox);

            // instantiate the touch scroll helper
            this._scrollHelper = new Infragistics.Controls.TouchScrollHelper(this, this);

			this._cachedRecordContainerRetentionMode = (RecordContainerRetentionMode)RecordContainerRetentionModeProperty.GetMetadata(this).DefaultValue;
        }

        #endregion //Constructor		

		#region Base Class Overrides

		#region Commands

		/// <summary>
		/// Returns the relevant commands for this control.
		/// </summary>
		/// <seealso cref="Commands"/>
		protected internal override CommandsBase Commands
		{
			get{ return DataPresenterCommands.Instance; }
		}
		#endregion //Commands

		#region MeasureOverride
		protected override Size MeasureOverride(Size constraint)
		{
			if( constraint != this._lastMeasureSize)
			{
				this._lastMeasureSize = constraint;
				this.BumpGridMeasureVersion();
			}

			return base.MeasureOverride(constraint);
		} 
		#endregion //MeasureOverride	

		#region OnApplyTemplate
		/// <summary>
		/// Invoked when a control template has been applied
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// the resize controller follows the mouse over the edges of the labels, cells and cards
			ResizeController resizeController = ((Infragistics.Windows.Resizing.IResizeHost)this).Controller;

			this.VerifyContentSiteGrid();
		}
		#endregion //OnApplyTemplate

        #region OnCreateAutomationPeer
        /// <summary>
        /// Creates <see cref="System.Windows.Automation.Peers.AutomationPeer"/>.
        /// </summary>
        /// <returns>
        /// An <see cref="System.Windows.Automation.Peers.AutomationPeer"/> for this <see cref="DataPresenterBase"/>.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new Infragistics.Windows.Automation.Peers.DataPresenter.DataPresenterBaseAutomationPeer(this);
        }
        #endregion //OnCreateAutomationPeer

		#region OnInitialized
		/// <summary>
		/// Called after the element has been initialized
		/// </summary>
		protected override void OnInitialized(EventArgs e)
		{
			// initialize the GroupByArea
			if (_groupByArea != null && _groupByArea.Parent == null)
			{
				this.InternalAddLogicalChild(_groupByArea);
			}

			base.OnInitialized(e);

			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				this.CoerceValue(FieldLayoutSettingsProperty);
				this.CoerceValue(FieldSettingsProperty);
			}

			this.SetValue(ViewableRecordsPropertyKey, this.RecordManager.ViewableRecords);

			if ( this._pendingSelectedDataItemsOperation != null && DataSource != null )
				this.ProcessPendingSelectedDataItems();

			// If we have an active data item, make sure it corresponds to a record.
			//
			this.RecordManager.SetActiveRecordFromCurrentItem();

			GridUtilities.NotifyCalcAdapter(this, this, "Initialized", null);
		}
		#endregion //OnInitialized

		#region LogicalChildren
		/// <summary>
		/// Gets an enumerator for the Logical Children.
		/// </summary>
		protected override IEnumerator LogicalChildren
		{
			get { return _logicalChildren.GetEnumerator(); }
		}
		#endregion // LogicalChildren

		#region OnKeyDown

		/// <summary>
		/// Invoked when an unhandled <see cref="System.Windows.Input.Keyboard.KeyDownEvent"/> attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// A repeated Up, Down, PageUp or PageDown key press with the same modifiers that arrives within 35 milliseconds 
		/// of the previous one is marked as handled and ignored.
		/// </para>
		/// </remarks>
		/// <param name="e">Event data for the event.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			ModifierKeys modifiers = Keyboard.Modifiers;
			bool isKeyPaging =
				e.Key == Key.Down ||
				e.Key == Key.Up ||
				e.Key == Key.PageDown ||
				e.Key == Key.PageUp;

			if (isKeyPaging &&
				_lastKeyDownInfo != null &&
				_lastKeyDownInfo.Key == e.Key &&
				_lastKeyDownInfo.Modifiers == modifiers &&
				_lastKeyDownInfo.TickCount + 35 > Environment.TickCount)
			{
				e.Handled = true;
				return;
			}

			this._isInPageUpDown = isKeyPaging;
			base.OnKeyDown( e );
			this._isInPageUpDown = false;

			if (isKeyPaging)
			{
				if (_lastKeyDownInfo == null)
				{
					_lastKeyDownInfo = new KeyDownInfo(e.Key, modifiers);
				}
				else
				{
					_lastKeyDownInfo.Key = e.Key;
					_lastKeyDownInfo.Modifiers = modifiers;
					_lastKeyDownInfo.TickCount = Environment.TickCount;
				}
			}
		}

		/// <summary>
		/// Invoked when an unhandled <see cref="System.Windows.Input.Keyboard.KeyUpEvent"/> attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			_lastKeyDownInfo = null;

			base.OnKeyUp( e );
		}

		#endregion //OnKeyDown

		#region OnLostMouseCapture
		/// <summary>
		/// Called when the element looses mouse capture. Implement this method
		/// to add class handling for this event.
		/// </summary>
		protected override void OnLostMouseCapture(MouseEventArgs e)
		{
			base.OnLostMouseCapture(e);

			if (this._fieldDragManager != null)
			{
				// check whether this mouse capture event was fired by ourselves, since we want our control to retain the mouse capture
				SelectionStrategyBase strategy = (_fieldDragManager.DragField is Field) ? ((ISelectionHost)this).GetSelectionStrategyForItem(_fieldDragManager.DragField as Field) : null;

				if (strategy == null || strategy.IsReleasingMouseCapture == false)
					_fieldDragManager.OnDragEnd(e, true);
			}	
		}
		#endregion //OnLostMouseCapture
		
		#region OnMouseMove
		/// <summary>
		/// Invoked when an unhandled <see cref="System.Windows.UIElement.MouseMoveEvent"/> attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="e">Event data for the event.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			if (this._fieldDragManager != null)
				this._fieldDragManager.OnMouseMove(e);
		}
		#endregion //OnMouseMove	
      	
		#region OnMouseLeftButtonUp

		/// <summary>
		/// Invoked when an unhandled <see cref="System.Windows.UIElement.MouseLeftButtonUpEvent"/> routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event. 
		/// </summary>
		/// <param name="e">The data for the event.</param>
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			if (this._fieldDragManager != null)
			{
				this._fieldDragManager.OnDragEnd(e, false);
				this.ReleaseMouseCapture();
			}

			base.OnMouseLeftButtonUp(e);           
		}
		#endregion //OnMouseLeftButtonUp	
	    
		#region OnPreviewKeyDown

		/// <summary>
		/// Invoked when an unhandled <see cref="System.Windows.Input.Keyboard.PreviewKeyDownEvent"/> attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="e">Event data for the event.</param>
		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			switch (e.Key)
			{
				case Key.Back:
				case Key.Space:
					if ( ( (int)Keyboard.Modifiers & ( (int)ModifierKeys.Control + (int)ModifierKeys.Alt ) ) != 0 )
						break;

					this.CheckAutoEnterEditMode();
					break;
				default:
					if ( e.Key >= Key.Left && e.Key <= Key.Down )
					{
						// as long as nothing was handled as a result of this key, do our own logic
						if  ( !e.Handled )
						{
							long currentState = ((ICommandHost)this).GetCurrentState( (long)( States.Cell | States.IsInEditMode ) );
							if ( currentState == (long)States.Cell )
							{							
								this.Commands.ProcessKeyboardInput( e, this );
								e.Handled = true;
								return;
							}
						}
					}
					break;
			}
			

            base.OnPreviewKeyDown(e);     
		}
		#endregion //OnPreviewKeyDown	
        
		#region OnPreviewLostKeyboardFocus

		/// <summary>
		/// Invoked before an unhandled <see cref="System.Windows.Input.Keyboard.LostKeyboardFocusEvent"/> attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="e">Event data for the event.</param>
		protected override void OnPreviewLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			// if we're going to lose focus and the active cell is an edit mode, 
			// check if the new focus is not within our controls or the active 
			// cell and end the edit mode
			DependencyObject newFocus = e.NewFocus as DependencyObject;
			if (newFocus != null)
			{
				Cell activeCell = this.ActiveCell;
				if (activeCell != null && activeCell.IsInEditMode )
				{
					DependencyObject focusScope = FocusManager.GetFocusScope(this);
					DependencyObject newFocusScope = FocusManager.GetFocusScope(newFocus);

					// Use the IsDescendantOf helper since it needs to work 
					// with non-Visuals in the case of designer items.
					//
					if (focusScope == newFocusScope && newFocus != this && false == Utilities.IsDescendantOf(this, newFocus))
					{
						_processingPreviewLostKeyoardFocus = true;

						try
						{
							if (false == this.EndEditMode(true, false == this.IsVisible))
							{
								e.Handled = true;
							}
						}
						finally
						{
							_processingPreviewLostKeyoardFocus = false;
						}
					}
				}
			}

			base.OnPreviewLostKeyboardFocus(e);
		}

		#endregion //OnPreviewLostKeyboardFocus	
        
		#region OnPreviewMouseLeftButtonDown
		
		/// <summary>
		/// Invoked before an unhandled <see cref="System.Windows.UIElement.MouseLeftButtonDownEvent"/> attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="e">Event data for the event.</param>
		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			MouseButtonEventArgs oldPendingOriginatingArgs = _previewMouseDownArgs;
			_previewMouseDownArgs = e;

			try
			{
				base.OnPreviewMouseLeftButtonDown(e);
			}
			finally
			{
				_previewMouseDownArgs = oldPendingOriginatingArgs;
			}
		}
		#endregion //OnPreviewMouseLeftButtonDown
        
		#region OnPreviewTextInput

		/// <summary>
		/// Invoked before an unhandled <see cref="System.Windows.Input.TextCompositionManager.PreviewTextInputEvent"/> attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
		/// </summary>
		/// <param name="e">Event data for the event.</param>
		protected override void OnPreviewTextInput(TextCompositionEventArgs e)
		{
			this.CheckAutoEnterEditMode();
			this.EditHelper.ForwardTextInput(e);
			
			base.OnPreviewTextInput(e);
		}
		#endregion //OnPreviewTextInput	
	        
		#region OnRenderSizeChanged
		/// <summary>
		/// Invoked when the RenderSize property changes.
		/// </summary>
		/// <param name="info">Informaton about the size change.</param>
		protected override void OnRenderSizeChanged(SizeChangedInfo info)
		{
			base.OnRenderSizeChanged(info);

			this._renderVersion++;
			this.SetValue(RenderVersionPropertyKey, _renderVersion);
		}
		#endregion //OnRenderSizeChanged	

		#region OnPropertyChanged

		/// <summary>
		/// Invoked for changes in the value of any dependency property on this element.
		/// </summary>
		/// <param name="e">Event data for the event.</param>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			var property = e.Property;

			if ( property == DataPresenterBase.SortRecordsByDataTypeProperty )
			{
				this.BumpSortVersion();
			}
			else if (property == DataPresenterBase.DataSourceProperty)
			{
				IAsyncPagingDataSource oldAsyncPagingDataSource = e.OldValue as IAsyncPagingDataSource;
				IAsyncPagingDataSource newAsyncPagingDataSource = e.NewValue as IAsyncPagingDataSource;
				bool verifyGroupByAreaLocation = false;

				// if we're assigning a data source that is still pending
				if (newAsyncPagingDataSource != null && newAsyncPagingDataSource.Status != AsyncPagingDataSourceStatus.NotPending)
				{
					if (e.NewValue != e.OldValue)
					{
						// remember the old and new properties
						_deferredDataSourceInternalChangeInfo = new DataSourceInternalChangeInfo(e);

						// set the IsAsyncDataPending property indicating that it should be disabled
						this.IsAsyncDataPending = true;

						// wait for the state of the async paging data source to change
						newAsyncPagingDataSource.RegisterConsumer(this);
						return;
					}
				}
				else
				{
					if (e.NewValue != e.OldValue)
					{
						// clear the variable in case the async data source was already pending
						bool hasPendingInternalChange = _deferredDataSourceInternalChangeInfo != null;
						_deferredDataSourceInternalChangeInfo = null;

						// cleanup the events from the old async source
						if (oldAsyncPagingDataSource != null)
						{
							oldAsyncPagingDataSource.UnregisterConsumer( this );

                            if (_asyncDataPendingWatcher != null)
                            {
                                ((IDisposable)_asyncDataPendingWatcher).Dispose();
                                _asyncDataPendingWatcher = null;
                            }
                            
                            // reset the coerced value of the reset behavior to ensure that we use the new DataSource when determining if it is a different one or not
							this.CoerceValue(DataSourceResetBehaviorProperty);
						}

						// register to mark when the data source changes
						if (!hasPendingInternalChange && newAsyncPagingDataSource != null)
						{
							newAsyncPagingDataSource.RegisterConsumer(this);
						}

						// If we have an async source then we set the current value for the data source reset behavior 
						// unless it has been set explicitly.
						//
						if (newAsyncPagingDataSource != null)
						{
							if (DependencyPropertyHelper.GetValueSource(this, DataPresenterBase.DataSourceResetBehaviorProperty).BaseValueSource == BaseValueSource.Default)
							{
								this.SetCurrentValue(DataSourceResetBehaviorProperty, DataSourceResetBehavior.DiscardExistingRecords);
							}
						}

						if (newAsyncPagingDataSource != null || oldAsyncPagingDataSource != null)
							verifyGroupByAreaLocation = true;
					}

					this.SetValue( DataPresenterBase.DataSourceInternalPropertyKey, e.NewValue );

					this.RaiseDataSourceChanged(new RoutedPropertyChangedEventArgs<IEnumerable>(e.OldValue as IEnumerable, e.NewValue as IEnumerable));
				
					if (verifyGroupByAreaLocation)
					{
						this.VerifyGroupByAreaLocation();
					}
				}
			}
			else if ( property == DataPresenterBase.DataSourceInternalProperty )
			{
				// ensure the edit cell is posted if possible
                if (this._activeCell != null && this._activeCell.IsInEditMode)
				{
                    FilterCellValuePresenter filterValuePresenter = this._activeCell.AssociatedCellValuePresenterInternal as FilterCellValuePresenter;
					if (filterValuePresenter != null)
						filterValuePresenter.OnDataSourceChanging();
				}

				if (this.IsExporting && !this.SuppressExportingDataSourceException)
				{
					throw new InvalidOperationException( GetString( "LE_SetDataSourceDuringExport" ) );
				}

				// validate that the DataItems collection was not also set...
				if (e.NewValue != null && _dataItems != null && _dataItems.Count > 0 && e.NewValue != (object)_dataItems)
				{
					throw new InvalidOperationException( GetString( "LE_InvalidOperationException_7" ) );
				}


				FieldLayout fl = null;
				if (e.OldValue != null)
				{
					fl = this.DefaultFieldLayout;

					if (fl != null && fl != _defaultLayout)
					{
						fl.IsDefault = false;
					}

					this._dataSourceHasBeenCleared = true;
				}

				// Clear the undo history w/ the old data source
				// and before we bump the field layout resolver
				// in case we are coming back to a data source
				// we used to have.
				this.ClearUndoHistory();

				this.FieldLayouts.OnDataSourceChanged();

				// Reset view counters
				this._fieldLayoutAutoSizeViewableCount = 0;
				this._allRecordsAutoSizeMaxDepth = -1;

				this.ResetAllRecordsAutoSizeMaxDepth();

				// Cache the kind of item that is selected before clearing the selection.
				Type selectedItemType = null;

				// clear the selection
				if (e.OldValue != null)
				{
					SelectedItemHolder selection = this.SelectedItems;

					if (selection.HasCells)
						selectedItemType = typeof(Cell);
					else if (selection.HasRecords)
						selectedItemType = typeof(Record);
					else if (selection.HasFields)
						selectedItemType = typeof(Field);

					// Clear the selection pending operations for the old data source.
					selection.InternalClearSelection(true, true, true, true);
				}

				this.InitializeRecordManagerDataSource();

				// we can only apply certain assumptions if the new source has items in it - this property seems to be 
				// getting set after OnInitialized and that remains the case if the ItemSource is set through xaml
				if (this._dataSourceHasBeenCleared && this.RecordManager.Unsorted.Count > 0)
				{
					DataRecord record = this.RecordManager.Unsorted[0];

					if (record != null)
					{
						if (this.IsTreeView == false)
							record.FieldLayout.IsDefault = true;
					}

					this.BumpGroupByAreaStyleVersion();
					
					this._dataSourceHasBeenCleared = false;
				}

				// clear the default field layout if the data source is empty and we've cleared it previously											
				if (this._dataSourceHasBeenCleared && this.RecordManager.Unsorted.Count == 0 )
				{						
					this.DefaultFieldLayout = null;
				}

				if (this.DefaultFieldLayout != null)
					this.OnProcessSortCriteria(this.DefaultFieldLayout);

				// If we created these list wrappers previously they might need to be released		
				if (this._dataSourceRootChildListWrappers != null && e.NewValue != this._dataSourceRootChildListWrappers)				
					this._dataSourceRootChildListWrappers = null;

				if (_pendingActiveDataItem != null && e.NewValue != null)
				{
					object pendingActiveDataItem = _pendingActiveDataItem;
					_pendingActiveDataItem = null;
					this.SynchDataItemValue(pendingActiveDataItem);
				}
				else if (null != e.OldValue )
				{
					// There can be an active cell or row for the input mode, 
					// so we need to end the edit mode and ensure the active 
					// item is cleared.
					this.EndEditMode(false, false);
					this.ClearActiveRecord(true);
				}

				if (this._pendingSelectedDataItemsOperation != null && e.NewValue != null)
				{
					this.ProcessPendingSelectedDataItems();
				}
				// Use a local instead of the SelectedItems because 
				// the previous block should have caused this to 
				// get cleared.
				//
				else if (selectedItemType != null && false == this.SelectedItems.HasSelection)
				{
					this.RaiseSelectedItemsChanged( new Events.SelectedItemsChangedEventArgs( selectedItemType ) );
				}
			}
			else if ( property == DataPresenterBase.GroupByAreaLocationProperty )
			{
				this.VerifyGroupByAreaLocation();
			}
			else if ( property == DataPresenterBase.GroupByAreaStyleProperty )
			{
				// set the current style
				this.SetGroupByAreaStyle();
			}
			else if (property == DataPresenterBase.GroupByAreaFieldLabelStyleProperty || property == DataPresenterBase.GroupByAreaFieldLabelStyleSelectorProperty)
			{
				this.BumpGroupByAreaStyleVersion();
			}
			else if ( property == DataPresenterBase.FieldSettingsProperty )
			{
				if (null != this._x_FieldSettings)
					System.ComponentModel.PropertyChangedEventManager.RemoveListener((INotifyPropertyChanged)this._x_FieldSettings, this, string.Empty );

				this._x_FieldSettings = e.NewValue as FieldSettings;
				
				if ( null != this._x_FieldSettings )
				{
					this.OnNewFieldSettings();
				}
				
				if (null == this._x_FieldSettings )
					this.CoerceValue( DataPresenterBase.FieldSettingsProperty );

				this.InvalidateGeneratedStylesAsync(true);
			}
			else if ( property == DataPresenterBase.FieldLayoutSettingsProperty )
			{
				if (null != this._x_FieldLayoutSettings)
					System.ComponentModel.PropertyChangedEventManager.RemoveListener((INotifyPropertyChanged)this._x_FieldLayoutSettings, this, string.Empty );

				this._x_FieldLayoutSettings = e.NewValue as FieldLayoutSettings;

				if (null != this._x_FieldLayoutSettings )
				{
					this.OnNewFieldLayoutSettings();
				}
				
				if (null == this._x_FieldLayoutSettings )
					this.CoerceValue( DataPresenterBase.FieldLayoutSettingsProperty );

				this.InvalidateGeneratedStylesAsync(true);
			}

			// In case automationpeer is instantiated we want to notify that the view 
			// may have changed.
			//
			else if ( property == CurrentViewProperty )
			{
				if ( null != this._rootRecordListControl )
				{
					AutomationPeer peer = UIElementAutomationPeer.FromElement( this._rootRecordListControl );

					if ( null != peer )
					{
						peer.InvalidatePeer();
						
						Infragistics.AutomationPeers.AutomationPeerHelper.InvalidateChildren( peer );
					}
				}
			}
			// Support for FocusWithin.
			// 
			else if ( e.Property == FocusWithinManager.IsFocusWithinProperty )
			{
				this.OnIsFocusWithinChanged( (bool)e.NewValue );

			}
			// We need to reset the cached culture if the language has 
			// been changed.
			//
			else if (e.Property == FrameworkElement.LanguageProperty)
			{
				this._defaultConverterCulture = null;
				this._defaultConverterUICulture = null;

				if (this.IsInitialized)
				{
					foreach (FieldLayout layout in this.FieldLayouts)
					{
						if (layout.IsInitialized && layout.IsInitialRecordLoaded)
						{
							foreach (Field field in layout.Fields)
							{
								if (field.Owner == layout)
								{
									// accessing the property causes the field 
									// to resolve its culture again
									var culture = field.ConverterCultureResolved;
								}
							}
						}
					}
				}
				
				FieldLayout fl = this.DefaultFieldLayout;
				if (fl != null)
				{
					// Make sure to dirty all the sort versions.
					this.FieldLayouts.BumpSortVersions();

					this.RecordManager.VerifySort();
					
					this.InvalidateMeasure();

					if (this.CurrentPanel != null)
						this.CurrentPanel.InvalidateMeasure();
				}
			}
			else if (e.Property == VisibilityProperty)
			{
				if (this.CurrentPanel != null &&
					Visibility.Hidden == (Visibility)e.OldValue &&
					Visibility.Visible == (Visibility)e.NewValue)
				{
					this.CurrentPanel.InvalidateMeasure();
					// arrange is required when the visibility changes from hidden to visible
					// and the panel already has a dirty measure
					this.CurrentPanel.InvalidateArrange();

					// force a layout now so the horizontal offset in the panel is updated
					this.CurrentPanel.UpdateLayout();
				}

            }
            else if (e.Property == Control.TemplateProperty)
            {
                if (_invalidateGeneratedStylesPending)
                    this.OnInvalidateGeneratedStyles();
            }
		}

        internal override void PerformFocusOnPreviewMouseLeftButtonDown(MouseButtonEventArgs args)
        {
            base.PerformFocusOnPreviewMouseLeftButtonDown(args);

			if ( ! args.Handled 
				 && ! this.IsKeyboardFocusWithin 
				 && ! this.IsFocused
				 && ! (bool)this.GetValue( Helpers.FocusWithinManager.IsFocusWithinProperty )
				 && ! Utilities.IsDescendantOf( this, Keyboard.FocusedElement as DependencyObject, true ) )
	        {
				args.Handled = true;
			}
        }
        #endregion //OnPropertyChanged	

		#endregion //Base Class Overrides			
		
		#region Events

		#region AssigningFieldLayoutToItem
		/// <summary>
		/// Event to signal that a FieldLayout is about to be assigned to the Record.FieldLayout property, and we need to give clients a chance to decide that
		/// the assignment shouldn't proceed.
		/// </summary>
		protected virtual void OnAssigningFieldLayoutToItem(AssigningFieldLayoutToItemEventArgs args)
		{
			this.RaiseEventHelper(args);
			if (this.AssigningFieldLayoutToItemDirect != null)
			{
				this.AssigningFieldLayoutToItemDirect(this, args);
			}
		}

		/// <summary>
		/// Used internally to raise the event
		/// </summary>
		internal void RaiseAssigningFieldLayoutToItem(AssigningFieldLayoutToItemEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.AssigningFieldLayoutToItemEvent;
			args.Source = this;
			this.OnAssigningFieldLayoutToItem(args);
		}

		/// <summary>
		/// Defines the AssigningFieldLayoutToItem event that is raised for the data presenter
		/// </summary>
		public event EventHandler<AssigningFieldLayoutToItemEventArgs> AssigningFieldLayoutToItem
		{
			add { this.AddHandler( DataPresenterBase.AssigningFieldLayoutToItemEvent, value ); }
			remove { this.RemoveHandler( DataPresenterBase.AssigningFieldLayoutToItemEvent, value ); }
		}

		/// <summary>
		/// Defines the AssigningFieldLayoutToItem event that is raised for the data presenter
		/// </summary>
		public event EventHandler<AssigningFieldLayoutToItemEventArgs> AssigningFieldLayoutToItemDirect;

		#endregion // AssigningFieldLayoutToItem

		#region QuerySummaryResult
		/// <summary>
		/// Allows for replacing the default summary results calculation with user-defined calculations.
		/// </summary>
		protected virtual void OnQuerySummaryResult(QuerySummaryResultEventArgs args)
		{
			this.RaiseEventHelper(args);
		}
		internal void RaiseQuerySummaryResult(QuerySummaryResultEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.QuerySummaryResultEvent;
			args.Source = this;
			this.OnQuerySummaryResult(args);
		}
		/// <summary>
		/// Raised when the summary results are being calculated and gives the chance to set a user defined result.
		/// </summary>
		public event EventHandler<QuerySummaryResultEventArgs> QuerySummaryResult
		{
			add { this.AddHandler(DataPresenterBase.QuerySummaryResultEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.QuerySummaryResultEvent, value); }
		}
		#endregion // QuerySummaryResult

		#region CellActivated
		/// <summary>
		/// Fired after a Cell has been activated (or set to edit mode)
		/// </summary>
		/// <seealso cref="CellActivatedEventArgs"/>
		protected virtual void OnCellActivated(CellActivatedEventArgs args)
		{
			this.RaiseEventHelper(args);
			if (this.CellActivatedDirect != null)
			{
				this.CellActivatedDirect(this, args);
			}
		}

		/// <summary>
		/// Used internally to raise the event
		/// </summary>
		internal void RaiseCellActivated(CellActivatedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.CellActivatedEvent;
			args.Source = this;
			this.OnCellActivated(args);
		}

		/// <summary>
		/// Defines the CellActivated event that is raised for the data presenter
		/// </summary>
		public event EventHandler<CellActivatedEventArgs> CellActivated
		{
			add { this.AddHandler(DataPresenterBase.CellActivatedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.CellActivatedEvent, value); }
		}

		/// <summary>
		/// Defines the CellActivated event that is raised for the data presenter
		/// </summary>
		public event EventHandler<CellActivatedEventArgs> CellActivatedDirect;
		#endregion //CellActivated

		#region CellActivating
		/// <summary>
		/// Fires before, and can be canceled for, a Cell being activated.
		/// </summary>
		/// <seealso cref="CellActivatedEventArgs"/>
		protected virtual void OnCellActivating(CellActivatingEventArgs args)
		{
			this.RaiseEventHelper(args);
			if (this.CellActivatingDirect != null)
			{
				this.CellActivatingDirect(this, args);
			}
		}

		/// <summary>
		/// Used internally to raise the event
		/// </summary>
		internal void RaiseCellActivating(CellActivatingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.CellActivatingEvent;
			args.Source = this;
			this.OnCellActivating(args);
		}

		/// <summary>
		/// Defines the CellActivating event that is raised for the data presenter
		/// </summary>
		public event EventHandler<CellActivatingEventArgs> CellActivating
		{
			add { this.AddHandler(DataPresenterBase.CellActivatingEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.CellActivatingEvent, value); }
		}

		/// <summary>
		/// Defines the CellActivating event that is raised for the data presenter
		/// </summary>
		public event EventHandler<CellActivatingEventArgs> CellActivatingDirect;
		#endregion //CellActivating

		#region CellChanged
		/// <summary>
		/// Fires when the value of a Cell changes.
		/// </summary>
		protected virtual void OnCellChanged(CellChangedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}
		internal void RaiseCellChanged(CellChangedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.CellChangedEvent;
			args.Source = this;
			this.OnCellChanged(args);
		}
		/// <summary>
		/// Raised when the value of a Cell changes.
		/// </summary>
		public event EventHandler<CellChangedEventArgs> CellChanged
		{
			add { this.AddHandler(DataPresenterBase.CellChangedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.CellChangedEvent, value); }
		}
		#endregion //CellChanged	

		#region CellDeactivating
		/// <summary>
		/// Fired before, and can be canceled for, a Cell being deactivated.
		/// </summary>
		/// <seealso cref="CellActivatedEventArgs"/>
		protected virtual void OnCellDeactivating(CellDeactivatingEventArgs args)
		{
			this.RaiseEventHelper(args);
			if (this.CellDeactivatingDirect != null)
			{
				this.CellDeactivatingDirect(this, args);
			}
		}

		/// <summary>
		/// Used internally to raise the event
		/// </summary>
		internal void RaiseCellDeactivating(CellDeactivatingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.CellDeactivatingEvent;
			args.Source = this;
			this.OnCellDeactivating(args);
		}

		/// <summary>
		/// Defines the CellDeactivating event that is raised for the data presenter
		/// </summary>
		public event EventHandler<CellDeactivatingEventArgs> CellDeactivating
		{
			add { this.AddHandler(DataPresenterBase.CellDeactivatingEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.CellDeactivatingEvent, value); }
		}

		/// <summary>
		/// Defines the CellDeactivating event that is raised for the data presenter
		/// </summary>
		public event EventHandler<CellDeactivatingEventArgs> CellDeactivatingDirect;
		#endregion //CellDeactivating	
		
		#region CellsInViewChanged
		/// <summary>
		/// Raised when the logical first and last cells change.
		/// </summary>
		public event EventHandler<CellsInViewChangedEventArgs> CellsInViewChanged
		{
			add { this._cellsInViewChangedEventHandler += value; }
			remove { this._cellsInViewChangedEventHandler -= value; }
		}

		internal void RaiseCellsInViewChanged(CellsInViewChangedEventArgs eventArgs)
		{
			if( this.IsLoaded )
				this._cellsInViewChangeNotifier.OnCellsInViewChanged();

			if (null != this._cellsInViewChangedEventHandler)
			{
				this._cellsInViewChangedEventHandler(this, eventArgs);
			}
		}
		#endregion

		#region CellUpdating
		/// <summary>
		/// Fires before, and can be canceled for, a Cell's value being updated.
		/// </summary>
		/// <seealso cref="CellActivating"/>
		protected virtual void OnCellUpdating(CellUpdatingEventArgs args)
		{
			this.RaiseEventHelper(args);
		}
		/// <summary>
		/// Used internally to raise the event
		/// </summary>
		internal void RaiseCellUpdating(CellUpdatingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.CellUpdatingEvent;
			args.Source = this;
			this.OnCellUpdating(args);
		}
		/// <summary>
		/// Defines the CellUpdate event that is raised for the data presenter
		/// </summary>
		public event EventHandler<CellUpdatingEventArgs> CellUpdating
		{
			add { this.AddHandler(DataPresenterBase.CellUpdatingEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.CellUpdatingEvent, value); }
		}
		#endregion //CellUpdating	
	        
		#region CellUpdated
		/// <summary>
		/// Fires after a cell's value has been updated.
		/// </summary>
		protected virtual void OnCellUpdated(CellUpdatedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}
		/// <summary>
		/// Used internally to raise the event
		/// </summary>
		internal void RaiseCellUpdated(CellUpdatedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.CellUpdatedEvent;
			args.Source = this;
			this.OnCellUpdated(args);
		}
		/// <summary>
		/// Defines the CellUpdated event that is raised for the data presenter
		/// </summary>
		public event EventHandler<CellUpdatedEventArgs> CellUpdated
		{
			add { this.AddHandler(DataPresenterBase.CellUpdatedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.CellUpdatedEvent, value); }
		}
        #endregion //CellUpdated	        
        #region ClipboardCopying
        /// <summary>
		/// Fires before, and can be canceled for, a clipboard copy operation.
		/// </summary>
		protected virtual void OnClipboardCopying(ClipboardCopyingEventArgs args)
		{
			this.RaiseEventHelper(args);
		}
		/// <summary>
		/// Used internally to raise the event
		/// </summary>
		internal void RaiseClipboardCopying(ClipboardCopyingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.ClipboardCopyingEvent;
			args.Source = this;
			this.OnClipboardCopying(args);
		}
		/// <summary>
		/// Defines the ClipboardCopying event that is raised for the XamDataGrid
		/// </summary>
		public event EventHandler<ClipboardCopyingEventArgs> ClipboardCopying
		{
			add { this.AddHandler(DataPresenterBase.ClipboardCopyingEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.ClipboardCopyingEvent, value); }
		}
		#endregion //ClipboardCopying
        
		#region ClipboardOperationError
		/// <summary>
		/// Fires when an error occurs during a clipboard operation.
		/// </summary>
		protected virtual void OnClipboardOperationError(ClipboardOperationErrorEventArgs args)
		{
			this.RaiseEventHelper(args);
		}
		internal void RaiseClipboardOperationError(ClipboardOperationErrorEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.ClipboardOperationErrorEvent;
			args.Source = this;
			this.OnClipboardOperationError(args);
		}
		/// <summary>
		/// Defines the ClipboardOperationError event that is raised for the data presenter
		/// </summary>
		public event EventHandler<ClipboardOperationErrorEventArgs> ClipboardOperationError
		{
			add { this.AddHandler(DataPresenterBase.ClipboardOperationErrorEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.ClipboardOperationErrorEvent, value); }
		}
		#endregion //ClipboardOperationError
        
		#endregion // Events
    }
}
