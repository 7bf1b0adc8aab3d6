using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;
using Infragistics.Windows.Themes;

namespace Infragistics.Windows.DataPresenter
{
    #region DataPresenter Class

    /// <summary>
    /// Provides the abstract base class for the DataPresenter controls.
    /// </summary>
	public abstract partial class DataPresenterBase : 
		Infragistics.Windows.Controls.IGControlBase, 
		Infragistics.Windows.Resizing.IResizeHost, 
		Infragistics.Windows.Selection.ISelectionHost, 
		Infragistics.Windows.Commands.ICommandHost,
		Infragistics.Windows.Scrolling.IDeferredScrollHost,
		IViewPanelInfo,
		Infragistics.Windows.Resizing.IAutoResizeHost,
		System.Windows.IWeakEventListener,
		Infragistics.Controls.ISupportScrollHelper, 
		Infragistics.Windows.Reporting.IEmbeddedVisualPaginatorFactory,
		Infragistics.Windows.DataSources.IAsyncPagingDataSourceConsumer,
		Infragistics.IComplexFocusableControl
    {
        #region BaseDataPresenter Events

        /// <summary>
        /// Identifies the <see cref="AssigningFieldLayoutToItem"/> event.
        /// </summary>
        public static readonly RoutedEvent AssigningFieldLayoutToItemEvent = 
            EventManager.RegisterRoutedEvent("AssigningFieldLayoutToItem", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.AssigningFieldLayoutToItemEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="QuerySummaryResult"/> event.
        /// </summary>
        public static readonly RoutedEvent QuerySummaryResultEvent = 
            EventManager.RegisterRoutedEvent("QuerySummaryResult", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.QuerySummaryResultEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="CellActivated"/> event.
        /// </summary>
        public static readonly RoutedEvent CellActivatedEvent = 
            EventManager.RegisterRoutedEvent("CellActivated", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.CellActivatedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="CellActivating"/> event.
        /// </summary>
        public static readonly RoutedEvent CellActivatingEvent = 
            EventManager.RegisterRoutedEvent("CellActivating", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.CellActivatingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="CellChanged"/> event.
        /// </summary>
        public static readonly RoutedEvent CellChangedEvent = 
            EventManager.RegisterRoutedEvent("CellChanged", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.CellChangedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="CellDeactivating"/> routed event.
        /// </summary>
        public static readonly RoutedEvent CellDeactivatingEvent = 
            EventManager.RegisterRoutedEvent("CellDeactivating", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.CellDeactivatingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="CellUpdating"/> routed event.
        /// </summary>
        public static readonly RoutedEvent CellUpdatingEvent = 
            EventManager.RegisterRoutedEvent("CellUpdating", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.CellUpdatingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="CellUpdated"/> routed event.
        /// </summary>
        public static readonly RoutedEvent CellUpdatedEvent = 
            EventManager.RegisterRoutedEvent("CellUpdated", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.CellUpdatedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="ClipboardCopying"/> event.
        /// </summary>
        public static readonly RoutedEvent ClipboardCopyingEvent = 
            EventManager.RegisterRoutedEvent("ClipboardCopying", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.ClipboardCopyingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="ClipboardOperationError"/> event.
        /// </summary>
        public static readonly RoutedEvent ClipboardOperationErrorEvent = 
            EventManager.RegisterRoutedEvent("ClipboardOperationError", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.ClipboardOperationErrorEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="ClipboardPasting"/> event.
        /// </summary>
        public static readonly RoutedEvent ClipboardPastingEvent = 
            EventManager.RegisterRoutedEvent("ClipboardPasting", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.ClipboardPastingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="CrossFieldRecordFilterChanged"/> event.
        /// </summary>
        public static readonly RoutedEvent CrossFieldRecordFilterChangedEvent = 
            EventManager.RegisterRoutedEvent("CrossFieldRecordFilterChanged", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.CrossFieldRecordFilterChangedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="CrossFieldRecordFilterChanging"/> event.
        /// </summary>
        public static readonly RoutedEvent CrossFieldRecordFilterChangingEvent = 
            EventManager.RegisterRoutedEvent("CrossFieldRecordFilterChanging", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.CrossFieldRecordFilterChangingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="CustomFilterSelectionControlOpening"/> event.
        /// </summary>
        public static readonly RoutedEvent CustomFilterSelectionControlOpeningEvent = 
            EventManager.RegisterRoutedEvent("CustomFilterSelectionControlOpening", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.CustomFilterSelectionControlOpeningEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="DataError"/> event.
        /// </summary>
        public static readonly RoutedEvent DataErrorEvent = 
            EventManager.RegisterRoutedEvent("DataError", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.DataErrorEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="DataSourceChanged"/> event.
        /// </summary>
        public static readonly RoutedEvent DataSourceChangedEvent = 
            EventManager.RegisterRoutedEvent("DataSourceChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<System.Collections.IEnumerable>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="DataValueChanged"/> event.
        /// </summary>
        public static readonly RoutedEvent DataValueChangedEvent = 
            EventManager.RegisterRoutedEvent("DataValueChanged", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.DataValueChangedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="EditModeEnded"/> event.
        /// </summary>
        public static readonly RoutedEvent EditModeEndedEvent = 
            EventManager.RegisterRoutedEvent("EditModeEnded", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.EditModeEndedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="EditModeEnding"/> event.
        /// </summary>
        public static readonly RoutedEvent EditModeEndingEvent = 
            EventManager.RegisterRoutedEvent("EditModeEnding", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.EditModeEndingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="EditModeStarted"/> event.
        /// </summary>
        public static readonly RoutedEvent EditModeStartedEvent = 
            EventManager.RegisterRoutedEvent("EditModeStarted", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.EditModeStartedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="EditModeStarting"/> event.
        /// </summary>
        public static readonly RoutedEvent EditModeStartingEvent = 
            EventManager.RegisterRoutedEvent("EditModeStarting", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.EditModeStartingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="EditModeValidationError"/> event.
        /// </summary>
        public static readonly RoutedEvent EditModeValidationErrorEvent = 
            EventManager.RegisterRoutedEvent("EditModeValidationError", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.EditModeValidationErrorEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="ExecutingCommand"/> routed event.
        /// </summary>
        public static readonly RoutedEvent ExecutingCommandEvent = 
            EventManager.RegisterRoutedEvent("ExecutingCommand", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.Controls.Events.ExecutingCommandEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="ExecutedCommand"/> routed event.
        /// </summary>
        public static readonly RoutedEvent ExecutedCommandEvent = 
            EventManager.RegisterRoutedEvent("ExecutedCommand", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.Controls.Events.ExecutedCommandEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="FieldChooserOpening"/> event.
        /// </summary>
        public static readonly RoutedEvent FieldChooserOpeningEvent = 
            EventManager.RegisterRoutedEvent("FieldChooserOpening", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.FieldChooserOpeningEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="FieldGroupCollapsed"/> event.
        /// </summary>
        public static readonly RoutedEvent FieldGroupCollapsedEvent = 
            EventManager.RegisterRoutedEvent("FieldGroupCollapsed", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.FieldGroupCollapsedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="FieldGroupExpanded"/> event.
        /// </summary>
        public static readonly RoutedEvent FieldGroupExpandedEvent = 
            EventManager.RegisterRoutedEvent("FieldGroupExpanded", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.FieldGroupExpandedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="FieldLayoutInitializing"/> event.
        /// </summary>
        public static readonly RoutedEvent FieldLayoutInitializingEvent = 
            EventManager.RegisterRoutedEvent("FieldLayoutInitializing", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.FieldLayoutInitializingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="FieldLayoutInitialized"/> event.
        /// </summary>
        public static readonly RoutedEvent FieldLayoutInitializedEvent = 
            EventManager.RegisterRoutedEvent("FieldLayoutInitialized", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.FieldLayoutInitializedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="FieldPositionChanged"/> event.
        /// </summary>
        public static readonly RoutedEvent FieldPositionChangedEvent = 
            EventManager.RegisterRoutedEvent("FieldPositionChanged", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.FieldPositionChangedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="FieldPositionChanging"/> event.
        /// </summary>
        public static readonly RoutedEvent FieldPositionChangingEvent = 
            EventManager.RegisterRoutedEvent("FieldPositionChanging", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.FieldPositionChangingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="Grouping"/> event.
        /// </summary>
        public static readonly RoutedEvent GroupingEvent = 
            EventManager.RegisterRoutedEvent("Grouping", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.GroupingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="Grouped"/> event.
        /// </summary>
        public static readonly RoutedEvent GroupedEvent = 
            EventManager.RegisterRoutedEvent("Grouped", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.GroupedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="InitializeCellValuePresenter"/> event.
        /// </summary>
        public static readonly RoutedEvent InitializeCellValuePresenterEvent = 
            EventManager.RegisterRoutedEvent("InitializeCellValuePresenter", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.InitializeCellValuePresenterEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="InitializeRecord"/> event.
        /// </summary>
        public static readonly RoutedEvent InitializeRecordEvent = 
            EventManager.RegisterRoutedEvent("InitializeRecord", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.InitializeRecordEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="InitializeTemplateAddRecord"/> event.
        /// </summary>
        public static readonly RoutedEvent InitializeTemplateAddRecordEvent = 
            EventManager.RegisterRoutedEvent("InitializeTemplateAddRecord", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.InitializeTemplateAddRecordEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordActivated"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordActivatedEvent = 
            EventManager.RegisterRoutedEvent("RecordActivated", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordActivatedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordActivating"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordActivatingEvent = 
            EventManager.RegisterRoutedEvent("RecordActivating", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordActivatingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordAdding"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordAddingEvent = 
            EventManager.RegisterRoutedEvent("RecordAdding", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordAddingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordAdded"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordAddedEvent = 
            EventManager.RegisterRoutedEvent("RecordAdded", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordAddedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordCollapsed"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordCollapsedEvent = 
            EventManager.RegisterRoutedEvent("RecordCollapsed", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordCollapsedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordCollapsing"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordCollapsingEvent = 
            EventManager.RegisterRoutedEvent("RecordCollapsing", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordCollapsingEventArgs>), typeof(DataPresenterBase));

		/// <summary>
		/// Identifies the <see cref="RecordDeactivating"/> event.
		/// </summary>
		public static readonly RoutedEvent RecordDeactivatingEvent =
			EventManager.RegisterRoutedEvent("RecordDeactivating", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordDeactivatingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordFilterChanged"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordFilterChangedEvent = 
            EventManager.RegisterRoutedEvent("RecordFilterChanged", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordFilterChangedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordFilterChanging"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordFilterChangingEvent = 
            EventManager.RegisterRoutedEvent("RecordFilterChanging", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordFilterChangingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordFilterDropDownItemInitializing"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordFilterDropDownItemInitializingEvent = 
            EventManager.RegisterRoutedEvent("RecordFilterDropDownItemInitializing", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordFilterDropDownItemInitializingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordFilterDropDownOpening"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordFilterDropDownOpeningEvent = 
            EventManager.RegisterRoutedEvent("RecordFilterDropDownOpening", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordFilterDropDownOpeningEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordFilterDropDownPopulating"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordFilterDropDownPopulatingEvent = 
            EventManager.RegisterRoutedEvent("RecordFilterDropDownPopulating", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordFilterDropDownPopulatingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordFilterDropDownPopulated"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordFilterDropDownPopulatedEvent = 
            EventManager.RegisterRoutedEvent("RecordFilterDropDownPopulated", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordFilterDropDownPopulatedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordsDeleted"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordsDeletedEvent = 
            EventManager.RegisterRoutedEvent("RecordsDeleted", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordsDeletedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordsDeleting"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordsDeletingEvent = 
            EventManager.RegisterRoutedEvent("RecordsDeleting", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordsDeletingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordExpanded"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordExpandedEvent = 
            EventManager.RegisterRoutedEvent("RecordExpanded", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordExpandedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordExpanding"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordExpandingEvent = 
            EventManager.RegisterRoutedEvent("RecordExpanding", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordExpandingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordFixedLocationChanged"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordFixedLocationChangedEvent = 
            EventManager.RegisterRoutedEvent("RecordFixedLocationChanged", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordFixedLocationChangedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordFixedLocationChanging"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordFixedLocationChangingEvent = 
            EventManager.RegisterRoutedEvent("RecordFixedLocationChanging", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordFixedLocationChangingEventArgs>), typeof(DataPresenterBase));

		/// <summary>
		/// Identifies the <see cref="RecordsInViewChanged"/> event.
		/// </summary>
		public static readonly RoutedEvent RecordsInViewChangedEvent =
			EventManager.RegisterRoutedEvent("RecordsInViewChanged", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordsInViewChangedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordUpdateCanceling"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordUpdateCancelingEvent = 
            EventManager.RegisterRoutedEvent("RecordUpdateCanceling", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordUpdateCancelingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordUpdateCanceled"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordUpdateCanceledEvent = 
            EventManager.RegisterRoutedEvent("RecordUpdateCanceled", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordUpdateCanceledEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordUpdating"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordUpdatingEvent = 
            EventManager.RegisterRoutedEvent("RecordUpdating", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordUpdatingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="RecordUpdated"/> event.
        /// </summary>
        public static readonly RoutedEvent RecordUpdatedEvent = 
            EventManager.RegisterRoutedEvent("RecordUpdated", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.RecordUpdatedEventArgs>), typeof(DataPresenterBase));

		/// <summary>
		/// Identifies the <see cref="SelectedItemsChanged"/> event.
		/// </summary>
		public static readonly RoutedEvent SelectedItemsChangedEvent = 
			EventManager.RegisterRoutedEvent("SelectedItemsChanged", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.SelectedItemsChangedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="SelectedItemsChanging"/> event.
        /// </summary>
        public static readonly RoutedEvent SelectedItemsChangingEvent = 
            EventManager.RegisterRoutedEvent("SelectedItemsChanging", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.SelectedItemsChangingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="Sorting"/> event.
        /// </summary>
        public static readonly RoutedEvent SortingEvent = 
            EventManager.RegisterRoutedEvent("Sorting", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.SortingEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="Sorted"/> event.
        /// </summary>
        public static readonly RoutedEvent SortedEvent = 
            EventManager.RegisterRoutedEvent("Sorted", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.SortedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="SummaryResultChanged"/> event.
        /// </summary>
        public static readonly RoutedEvent SummaryResultChangedEvent = 
            EventManager.RegisterRoutedEvent("SummaryResultChanged", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.SummaryResultChangedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="SummarySelectionControlClosed"/> event.
        /// </summary>
        public static readonly RoutedEvent SummarySelectionControlClosedEvent = 
            EventManager.RegisterRoutedEvent("SummarySelectionControlClosed", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.SummarySelectionControlClosedEventArgs>), typeof(DataPresenterBase));

        /// <summary>
        /// Identifies the <see cref="SummarySelectionControlOpening"/> event.
        /// </summary>
        public static readonly RoutedEvent SummarySelectionControlOpeningEvent = 
            EventManager.RegisterRoutedEvent("SummarySelectionControlOpening", RoutingStrategy.Bubble, typeof(EventHandler<Infragistics.Windows.DataPresenter.Events.SummarySelectionControlOpeningEventArgs>), typeof(DataPresenterBase));
        

        #endregion //BaseDataPresenter Events

        #region Static Fields

		#region ActiveDataItemProperty

		/// <summary>
		/// Identifies the <see cref="ActiveDataItem"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ActiveDataItemProperty = DependencyProperty.Register("ActiveDataItem",
			typeof(object), typeof(DataPresenterBase), new FrameworkPropertyMetadata(
				null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnActiveDataItemChanged, CoerceActiveDataItem));

        #endregion //ActiveDataItemProperty	
    
		#region ActiveCellProperty

		/// <summary>
		/// Identifies the ActiveCell dependency property
		/// </summary>
		public static readonly DependencyProperty ActiveCellProperty = DependencyProperty.Register("ActiveCell",
			typeof(Cell), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null,
			new PropertyChangedCallback(OnActiveCellChangedCallback), new CoerceValueCallback(OnCoerceActiveCell)));

        #endregion //ActiveCellProperty

		#region ActiveRecordProperty

		/// <summary>
		/// Identifies the ActiveRecord dependency property
		/// </summary>
		public static readonly DependencyProperty ActiveRecordProperty = DependencyProperty.Register("ActiveRecord",
			typeof(Record), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null,
			new PropertyChangedCallback(OnActiveRecordChangedCallback), new CoerceValueCallback(OnCoerceActiveRecord)));

        #endregion //ActiveRecordProperty

		#region AutoFitProperty

		/// <summary>
		/// Identifies the <see cref="AutoFit"/> dependency property
		/// </summary>
		public static readonly DependencyProperty AutoFitProperty = DependencyProperty.Register("AutoFit",
			typeof(bool?), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnAutoFitChanged)));

		#endregion //AutoFitProperty

		#region BindToSampleDataProperty

		/// <summary>
		/// Identifies the BindToSampleData dependency property
		/// </summary>
		public static readonly DependencyProperty BindToSampleDataProperty = DependencyProperty.Register("BindToSampleData",
			typeof(bool), typeof(DataPresenterBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox,
			new PropertyChangedCallback(OnBindToSampleDataChanged)));

		#endregion //BindToSampleDataProperty

		#region CalculationAdapterProperty

		/// <summary>
		/// Identifies the <see cref="CalculationAdapter"/> dependency property
		/// </summary>
		public static readonly DependencyProperty CalculationAdapterProperty = DependencyProperty.Register("CalculationAdapter",
			typeof(Infragistics.Windows.DataPresenter.Calculations.IDataPresenterCalculationAdapter), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnCalculationAdapterChanged)));

		#endregion //CalculationAdapterProperty

		#region CellContainerGenerationModeProperty

		/// <summary>
		/// Identifies the <see cref="CellContainerGenerationMode"/> dependency property
		/// </summary>
		public static readonly DependencyProperty CellContainerGenerationModeProperty = DependencyProperty.Register("CellContainerGenerationMode",
			typeof(CellContainerGenerationMode), typeof(DataPresenterBase), new FrameworkPropertyMetadata(Infragistics.Windows.DataPresenter.CellContainerGenerationMode.Recycle, new PropertyChangedCallback(OnCellContainerGenerationModeChanged)));

		#endregion //CellContainerGenerationModeProperty

		#region ClipboardCellDelimiterProperty

		/// <summary>
		/// Identifies the <see cref="ClipboardCellDelimiter"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ClipboardCellDelimiterProperty = DependencyProperty.Register("ClipboardCellDelimiter",
			typeof(string), typeof(DataPresenterBase), new FrameworkPropertyMetadata(String.Empty));

        #endregion //ClipboardCellDelimiterProperty
    
		#region ClipboardCellSeparatorProperty

		/// <summary>
		/// Identifies the <see cref="ClipboardCellSeparator"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ClipboardCellSeparatorProperty = DependencyProperty.Register("ClipboardCellSeparator",
			typeof(string), typeof(DataPresenterBase), new FrameworkPropertyMetadata("\t"));

        #endregion //ClipboardCellSeparatorProperty

		#region ClipboardRecordSeparatorProperty

		/// <summary>
		/// Identifies the <see cref="ClipboardRecordSeparator"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ClipboardRecordSeparatorProperty = DependencyProperty.Register("ClipboardRecordSeparator",
			typeof(string), typeof(DataPresenterBase), new FrameworkPropertyMetadata(Environment.NewLine));

        #endregion //ClipboardRecordSeparatorProperty

		#region CurrentViewProperty

		internal static readonly DependencyProperty CurrentViewProperty = 
			DependencyProperty.RegisterAttached("CurrentView", typeof(ViewBase), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null));

		#endregion //CurrentViewProperty

		#region DataErrorContentTemplateKey

		/// <summary>
		/// Returns the resource to a <see cref="DataTemplate"/> that specifies the UI to use for a <see cref="Record"/>
		/// if there is an error in its underlying data item.
		/// </summary>
		/// <seealso cref="Record.DataErrorInfo"/>
		/// <seealso cref="DataErrorIconStyleKey"/>
		public static readonly ResourceKey DataErrorContentTemplateKey = new StaticPropertyResourceKey(typeof(DataPresenterBase), "DataErrorContentTemplateKey");

		#endregion //DataErrorContentTemplateKey

		#region DataErrorIconStyleKey

		/// <summary>
		/// Returns the resource key of the <see cref="Style"/> that specifies the UI for the element that indicates that there is an error 
		/// in the underlying data associated with a <see cref="Record"/>.
		/// </summary>
		/// <seealso cref="DataErrorContentTemplateKey"/>
		public static readonly ResourceKey DataErrorIconStyleKey = new StaticPropertyResourceKey(typeof(DataPresenterBase), "DataErrorIconStyleKey");

        #endregion //DataErrorIconStyleKey
    
		#region DataItemEqualityComparerProperty

		/// <summary>
		/// Identifies the <see cref="DataItemEqualityComparer"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataItemEqualityComparerProperty = DependencyProperty.Register("DataItemEqualityComparer",
			typeof(System.Collections.IEqualityComparer), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null,
			new PropertyChangedCallback(OnDataItemEqualityComparerChanged)));

        #endregion //DataItemEqualityComparerProperty
    
		#region DataSourceProperty

		/// <summary>
		/// Identifies the <see cref="DataSource"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(IEnumerable),
			typeof(DataPresenterBase), new FrameworkPropertyMetadata());

		#endregion // DataSourceProperty

		#region DataSourceResetBehaviorProperty

		/// <summary>
		/// Identifies the <see cref="DataSourceResetBehavior"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataSourceResetBehaviorProperty = DependencyProperty.Register("DataSourceResetBehavior",
			typeof(DataSourceResetBehavior), typeof(DataPresenterBase), new FrameworkPropertyMetadata(DataSourceResetBehavior.ReuseRecordsViaEnumerator, FrameworkPropertyMetadataOptions.None));

		#endregion // DataSourceResetBehaviorProperty

		#region DropIndicatorClipBehaviorProperty

		/// <summary>
		/// Identifies the <see cref="DropIndicatorClipBehavior"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DropIndicatorClipBehaviorProperty = DependencyPropertyUtilities.Register("DropIndicatorClipBehavior",
			typeof(DropIndicatorClipBehavior?), typeof(DataPresenterBase),
			DependencyPropertyUtilities.CreateMetadata((PropertyChangedCallback)null));

		#endregion // DropIndicatorClipBehaviorProperty

		#region ExportStatusProperty

		private static readonly DependencyPropertyKey ExportStatusPropertyKey =
			DependencyProperty.RegisterReadOnly("ExportStatus", typeof(RecordExportStatus), typeof(DataPresenterBase), new FrameworkPropertyMetadata(RecordExportStatus.NotExporting, OnExportStatusChanged));

		/// <summary>
		/// Identifies the <see cref="ExportStatus"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExportStatusProperty = ExportStatusPropertyKey.DependencyProperty;

		#endregion // ExportStatusProperty

		#region FieldChooserButtonStyleKey

		/// <summary>
		/// Returns the resource key to the style used for the field chooser button.
		/// </summary>
		public static readonly ResourceKey FieldChooserButtonStyleKey = new StaticPropertyResourceKey(typeof(DataPresenterBase), "FieldChooserButtonStyleKey");

		#endregion //FieldChooserButtonStyleKey

		#region FieldLayoutSettingsProperty

		/// <summary>
		/// Identifies the <see cref="FieldLayoutSettings"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FieldLayoutSettingsProperty = DependencyProperty.Register("FieldLayoutSettings",
			typeof(FieldLayoutSettings), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null, null, new CoerceValueCallback(CoerceFieldLayoutSettings)));

		#endregion //FieldLayoutSettingsProperty

		#region FieldSettingsProperty

		/// <summary>
		/// Identifies the <see cref="FieldSettings"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FieldSettingsProperty = DependencyProperty.Register("FieldSettings",
			typeof(FieldSettings), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null, null, new CoerceValueCallback(CoerceFieldSettings)));

		#endregion //FieldSettingsProperty

		#region FilterCellClearButtonStyleKey

		/// <summary>
		/// Returns the resource key of the <see cref="Style"/> that specifies the UI for a filter cell's clear button.
		/// </summary>
		public static readonly ResourceKey FilterCellClearButtonStyleKey = new StaticPropertyResourceKey(typeof(DataPresenterBase), "FilterCellClearButtonStyleKey");

		#endregion //FilterCellClearButtonStyleKey

		#region FilterDropDownLoadingTemplateKey

		/// <summary>
		/// Returns the resource key of the <see cref="DataTemplate"/> that specifies the content to display in a 
		/// <see cref="RecordFilter"/> drop-down area while it is being populated.
		/// </summary>
		public static readonly ResourceKey FilterDropDownLoadingTemplateKey = new StaticPropertyResourceKey(typeof(DataPresenterBase), "FilterDropDownLoadingTemplateKey");

		#endregion //FilterDropDownLoadingTemplateKey

		#region FilterRecordClearButtonStyleKey

		/// <summary>
		/// Returns the resource key of the <see cref="Style"/> that specifies the UI for the filter record's clear button.
		/// </summary>
		public static readonly ResourceKey FilterRecordClearButtonStyleKey = new StaticPropertyResourceKey(typeof(DataPresenterBase), "FilterRecordClearButtonStyleKey");

		#endregion //FilterRecordClearButtonStyleKey

		#region GroupByAreaProperty

		/// <summary>
		/// Identifies the <see cref="GroupByArea"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupByAreaProperty = DependencyProperty.Register("GroupByArea",
			typeof(GroupByArea), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnGroupByAreaChanged)));

        #endregion //GroupByAreaProperty

		#region GroupByAreaFieldLabelStyleProperty

		/// <summary>
		/// Identifies the <see cref="GroupByAreaFieldLabelStyle"/> dependency property.
		/// </summary>
		/// <seealso cref="GroupByAreaLocation"/>
		/// <seealso cref="GroupByAreaStyle"/>
		public static readonly DependencyProperty GroupByAreaFieldLabelStyleProperty = DependencyProperty.Register("GroupByAreaFieldLabelStyle",
			typeof(Style), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null));

		#endregion //GroupByAreaFieldLabelStyleProperty
	
		#region GroupByAreaFieldLabelStyleSelectorProperty

		/// <summary>
		/// Identifies the <see cref="GroupByAreaFieldLabelStyleSelector"/> dependency property.
		/// </summary>
		/// <seealso cref="GroupByArea"/>
		/// <seealso cref="GroupByAreaFieldLabelStyleProperty"/>
		/// <seealso cref="GroupByAreaLocation"/>
		/// <seealso cref="GroupByAreaStyle"/>
		public static readonly DependencyProperty GroupByAreaFieldLabelStyleSelectorProperty = DependencyProperty.Register("GroupByAreaFieldLabelStyleSelector",
			typeof(StyleSelector), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null));

		#endregion //GroupByAreaFieldLabelStyleSelectorProperty
    
		#region GroupByAreaLocationProperty

		/// <summary>
		/// Identifies the <see cref="GroupByAreaLocation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupByAreaLocationProperty = DependencyProperty.Register("GroupByAreaLocation", 
			typeof(GroupByAreaLocation), typeof(DataPresenterBase), new FrameworkPropertyMetadata(GroupByAreaLocation.AboveDataArea));

		#endregion // GroupByAreaLocationProperty

		#region GroupByAreaModeProperty

		/// <summary>
		/// Identifies the <see cref="GroupByAreaMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupByAreaModeProperty = DependencyProperty.Register("GroupByAreaMode",
			typeof(GroupByAreaMode), typeof(DataPresenterBase), new FrameworkPropertyMetadata(GroupByAreaMode.MultipleFieldLayoutsFull, new PropertyChangedCallback(OnGroupByAreaModeChanged)));

		#endregion //GroupByAreaModeProperty

		#region GroupByAreaMultiProperty

		/// <summary>
		/// Identifies the <see cref="GroupByAreaMulti"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupByAreaMultiProperty = DependencyProperty.Register("GroupByAreaMulti",
			typeof(GroupByAreaMulti), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null,
			new PropertyChangedCallback(OnGroupByAreaMultiChanged)));

		#endregion //GroupByAreaMultiProperty
	
		#region GroupByAreaStyleProperty

		/// <summary>
		/// Identifies the <see cref="GroupByAreaStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupByAreaStyleProperty = DependencyProperty.Register("GroupByAreaStyle",
			typeof(Style), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null));

		#endregion // GroupByAreaStyleProperty

		#region IsAsyncDataPending

		private static readonly DependencyPropertyKey IsAsyncDataPendingPropertyKey =
			DependencyProperty.RegisterReadOnly("IsAsyncDataPending", typeof(bool), typeof(DataPresenterBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox, new PropertyChangedCallback(OnIsAsyncDataPendingChanged)));

		/// <summary>
		/// Identifies the <see cref="IsAsyncDataPending"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsAsyncDataPendingProperty = IsAsyncDataPendingPropertyKey.DependencyProperty;

        #endregion //IsAsyncDataPending

		#region IsExportingProperty

		private static readonly DependencyPropertyKey IsExportingPropertyKey =
			DependencyProperty.RegisterReadOnly("IsExporting", typeof(bool), typeof(DataPresenterBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox, new PropertyChangedCallback(OnIsExportingChanged)));

		/// <summary>
		/// Identifies the <see cref="IsExporting"/> dependency property.
		/// </summary>
		/// <seealso cref="IsExporting"/>
		/// <seealso cref="ExportStatusProperty"/>
		public static readonly DependencyProperty IsExportingProperty = IsExportingPropertyKey.DependencyProperty;

		#endregion // IsExportingProperty

		#region IsGroupByAreaExpandedProperty

		/// <summary>
		/// Identifies the <see cref="IsGroupByAreaExpanded"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsGroupByAreaExpandedProperty = DependencyProperty.Register("IsGroupByAreaExpanded",
			typeof(bool), typeof(DataPresenterBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));
		
		#endregion //IsGroupByAreaExpandedProperty

		#region IsNestedDataDisplayEnabled

		/// <summary>
		/// Identifies the <see cref="IsNestedDataDisplayEnabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsNestedDataDisplayEnabledProperty = DependencyProperty.Register("IsNestedDataDisplayEnabled"
			, typeof(bool), typeof(DataPresenterBase), new FrameworkPropertyMetadata(KnownBoxes.TrueBox, new PropertyChangedCallback(OnIsNestedDataDisplayEnabledChanged)));

        #endregion //IsNestedDataDisplayEnabled

		#region IsSynchronizedWithCurrentItemProperty

		/// <summary>
		/// Identifies the <see cref="IsSynchronizedWithCurrentItem"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsSynchronizedWithCurrentItemProperty = DependencyProperty.Register("IsSynchronizedWithCurrentItem",
			typeof(bool), typeof(DataPresenterBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox, new PropertyChangedCallback(OnIsSynchronizedWithCurrentItemChanged)));

        #endregion //IsSynchronizedWithCurrentItemProperty

		#region IsTouchSupportEnabledProperty

		/// <summary>
		/// Identifies the <see cref="IsTouchSupportEnabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsTouchSupportEnabledProperty = DependencyPropertyUtilities.Register("IsTouchSupportEnabled",
			typeof(bool), typeof(DataPresenterBase),
			DependencyPropertyUtilities.CreateMetadata(KnownBoxes.TrueBox, new PropertyChangedCallback(OnIsTouchSupportEnabledChanged)));

		#endregion //IsTouchSupportEnabledProperty

		#region IsUndoEnabledProperty

		/// <summary>
		/// Identifies the <see cref="IsUndoEnabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsUndoEnabledProperty = DependencyProperty.Register("IsUndoEnabled",
			typeof(bool), typeof(DataPresenterBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox, new PropertyChangedCallback(OnIsUndoEnabledChanged)));

		#endregion //IsUndoEnabledProperty
	
		#region RecordContainerGenerationModeProperty

		/// <summary>
		/// Identifies the <see cref="RecordContainerGenerationMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordContainerGenerationModeProperty = DependencyProperty.Register("RecordContainerGenerationMode",
			typeof(Infragistics.Windows.Controls.ItemContainerGenerationMode), typeof(DataPresenterBase), new FrameworkPropertyMetadata(Infragistics.Windows.Controls.ItemContainerGenerationMode.Recycle));

		#endregion // RecordContainerGenerationModeProperty

		#region RecordLoadModeProperty

		/// <summary>
		/// Identifies the <see cref="RecordLoadMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordLoadModeProperty = DependencyProperty.Register("RecordLoadMode",
			typeof(RecordLoadMode), typeof(DataPresenterBase), new FrameworkPropertyMetadata(RecordLoadMode.LoadOnDemand));

		#endregion //RecordLoadModeProperty

		#region RecordsProperty

		private static readonly DependencyPropertyKey RecordsPropertyKey =
			DependencyProperty.RegisterReadOnly("Records", typeof(RecordCollectionBase), typeof(DataPresenterBase), new FrameworkPropertyMetadata());

		/// <summary>
		/// Identifies the <see cref="Records"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordsProperty = RecordsPropertyKey.DependencyProperty;
		
		#endregion //RecordsProperty

		#region RecordSelectorErrorIconExtentProperty

		/// <summary>
		/// Identifies the <see cref="RecordSelectorErrorIconExtent"/> dependency property.
		/// </summary>
		/// <seealso cref="RecordSelectorErrorIconExtent"/>
		public static readonly DependencyProperty RecordSelectorErrorIconExtentProperty = DependencyProperty.Register("RecordSelectorErrorIconExtent", 
			typeof(double), typeof(DataPresenterBase), new FrameworkPropertyMetadata(Double.NaN, new PropertyChangedCallback(OnRecordSelectorErrorIconExtentChanged)), new ValidateValueCallback(ValidateRecordSelectorExtent));

		#endregion RecordSelectorErrorIconExtentProperty

		#region RecordSelectorExtentProperty

		/// <summary>
		/// Identifies the <see cref="RecordSelectorExtent"/> dependency property.
		/// </summary>
		/// <seealso cref="RecordSelectorErrorIconExtent"/>
		public static readonly DependencyProperty RecordSelectorExtentProperty = DependencyProperty.Register("RecordSelectorExtent", 
			typeof(double), typeof(DataPresenterBase), new FrameworkPropertyMetadata(Double.NaN, new PropertyChangedCallback(OnRecordSelectorExtentChanged)), new ValidateValueCallback(ValidateRecordSelectorExtent));

        #endregion //RecordSelectorExtentProperty

		#region RecordSelectorFixButtonExtentProperty

		/// <summary>
		/// Identifies the <see cref="RecordSelectorFixButtonExtent"/> dependency property.
		/// </summary>
		/// <seealso cref="RecordSelectorExtent"/>
		public static readonly DependencyProperty RecordSelectorFixButtonExtentProperty = DependencyProperty.Register("RecordSelectorFixButtonExtent",
			typeof(double), typeof(DataPresenterBase), new FrameworkPropertyMetadata(Double.NaN, new PropertyChangedCallback(OnRecordSelectorFixButtonExtentChanged)), new ValidateValueCallback(ValidateRecordSelectorExtent));

		#endregion RecordSelectorFixButtonExtentProperty

		#region ReportViewProperty

		/// <summary>
		/// Identifies the <see cref="ReportView"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ReportViewProperty =
			DependencyProperty.Register("ReportView", typeof(ReportViewBase), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null));
		#endregion //ReportViewProperty

		#region RecordContainerRetentionModeProperty

		/// <summary>
		/// Identifies the <see cref="RecordContainerRetentionMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordContainerRetentionModeProperty = DependencyProperty.Register("RecordContainerRetentionMode"
			, typeof(RecordContainerRetentionMode), typeof(DataPresenterBase), new FrameworkPropertyMetadata(RecordContainerRetentionMode.RetainDeactivatedContainersUntilResize, new PropertyChangedCallback(OnRecordContainerRetentionModeChanged)));

        #endregion //RecordContainerRetentionModeProperty

		#region ScrollBehaviorOnListChangeProperty

		/// <summary>
		/// Identifies the <see cref="ScrollBehaviorOnListChange"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ScrollBehaviorOnListChangeProperty = DependencyProperty.Register(
			"ScrollBehaviorOnListChange", typeof(ScrollBehaviorOnListChange), typeof(DataPresenterBase), new FrameworkPropertyMetadata(
			ScrollBehaviorOnListChange.Default));

		#endregion // ScrollBehaviorOnListChangeProperty

		#region ScrollingModeProperty

		/// <summary>
		/// Identifies the <see cref="ScrollingMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ScrollingModeProperty = DependencyProperty.Register("ScrollingMode",
			typeof(ScrollingMode), typeof(DataPresenterBase), new FrameworkPropertyMetadata(ScrollingMode.DeferredWithScrollTips),
			new ValidateValueCallback(OnValidateScrollingMode));

		#endregion //ScrollingModeProperty	
    
		#region SelectedDataItemProperty

		/// <summary>
		/// Identifies the <see cref="SelectedDataItem"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectedDataItemProperty = DependencyProperty.Register("SelectedDataItem",
			typeof(object), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnSelectedDataItemChanged)));

		#endregion //SelectedDataItemProperty

		#region SelectedDataItemsProperty 

		/// <summary>
		/// Identifies the <see cref="SelectedDataItems"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectedDataItemsProperty = DependencyProperty.Register("SelectedDataItems",
			typeof(object[]), typeof(DataPresenterBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnSelectedDataItemsChanged)));

		#endregion //SelectedDataItemsProperty

		#region SelectedDataItemsScopeProperty

		/// <summary>
		/// Identifies the <see cref="SelectedDataItemsScope"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectedDataItemsScopeProperty = DependencyProperty.Register("SelectedDataItemsScope",
			typeof(SelectedDataItemsScope), typeof(DataPresenterBase), DependencyPropertyUtilities.CreateMetadata(
			SelectedDataItemsScope.None));

		#endregion //SelectedDataItemsScopeProperty

		#region SortRecordsByDataTypeProperty 

		/// <summary>
		/// Identifies the <see cref="SortRecordsByDataType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SortRecordsByDataTypeProperty = 
			DependencyProperty.Register("SortRecordsByDataType", typeof(bool), typeof(DataPresenterBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		#endregion //SortRecordsByDataTypeProperty

		#region SummaryCellContainerGenerationModeProperty

		/// <summary>
		/// Identifies the <see cref="SummaryCellContainerGenerationMode"/> dependency property
		/// </summary>
		public static readonly DependencyProperty SummaryCellContainerGenerationModeProperty = DependencyProperty.Register("SummaryCellContainerGenerationMode",
			typeof(CellContainerGenerationMode), typeof(DataPresenterBase), new FrameworkPropertyMetadata(Infragistics.Windows.DataPresenter.CellContainerGenerationMode.PreLoad, new PropertyChangedCallback(OnSummaryCellContainerGenerationModeChanged)));

		#endregion //SummaryCellContainerGenerationModeProperty

		#region SuppressAutoActivationOnRecordDeletionProperty

		/// <summary>
		/// Identifies the <see cref="SuppressAutoActivationOnRecordDeletion"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SuppressAutoActivationOnRecordDeletionProperty = DependencyProperty.Register("SuppressAutoActivationOnRecordDeletion", 
			typeof(bool), typeof(DataPresenterBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

        #endregion //SuppressAutoActivationOnRecordDeletionProperty
    
		#region ThemeProperty

		/// <summary>
		/// Identifies the <see cref="Infragistics.Windows.Themes.ThemeManager.Theme"/> property.
		/// </summary>
		public static readonly DependencyProperty ThemeProperty = Infragistics.Windows.Themes.ThemeManager.ThemeProperty.AddOwner(
			typeof(DataPresenterBase),
			new FrameworkPropertyMetadata(new PropertyChangedCallback(OnThemeChanged)));

		#endregion //ThemeProperty 
    
		#region ThemeChangedEvent

		/// <summary>
		/// Identifies the <see cref="Infragistics.Windows.Themes.ThemeManager.ThemeChanged"/> routed event.
		/// </summary>
		public static readonly RoutedEvent ThemeChangedEvent = Infragistics.Windows.Themes.ThemeManager.ThemeChangedEvent.AddOwner(typeof(DataPresenterBase));

		#endregion //ThemeChangedEvent

		#region UndoLimitProperty

		/// <summary>
		/// Identifies the <see cref="UndoLimit"/> dependency property
		/// </summary>
		public static readonly DependencyProperty UndoLimitProperty = DependencyProperty.Register("UndoLimit",
			typeof(int), typeof(DataPresenterBase), 
			new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnUndoLimitChanged)), new ValidateValueCallback(GridUtilities.ValidateNonNegativeInt));

		#endregion //UndoLimitProperty

		#region UpdateModeProperty

		/// <summary>
		/// Identifies the <see cref="UpdateMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UpdateModeProperty = DependencyProperty.Register("UpdateMode",
			typeof(UpdateMode), typeof(DataPresenterBase), new FrameworkPropertyMetadata(UpdateMode.OnRecordChangeOrLostFocus));

		#endregion // UpdateModeProperty

		#region ViewableRecordsProperty

		private static readonly DependencyPropertyKey ViewableRecordsPropertyKey =
			DependencyProperty.RegisterReadOnly("ViewableRecords", typeof(ViewableRecordCollection), typeof(DataPresenterBase),
			new FrameworkPropertyMetadata((object)null, new PropertyChangedCallback(OnViewableRecordsChanged)));

		/// <summary>
		/// Identifies the <see cref="ViewableRecords"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ViewableRecordsProperty = ViewableRecordsPropertyKey.DependencyProperty;
		#endregion //ViewableRecordsProperty
        
        #region DataPresenterProperty

		internal static readonly DependencyProperty DataPresenterProperty = DependencyProperty.RegisterAttached(
			"DataPresenterBase", 
			typeof(DataPresenterBase), 
			typeof(DataPresenterBase),
			new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDataPresenterChanged)));

        #endregion //DataPresenterProperty

        #region DataSourceInternal
        private static readonly DependencyPropertyKey DataSourceInternalPropertyKey =
            DependencyProperty.RegisterReadOnly("DataSourceInternal", typeof(object), typeof(DataPresenterBase), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDataSourceInternalChanged), new CoerceValueCallback(CoerceDataSourceInternal)));

        /// <summary>
        /// Identifies the <see cref="DataSourceInternal"/> dependency property.
        /// </summary>
        /// <seealso cref="DataSourceInternal"/>
        public static readonly DependencyProperty DataSourceInternalProperty = DataSourceInternalPropertyKey.DependencyProperty;
        #endregion //DataSourceInternal
        
		#region GridMeasureVersionProperty
		// Identifies the <see cref="GridMeasureVersion"/> dependency property.
		internal static readonly DependencyProperty GridMeasureVersionProperty = DependencyProperty.Register("GridMeasureVersion",
			typeof(int), typeof(DataPresenterBase), new FrameworkPropertyMetadata(0));

		#endregion // GridMeasureVersionProperty

		#region InternalRecordsProperty
		// Identifies the <see cref="InternalRecords"/>.
		internal static readonly DependencyProperty InternalRecordsProperty = DependencyProperty.Register("InternalRecords",
			typeof(IList<Record>), typeof(DataPresenterBase), new FrameworkPropertyMetadata());
		#endregion // InternalRecordsProperty

		#region IsScrolling

		private static readonly DependencyPropertyKey IsScrollingPropertyKey =
			DependencyProperty.RegisterReadOnly("IsScrolling", typeof(bool), typeof(DataPresenterBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Identifies the <see cref="IsScrolling"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsScrollingProperty = IsScrollingPropertyKey.DependencyProperty;

        #endregion //IsScrolling

        #region ItemsPanel

        /// <summary>
        /// Identifies the key of the read-only <see cref="ItemsPanel"/> dependency property
        /// </summary>
		internal static readonly DependencyPropertyKey ItemsPanelPropertyKey =
			DependencyProperty.RegisterReadOnly("ItemsPanel",
			typeof(ItemsPanelTemplate), typeof(DataPresenterBase), new FrameworkPropertyMetadata());

		/// <summary>
		/// Identifies the <see cref="ItemsPanel"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ItemsPanelProperty = ItemsPanelPropertyKey.DependencyProperty;
        
        #endregion //ItemsPanel

		#region OverallSortVersionProperty
		// Identifies the <see cref="OverallSortVersion"/>.
		internal static readonly DependencyProperty OverallSortVersionProperty = DependencyProperty.Register("OverallSortVersion",
			typeof(int), typeof(DataPresenterBase), new FrameworkPropertyMetadata(0));

		#endregion // OverallSortVersionProperty

		#region PanelSettingsProperty

		/// <summary>
		/// Identifies the PanelSettings dependency property
		/// </summary>
		public static readonly DependencyProperty PanelSettingsProperty = 
			DependencyProperty.RegisterAttached("PanelSettings", typeof(ListBoxPanelSettings), typeof(DataPresenterBase), 
			new FrameworkPropertyMetadata());
		#endregion //PanelSettingsProperty

		#region RecordNumberVersionProperty

		/// <summary>
		/// Identifies the <see cref="RecordNumberVersion"/> read-only dependency property
		/// </summary>
		internal static readonly DependencyPropertyKey RecordNumberVersionPropertyKey =
			DependencyProperty.RegisterReadOnly("RecordNumberVersion", typeof(int), typeof(DataPresenterBase), new FrameworkPropertyMetadata(0));

		/// <summary>
		/// Identifies the <see cref="RecordNumberVersion"/> dependency property
		/// </summary>
        public static readonly DependencyProperty RecordNumberVersionProperty = RecordNumberVersionPropertyKey.DependencyProperty;
		#endregion //RecordNumberVersionProperty

		#region RecordsInViewVersionProperty

		private static readonly DependencyPropertyKey RecordsInViewVersionPropertyKey =
			DependencyProperty.RegisterReadOnly("RecordsInViewVersion", typeof(int), typeof(DataPresenterBase), new FrameworkPropertyMetadata(0));

		/// <summary>
		/// Identifies the <see cref="RecordsInViewVersion"/> dependency property
		/// </summary>
		public static readonly DependencyProperty RecordsInViewVersionProperty = RecordsInViewVersionPropertyKey.DependencyProperty;
		#endregion //RecordsInViewVersionProperty

		#region RenderVersionProperty

		private static readonly DependencyPropertyKey RenderVersionPropertyKey =
			DependencyProperty.RegisterReadOnly("RenderVersion", typeof(int), typeof(DataPresenterBase), new FrameworkPropertyMetadata(0));

		/// <summary>
		/// Identifies the <see cref="RenderVersion"/> dependency property
		/// </summary>
		public static readonly DependencyProperty RenderVersionProperty = RenderVersionPropertyKey.DependencyProperty;
		#endregion //RenderVersionProperty

		#region ScrollableRecordCountVersionProperty

		// Identifies the <see cref="ScrollableRecordCountVersion"/> dependency property
		internal static readonly DependencyProperty ScrollableRecordCountVersionProperty = DependencyProperty.Register("ScrollableRecordCountVersion",
			typeof(int), typeof(DataPresenterBase), new FrameworkPropertyMetadata(0));

		#endregion //ScrollableRecordCountVersionProperty

		#region ScrollCountRecalcVersionProperty

		// Identifies the <see cref="ScrollCountRecalcVersion"/> dependency property
		internal static readonly DependencyProperty ScrollCountRecalcVersionProperty = DependencyProperty.Register("ScrollCountRecalcVersion",
			typeof(int), typeof(DataPresenterBase), 
			new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnScrollCountRecalcVersionChanged)));

		#endregion //ScrollCountRecalcVersionProperty

		#region ScrollVersionProperty

		// Identifies the <see cref="ScrollVersion"/> dependency property
		internal static readonly DependencyProperty ScrollVersionProperty = DependencyProperty.Register("ScrollVersion", 
			typeof(int), typeof(DataPresenterBase), new FrameworkPropertyMetadata(0));

		#endregion //ScrollVersionProperty

		#region HorizontalScrollBarVisibilityPropertyKey

		private static readonly DependencyPropertyKey HorizontalScrollBarVisibilityPropertyKey =
			DependencyProperty.RegisterReadOnly("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(DataPresenterBase), 
			new FrameworkPropertyMetadata(KnownBoxes.FromValue(ScrollBarVisibility.Auto)));
		#endregion HorizontalScrollBarVisibilityPropertyKey
        
        #region VerticalScrollBarVisibilityPropertyKey

        private static readonly DependencyPropertyKey VerticalScrollBarVisibilityPropertyKey =
            DependencyProperty.RegisterReadOnly("VerticalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(DataPresenterBase), 
            new FrameworkPropertyMetadata(KnownBoxes.FromValue(ScrollBarVisibility.Auto)));
        #endregion VerticalScrollBarVisibilityPropertyKey

        #region HorizontalScrollBarVisibilityProperty Property
        /// <summary>
        /// Identifies the <see cref="HorizontalScrollBarVisibility"/> dependency property
        /// </summary>
        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = HorizontalScrollBarVisibilityPropertyKey.DependencyProperty;
        #endregion //HorizontalScrollBarVisibilityProperty Property

        #region VerticalScrollBarVisibilityProperty Property
        /// <summary>
        /// Identifies the <see cref="VerticalScrollBarVisibility"/> dependency property
        /// </summary>
        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = VerticalScrollBarVisibilityPropertyKey.DependencyProperty;
        #endregion //VerticalScrollBarVisibilityProperty Property

        #endregion //Static Fields

        #region Constructor

        static DataPresenterBase()
        {
            Infragistics.Windows.Themes.ThemeManager.RegisterGroupings(typeof(DataPresenterBase), new string[] { 
                Infragistics.Windows.Themes.PrimitivesResourceSet<Infragistics.Windows.Themes.PrimitivesGeneric.Locator>.Location.Grouping, 
                Infragistics.Windows.Themes.EditorsResourceSet<Infragistics.Windows.Themes.EditorsGeneric.Locator>.Location.Grouping, 
                Infragistics.Windows.Themes.DataPresenterResourceSet<Infragistics.Windows.Themes.DataPresenterGeneric.Locator>.Location.Grouping });

		
			KeyboardNavigation.ControlTabNavigationProperty.OverrideMetadata(
				typeof(DataPresenterBase),
				new FrameworkPropertyMetadata(KeyboardNavigationMode.None));

			KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata(
				typeof(DataPresenterBase),
				new FrameworkPropertyMetadata(KeyboardNavigationMode.None));

			KeyboardNavigation.TabNavigationProperty.OverrideMetadata(
				typeof(DataPresenterBase),
				new FrameworkPropertyMetadata(KeyboardNavigationMode.None));

			Infragistics.Windows.Scrolling.DeferredScrollService.RegisterDeferredScrollHost(typeof(DataPresenterBase));

			// add an event handler for the scroll changed so we can determine when the viewport info changes
			EventManager.RegisterClassHandler(typeof(DataPresenterBase), ScrollViewer.ScrollChangedEvent, new RoutedEventHandler(OnScrollViewerScrollChanged));

			Helpers.FocusWithinManager.RegisterType(typeof(DataPresenterBase));
			
			EventManager.RegisterClassHandler(typeof(DataPresenterBase), FrameworkElement.RequestBringIntoViewEvent, new RequestBringIntoViewEventHandler(OnRequestBringIntoView));

			FrameworkElement.DataContextProperty.OverrideMetadata(
				typeof(DataPresenterBase),
				new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnDataContextChanged)));

			try
			{
				HookPreNotifyInput();
			}
			catch (System.Security.SecurityException)
			{
			}
		} 
        #endregion //Constructor
    }

    #endregion //DataPresenter Class
}
