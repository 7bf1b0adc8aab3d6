using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

using Infragistics;
using Infragistics.Controls;
using Infragistics.Windows;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Helpers;
using ComponentModel = System.ComponentModel;

using Infragistics.Windows.Scrolling;

using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter 
{
	#region DataPresenterBase Class

	/// <summary>
	/// Base class for all data-binding-aware components.
	/// </summary>
	public abstract partial class DataPresenterBase : IGControlBase, 
		IComplexFocusableControl,
		Infragistics.Windows.Scrolling.IDeferredScrollHost, 
		Infragistics.Windows.Resizing.IResizeHost, 
		IViewPanelInfo,
		Infragistics.Windows.Resizing.IAutoResizeHost,
		Infragistics.Windows.Selection.ISelectionHost,
		Infragistics.Windows.Commands.ICommandHost,
        IWeakEventListener,
		Infragistics.Controls.ISupportScrollHelper,
        Infragistics.Windows.Reporting.IEmbeddedVisualPaginatorFactory,
        Infragistics.Windows.DataSources.IAsyncPagingDataSourceConsumer
	{				
        #region ItemsPanel

        internal ItemsPanelTemplate ItemsPanel 
		{
            get { return (ItemsPanelTemplate)this.GetValue(ItemsPanelProperty); }
        }
        #endregion //ItemsPanel

		#region OverallSortVersionProperty
		internal int OverallSortVersion
		{
			get
			{
				return (int)this.GetValue(DataPresenterBase.OverallSortVersionProperty);
			}

			set
			{
				this.SetValue(DataPresenterBase.OverallSortVersionProperty, value);
			}
		}
		#endregion //OverallSortVersionProperty

		#region PanelSettings

        #region GetPanelSettings

        private static DataPresenterBase.ListBoxPanelSettings GetPanelSettings(DependencyObject d)
		{
			return (DataPresenterBase.ListBoxPanelSettings)d.GetValue(DataPresenterBase.PanelSettingsProperty);			
		}

        #endregion //GetPanelSettings	
    
        #region SetPanelSettings

        private static void SetPanelSettings(DependencyObject d, DataPresenterBase.ListBoxPanelSettings value)
		{
			d.SetValue(DataPresenterBase.PanelSettingsProperty, value);
		}

        #endregion //SetPanelSettings

        #endregion //PanelSettings

		#region RecordNumberVersionProperty
		internal int RecordNumberVersion
		{
			get
			{
				return (int)this.GetValue(DataPresenterBase.RecordNumberVersionProperty);
			}
		}
		#endregion //RecordNumberVersionProperty

		#region RecordsInViewVersionProperty
		internal int RecordsInViewVersion
		{
			get
			{
				return (int)this.GetValue(DataPresenterBase.RecordsInViewVersionProperty);
			}
		}
		#endregion //RecordsInViewVersionProperty

		#region ScrollableRecordCountVersionProperty
		internal int ScrollableRecordCountVersion
		{
			get
			{
				return (int)this.GetValue(DataPresenterBase.ScrollableRecordCountVersionProperty);
			}
			set
			{
				this.SetValue(DataPresenterBase.ScrollableRecordCountVersionProperty, value);
			}
		}
		#endregion //ScrollableRecordCountVersionProperty

		#region ScrollCountRecalcVersionProperty
		internal int ScrollCountRecalcVersion
		{
			get
			{
				return this._cachedScrollCountRecalcVersion;
			}
			set
			{
				this.SetValue(DataPresenterBase.ScrollCountRecalcVersionProperty, value);
			}
		}

		internal void BumpScrollCountRecalcVersion()
		{
			this.ScrollCountRecalcVersion++;
		}

		private static void OnScrollCountRecalcVersionChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
		{
			DataPresenterBase dp = (DataPresenterBase)dependencyObject;
			dp._cachedScrollCountRecalcVersion = (int)e.NewValue;
		}
		#endregion //ScrollCountRecalcVersionProperty

		#region ScrollTipPosition
		internal int ScrollTipPosition { get; set; }
		#endregion //ScrollTipPosition

		#region ScrollVersionProperty
		internal int ScrollVersion
		{
			get
			{
				return (int)this.GetValue(DataPresenterBase.ScrollVersionProperty);
			}

			set
			{
				this.SetValue(DataPresenterBase.ScrollVersionProperty, value);
			}
		}
		#endregion //ScrollVersionProperty

		#region SelectionDepthMode
		internal SelectionDepthMode SelectionDepthMode
		{
			get
			{
				TreeViewSettings treeViewSettings = null;
				TreeView treeView = this.CurrentViewInternal as TreeView;

				if (treeView != null)
					treeViewSettings = treeView.ViewSettings;

				if (treeViewSettings == null)
					return SelectionDepthMode.Single;

				return treeViewSettings.SelectionDepthMode;
			}
		}
		#endregion // SelectionDepthMode

        #region SelectionSnapshot
        private SelectedItemHolder SelectionSnapshot
        {
            get
            {
                if (_selectionSnapshot == null)
                    _selectionSnapshot = new SelectedItemHolder(this);

                return _selectionSnapshot;
            }
        }
        #endregion //SelectionSnapshot

		#region ShouldRaiseCellsInViewChanged
		internal bool ShouldRaiseCellsInViewChanged
		{
			get
			{
				return _cellsInViewChangedEventHandler != null || _cellsInViewChangeNotifier.HasActiveListeners;
			}
		}
		#endregion //ShouldRaiseCellsInViewChanged

		#region SuppressExportingDataSourceException
		internal bool SuppressExportingDataSourceException
		{
			get { return _suppressExportingDataSourceException; }
			set { _suppressExportingDataSourceException = value; }
		}
		#endregion //SuppressExportingDataSourceException

        #region TypeBeingSelected
        /// <summary>
        /// The runtime type of the entity being selected.
        /// </summary>
        /// <seealso cref="DataPresenterBase.SelectedItems"/>
        /// <seealso cref="DataPresenterBase.SelectedItemsChanging"/>
        /// <seealso cref="DataPresenterBase.SelectedItemsChanged"/>
        internal System.Type TypeBeingSelected
        {
            get { return _typeBeingSelected; }
        }
        #endregion //TypeBeingSelected

		#region FirstOverallDataRecord
		private DataRecord FirstOverallDataRecord
		{
			get
			{
				ViewableRecordCollection viewableRecords = this.ViewableRecords;
				int scrollCount = viewableRecords.ScrollCount;
				for (int i = 0; i < scrollCount; i++)
				{
					Record viewableRecord = viewableRecords.GetRecordAtScrollPosition(i);
					if (GridUtilities.IsRecordOfType(viewableRecord, RecordType.DataRecord))
						return viewableRecord as DataRecord;
				}

				return null;
			}
		}
		#endregion //FirstOverallDataRecord	
    
		#region HorizontalScrollBarVisibility

		private ScrollBarVisibility HorizontalScrollBarVisibility
		{
			get
			{
				return (ScrollBarVisibility)this.GetValue(HorizontalScrollBarVisibilityProperty);
			}
		}
		#endregion //HorizontalScrollBarVisibility	
    
		#region LastOverallDataRecord
		private DataRecord LastOverallDataRecord
		{
			get
			{
				ViewableRecordCollection viewableRecords = this.ViewableRecords;
				int scrollCount = viewableRecords.ScrollCount;

				for (int i = scrollCount - 1; i >= 0; i--)
				{
					Record viewableRecord = viewableRecords.GetRecordAtScrollPosition(i);
					if (GridUtilities.IsRecordOfType(viewableRecord, RecordType.DataRecord))
						return viewableRecord as DataRecord;
				}

				return null;
			}
		}
		#endregion //LastOverallDataRecord	
    
        #region VerticalScrollBarVisibility

		private ScrollBarVisibility VerticalScrollBarVisibility
		{
			get
			{
				return (ScrollBarVisibility)this.GetValue(VerticalScrollBarVisibilityProperty);
			}
		}
		#endregion //VerticalScrollBarVisibility

		#region Methods
		#region Internal Methods

		private void RaiseEventHelper(RoutedEventArgs args)
		{
			if (this.IsEventSuppressed(args.RoutedEvent))
				return;

			this.RaiseEvent(args);
		}

        private void SetPivotMember<T>(ref T member, T newValue) where T : Infragistics.Windows.Selection.ISelectableItem
        {
            if (false == object.Equals(member, newValue))
            {
                T oldMember = member;
                member = newValue;
                _fixedScrollHelper.OnPivotItemChanged(oldMember, newValue);
            }
        }

		#endregion //Internal Methods		
    
		#region Public Methods

		#region BringCellIntoView
		/// <summary>
		/// Makes sure that the specified <see cref="Cell"/> is visible and associated with a visible cell element.  For a cell to be visible its <see cref="Record"/> must also be visible.
		/// </summary>
		/// <param name="cell">Cell that is to be brought into view.</param>
		/// <remarks>
		/// <para class="body">If the specified <b>Cell</b> belongs to a <see cref="DataRecord"/> whose containing <see cref="RecordCollectionBase"/> is collapsed then the <see cref="RecordCollectionBase.IsExpanded"/> of the containing <see cref="RecordCollectionBase"/> is set to true. If the specified <b>Cell</b> belongs to a record that is nested inside another <see cref="DataRecord"/> that is not expanded, those <b>Record</b>s will also have their <see cref="RecordCollectionBase.IsExpanded"/> property set to true so the <b>Cell</b> is visible.</para>        
		/// <para class="body">Here are some of the cases when an attempt to bring a cell into view may fail:</para>
		/// <list type="bullet">
		/// <item>The <b>Cell</b> belongs to a <b>Record</b> that is not a direct child of a <see cref="DataPresenterBase"/> (for example, it is a child of another <b>Record</b>).</item>
		/// <item>The <b>Cell</b> belongs to a <b>Record</b> that is not in a <see cref="RecordCollectionBase"/> that has ExpansionIndicator set to ShowOnAssociatedRecords or ShowOnParentRecords.</item>
		/// </list>
		/// <para class="body">In those scenarios a <see cref="BringRecordIntoView"/> will succeed but the <b>Cell</b> will remain not visible. To ensure that the <b>Cell</b> is visible regardless of the above cases, the <see cref="RecordCollectionBase.IsExpanded"/> property of the appropriate <b>Record</b>s/<b>RecordCollection</b>s would have to be set to true before calling <b>BringCellIntoView</b>.</para>
		/// </remarks>
		/// <seealso cref="BringRecordIntoView"/>
		public void BringCellIntoView(Cell cell)
		{
			if (null == cell)
				throw new ArgumentNullException("cell");

			if (null == cell.Field || null == cell.Record || null == cell.Field.Owner)
				throw new ArgumentException(GetString("LE_ArgumentException_4"));

			if (cell.DataPresenter != this)
				throw new ArgumentException(GetString("LE_ArgumentException_5"));

			bool isInEditMode = cell.IsInEditMode;

			try
			{
                if (isInEditMode)
                    this.SuspendEndEditOnScroll();

                this.BringCellIntoViewImpl(cell);
			}
			finally
			{
				if (isInEditMode)
					this.ResumeEndEditOnScroll();
			}
		}

		private void BringCellIntoViewImpl(Cell cell)
		{
			this.BringRecordIntoView(cell.Record);

			this.UpdateLayout();

			// Update the cell panel regardless, isn't that cheap and it ensures that the cell presenter is created.
			DataRecordPresenter drp = cell.Record.AssociatedRecordPresenter as DataRecordPresenter;

			if (drp != null && drp.ShouldDisplayRecordContent)
			{
				DataRecordCellArea cellArea = (DataRecordCellArea)Utilities.GetDescendantFromType(drp, typeof(DataRecordCellArea), true);

				if (cellArea != null)
				{
					VirtualizingDataRecordCellPanel cellPanel = cellArea.Content as VirtualizingDataRecordCellPanel;

					if (cellPanel != null)
						cellPanel.EnsureCellIsCreated(cell);
				}
			}

			IViewPanel panel = this.CurrentPanel as IViewPanel;
			if (panel != null)
				panel.EnsureCellIsVisible(cell);
		}
		#endregion //BringCellIntoView

		#region BringDataItemIntoView
		/// <summary>
		/// Makes sure that the <see cref="Record"/> associated with the specified data item is visible.
		/// </summary>
		/// <param name="dataItem">Data item of the <see cref="Record"/> that is to be brought into view.</param>
		/// <param name="recursive">Indicates whether the entire <see cref="DataItemCollection"/> hierarchy under the <see cref="DataPresenterBase"/> should be recursively searched for a record whose <see cref="DataRecord.DataItem"/> or the <see cref="DataRecord.DataItems"/> contains the specified item.</param>
		/// <remarks>
		/// <para class="body">If the <b>Record</b> that is associated with the specified data item is in a <see cref="RecordCollection"/> that is collapsed then this method will attempt to ensure that that record associated with the specified item becomes visible by setting the <see cref="RecordCollectionBase.IsExpanded"/> property on the appropriate <see cref="RecordCollection"/>s (<b>RecordCollection</b>s that are not visible because their parent <see cref="DataRecord"/> is collapsed) to <b>true</b>. If the <b>Record</b> that is associated with the specified item has other <b>Record</b>s nested within it that aren't expanded, this will also have their <b>IsExpanded</b> property set to true so the <b>Record</b> is visible.</para>
		/// <para class="body">Here are some of the cases when an attempt to make a record that is associated with the specified data item visible may fail:</para>
		/// <list type="bullet">
		/// <item><term>The <b>Record</b> belongs to a record that is not a direct child of a <see cref="DataPresenterBase"/> but instead is nested inside another <b>Record</b></term></item>
		/// <item><term>The data item that is associated with the specified item is found but isn't a <b>DataRecord.DataItem</b> or a member of the <b>DataRecord.DataItems</b> collection.</term></item>
		/// <item><term>The <b>Record</b> is in a <see cref="RecordCollectionBase"/> that has ExpansionIndicator set to ShowOnAssociatedRecords or ShowOnParentRecords.</term></item>
		/// </list>
		/// <para class="body">In those scenarios a record will not become visible and in order to make them visible the <see cref="RecordCollectionBase.IsExpanded"/> property of the appropriate <b>Record</b>s/<b>RecordCollections</b> would have to be set to true before calling <b>BringDataItemIntoView</b>.</para>
		/// <para class="body">Finally, if first scenario happens, you can make it visible by calling <see cref="DataRecord.BringIntoView()"/> method.</para>
		/// <para class="body">If no <see cref="DataRecord"/> with the specified data item can be found, the method does nothing.</para>
		/// </remarks>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="dataItem"/> is null.</exception>
		/// <seealso cref="BringCellIntoView"/>
		/// <seealso cref="BringRecordIntoView"/>
		public void BringDataItemIntoView(object dataItem, bool recursive)
		{
			if (null == dataItem)
				throw new ArgumentNullException("dataItem");

			DataRecord record = this.GetRecordFromDataItem(dataItem, recursive);

			if (record == null)
				return;

			this.BringRecordIntoView(record);
		}
		#endregion //BringDataItemIntoView	
    
        #region BringRecordIntoView
        /// <summary>
        /// Ensures that the specified <see cref="DataRecord"/> is brought into view.
        /// </summary>
		/// <param name="record">Specifies the record that is to be brought into view.</param>
		/// <exception cref="ArgumentNullException">Thrown if <paramref name="record"/> is null.</exception>
		/// <exception cref="ArgumentException">Thrown if the specified <paramref name="record"/> belongs to a different <see cref="DataPresenterBase"/>.</exception>
		/// <remarks>
		/// <para class="body">If the specified <b>Record</b> is in a <see cref="RecordCollection"/> that is collapsed then the <see cref="RecordCollectionBase.IsExpanded"/> of the containing <indexEntry templateKey="RecordCollection"/> will be set to <b>true</b> so the <see cref="Record"/> is visible. If the specified <b>Record</b> has other <b>Record</b>s nested within it that aren't expanded, those <b>Record</b>s will also have their <see cref="RecordCollectionBase.IsExpanded"/> property set to true so the <b>Record</b> is visible.</para>        
		/// <para class="body">Here are some of the cases when an attempt to make a <b>Record</b> visible may fail:</para>
		/// <list type="bullet">
		/// <item>The <b>Record</b> belongs to a record that is not a direct child of a <see cref="DataPresenterBase"/> (for example, it is a child of another <b>Record</b>).</item>
		/// <item>The <b>Record</b> belongs to a <b>RecordCollection</b> that has ExpansionIndicator set to ShowOnAssociatedRecords or ShowOnParentRecords.</item>
		/// </list>
		/// <para class="body">In those scenarios a <see cref="BringRecordIntoView"/> will succeed but the <b>Record</b> will remain not visible. To ensure that the <b>Record</b> remains visible regardless of the above cases, the <see cref="RecordCollectionBase.IsExpanded"/> property of the appropriate <b>Record</b>s/<b>RecordCollection</b>s would have to be set to true before calling <b>BringRecordIntoView</b></para>
		/// </remarks>
		/// <seealso cref="RecordCollectionBase.IsExpanded"/>
		/// <seealso cref="DataRecord"/>
		/// <seealso cref="BringDataItemIntoView"/>
		/// <seealso cref="BringCellIntoView"/>
        public void BringRecordIntoView(Record record)
        {
            if (null == record)
                throw new ArgumentNullException("record");

            if (record.DataPresenter != this)
                throw new ArgumentException(GetString("LE_ArgumentException_6"));

			if (this._invalidateGeneratedStylesPending)
				this.OnInvalidateGeneratedStyles();

            this.UpdateLayout();

            IViewPanel panel = this.CurrentPanel as IViewPanel;
            if (panel != null)
                panel.EnsureRecordIsVisible(record);
        }
        #endregion //BringRecordIntoView	
    
        #region CancelExport
        [EditorBrowsable(EditorBrowsableState.Never)]
		public void CancelExport(IDataPresenterExporterAsync exporter)
        {
			this.ExportHelper.CancelExport( exporter );
        }
        #endregion //CancelExport
        
        #region ClearCustomizations
        /// <summary>
        /// Clears specified part of customizations
        /// </summary>
		/// <param name="customizations">Customization type that is to be cleared. For example, passing CustomizationType.Sorted will clear all sorted customizations.</param>
		/// <seealso cref="SaveCustomizations"/>
		/// <seealso cref="LoadCustomizations(XmlReader, CustomizationType)"/>
		/// <seealso cref="LoadCustomizations(XmlReader, CustomizationType, XmlReader, CustomizationType)"/>
        public void ClearCustomizations(CustomizationType customizations)
        {
            this.CustomizationsManager.ClearCustomizations(customizations);
        }
        #endregion //ClearCustomizations

        #region ClearUndoHistory

        /// <summary>
        /// Clears the undo and redo history lists.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// There are occasions when undoing an action would leave the data in an inconsistent or otherwise unusable state. One example of this would be an Add New Record. Assume the following steps:
        /// <ul>
        /// <li>Use the command <see cref="DataPresenterCommands.AddNewRecord"/> to start adding a new record.</li>
        /// <li>Hit 'Undo' and the command <see cref="DataPresenterCommands.CancelAddNew"/> is called which in turns discards the newly created record.</li>
        /// <li>Hit 'Redo' and the command <see cref="DataPresenterCommands.AddNewRecord"/> is called which in turn recreates a NEW record object for the entry in the DataSource.</li>
        /// </ul>
		/// If you were to then display the <see cref="SharedUndoRedoManager"/> you would notice the the description for that last operation would say that it was for an Update Cell. This is because the cell wasn't ever updated. The standard functionality to add an entry to the undo/redo list hooks the onto the Cell.PropertyChanged event and as such it is not notified of the creation of a new record.
        /// </para>
        /// <para class="body">
        /// In such cases it may be better to call <b>ClearUndoHistory</b>. It would clear the undo and redo history lists so they will no longer contain any operations for this <see cref="DataPresenter"/> in it and would stop and further changes made to the data (i.e after calling ClearUndoHistory) from being added to the respective undo and redo history list. Where applicable the <see cref="SharedUndoRedoManager"/> is shared by several <see cref="DataPresenter"/> and while calling <b>ClearUndoHistory</b> will clear the undo and redo history lists for all instances of SharedUndoRedoManager that are used by this called <see cref="DataPresenter"/>.
        /// </para>
        /// </remarks>
        public void ClearUndoHistory()
        {
			if (_history != null)
				_history.Clear();
        }

        #endregion // ClearUndoHistory

        #region ExecuteCommand

        /// <summary>
        /// Used to indirectly execute a command such as one in the <see cref="DataPresenterCommands">DataPresenterCommands</see> collection.
        /// </summary>
        /// <param name="commandWrapper">The command wrapper to be executed. The command can be accessed via 
        /// the 'Command' property of the CommandWrapper. This property can be set via the DataContext.
        /// </param>
        /// <remarks>
        /// For example, setting the DataContext of a button to a data source property containing the 
        /// <see cref="CommandWrapper.Command">CommandWrapper.Command</see>'s value 
        /// <see cref="DataPresenterCommands.FilterApply"/> will make the button apply the filter criteria. No event handling 
        /// or coding is required.
        /// </remarks>
        /// <returns>
		///		<para>True if a command was handled, false if the command could not be handled.</para>
		///		<para>If the command is cancellable, the return value can be inspected to determine whether the command was cancelled, keeping in mind that it will return false if the command could not be handled as well.</para>
		/// </returns>
        public bool ExecuteCommand(Infragistics.Windows.Commands.CommandWrapper commandWrapper)
        {
            if (commandWrapper == null)
                throw new ArgumentNullException("commandWrapper");

            return this.ExecuteCommand(commandWrapper.Command, null);
        }

        /// <summary>
        /// Used to indirectly execute a command such as one in the <see cref="DataPresenterCommands">DataPresenterCommands</see> collection.
        /// </summary>
        /// <param name="command">The command to be executed.</param>
		/// <returns>
		///		<para>True if a command was handled, false if the command could not be handled.</para>
		///		<para>If the command is cancellable, the return value can be inspected to determine whether the command was cancelled, keeping in mind that it will return false if the command could not be handled as well.</para>
		/// </returns>
        public bool ExecuteCommand(RoutedCommand command)
        {
			return this.ExecuteCommandImpl(command, null, true);
		}

        /// <summary>
        /// Used to indirectly execute a command such as one in the <see cref="DataPresenterCommands">DataPresenterCommands</see> collection.
        /// </summary>
        /// <param name="command">The command to be executed.</param>
        /// <param name="parameter">A reference to a parameter related to the command.</param>
		/// <returns>
		///		<para>True if a command was handled, false if the command could not be handled.</para>
		///		<para>If the command is cancellable, the return value can be inspected to determine whether the command was cancelled, keeping in mind that it will return false if the command could not be handled as well.</para>
		/// </returns>
        public bool ExecuteCommand(RoutedCommand command, object parameter)
        {
			return this.ExecuteCommandImpl(command, parameter, true);
        }

        /// <summary>
        /// Used to indirectly execute a command such as one in the <see cref="DataPresenterCommands">DataPresenterCommands</see> collection.
        /// </summary>
        /// <param name="command">The command to be executed.</param>
        /// <param name="commandParameter">A reference to a parameter related to the command.</param>
		/// <param name="raiseEvents">Specifies whether to raise the events if an event can be raised for the specified command</param>
		/// <returns>
		///		<para>True if a command was handled, false if the command could not be handled.</para>
		///		<para>If the command is cancellable, the return value can be inspected to determine whether the command was cancelled, keeping in mind that it will return false if the command could not be handled as well.</para>
		/// </returns>
        private bool ExecuteCommandImpl(RoutedCommand command, object commandParameter, bool raiseEvents)
        {
            return this.ExecuteCommandImpl( new Infragistics.Windows.Commands.ExecuteCommandInfo( command, commandParameter, null ), raiseEvents );
        }

        #endregion //ExecuteCommand

		#endregion //Public Methods
		#endregion //Methods
    
		#region Properties

        #region Public Properties

		#region RootRecordListControl

		internal RecordListControl RootRecordListControl
		{
			get { return _rootRecordListControl; }
		}

		#endregion // RootRecordListControl
        #endregion //Public Properties

        #region Internal Properties

		#region IsProcessingFieldAutoSize

		internal bool IsProcessingFieldAutoSize
		{
			get { return _processingFieldAutoSize; }
		}

		#endregion // IsProcessingFieldAutoSize

		#region IsReportControl
		internal bool IsReportControl
		{
			get 
			{ 
				return this is Infragistics.Windows.Reporting.IEmbeddedVisualPaginator; 
			}
		}
		#endregion // IsReportControl

		#region IsApplyingCustomizations

		internal bool IsApplyingCustomizations
		{
			get { return _isLoadingCustomizations; }
			set { _isLoadingCustomizations = value; }
		}

		#endregion // IsApplyingCustomizations

		#region IsDraggingField
		internal bool IsDraggingField
		{
			get { return _fieldDragManager != null; }
		}
		#endregion //IsDraggingField

		#region IsFlatView
		internal bool IsFlatView
		{
			get
			{
				var lv = this.CurrentViewInternal;
				return lv != null && lv.SupportedDataDisplayMode == DataDisplayMode.FlattenedHierarchical;
			}
		}
		#endregion //IsFlatView

		#region IsScrolling

		internal bool IsScrolling
		{
			get { return _isScrollingTimer != null && _isScrollingTimer.IsEnabled; }
		}

		#endregion //IsScrolling	
    
        #region IsTreeView
        internal virtual bool IsSynchronousControl
        {
			get
			{
				return false;
			}
        }

		internal virtual bool IsTreeView
		{
			get 
			{ 
				return false; 
			}
		}
		#endregion //IsTreeView

        #region IsDataSourceAsyncPaging

        internal bool IsDataSourceAsyncPaging
        {
            get
            {
                var asyncPagingSource = this.DataSourceInternal as Infragistics.Windows.DataSources.IAsyncPagingDataSource;
                return asyncPagingSource != null;
            }
        }
        #endregion // IsDataSourceAsyncPaging

		#region LastMeasureSize

		internal Size LastMeasureSize
		{
            get { return _lastMeasureSize; }
		}

		#endregion // LastMeasureSize	
    
        #region PendingActiveRecordPresenter

        internal RecordPresenter PendingActiveRecordPresenter
        {
            get
            {
                return _pendingActiveRecordPresenter;
            }
            set
            {
                _pendingActiveRecordPresenter = value;
            }
        }
        #endregion //PendingActiveRecordPresenter
        
        #region ProcessingPreviewLostKeyoardFocus

        internal bool ProcessingPreviewLostKeyoardFocus
        {
            get { return _processingPreviewLostKeyoardFocus; }
        }

        #endregion //ProcessingPreviewLostKeyoardFocus

        #region RecordOrCellBeingActivated

		internal object RecordOrCellBeingActivated
		{
			get { return _recordOrCellBeingActivated;  }
		}

        #endregion //RecordOrCellBeingActivated

        #region RecordNumberSeparator
        internal string RecordNumberSeparator
        {
            get
            {
                if (_recordNumberSeparator == null)
                {
                    _recordNumberSeparator = Infragistics.Windows.DataPresenter.Resources.GetDynamicResourceString( "RecordNumberSeparator" );
                    if ( _recordNumberSeparator == null )
                        return ".";

                    _recordNumberSeparatorTracker = new DynamicResourceTracker( _recordNumberSeparator, new DynamicResourceTracker.RaisePropertyValueChanged( OnDynamicResourceChanged ), "RecordNumberSeparator" );
                }

                return _recordNumberSeparator.Value;
            }
        }
        #endregion //RecordNumberSeparator

		#region RenderVersion

		internal int RenderVersion
		{
			get { return _renderVersion; }
		}

		#endregion // RenderVersion

        #region RepopulateFilterDropDown

        internal bool RepopulateFilterDropDown
        {
            get
            {
                if ( _repopulateFilterDropDown )
                {
                    if ( _wasAssumedFilteredOutTimerStarted
                        && null == _assumedFilteredOutTimer
                        && null == _assumedFilteredOutRecords )
                        _repopulateFilterDropDown = false;

                    return true;
                }
                return false;
            }
        }
        #endregion //RepopulateFilterDropDown	

        #endregion //Internal Properties
        #endregion //Properties	
    }

	#endregion //DataPresenterBase Class
}
