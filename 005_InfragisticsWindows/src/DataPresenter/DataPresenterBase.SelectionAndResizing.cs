/*
 * Implements core behavior of the grid control. It builds range selections of records, cells or
 * fields from a pivot item with a RangeSelectionEvaluator, and keeps earlier selections when the
 * current selection is not being cleared. It supports resizing by collecting the layout items that
 * resize together and by capping how far fixed fields can grow, and it maps each ScrollSpeed to a
 * scroll step size. It also answers undo/redo and toggle command checks, starts edit mode
 * automatically and commits added records with a scroll adjustment. A time-sliced timer rechecks
 * records for formula cells and rebuilds the assumed filtered out cache. Several methods share
 * private state such as the pivot items, the selection snapshot, the undo history and the
 * layout-updated callback set.
 */
namespace Infragistics.Windows.DataPresenter {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Generic;
    using System.Data;
    using System.Resources;
    using System.Linq;
    using System.Text;
    using System.ComponentModel;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Threading;
    using System.Windows.Interop;
    using System.Windows.Media;
    using Infragistics.Controls;
    using Infragistics.Windows.Commands;
    using Infragistics.Windows.Controls;
    using Infragistics.Windows.Resizing;
    using Infragistics.Windows.Scrolling;    
    using Infragistics.Windows.Selection;    
    using Infragistics.Windows.Helpers;
    using Infragistics.Windows.DataPresenter.Events;
    using Infragistics.Windows.DataPresenter.Internal;
    using Infragistics.Windows.DataSources;
    using System.Runtime.CompilerServices;
    using Infragistics.Windows.Reporting;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Automation.Peers;
    using System.Linq;
    using System.Windows.Documents;
    using System.Data.Common;


    /// <summary>
    /// The base implementation of a DataPresenter control.
    /// </summary>
    public abstract partial class DataPresenterBase 
        : Infragistics.Windows.Controls.IGControlBase, 
        IResizeHost, 
        ISelectionHost, 
        ICommandHost,
        IDeferredScrollHost, 
        IViewPanelInfo,
        IAutoResizeHost,
        System.Windows.IWeakEventListener,
        ISupportScrollHelper,
		IEmbeddedVisualPaginatorFactory,
        IAsyncPagingDataSourceConsumer,
		IComplexFocusableControl
    {
        #region Operations
        /// <summary>
        /// Returns true at once when the operation is allowed. Otherwise it shows a warning built
        /// from localized strings and returns false, so callers can use it as a guard before
        /// running the operation.
        /// </summary>
        internal bool VerifyOperationIsAllowed(UIOperation operation)
        {
            if (this.IsOperationAllowed(operation))
                return true;

            // The resource key is the enum member name with UIOperation_ in front, so each
            // UIOperation value needs a matching string resource for the message to name it.
            string operationStringKey = "UIOperation_" + operation.ToString();
            string message = GetString("ExportOperationDisabled_Message", GetString(operationStringKey));
            string caption = GetString("ExportOperationDisabled_Title");

            // MessageBox.Show blocks until the user closes the dialog, so the false result reaches
            // the caller only after the warning is dismissed.
            MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Warning);

            return false;
        }
        #endregion //Operations

        #region VerifyRecordManagerDataSource
        /// <summary>
        /// Pushes the current data source into the RecordManager, restarts the asynchronous tree
        /// filter manager when a source is present, and then notifies the calc adapter of the
        /// DataSource change.
        /// </summary>
        internal void VerifyRecordManagerDataSource()
        {
            // Before the control is initialized, only export controls that are not report controls
            // continue; all other controls wait until they are initialized.
            if ( false == this.IsInitialized )
            {
                if ( false == this.IsExportControl || this.IsReportControl )
                    return;
            }

            // Skips the update when the record manager has no source yet and an Application
            // existed earlier but Application.Current is now null.
            if ( null == this.RecordManager.DataSource && this._hadApplicationCurrent && null == Application.Current )
                return;

            // When no DataSource is set but items were added directly to _dataItems, that
            // collection becomes the internal data source. An empty or null _dataItems is not
            // used.
            if ( null == this.DataSource && null != this._dataItems && this._dataItems.Count > 0 )
                this.SetValue( DataSourceInternalPropertyKey, this._dataItems );

            // The as cast yields null when DataSourceInternal is not an IEnumerable, and that null
            // clears the record manager's source.
            this.RecordManager.DataSource = this.DataSourceInternal as IEnumerable;

            // A running tree filter manager is stopped before the possible restart below, so it
            // does not keep working against the previous source.
            if ( null != this._treeFilterManager )
                this._treeFilterManager.Stop();

            // The initialized flag is set, and the tree filter manager restarted, only when a
            // non-null source was assigned.
            if ( null != this.RecordManager.DataSource )
            {
                this._isRecordManagerDataSourceInitialized = true;
                this.StartAsyncTreeFilterManager( false );
            }

            // The calc adapter is notified in every case that reaches this point, including when
            // the source was just cleared.
            GridUtilities.NotifyCalcAdapter( this, this, "DataSource", null );
        }
        #endregion //VerifyRecordManagerDataSource

        #region WireLayoutUpdated
        /// <summary>
        /// Registers a callback that ProcessLayoutUpdatedCallbackList runs on a LayoutUpdated pass.
        /// The set ignores duplicate callbacks. The event handler is attached only when the set
        /// goes from empty to non-empty, so it is not added twice while callbacks are pending.
        /// </summary>
        internal void WireLayoutUpdated( GridUtilities.MethodDelegate callback )
        {
            if ( null == this._layoutUpdatedCallbacks )
                this._layoutUpdatedCallbacks = new HashSet();

            // The count is read before Add so that the change from an empty set can be detected.
            int previousCount = this._layoutUpdatedCallbacks.Count;

            this._layoutUpdatedCallbacks.Add( callback );

            // hook the event only when the first callback is added
            if ( 0 == previousCount )
                this.LayoutUpdated += new EventHandler( this.ProcessLayoutUpdatedCallbackList );
        }
        #endregion //WireLayoutUpdated

        #region GetRecordListControlStyle

        /// <summary>
        /// Function used to get a style for the RecordListControl at various levels.
        /// </summary>
        /// <param name="fieldLayout">FieldLayout to return the Style for. Specify null to get the style at the DataPresenter level.</param>
        /// <returns>A style for the RecordListControl.</returns>
        protected internal virtual Style GetRecordListControlStyle(FieldLayout fieldLayout)
        {
            // Resolution order is the field layout's own settings, then the control-wide
            // FieldLayoutSettings, then the implicit RecordListControl style from resources. The
            // field layout's own settings are consulted only when fieldLayout is non-null; with
            // null the lookup starts at the control-wide settings.
            Style style = null;

            //Get RecordListControlStyle for the specified fieldLayout
            if (fieldLayout != null && fieldLayout.HasSettings)
                style = fieldLayout.Settings.RecordListControlStyle;

            if (style != null)
                return style;

            //Get RecordListControlStyle from the FieldLayoutSettings
            if (this.HasFieldLayoutSettings)
                style = this.FieldLayoutSettings.RecordListControlStyle;

            // Falls through to the resource lookup, which gives null when no resource is keyed by
            // the RecordListControl type or the found resource is not a Style.
            if (style != null)
                return style;

            //Get the style from the resources
            return this.TryFindResource(typeof(RecordListControl)) as Style;
        }

        #endregion //GetRecordListControlStyle

        #region OnReceiveWeakEvent
        /// <summary>
        /// Method required to be defined by IWeakEventListener, which is implemented by DataPresenterBase.
        /// You should not call this method directly.
        /// </summary>
        /// <param name="managerType">Type of the WeakEventManager sending the message.</param>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event arguments for the event raised by the sender.</param>
        /// <returns>If you received and handled the event, return true from this method; otherwise return false</returns>
        protected virtual bool OnReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Only PropertyChangedEventManager notifications are handled here. They are routed by
            // sender type to the FieldLayoutSettings or FieldSettings handler.
            if (managerType == typeof(System.ComponentModel.PropertyChangedEventManager))
            {
                PropertyChangedEventArgs pcea = e as PropertyChangedEventArgs;

                if (pcea != null)
                {
                    if (sender is FieldLayoutSettings)
                        this.OnFieldLayoutSettingsPropertyChanged(sender, pcea);
                    else if (sender is FieldSettings)
                        this.OnFieldSettingsPropertyChanged(sender, pcea);

                    // True is returned for any PropertyChangedEventArgs, even when the sender is
                    // neither settings type, so the event counts as handled.
                    return true;
                }
            }

            // Events from any other manager type, or with other argument types, are reported as
            // not handled.
            return false;
        }
        #endregion //OnReceiveWeakEvent

        #region OnSortCriteriaChanged
        /// <summary>
        /// Called when the SortCriteria of a given FieldLayout has changed.
        /// </summary>
        /// <param name="fieldLayout">The FieldLayout that fired the SortCriteriaChanged event</param>
        protected internal virtual void OnSortCriteriaChanged(FieldLayout fieldLayout)
        {
            // Once the control is loaded, sort criteria are processed immediately. Before load
            // there are three cases: an asynchronous control defers the work to the dispatcher at
            // Input priority, a synchronous non-report control processes it at once, and a
            // synchronous report control does nothing here.
            if (this.IsLoaded)
            {
                this.OnProcessSortCriteria(fieldLayout);
            }
            else
            {
                if (this.IsSynchronousControl == false)
                {
                    // The field layout is passed as the delegate argument, so the deferred call
                    // processes the same layout that raised the change.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new ProcessSortCriteria(this.OnProcessSortCriteria), fieldLayout);
                }
                else if (this.IsReportControl == false)
                {
                    // While in report mode, we don't want to do anything at this point until the grid is loaded.
                    this.OnProcessSortCriteria(fieldLayout);
                }
            }
        }
        #endregion //OnSortCriteriaChanged		

        #region OnAssumedFilteredOutTimerTick
        /// <summary>
        /// Processes the sorted records in slices of about 50 ms per tick to keep the UI thread
        /// responsive. Each tick resumes after _lastTimerRecordProcessed. For each record it resets
        /// the unbound formula cell flag, and it adds records whose unbound formula cells are not
        /// all set to the assumed filtered out set. At the end of the list the timer is unhooked
        /// and released, the cache is verified and RecordsInViewChanged is raised.
        /// </summary>
        private void OnAssumedFilteredOutTimerTick( object sender, EventArgs e )
        {
            // The timer is stopped while the slice runs, so no tick fires during this work. It is
            // started again at the end if records remain.
            this._assumedFilteredOutTimer.Stop();

            DataRecordCollection sortedRecords = this.RecordManager.SortedInternal;

            int index = 0;

            // Resumes after the index of the last processed record. For example, if that record
            // had Index 41, this tick starts at 42. With no earlier record the scan starts at 0.
            if ( null != this._lastTimerRecordProcessed )
                index = this._lastTimerRecordProcessed.Index + 1;

            // tickStart is a deadline 50 ms ahead; Environment.TickCount counts milliseconds, so
            // the loop stops after about 50 ms of work.
            int tickStart = Environment.TickCount + 50;

            while ( Environment.TickCount < tickStart )
            {
                // On completion the handler is detached and the field set to null, so the timer is
                // not restarted and later code sees no pass in progress.
                if ( index >= sortedRecords.Count )
                {
                    this._assumedFilteredOutTimer.Tick -= new EventHandler( this.OnAssumedFilteredOutTimerTick );                    

                    this._assumedFilteredOutTimer = null;					

                    this.VerifyAssumedFilteredOutCache();

                    this.RaiseRecordsInViewChanged( new Events.RecordsInViewChangedEventArgs() );

                    return;
                }

                this._lastTimerRecordProcessed = sortedRecords[ index ];
                index++;
                // The filter drop-down is flagged for repopulation for every record processed,
                // whether or not the record is added to the assumed set.
                this._repopulateFilterDropDown = true;

                if ( null != this._lastTimerRecordProcessed )
                {
                    this._lastTimerRecordProcessed.ResetAreAllUnboundFormulaCellsSetFlag();

                    // Records that report their unbound formula cells are not all set are added to
                    // the assumed filtered out set.
                    if ( false == this._lastTimerRecordProcessed.GetAreAllUnboundFormulaCellsSet( false ) )
                        this.AddAssumedFilteredOutRecord( this._lastTimerRecordProcessed );
                }
            }

            // Not done yet... restart the timer to run another 50ms worth of calculations...
            this._assumedFilteredOutTimer.Start();
        }
        #endregion //OnAssumedFilteredOutTimerTick

        #region AddToSelectedCollection
        /// <summary>
        /// Routes an item to the holder's collection for its type. An item that is not a Record,
        /// Cell or Field is ignored.
        /// </summary>
        private void AddToSelectedCollection( DataPresenterBase.SelectedItemHolder selected, ISelectableItem item )
        {
            if ( item is Record )
                selected.Records.InternalAdd( item as Record );
            else if ( item is Cell )
                selected.Cells.InternalAdd( item as Cell );
            else if ( item is Field )
                selected.Fields.InternalAdd( item as Field );
        }
        #endregion //AddToSelectedCollection	

        #region CachePanelSettings
        /// <summary>
        /// Stores the panel in a ListBoxPanelSettings attached to the items control so it can be
        /// looked up later. Nothing is stored when either argument is null.
        /// </summary>
        private void CachePanelSettings( Panel panel, ItemsControl ic )
        {
            if ( null == panel || null == ic )
                return;

            ListBoxPanelSettings settings = new DataPresenterBase.ListBoxPanelSettings();
            settings.Panel = panel;

            SetPanelSettings( ic, settings );
        }
        #endregion //CachePanelSettings	

        #region CalculateSelectionRange (Cell)

        /// <summary>
        /// Builds a cell range selection from the pivot cell to cell. It takes the candidate
        /// records and fields from the evaluator and adds each selectable cell where they meet that
        /// the evaluator places in range. When the existing selection is kept, snapshot cells
        /// outside the new range are carried over, together with the currently selected fields.
        /// </summary>
        private void CalculateSelectionRange( Cell cell, SelectedItemHolder newSelection, bool clearExistingSelection, bool select )
        {
            // If we don't have a pivot cell, we can't calculate a selection range.
            if ( null == this._pivotCell || null == cell )
                return;

            Record cellRecord = cell.Record;
            Record pivotRecord = this._pivotCell.Record;

            if ( null == cellRecord || null == pivotRecord )
                return;

            // When the control is in tree view mode, we should only consider cells of mapped fields.
            bool isTreeView = this.IsTreeView;

            // The evaluator is built from the pivot cell, the target cell and the current snaking
            // flag. Every in-range check below goes through it.
            RangeSelectionEvaluator evaluator = new RangeSelectionEvaluator( this, this._pivotCell, cell, this._snaking );

            SelectedRecordCollection newRecords = this.GetRecordsForSelection( select, evaluator );
            SelectedFieldCollection newFields = this.GetFieldsForSelection( select, evaluator );

            // Here we will remove unmapped fields from our range of fields in tree view mode.
            if ( isTreeView )
            {
                // Removing at j and then decrementing j keeps the loop on the element that shifted
                // into slot j. The scan stops at the first field whose layout is the default one,
                // so fields after that one are kept whether mapped or not.
                for ( int j = 0; j < newFields.Count; j++ )
                {
                    Field currField = newFields[ j ];

                    // Once a field of a default field layout is reached, stop checking the remaining fields.
                    if ( currField.Owner.IsDefault )
                        break;

                    if ( !currField.IsFieldMapped )
                    {
                        newFields.RemoveAt( j );
                        j--;
                    }
                }
            }

            for ( int iRecord = 0; iRecord < newRecords.Count; iRecord++ )
            {
                DataRecord currRcd = newRecords[ iRecord ] as DataRecord;
                if ( null != currRcd )
                {
                    for ( int iField = 0; iField < newFields.Count; iField++ )
                    {
                        Field currField = newFields[ iField ];

                        // Records and fields are gathered separately, so each pairing is checked
                        // against the evaluator before its cell is used.
                        if ( !evaluator.IsCellInRange( currRcd, currField, false, false ) )
                            continue;

                        // A field from another field layout is translated to this record's
                        // equivalent through its mapping. Pairs with no mapped field are skipped.
                        if ( currField.Owner != currRcd.FieldLayout )
                        {
                            currField = currRcd.FieldLayout.GetFieldFromMappedField( currField ) as Field;

                            if ( null == currField )
                                continue;
                        }

                        Cell currCell = currRcd.Cells[ currField ];

                        // Only cells that exist and report IsSelectable are added.
                        if ( null != currCell && ( (ISelectableItem)currCell ).IsSelectable )
                            newSelection.Cells.InternalAdd( currCell );
                    }
                }
            }

            if ( !clearExistingSelection )
            {
                // Snapshot cells stay selected only when they fall outside the range. The
                // evaluator receives !select as its second argument, so the same test serves both
                // selecting and deselecting.
                foreach ( Cell currCell in this.SelectionSnapshot.Cells )
                {
                    if ( evaluator.IsCellInRange( currCell.Record, currCell.Field, !select, false ) == false )
                        newSelection.Cells.InternalAdd( currCell );
                }

                // Field selection is copied from the live SelectedItems rather than from the
                // snapshot.
                newSelection.Fields.InternalAddRange( this.SelectedItems.Fields );
            }
        }

        #endregion //CalculateSelectionRange (Cell)	
    
        #region CalculateSelectionRange (Field)

        /// <summary>
        /// Builds a field range from the pivot field to field, making field the pivot when none
        /// exists yet. When not clearing, snapshot fields outside the range are kept, and the
        /// currently selected cells and records are carried over unchanged.
        /// </summary>
        private void CalculateSelectionRange( Field field, SelectedItemHolder newSelection, bool clearExistingSelection, bool select )
        {
            if ( this._pivotField == null )
                ( ( ISelectionHost )this ).SetPivotItem( field, false );


            RangeSelectionEvaluator evaluator = new RangeSelectionEvaluator( this, this._pivotField, field, this._snaking );


            SelectedFieldCollection newFields = this.GetFieldsForSelection( select, evaluator );

            newSelection.Fields.InternalAddRange( newFields );

            if ( !clearExistingSelection )
            {
                foreach ( Field currField in this.SelectionSnapshot.Fields )
                {
                    if ( !evaluator.IsFieldInRange( currField, !select, false ) )
                        newSelection.Fields.InternalAdd( currField );
                }

                newSelection.Cells.InternalAddRange( this.SelectedItems.Cells );
                newSelection.Records.InternalAddRange( this.SelectedItems.Records );
            }
        }
        #endregion //CalculateSelectionRange (Field)	
      
        #region CalculateSelectionRange (Record)

        /// <summary>
        /// Follows the same pattern for records. VerifyPivots runs before the null test on the
        /// pivot record, and the target record becomes the pivot when no pivot record remains.
        /// </summary>
        private void CalculateSelectionRange( Record record, SelectedItemHolder newSelection, bool clearExistingSelection, bool select )
        {
            this.VerifyPivots();

            if ( this._pivotRecord == null )
                ( ( ISelectionHost )this ).SetPivotItem( record, false );


            RangeSelectionEvaluator evaluator = new RangeSelectionEvaluator( this, this._pivotRecord, record, this._snaking );

            SelectedRecordCollection newRecords = this.GetRecordsForSelection( select, evaluator );

            newSelection.Records.InternalAddRange( newRecords );

            // When the selection is kept, snapshot records outside the range stay selected and the
            // current field selection is carried over. Current cell selection is not carried over
            // here.
            if ( !clearExistingSelection )
            {
                foreach ( Record currRecord in this.SelectionSnapshot.Records )
                {
                    if ( evaluator.IsRecordInRange( currRecord, !select, false ) == false )
                        newSelection.Records.InternalAdd( currRecord );
                }

                newSelection.Fields.InternalAddRange( this.SelectedItems.Fields );
            }
        }
        #endregion //CalculateSelectionRange (Record)	

        #region CalculateScrollOffsetFactorInRecords
        /// <summary>
        /// Returns a multiplier in records per scroll step: 2 for Fast, _fastestScrollOffset for
        /// Fastest and 1 for every other speed. viewportExtent does not affect the result.
        /// </summary>
        private double CalculateScrollOffsetFactorInRecords( ScrollSpeed speed, double viewportExtent )
        {
            if ( speed == ScrollSpeed.Fast )
                return 2;

            if ( speed == ScrollSpeed.Fastest )
                return this._fastestScrollOffset;

            return 1.0;
        }
        #endregion //CalculateScrollOffsetFactorInRecords

        #region CalculateScrollOffsetFactorInPixels

        /// <summary>
        /// Returns the pixel distance per scroll step. Slowest through Medium are fixed; Fast,
        /// Faster and Fastest scale with the viewport within clamps. A 600 pixel viewport gives
        /// Fast min(50, 120) = 50, Faster min(100, 150) = 100 and Fastest min(200, 200) = 200. A 90
        /// pixel viewport gives Fast max(35, 18) = 35.
        /// </summary>
        private double CalculateScrollOffsetFactorInPixels( ScrollSpeed speed, double viewportExtent )
        {
            switch ( speed )
            {
                case ScrollSpeed.Slowest: return 2.0;
                case ScrollSpeed.Slower: return 8.0;
                case ScrollSpeed.Slow: return 16.0;
                case ScrollSpeed.Medium: return 30.0;
                case ScrollSpeed.Fast: return Math.Max( 35.0, Math.Min( 50.0, viewportExtent / 5.0 ) );
                case ScrollSpeed.Faster: return Math.Max( 40.0, Math.Min( 100.0, viewportExtent / 4.0 ) );
                case ScrollSpeed.Fastest:
                // Any speed not listed above uses the Fastest formula.
                default:
                    return Math.Max( 50.0, Math.Min( 200.0, viewportExtent / 3.0 ) );
            }
        }
        #endregion //CalculateScrollOffsetFactorInPixels

        #region CanAutoSizeField
        /// <summary>
        /// Auto-size is possible only when the command parameter is a Field whose resolved auto
        /// size options are not None. Any other parameter, including null, gives false.
        /// </summary>
        private bool CanAutoSizeField( ExecuteCommandInfo commandInfo )
        {
            Field field = commandInfo.Parameter as Field;

            return (null != field && FieldAutoSizeOptions.None != field.AutoSizeOptionsResolved);
        }
        #endregion //CanAutoSizeField	
    
        #region CanExecuteUndoCommand
        /// <summary>
        /// When undo is disabled, ContinueRouting lets the command route on to other handlers.
        /// Otherwise the answer comes from the history; no history, or a command other than Undo or
        /// Redo, gives false.
        /// </summary>
        private bool CanExecuteUndoCommand( ExecuteCommandInfo commandInfo )
        {
            // If Undo is turned off, indicate we can't handle this and are not the inidicated source
            if ( false == this.IsUndoEnabled )
            {
                commandInfo.ContinueRouting = true;
                return false;
            }

            if ( this._history == null )
                return false;

            if ( commandInfo.Command == DataPresenterCommands.Undo )
                return this._history.CanUndo();

            if ( commandInfo.Command == DataPresenterCommands.Redo )
                return this._history.CanRedo();

            return false;
        }
        #endregion //CanExecuteUndoCommand

        #region CanToggleIsExpanded

        /// <summary>
        /// Enabled whenever GetRecord can resolve a record from the command info.
        /// </summary>
        private static bool CanToggleIsExpanded( Infragistics.Windows.Commands.ExecuteCommandInfo commandInfo )
        {
            Record record = DataPresenterBase.GetRecord( commandInfo );
            return record != null;
        }
        #endregion //CanToggleIsExpanded

        #region CanToggleCardCollapsedState

        /// <summary>
        /// Uses the same test as CanToggleIsExpanded: only a resolvable record is required.
        /// </summary>
        private static bool CanToggleCardCollapsedState( Infragistics.Windows.Commands.ExecuteCommandInfo commandInfo )
        {
            Record record = DataPresenterBase.GetRecord( commandInfo );
            return record != null;
        }
        #endregion //CanToggleCardCollapsedState

        #region CanToggleEmptyCardCellsCollapsedState

        private static bool CanToggleEmptyCardCellsCollapsedState( Infragistics.Windows.Commands.ExecuteCommandInfo commandInfo )
        {
            Record record = DataPresenterBase.GetRecord( commandInfo );
            return record != null;
        }
        #endregion //CanToggleEmptyCardCellsCollapsedState

        #region CheckAutoEnterEditMode
        /// <summary>
        /// Starts edit mode on the active cell when all of these hold: the cell is not already
        /// editing, its field allows auto edit and editing, and keyboard focus is on the control,
        /// on the active record's presenter or inside that presenter. Returns true exactly when
        /// StartEditMode was executed.
        /// </summary>
        private bool CheckAutoEnterEditMode()
        {
            if ( null == this._activeCell || this._activeCell.IsInEditMode )
                return false;

            if ( false == this._activeCell.Field.IsAutoEditModeEnabledResolved )
                return false;

            if ( false == this._activeCell.Field.AllowEditResolved )
                return false;

            // With no focused element at all, auto edit does not start.
            IInputElement focusedElement = Keyboard.FocusedElement;
            if ( null == focusedElement)
                return false;

            // We don't want auto enter edit mode to kick in when the control 
            // doesn't have focus.
            // 
            bool hasFocus = ( focusedElement == this );

            if ( false == hasFocus )
            {
                RecordPresenter rp = RecordPresenter.FromRecord( this._activeCell.Record );

                hasFocus = ( null != rp && rp == focusedElement );

                // IsAncestorOf needs a DependencyObject, hence the type check. It also lets focus
                // anywhere inside the record's presenter count as focus.
                if ( false == hasFocus && null != rp && focusedElement is DependencyObject  )
                    hasFocus = rp.IsAncestorOf( focusedElement as DependencyObject );
            }

            // We check for actual keyboard focus as defined above.
            // 
            if ( hasFocus )
            {
            	CellValuePresenter cvp = CellValuePresenter.FromCell(this._activeCell);
				
				// When the active cell has no CellValuePresenter, the view panel is asked to bring
				// the cell into view before StartEditMode runs.
				if ( null == cvp )
				{
					IViewPanel viewPanel = this.CurrentPanel as IViewPanel;

					if ( null != viewPanel )
						viewPanel.EnsureCellIsVisible( this._activeCell );
				}

                this.ExecuteCommand( DataPresenterCommands.StartEditMode );
            }

            return hasFocus;
        }
        #endregion //CheckAutoEnterEditMode

        #region CommitChangesToRecord
        /// <summary>
        /// Commits pending edits on the record; a null or unchanged record is skipped. When the
        /// commit succeeds on an add record that is not the template, pending generated styles are
        /// refreshed, layout is forced, and the view is adjusted according to
        /// ScrollBehaviorOnListChange.
        /// </summary>
        private void CommitChangesToRecord( DataRecord record )
        {
            if ( null == record || false == record.IsDataChanged )
                return;

            // The add-record template row is excluded. Only a real add record triggers the
            // follow-up steps below.
            bool isAddRecord = record.IsAddRecord && false == record.IsAddRecordTemplate;

            // Update runs first in the condition, so every changed record is committed. The
            // follow-up runs only when Update returns true and the record was an add record.
            if ( record.Update() && isAddRecord )
            {
                if ( this._invalidateGeneratedStylesPending )
                    this.OnInvalidateGeneratedStyles();

                // Layout is updated synchronously so the visibility and scroll position steps
                // below work on the updated layout.
                this.UpdateLayout();

                if (this.ScrollBehaviorOnListChange == ScrollBehaviorOnListChange.AutoScroll)
                {
                    // With AutoScroll, the view panel scrolls the committed record into view when
                    // a panel exists.
                    IViewPanel viewPanel = this.CurrentPanel as IViewPanel;

                    if (null != viewPanel)
                        viewPanel.EnsureRecordIsVisible(record);
                }
                else if (this.ScrollBehaviorOnListChange == Infragistics.Windows.DataPresenter.ScrollBehaviorOnListChange.PreserveRecordsInView)
                {
                    // dont check if already visible, as the added record can sorted above what is visible
                    // because the current grouping and sorting will place it above the in view records
                    // check this directly

                    if (record.OverallScrollPosition < ((IViewPanelInfo)this).OverallScrollPosition)
                        ((IViewPanelInfo)this).OverallScrollPosition++;

                }
            }

        }
        #endregion //CommitChangesToRecord	
    
        #region ConstrainFixedFieldMaxExtent

        /// <summary>
        /// Caps the resize extent of a fixed field so it cannot grow far beyond the visible
        /// scrollable area. Only the axis across the field layout's orientation is constrained.
        /// Layouts that auto-fit on that axis are left alone.
        /// </summary>
        private void ConstrainFixedFieldMaxExtent( FrameworkElement resizableItem, ResizeConstraints constraints, FieldItem field, VirtualizingDataRecordCellPanel panel )
        {
            if ( false == field.IsFixed )
                return;

            bool resizeHorizontally = field.Owner.IsHorizontal;

            // ignore cross axis adjustments
            if ( constraints.ResizeInXAxis == resizeHorizontally )
                return;

            // don't constrain these
            if ( resizeHorizontally && field.Owner.IsAutoFitHeight )
                return;
            else if ( !resizeHorizontally && field.Owner.IsAutoFitWidth )
                return;

            double initialExtent = resizeHorizontally ? resizableItem.ActualHeight : resizableItem.ActualWidth;
            double maxSpace = resizeHorizontally ? panel.ScrollableAreaRect.Height : panel.ScrollableAreaRect.Width;

            // extra space at the end of the records. Max with 0 to avoid negative space.
            double extraSpace = 0;

            // extraSpace is how far the record presenter extends past the cell panel and the
            // offset where records start. The presenter's extent is first clipped to its
            // ScrollContentPresenter, and the result is floored at 0.
            RecordPresenter rp = Utilities.GetAncestorFromType(panel, typeof(RecordPresenter), true, this) as RecordPresenter;

            if ( null != rp )
            {
                double panelExtent = resizeHorizontally ? panel.ActualHeight : panel.ActualWidth;
                double rpExtent = resizeHorizontally ? rp.ActualHeight : rp.ActualWidth;

                // limit the record presenter's extent to that of the containing scroll content presenter
                System.Windows.Controls.ScrollContentPresenter scp = Utilities.GetAncestorFromType(rp, typeof(System.Windows.Controls.ScrollContentPresenter), false, null, typeof(System.Windows.Controls.ScrollViewer)) as System.Windows.Controls.ScrollContentPresenter;

                if ( null != scp )
                    rpExtent = Math.Min( rpExtent, resizeHorizontally ? scp.ActualHeight : scp.ActualWidth );
                    
                // extra space will be the amount that the recordpresenters extent extends past the record panel offset by the
                // offset to where the records are started.
                Infragistics.Windows.DataPresenter.Internal.TemplateDataRecordCache templateCache = 
                    field.Owner.TemplateDataRecordCache;

                // get the amount of space that the records are offset within the panel
                double startDistance = templateCache.GetVirtPanelOffsetToRecordPresenter(true, true);

                extraSpace = Math.Max(rpExtent - (panelExtent + startDistance), 0);
            }

            const double threshold = 8;
            // The cap is the initial extent plus the scrollable space plus the extra space, minus
            // an 8 pixel margin. It is never below the starting extent and never above the
            // existing maximum. For example, initial 100, scrollable 300 and extra 20 give
            // max(100, 412) = 412, unless MaxExtent was already smaller.
            constraints.MaxExtent = Math.Min(constraints.MaxExtent, Math.Max(initialExtent, maxSpace + initialExtent + extraSpace - threshold));
        }
        #endregion //ConstrainFixedFieldMaxExtent

        #region EnsureItemsWithinMaxSelectedItemsBounds
        /// <summary>
        /// Trims the new selection to the field layout's resolved maximum by removing entries from
        /// the end, so the earliest added items are kept. For example, with 7 records and a maximum
        /// of 5, indexes 6 and 5 are removed. Field selections are not limited here.
        /// </summary>
        private void EnsureItemsWithinMaxSelectedItemsBounds( ISelectableItem item, SelectedItemHolder newSelection )
        {
            if ( item is Record )
            {
                FieldLayout fieldLayout = ( (Record)item ).FieldLayout;

                int max = fieldLayout.MaxSelectedRecordsResolved;

                if ( newSelection.Records.Count > max )
                {
                    for ( int i = newSelection.Records.Count - 1; i >= max; i-- )
                        newSelection.Records.RemoveAt( i );
                }
            }
            else if ( item is Cell )
            {
                FieldLayout fieldLayout = ( (Cell)item ).Record.FieldLayout;

                int max = fieldLayout.MaxSelectedCellsResolved;

                if ( newSelection.Cells.Count > max )
                {
                    for ( int i = newSelection.Cells.Count - 1; i >= max; i-- )
                        newSelection.Cells.RemoveAt( i );
                }
            }
        }
        #endregion //EnsureItemsWithinMaxSelectedItemsBounds

        #region FindNearesScrollableCompatibleRecord

        /// <summary>
        /// Starting at the given record presenter, walks the in-view presenters forward when
        /// isFixedOnTop is true and backward otherwise. It skips records fixed at the top or bottom
        /// and stops at the first record that is selectable with the current selection. The found
        /// presenter is written back through rp. A record is returned only when item is a Record;
        /// otherwise the result is null even though rp was updated.
        /// </summary>
        private ISelectableItem FindNearesScrollableCompatibleRecord( bool isFixedOnTop, ISelectableItem item, ref RecordPresenter rp )
        {
            Record rcd = rp.Record;

            List<RecordPresenter> rps = this.GetRecordPresentersInView( true, true, true, true );

            bool foundStart = false;

            int iStart = isFixedOnTop ? 0 : rps.Count - 1;
            int iEnd = isFixedOnTop ? rps.Count : -1;
            int iStep = isFixedOnTop ? 1 : -1;

            // Presenters before the starting one are only scanned to find it. foundStart becomes
            // true when rp itself is reached, and the checks begin at the next presenter.
            for ( int i = iStart; i != iEnd; i += iStep )
            {
                RecordPresenter temp = rps[ i ];

                if ( foundStart )
                {
                    FixedRecordLocationInternal fixedLocation = temp.Record.FixedRecordLocationOverride;

                    // don't return fixed records
                    if ( fixedLocation == FixedRecordLocationInternal.Top || fixedLocation == FixedRecordLocationInternal.Bottom )
                        continue;
                    ISelectableItem currentRcd = temp.Record;

                    if (null == currentRcd)
                        continue;

                    // return the record for the first record presenter that is scrollable in the same direction
                    if (currentRcd.IsSelectable && this.IsItemSelectableWithCurrentSelection(currentRcd))
                    {

                        rp = temp;

                        if (item is Record)
                            return rp.Record;
                        else
                            break;
                    }
                }
                else
                    foundStart = temp == rp;
            }

            return null;
        }
        #endregion //FindNearesScrollableCompatibleRecord	
    
        #region GetActiveCellTextBoxWithFocus
        /// <summary>
        /// Returns the TextBox that holds keyboard focus inside the active cell's value presenter.
        /// It returns null when there is no active cell, no presenter or no focus there. The
        /// focused element of the control's focus scope is returned directly if it is a TextBox;
        /// otherwise its ancestors are searched, bounded by the cell value presenter.
        /// </summary>
        private TextBox GetActiveCellTextBoxWithFocus()
        {
            Cell activeCell = this.ActiveCell;

            if ( null == activeCell )
                return null;

            CellValuePresenter cvp = activeCell.AssociatedCellValuePresenterInternal;

            if ( null != cvp && cvp.IsKeyboardFocusWithin )
            {
                IInputElement focusedElement = FocusManager.GetFocusedElement( FocusManager.GetFocusScope( this ) );

                // the element must be a DependencyObject derived object and if it currently has focus
                // it means that it is the editor of the cell. In some cases this may not be a TextBox
                // but instead be one of the other controls (e.g. ComboBox) but it should composite a TextBox
                // internally
                DependencyObject focusedDO = focusedElement as DependencyObject;

                if ( null != focusedDO )
                {
                    if ( focusedDO is TextBox )
                        return focusedDO as TextBox;

                    return Utilities.GetAncestorFromType( focusedDO, typeof( TextBox ), true, cvp ) as TextBox;
                }
            }

            return null;
        }
        #endregion //GetActiveCellTextBoxWithFocus	
    
        #region GetAllResizableFieldItems

        /// <summary>
        /// Takes the resize layout manager from the cell panel and forwards to the overload below.
        /// </summary>
        internal IList<FieldLayoutItemBase> GetAllResizableFieldItems(VirtualizingDataRecordCellPanel panel, FieldItem field, bool isLabel, bool resizeInXAxis, bool autoSize)
        {
            return this.GetAllResizableFieldItems(panel.GetResizeLayoutManager(), field, isLabel, resizeInXAxis, autoSize);
        }

        /// <summary>
        /// Collects the layout items that resize along with field. For a manual resize, a list is
        /// built only when several fields of the same layout are selected and field is one of them;
        /// it holds the same-kind items of the other selected fields. For auto-size, every
        /// resizable, auto-sizable item whose span ends on the same grid line as field's item is
        /// included. Selected fields relax that line check.
        /// </summary>
        internal IList<FieldLayoutItemBase> GetAllResizableFieldItems(FieldGridBagLayoutManager lm, FieldItem field, bool isLabel, bool resizeInXAxis, bool autoSize)
        {
            // for auto sizing we always want to include all fields
            bool ignoreColRowSpan = !autoSize;

            // anySelectedField is true only when the first selected field belongs to the same
            // field layout as field.
            bool anySelectedField = this.SelectedItems.HasFields && this.SelectedItems.Fields[0].Owner == field.Owner;

            // allow for the case in which multiple fields are selected
            bool forceOnSelectedFields = field is Field && ((Field)field).IsSelected;
            if ( ignoreColRowSpan )
            {
                // Null tells the caller there is nothing extra to resize. This happens when field
                // is not selected, no field of this layout is selected, or only one field is
                // selected.
                if ( !forceOnSelectedFields || false == anySelectedField || 1 == this.SelectedItems.Fields.Count )
                    return null;
            }

            FieldLayoutItemBase layoutItem = lm.GetLayoutItem( field, isLabel );

            if ( null == layoutItem )
                return null;

            List<FieldLayoutItemBase> layoutItems = new List<FieldLayoutItemBase>();

            Infragistics.Controls.Layouts.Primitives.IGridBagConstraint constraint = lm.LayoutItems.GetConstraint( layoutItem ) as 
                Infragistics.Controls.Layouts.Primitives.IGridBagConstraint;

            int unitLine = resizeInXAxis ? constraint.Column + constraint.ColumnSpan : constraint.Row + constraint.RowSpan;

            LayoutItemSize whichSide = resizeInXAxis ? LayoutItemSize.Cols : LayoutItemSize.Rows;
            bool syncField = FieldLayoutItemBase.ShouldSynchronize(whichSide, field);

            foreach ( FieldItem currentOtherField in field.Owner.GetAllFieldItems( false, true, true ) )
            {
                if ( !currentOtherField.IsInLayout || !currentOtherField.AllowResizeResolved )
                    continue;

                // exclude fields that don't allow for auto sizing
                if (autoSize && FieldAutoSizeOptions.None == currentOtherField.AutoSizeOptionsResolved)
                    continue;

                Field otherField = currentOtherField as Field;
                                
                // if we have allowed sizing of multiple fields and this field is not selected and the
                // auto size header is part of that selection, continue
                if ( forceOnSelectedFields && anySelectedField && ( null == otherField || false == otherField.IsSelected ) )
                    continue;

                // Pass 0 examines the field's label item and pass 1 its cell item.
                for ( int i = 0; i < 2; i++ )
                {
                    bool otherFieldIsLabel = 0 == i;

                    FieldLayoutItemBase otherLayoutItem = lm.GetLayoutItem( currentOtherField, otherFieldIsLabel );

                    if ( null == otherLayoutItem )
                        continue;

                    if ( ignoreColRowSpan )
                    {
                        // In the manual case the passed item itself is left out, and only items of
                        // the same kind, label or cell, are kept.
                        if ( otherLayoutItem == layoutItem )
                            continue;

                        // only include items of the same kind (label or data) as the passed in item
                        if ( isLabel != otherFieldIsLabel )
                            continue;
                    }
                    else if ( otherLayoutItem != layoutItem )
                    {
                        Infragistics.Controls.Layouts.Primitives.IGridBagConstraint otherConstraint = lm.LayoutItems.GetConstraint( otherLayoutItem ) as
                            Infragistics.Controls.Layouts.Primitives.IGridBagConstraint;
                        int otherUnitLine = resizeInXAxis ? otherConstraint.Column + otherConstraint.ColumnSpan : otherConstraint.Row + otherConstraint.RowSpan;

                        if (forceOnSelectedFields && (null == otherField || otherField.IsSelected))
                        {
                            // For selected fields, a different end line is still accepted unless
                            // the field is not synchronized and the item kinds differ.
                            if (false == syncField && isLabel != otherFieldIsLabel && otherUnitLine != unitLine)
                                continue;
                        }
                        else if ( otherUnitLine != unitLine )
                        {
                            // the col span/row span of the potential field doesn't fall within...
                            continue;
                        }
                    }

                    // if we've gotten here, the field passed the criteria...
                    layoutItems.Add( otherLayoutItem );
                }
            }

            return layoutItems;
        }
        #endregion //GetAllResizableFieldItems

        #region GetAsyncDataPendingWatcher
        /// <summary>
        /// Creates the watcher on first use and returns the same instance afterward.
        /// </summary>
        private AsyncDataPendingWatcher GetAsyncDataPendingWatcher()
        {
            if ( null == this._asyncDataPendingWatcher )
                this._asyncDataPendingWatcher = new DataPresenterBase.AsyncDataPendingWatcher( this );

            return this._asyncDataPendingWatcher;
        }
        #endregion //GetAsyncDataPendingWatcher	
    
        #region GetCellPanelForResize
        /// <summary>
        /// Finds the cell panel that contains resizableItem. If the item is not inside one, it
        /// falls back to the panel of the record's DataRecordPresenter. Returns null when neither
        /// is available.
        /// </summary>
        private static VirtualizingDataRecordCellPanel GetCellPanelForResize( FrameworkElement resizableItem, Record recordToResize )
        {
            VirtualizingDataRecordCellPanel cellPanel = Utilities.GetAncestorFromType( resizableItem, typeof( VirtualizingDataRecordCellPanel ), true ) as VirtualizingDataRecordCellPanel;

            if ( cellPanel == null && recordToResize != null )
            {
                DataRecordPresenter drp = recordToResize.AssociatedRecordPresenter as DataRecordPresenter;

                if ( drp != null )
                    cellPanel = drp.AssociatedVirtualizingDataRecordCellPanel;
            }

            return cellPanel;
        }

        #endregion //GetCellPanelForResize	

        #region GetCompatibleSelectableElement

        /// <summary>
        /// Walks up from element through Utilities.GetParent to the first ISelectableElement whose
        /// item is the same kind as item (Record, Field or Cell) and is selectable with the current
        /// selection. It returns null at the control itself, at the top of the tree, or, for a
        /// Record item, at a RecordPresenter whose record cannot be selected.
        /// </summary>
        private ISelectableElement GetCompatibleSelectableElement(ISelectableItem item, DependencyObject element)
        {
            if ( element is ISelectableElement)
            {
                ISelectableItem selectableItem = ((ISelectableElement)element).SelectableItem;

                // An element that is not selectable with the current selection is passed over and
                // the search continues upward. Only a RecordPresenter stops a Record search.
                if ( false == ((ISelectionHost)this).IsItemSelectableWithCurrentSelection( selectableItem ) )
                {
                    if ( item is Record && element is RecordPresenter )
                        return null;
                }
                else
                {
                    if ( item is Record && selectableItem is Record )
                        return element as ISelectableElement;

                    if ( item is Field && selectableItem is Field )
                        return element as ISelectableElement;

                    if ( item is Cell && selectableItem is Cell )
                        return element as ISelectableElement;
                }
            }
            
            if ( element == this )
                return null;

            DependencyObject parent = Utilities.GetParent( element );

            if ( parent == null )
                return null;
            
            return this.GetCompatibleSelectableElement(item, parent);
        }
        #endregion //GetCompatibleSelectableElement

        #region GetCompatibleRecordPresenter
        /// <summary>
        /// Returns the nearest RecordPresenter at or above element whose record is a sibling of the
        /// item's record. Field items never match.
        /// </summary>
        private RecordPresenter GetCompatibleRecordPresenter( ISelectableItem item, DependencyObject element )
        {
            if ( item is Field )
                return null;

            RecordPresenter rp = element as RecordPresenter;

            // get first ancestor or self of element so that we dont return a subset of a recordpresenter
            if ( rp == null )           
                rp = Utilities.GetAncestorFromType( element as Visual, typeof( RecordPresenter ), true, this) as RecordPresenter;

            if ( rp != null && rp.Record != null )
            {
                if ( item is Record && rp.Record.IsSiblingOf( item as Record ) )
                    return rp;

                if ( item is Cell && rp.Record.IsSiblingOf( ( item as Cell ).Record ) )
                    return rp;
            }

            return null;
        }
        #endregion //GetCompatibleRecordPresenter
    
        #region GetCrossLevelRecordsInRange
        private IEnumerable<Record> GetCrossLevelRecordsInRange( Record selectThruRecord, Record pivotRcd, bool forward )
        {
            // The range from RecordManager, reached through the target record's own DataPresenter,
            // is copied into a list first, so the whole range is enumerated as soon as iteration
            // starts.
            List<Record> records = new List<Record>(selectThruRecord.FieldLayout.DataPresenter.RecordManager.GetCrossLevelRecordsInRange(selectThruRecord, pivotRcd, forward));
            foreach (Record currRecord in records)
                yield return currRecord;
             
        }
        #endregion //GetCrossLevelRecordsInRange

        #region GetCrossLevelVisibleRecordsInRange

        /// <summary>
        /// Gets the records between record and pivotRcd from RecordManager and yields them,
        /// skipping any that VisibleRecordsInfo reports as not visible. While an assumed filtered
        /// out set exists, that check is skipped and every record in the range is yielded.
        /// </summary>
        private IEnumerable<Record> GetCrossLevelVisibleRecordsInRange( Record record, Record pivotRcd )
        {
            System.Collections.Generic.List<Record> records = new System.Collections.Generic.List<Record>();

            this.RecordManager.GetRecordsInRange( record, pivotRcd, false, records );

            // Use VisibleRecordsInfo for speed - but not while records
            // are assumed filtered out
            VisibleRecordsInfo visibleRecordsInfo = null == this._assumedFilteredOutRecords
                ? this.VisibleRecordsInfo
                : null;

            int count = records.Count;
            for ( int i = 0; i < count; i++ )
            {
                Record r = records[i];

                if ( null != visibleRecordsInfo && visibleRecordsInfo.IsRecordVisible( r ) == false )
                {
                    continue;
                }

                yield return r;
            }
        }
        #endregion //GetCrossLevelVisibleRecordsInRange	
    
        #region GetDefaultStyle
        private Style GetDefaultStyle(Type type)
        {
            return null;
        }
        #endregion //GetDefaultStyle
            
        #region GetFieldForRecordResize

        /// <summary>
        /// Picks the data item that is not a label and not collapsed and whose span reaches
        /// farthest along the layout's orientation. Ties go to the smallest position on the cross
        /// axis. For example, in a vertical layout, items ending on row 3 at columns 2 and 0 give
        /// the one at column 0. Returns null when there is no such item.
        /// </summary>
        private static FieldItem GetFieldForRecordResize( FieldGridBagLayoutManager layoutManager )
        {
            // layout into the bottom,right field's space
            FieldItem field = null;

            int largestVal = -1;
            int lastPosVal = int.MaxValue;
            bool isHor = layoutManager.FieldLayout.IsHorizontal;
            foreach(Infragistics.Controls.Layouts.Primitives.ILayoutItem currentLayoutItem in layoutManager.LayoutItems)
            {
                FieldLayoutItemBase fieldLayoutItem = currentLayoutItem as FieldLayoutItemBase;
                if(fieldLayoutItem == null || fieldLayoutItem.IsLabel || currentLayoutItem.Visibility == Visibility.Collapsed)
                    continue;
                
                Infragistics.Controls.Layouts.Primitives.IGridBagConstraint constraint = 
                    layoutManager.LayoutItems.GetConstraint(fieldLayoutItem) as 
                    Infragistics.Controls.Layouts.Primitives.IGridBagConstraint;


                int val = isHor ? constraint.Column + constraint.ColumnSpan :
                    constraint.Row + constraint.RowSpan;

                int posVal = !isHor ? constraint.Column : constraint.Row;

                // The strict comparisons keep the first item found among items with equal end line
                // and equal position.
                if(val > largestVal || (val == largestVal && posVal < lastPosVal))
                {
                    largestVal = val;
                    lastPosVal = posVal;
                    field = fieldLayoutItem.Field;
                }
            }
            return field;

        }
        #endregion //GetFieldForRecordResize

        #region GetFieldGroup
        /// <summary>
        /// Uses the command parameter when it is a FieldGroup. With no parameter at all, it looks
        /// for a FieldGroupLabelPresenter at or above the original source and takes its group. A
        /// non-null parameter of another type yields null without a tree search.
        /// </summary>
        private static FieldGroup GetFieldGroup( ExecuteCommandInfo commandInfo )
        {
            // Check if the parameter was set
            FieldGroup group = commandInfo.Parameter as FieldGroup;

            // If there wasn't a parameter then look up the VisualTree to see if
            // there is a FieldGroupLabelPresenter. This will be true if the command
            // is invoked from the element in the FieldGroup chrome.
            if (group == null && commandInfo.Parameter == null )
            {

                DependencyObject sourceDO = commandInfo.OriginalSource as DependencyObject;

                if ( sourceDO != null )
                {
                    FieldGroupLabelPresenter gl = sourceDO as FieldGroupLabelPresenter
                        ?? Utilities.GetAncestorFromType( sourceDO, typeof( FieldGroupLabelPresenter ), true ) as FieldGroupLabelPresenter;

                    if ( gl != null )
                        group = gl.FieldGroup;

                }
            }
            return group;
        }

        #endregion //GetFieldGroup	
        
        #region GetFieldsForSelection
        
        /// <summary>
        /// For a cell range, all fields of the pivot field's layout are returned, and the per-cell
        /// range checks are left to the caller. Otherwise only fields that are in range and
        /// selectable are kept, and the evaluator's deselect flag is set when a field range is
        /// being deselected.
        /// </summary>
        private SelectedFieldCollection GetFieldsForSelection( bool select, RangeSelectionEvaluator evaluator )
        {
            SelectedFieldCollection newFields = new SelectedFieldCollection( (ISelectionHost)this);

            if ( evaluator.IsRangeOfCells )
            {
                newFields.InternalAddRange( evaluator.PivotField.Owner.Fields );
            }
            else
            {
                bool isDeSelecting = evaluator.IsRangeOfFields && !select;

                foreach ( Field field in evaluator.PivotField.Owner.Fields )
                {
                    if ( !evaluator.IsFieldInRange( field, isDeSelecting, false ) )
                        continue;

                    if ( evaluator.IsRangeOfCells || ( (ISelectableItem)field ).IsSelectable )
                        newFields.InternalAdd( field );
                }
            }

            return newFields;
        }
        #endregion //GetFieldsForSelection	
    }
}   // End of namespace Infragistics.Windows.DataPresenter
