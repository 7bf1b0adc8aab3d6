/*
 * Declares the instance state of the abstract base control (its static identifiers for routed
 * events, dependency properties and resource keys are registered in DataPresenterBase.StaticIdentifiers.cs):
 * the fields for record management,
 * activation, selection, scrolling, filtering, history, auto-sizing, export and command
 * bookkeeping. Nothing here runs code, so every field holds its language default or the value
 * written beside it until another member of the class assigns it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;

using Infragistics.Collections;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Commands;
using Infragistics.Controls;
using Infragistics.Shared;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.DataPresenter.Calculations;

namespace Infragistics.Windows.DataPresenter
{
    #region DataPresenterBase Class

    /// <summary>
    /// <para class="body">Abstract base class for the controls that present data items as records, cells and field layouts.</para>
    /// </summary>
    [TemplatePart(Name = "PART_ContentSiteGrid", Type = typeof(Grid))]
    [ContentProperty("DataItems")]
    [StyleTypedProperty(Property="GroupByAreaFieldLabelStyle", StyleTargetType=typeof(GroupByAreaFieldLabel))]
    [DesignTimeVisible( false )]
    public abstract partial class DataPresenterBase : IGControlBase,
        IResizeHost
        , ISelectionHost
        , ICommandHost
        , IDeferredScrollHost
        , IViewPanelInfo
        , IAutoResizeHost
        , IWeakEventListener
        , Infragistics.Controls.ISupportScrollHelper
        , Infragistics.Windows.Reporting.IEmbeddedVisualPaginatorFactory
        , Infragistics.Windows.DataSources.IAsyncPagingDataSourceConsumer
        , IComplexFocusableControl
    {
        #region Member Variables
            
        /// <summary>
        /// Starts null like every reference field here, so any member that uses it must run after
        /// it has been assigned.
        /// </summary>
        private ResizeController _resizeController;

        /// <summary>
        /// Has the same SelectedItemHolder type as _selectionSnapshot, so a snapshot can hold the
        /// same kinds of selected items as the live selection.
        /// </summary>
        private SelectedItemHolder _selectedItems = null;

        /// <summary>
        /// The class's TemplatePart attribute declares a part named PART_ContentSiteGrid of type
        /// Grid, which matches this field's type; a template may leave the part out, so the field
        /// can stay null.
        /// </summary>
        private Grid _contentSiteGrid = null;

        private Grid _dataAreaGrid = null;

        private FrameworkElement _contentSiteDataAreaContent = null;

        private ItemsPanelTemplate _itemsPanel = null;

		/// <summary>
		/// Typed as the non-generic IEnumerable, so any enumerable source fits here, including
		/// arrays, lists and generic collections.
		/// </summary>
		private IEnumerable _dataSourceRootList = null;
        /// <summary>
        /// ObservableCollection raises CollectionChanged on add, remove, replace, move and reset,
        /// so bindings to this wrapper list follow its changes without being re-bound.
        /// </summary>
        private ObservableCollection<EnumerableObjectWrapper> _dataSourceRootChildListWrappers = null;
        private DataSourceRootListChangeListener _dataSourceRootListChangeListener = null;

        /// <summary>
        /// The root and current list controls are two separate references; nothing here ties them
        /// together, so they can point at the same instance or at different ones.
        /// </summary>
        private RecordListControl _rootRecordListControl = null;
        private RecordListControl _currentRecordListControl = null;

        /// <summary>
        /// A private const, so its value is fixed at compile time and can be used only inside this
        /// class.
        /// </summary>
        private const int MAX_PENDING_ASSUMED_FILTERED_OUT_RCSDS = 100;
        /// <summary>
        /// HashSet gives constant-time membership tests, and its Add returns false for a record
        /// that is already present instead of storing it twice.
        /// </summary>
        private HashSet<DataRecord> _assumedFilteredOutRecords = null;
        /// <summary>
        /// Queue hands records back in first-in, first-out order, unlike the unordered set above
        /// and the indexable list below, which hold the same DataRecord type.
        /// </summary>
        private Queue<DataRecord> _assumedFilteredOutRecordsQueue = null;
        private List<DataRecord> _assumedFilteredOutRecordsPending = null;
        /// <summary>
        /// A DispatcherTimer raises Tick on the thread of the dispatcher it belongs to, so its
        /// handler can touch this control's elements without marshalling.
        /// </summary>
        private DispatcherTimer _assumedFilteredOutTimer = null;
        /// <summary>
        /// While this holds a record, that record stays reachable by the garbage collector.
        /// </summary>
        private DataRecord _lastTimerRecordProcessed;
        /// <summary>
        /// The explicit false is the same as the default for a bool field.
        /// </summary>
        private bool _repopulateFilterDropDown = false;
        private bool _wasAssumedFilteredOutTimerStarted;
        #endregion //Member Variables

        #region RECORD MANAGEMENT

        private RecordManager _recordManager;
        private DataItemsCollection _dataItems;

        private FieldLayoutCollection _fieldLayouts = null;
        private FieldLayout _defaultLayout = null;

        /// <summary>
        /// Active record and active cell are separate fields, so nothing here forces the active
        /// cell to belong to the active record.
        /// </summary>
        private Record _activeRecord = null;
        private Cell _activeCell = null;
        /// <summary>
        /// Internal, so any code in this assembly can read or overwrite it, not only members of
        /// this class.
        /// </summary>
        internal Cell _cellInEditModeBeingDeactivated = null;

        /// <summary>
        /// These three pivot fields have no access modifier, so C# makes them private.
        /// </summary>
        Record _pivotRecord = null;
        Field _pivotField = null;
        Cell _pivotCell = null;

        private EditModeHelper _editHelper = null;

        /// <summary>
        /// A nullable Point: null means no point is stored, which is different from a stored (0,0).
        /// </summary>
        private Point? _selectionPoint;

        private bool _snaking = false;

        private SelectedItemHolder _selectionSnapshot = null;

        /// <summary>
        /// Typed as an interface, so any ISelectionStrategyFilter implementation can be assigned;
        /// null is its starting value.
        /// </summary>
        private ISelectionStrategyFilter _selectionStrategyFilter = null;

        #endregion

		#region Member Varables (made into Properties that lazily create the value)

		/// <summary>
		/// A WPF StyleSelector picks a Style for each item through SelectStyle(item, container);
		/// each field below holds a separate selector for a different kind of presenter, area or
		/// record element.
		/// </summary>
		private StyleSelector _internalCellPresenterStyleSelector;
		private StyleSelector _internalCellValuePresenterStyleSelector;
		private StyleSelector _internalEditorStyleSelector;
		private StyleSelector _internalExpandedCellStyleSelector;
		private StyleSelector _internalLabelPresenterStyleSelector;
		private StyleSelector _internalHeaderPresenterStyleSelector;
		private StyleSelector _internalHeaderPrefixAreaStyleSelector;
		private StyleSelector _internalMergedCellPresenterStyleSelector;
		private StyleSelector _internalHeaderLabelAreaStyleSelector;
		private StyleSelector _internalRecordStyleSelector;
		private StyleSelector _internalRecordCellAreaStyleSelector;
        private StyleSelector _internalRecordSelectorStyleSelector;
		private StyleSelector _internalRecordSelectorNumberStyleSelector;

		#endregion //Member Varables (made into Properties that lazily create the value)

		#region Private/Internal Members

        /// <summary>
        /// A DispatcherOperation stands for work queued on the dispatcher; its Status shows whether
        /// it is still pending, and Abort can withdraw it before it runs.
        /// </summary>
        private DispatcherOperation _pendingFilterCriteriaChanged = null;
		
        /// <summary>
        /// Typed as object, so it can hold any item, including boxed value types; reading it back
        /// needs a type check or cast.
        /// </summary>
        private object _pendingSelectedDataItemsOperation = null;

        private object _pendingActiveDataItem = null;

        private bool _isSettingSelectedDataItems = false;

        private DispatcherOperation _postRecordsInViewChangedOperation = null;

        private DispatcherOperation _bumpScrollCountOperation = null;

        /// <summary>
        /// Internal like _cellInEditModeBeingDeactivated, so other types in the assembly can reach
        /// this scroll helper directly.
        /// </summary>
        internal TouchScrollHelper _scrollHelper = null;
        /// <summary>
        /// Nullable doubles, so a stored offset of 0 is told apart from having no cached value.
        /// </summary>
        private double? _cachedHorizValue = null;
        private double? _cachedVertValue = null;

		private DynamicResourceString _recordNumberSeparator = null;
        private DynamicResourceTracker _recordNumberSeparatorTracker = null;

        /// <summary>
        /// The int counters below wrap to negative values past int.MaxValue unless the assembly is
        /// compiled with checked arithmetic.
        /// </summary>
        private bool _clearingActiveCell;
        private bool _dataSourceHasBeenCleared;
        private int _groupbyVersion;
        private int _renderVersion;
        private int _cachedOverallScrollCount;
        private int _overallScrollPosition;

        /// <summary>
        /// Names the non-generic HashSet from Infragistics.Windows.Helpers, not the generic
        /// System.Collections.Generic.HashSet&lt;T&gt; used for _assumedFilteredOutRecords.
        /// </summary>
        private Infragistics.Windows.Helpers.HashSet _layoutUpdatedCallbacks = null;

        private GroupByArea _groupByArea;

        private GroupByAreaMulti _groupByAreaMulti = null;
        /// <summary>
        /// Separate from CurrentViewProperty, so this field and the dependency property value can
        /// differ while one has been updated and the other has not.
        /// </summary>
        private ViewBase _currentViewInternal = null;
        private bool _forceClearActiveRecord;
        private bool _isRecordManagerDataSourceInitialized;

        private DispatcherOperation _asyncChangePending;

        private bool _invalidateGeneratedStylesPending;
        /// <summary>
        /// A nullable bool has three states, so null can mean something different from both true
        /// and false.
        /// </summary>
        private bool? _invalidateTemplatesWithPendingGeneratedStyles;

        private bool _haveAnyTemplatesBeenGenerated = false;

        /// <summary>
        /// .NET keeps a formatting culture and a UI resource culture apart, so the two can differ
        /// and are stored in separate fields.
        /// </summary>
        private CultureInfo _defaultConverterCulture;
        private CultureInfo _defaultConverterUICulture;

        /// <summary>
        /// Queue keeps the presenters in the order they were added and hands them back in that
        /// order.
        /// </summary>
        private Queue<RecordPresenter> _recordsPendingNestedContentInitialization = null;

		private CustomizationsManager _customizationsManager = null;

        private bool _isLoadingCustomizations;

		/// <summary>
		/// The element type is RecordManager, so this list can also hold managers that are not the
		/// root _recordManager.
		/// </summary>
		private WeakList<RecordManager> _nonRootCurrencyTrackingManagers;

        private FieldDragManager _fieldDragManager;

        /// <summary>
        /// Holding the event args object keeps it, and its Source and OriginalSource elements,
        /// reachable for as long as this field refers to it.
        /// </summary>
        private MouseButtonEventArgs _previewMouseDownArgs;

        #region Internal Members

        /// <summary>
        /// Internal and public to the assembly, so code outside this class can also change which
        /// record it refers to.
        /// </summary>
        internal Record _activeRecordWithPendingDirtyFilterState;

        private ISelectableItem _itemPendingScrollItemIntoView;

        #region RecordResetPending

            /// <summary>
            /// The indentation sits inside the RecordResetPending region, but these are ordinary
            /// private instance fields with no tie between them beyond their placement.
            /// </summary>
            private bool _bypassScrollIntoView;

            private Record _initializeRecordSuspendedFor = null;

        /// <summary>
        /// A list beside the single record above, so one record or several can be stored at once.
        /// </summary>
        private List<Record> _initializeRecordSuspendedFor_List = null;

		#endregion //RecordResetPending

        private RecordPresenter _pendingActiveRecordPresenter;
        #endregion //Internal Members

        #endregion //Private/Internal Members

        #region HISTORY MANAGEMENT

		#region Private Members

        private DataPresenterHistory _history = null;
        private ClipboardOperationInfo _clipboardOperationInfo;
        private bool _initialResizeIsPending;
        /// <summary>
        /// Fully qualified to name the ToolWindow type from Infragistics.Windows.Controls.
        /// </summary>
        private Infragistics.Windows.Controls.ToolWindow _retainedFieldChooserWindow;

        /// <summary>
        /// Internal and typed WeakList&lt;FieldChooser&gt;, so any type in the assembly can add or
        /// remove field choosers.
        /// </summary>
        internal WeakList<FieldChooser> _registeredFieldChoosers;

        /// <summary>
        /// A count rather than a bool, so calls can nest: each suspend is balanced by its own
        /// resume, and only a return to 0 ends the suspension.
        /// </summary>
        private int _endEditOnScrollSuspendCount;

		#endregion //Private Members

        #region AutoFitting Private Members

        /// <summary>
        /// Starts null, so code that reads it has to check for null before adding layouts or
        /// counting them.
        /// </summary>
        private List<FieldLayout> _fieldLayoutsAutoSizePending;
        /// <summary>
        /// Three separate int counts sit beside the pending list, so each count can change without
        /// touching the others.
        /// </summary>
        private int _fieldLayoutAutoSizeViewableCount;
        private int _fieldLayoutAutoSizeAllRecordsCount;
        private DispatcherOperation _pendingFieldAutoSize;
        private bool _processingFieldAutoSize;
        private int _fieldLayoutAutoSizeRecordsInViewCount;

        #endregion //AutoFitting Private Members

        #region Exporting Private Members

        private bool _isExporting;
        /// <summary>
        /// Stored beside _isExporting as its own flag, so it can be true or false whether or not an
        /// export is running.
        /// </summary>
        private bool _suppressExportingDataSourceException;

        #endregion //Exporting Private Members
        #endregion //HISTORY MANAGEMENT

        #region RECORD SCROLLING

        /// <summary>
        /// Internal and holding the nested VisibleDataBlock.VisibleDataBlockCache type, so other
        /// types in the assembly can read or replace the cached blocks.
        /// </summary>
        internal List<VisibleDataBlock.VisibleDataBlockCache> _lastVisibleDataBlocks;

        /// <summary>
        /// An int version like the scroll and render versions, so a reader can compare a stored
        /// copy against it to detect any change since that copy was taken.
        /// </summary>
        internal int _cachedScrollCountRecalcVersion;

        #endregion //RECORD SCROLLING

        #region Events

            /// <summary>
            /// A delegate field is null until a handler is added; += builds a multicast delegate
            /// whose handlers run in the order they were added.
            /// </summary>
            private EventHandler<CellsInViewChangedEventArgs> _cellsInViewChangedEventHandler;
            internal bool _pendingRaiseCellsInViewChangedAsyncHelperHandler;

        /// <summary>
        /// Starts null; the bool after it is kept separately, so its state does not depend on
        /// whether this field is set.
        /// </summary>
        private AsyncPageCommand _asyncCommand;
        private bool _isInPageUpDown;

        #endregion //Events

        #region Other Private/Internal Members

        /// <summary>
        /// Private holders for key, view proxy and suppressed-event state, reachable only from
        /// members of this class.
        /// </summary>
        private KeyDownInfo _lastKeyDownInfo;
        private ViewBase.EventProxy _viewEventProxy;
        private SuppressedEventsCollection _suppressedEvents;
        /// <summary>
        /// Readonly, so it can be set only in its declaration or in a constructor of this class and
        /// stays fixed for the instance's lifetime.
        /// </summary>
        internal readonly bool _isDerived;
        /// <summary>
        /// Internal nullable bool, so null can stand apart from a cached true or false.
        /// </summary>
        internal bool? _cachedInitializeRecordEventSuppressed;
        private double _lastScrollDimensionExtent;
        private bool _cachedIsUndoEnabled;
        private FixedAreaScrollHelper _fixedScrollHelper;
        private ExportHelper _exportHelper;
        internal Record _recordWhoseChangesAreBeingDiscarded;
        /// <summary>
        /// Internal, so other types in the assembly can start or stop this timer; its Tick runs on
        /// the dispatcher thread.
        /// </summary>
        internal DispatcherTimer _isScrollingTimer;
        private DispatcherOperation _bumpRecordNumberVersionPending;
        /// <summary>
        /// A Size struct, so it starts as (0,0) rather than null.
        /// </summary>
        private Size _lastMeasureSize;

        #endregion //Other Private/Internal Members

		#region CommandManagment

        /// <summary>
        /// A count, so nested command executions can each raise and lower it independently.
        /// </summary>
        private int _commandsBeingExecuted;

		#endregion //CommandManagment

        #region Selection and Activation Members

        private bool _processingPreviewLostKeyoardFocus;
        private object _recordOrCellBeingActivated;
        /// <summary>
        /// Holds a System.Type, so a comparison against it tests types, not instances.
        /// </summary>
        private Type _typeBeingSelected;
        /// <summary>
        /// WeakReference does not keep its target alive; once the target is collected, Target
        /// returns null, so readers must check it.
        /// </summary>
        private WeakReference _previousSelectedRecord;
        private GridUtilities.TreeViewFilterManager _treeFilterManager;
        private bool _hadApplicationCurrent;
        /// <summary>
        /// The list element is KeyEventArgs, so the stored entries keep their keys and sources
        /// reachable until the list is cleared.
        /// </summary>
        private List<KeyEventArgs> _pendingImeProcessed;
        private List<DataRecord> _deletedRecordsPendingSelection;
        private DataSourceInternalChangeInfo _deferredDataSourceInternalChangeInfo;
        private AsyncDataPendingWatcher _asyncDataPendingWatcher;
        private Cell _cellRaisedDataValueChanged;
        /// <summary>
        /// Holds a DependencyProperty identifier, which compares by reference, so two identifiers
        /// are equal only when they are the same registration.
        /// </summary>
        private DependencyProperty _lastSelectedDataItemPropertySet;

        #endregion //Selection and Activation Members

        #region Constants

        /// <summary>
        /// Compile-time constants; the double literal 20d keeps DEFAULT_RECORD_HEIGHT a double
        /// without a cast.
        /// </summary>
        private const int ExpandRecordAnimationDuration = 1000;
        private const int CollapseRecordAnimationDuration = 700;
        private const double DEFAULT_RECORD_HEIGHT = 20d;

        #endregion //Constants

        #region Routed Events

        /// <summary>
        /// A private instance field of type Type; it is not an event identifier.
        /// </summary>
        private Type _selectedItemsChangePending;

        #endregion //Routed Events

        #region Public Properties

        /// <summary>
        /// Private instance caches like this one keep a copy of a value beside its dependency
        /// property, so the copy and the property can differ until one of them is updated.
        /// </summary>
        private Cell _cachedLastActiveCell;
        private bool? _cachedAutoFit;
        internal IDataPresenterCalculationAdapterInternal _calculationAdapter;
        private CellContainerGenerationMode _cachedCellContainerGenerationMode;
        private IEqualityComparer<object> _dataItemEqualityComparerResolved;
        private RecordExportStatus _cachedExportStatus;
        /// <summary>
        /// Shares the FieldLayoutSettings type with its property, so it can store an instance of
        /// that type separately from the dependency property value.
        /// </summary>
        private FieldLayoutSettings _x_FieldLayoutSettings;
        private FieldSettings _x_FieldSettings;
        /// <summary>
        /// EditorBrowsable(Never) hides this identifier from code completion, but it stays public
        /// and usable.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private bool _cachedIsNestedDataDisplayEnabled;
        private RecordContainerRetentionMode _cachedRecordContainerRetentionMode;
        /// <summary>
        /// Holds a ResourceDictionary instance, so the dictionary it refers to stays reachable
        /// while the field is set.
        /// </summary>
        private ResourceDictionary _themeRegistered_DP_ResourceSet;
        /// <summary>
        /// An int version that wraps past int.MaxValue unless the assembly uses checked arithmetic.
        /// </summary>
        private int _alternateIndexOrderVersion;

        #endregion //Public Properties

        #region Internal Properties


        #endregion //Internal Properties
    }

	#endregion //DataPresenterBase Class
}
