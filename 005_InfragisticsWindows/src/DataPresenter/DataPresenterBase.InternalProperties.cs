/*
 * Supplies the property wrappers, change callbacks and lazily built helper objects that the data
 * presenter uses for scrolling, selection, theming, undo, data binding and view switching.
 * Property changes arrive through static callbacks that turn the target into a DataPresenterBase
 * and then update instance state: cached modes, dirty flags, the shared wrapper collection and the
 * items panel. The raw data source is reshaped by CoerceDataSourceInternal. List sources are
 * flattened, non-enumerables become null, and a one-item list whose object exposes only enumerable
 * properties is swapped for its child lists. Many internal getters build their helper on first
 * read and return the same instance afterwards, so callers can use them in any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Threading;
using Infragistics.Windows;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Reporting;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Themes;
using Infragistics.Windows.Virtualization;

namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// Provides auto-generating editing and data entry functionality for a collection of objects or DataTables.
    /// </summary>
    public abstract partial class DataPresenterBase : IGControlBase
                                                    , IResizeHost
                                                    , ISelectionHost
                                                    , ICommandHost
                                                    , IDeferredScrollHost
                                                    , IViewPanelInfo
                                                    , IAutoResizeHost
                                                    , IWeakEventListener
                                                    , Infragistics.Controls.ISupportScrollHelper
                                                    , IEmbeddedVisualPaginatorFactory
                                                    , Infragistics.Windows.DataSources.IAsyncPagingDataSourceConsumer
                                                    , IComplexFocusableControl
    {
        #region Memebers
		#region Private Members

        #region Action

        #region OnRecordContainerRetentionModeChanged Private Method

        /// <summary>
        /// The new mode is cached in a field, and deactivated containers are dropped in two cases:
        /// when leaving RetainDeactivatedContainersPermanently, or when entering
        /// DiscardDeactivatedContainers. For example, going from permanent retention to any other
        /// mode clears the pool, and so does going from any mode to discard. A switch between two
        /// other modes leaves the pool as it is.
        /// </summary>
        private static void OnRecordContainerRetentionModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            DataPresenterBase dp = target as DataPresenterBase;
            if (dp != null)
            {
                // The old mode comes from the cached field rather than from e.OldValue, so the
                // comparison uses whatever this class last recorded.
                RecordContainerRetentionMode oldMode = dp._cachedRecordContainerRetentionMode;
                dp._cachedRecordContainerRetentionMode = (RecordContainerRetentionMode)e.NewValue;

                // Either condition alone is enough to clear the pool.
                if (oldMode == RecordContainerRetentionMode.RetainDeactivatedContainersPermanently ||
                    dp._cachedRecordContainerRetentionMode == RecordContainerRetentionMode.DiscardDeactivatedContainers)
                {
                    // Only a RecyclingItemsPanel has a pool to empty. Any other panel type, or a
                    // null CurrentPanel (no record list control yet), skips the cleanup.
                    if (dp.CurrentPanel is RecyclingItemsPanel panel)
                        panel.RemoveAllDeactivatedContainers();
                }
            }
        }

        #endregion //OnRecordContainerRetentionModeChanged Private Method

        #region RecordContainerRetentionMode

        public RecordContainerRetentionMode RecordContainerRetentionMode
        {
            get { return (RecordContainerRetentionMode)this.GetValue(RecordContainerRetentionModeProperty); }
            set { this.SetValue(RecordContainerRetentionModeProperty, value); }
        }

        #endregion //RecordContainerRetentionMode

        #region ScrollBehaviorOnListChange

        [Description("Determines the scroll position behavior when records are added or removed before the current records in view.")]
        [Category("Behavior")]
        public ScrollBehaviorOnListChange ScrollBehaviorOnListChange
        {
            get { return (ScrollBehaviorOnListChange)this.GetValue(ScrollBehaviorOnListChangeProperty); }
            set { this.SetValue(ScrollBehaviorOnListChangeProperty, value); }
        }

        #endregion //ScrollBehaviorOnListChange

        #region ScrollInfo

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IScrollInfo ScrollInfo
        {
            // The getter delegates to the root record list control on every read and caches
            // nothing, so it returns null until that control exists.
            get
            {
                if (_rootRecordListControl != null)
                    return _rootRecordListControl.ScrollInfo;

                return null;
            }
        }

        #endregion //ScrollInfo

        #region OnScrollingModeChanged Private Method

        /// <summary>
        /// Any value outside the declared ScrollingMode members throws instead of returning false.
        /// A cast such as (ScrollingMode)99 therefore fails with an ArgumentException that carries
        /// no message, and validation never returns false.
        /// </summary>
        private static bool OnValidateScrollingMode(object value)
        {
            if (!Enum.IsDefined(typeof(ScrollingMode), value))
                throw new ArgumentException();

            return true;
        }

        #endregion //OnScrollingModeChanged Private Method

        #region ScrollingMode

        public ScrollingMode ScrollingMode
        {
            get { return (ScrollingMode)this.GetValue(ScrollingModeProperty); }
            set { this.SetValue(ScrollingModeProperty, value); }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeScrollingMode()
        {
            // Only a value stored locally on this element, which includes a binding set directly
            // on it, counts as serializable. A value from a style or from the default does not.
            return this.ReadLocalValue(ScrollingModeProperty) != DependencyProperty.UnsetValue;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetScrollingMode()
        {
            // Clearing the local value lets the property fall back to styles or the default, so
            // ShouldSerializeScrollingMode reports false again afterwards.
            this.ClearValue(ScrollingModeProperty);
        }

        #endregion //ScrollingMode

        #region OnSelectedDataItemChanged Private Method

        /// <summary>
        /// The _isSettingSelectedDataItems check skips the callback while the class itself is
        /// writing the selected-item properties. Without it, an internal write would loop back into
        /// SetSelectedDataItemsExternal.
        /// </summary>
        private static void OnSelectedDataItemChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            DataPresenterBase dp = target as DataPresenterBase;
            if (dp != null && dp._isSettingSelectedDataItems == false)
            {
                // A null item is passed as a null array, not as an array holding null. Clearing
                // SelectedDataItem therefore reaches the sync the same way as clearing
                // SelectedDataItems.
                try
                {
                    // The marker names SelectedDataItemProperty as the property being applied. It
                    // lasts only while SetSelectedDataItemsExternal runs, and the finally block
                    // resets it even if the sync throws.
                    dp._lastSelectedDataItemPropertySet = SelectedDataItemProperty;

                    // Setting the item and syncing the selected records is handled inside this method.
                    dp.SetSelectedDataItemsExternal(e.NewValue == null ? null : new object[] { e.NewValue });
                }
                finally
                {
                    // Resetting here keeps later, unrelated changes from being tied to this
                    // property.
                    dp._lastSelectedDataItemPropertySet = null;
                }
            }
        }

        #endregion //OnSelectedDataItemChanged Private Method

        #region SelectedDataItem

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public object SelectedDataItem
        {
            get { return this.GetValue(SelectedDataItemProperty); }
            set { this.SetValue(SelectedDataItemProperty, value); }
        }

        #endregion //SelectedDataItem

        #region OnSelectedDataItemsChanged Private Method

        /// <summary>
        /// This mirrors the single-item callback for the array property, with the same reentrancy
        /// guard and the same marker cleared in finally.
        /// </summary>
        private static void OnSelectedDataItemsChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {

            DataPresenterBase dp = target as DataPresenterBase;
            if (dp != null && dp._isSettingSelectedDataItems == false)
            {
                try
                {
                    // The new value reaches the sync through an as-cast, so anything that is not
                    // an object[] arrives as null, just like a cleared value.
                    dp._lastSelectedDataItemPropertySet = SelectedDataItemsProperty;

                    // Setting the items and syncing the selected records is handled inside this method.
                    dp.SetSelectedDataItemsExternal(e.NewValue as object[]);
                }
                finally
                {
                    dp._lastSelectedDataItemPropertySet = null;
                }
            }
        }

        #endregion //OnSelectedDataItemsChanged Private Method

        #region SelectedDataItems

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object[] SelectedDataItems
        {
            // The direct cast requires the stored value to be an object[] or null. Any other
            // stored type throws InvalidCastException on read.
            get { return (object[])this.GetValue(SelectedDataItemsProperty); }
            set { this.SetValue(SelectedDataItemsProperty, value); }
        }

        #endregion //SelectedDataItems

        #region SelectedDataItemsScope

        public SelectedDataItemsScope SelectedDataItemsScope
        {
            get { return (SelectedDataItemsScope)this.GetValue(SelectedDataItemsScopeProperty); }
            set { this.SetValue(SelectedDataItemsScopeProperty, value); }
        }

        #endregion //SelectedDataItemsScope

        #region SelectedItems

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SelectedItemHolder SelectedItems
        {
            get
            {
                // The holder is created on the first read with a reference to this presenter and
                // reused on later reads, so callers share one instance.
                if (_selectedItems == null)
                    _selectedItems = new SelectedItemHolder(this);

                return _selectedItems;
            }
        }

        #endregion //SelectedItems

        #region SelectionStrategyFilter

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal ISelectionStrategyFilter SelectionStrategyFilter
        {
            get { return _selectionStrategyFilter; }
            set { _selectionStrategyFilter = value; }
        }

        #endregion //SelectionStrategyFilter

        #region SortRecordsByDataType

        [Bindable(true)]
        [DefaultValue(false)]
        public bool SortRecordsByDataType
        {
            get { return (bool)this.GetValue(SortRecordsByDataTypeProperty); }
            set { this.SetValue(SortRecordsByDataTypeProperty, value); }
        }

        #endregion //SortRecordsByDataType

        #region OnSummaryCellContainerGenerationModeChanged Private Method

        /// <summary>
        /// The direct cast relies on the callback being attached only to DataPresenterBase
        /// instances. Every change, whatever the old and new modes, invalidates the generated
        /// styles with the flags (true, false).
        /// </summary>
        private static void OnSummaryCellContainerGenerationModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataPresenterBase dp = (DataPresenterBase)d;
            dp.InvalidateGeneratedStyles(true, false);
        }

        #endregion //OnSummaryCellContainerGenerationModeChanged Private Method

        #region SummaryCellContainerGenerationMode

        public CellContainerGenerationMode SummaryCellContainerGenerationMode
        {
            get { return (CellContainerGenerationMode)this.GetValue(SummaryCellContainerGenerationModeProperty); }
            set { this.SetValue(SummaryCellContainerGenerationModeProperty, value); }
        }

        #endregion //SummaryCellContainerGenerationMode

        #region SuppressAutoActivationOnRecordDeletion

        public bool SuppressAutoActivationOnRecordDeletion
        {
            get { return (bool)this.GetValue(SuppressAutoActivationOnRecordDeletionProperty); }
            set { this.SetValue(SuppressAutoActivationOnRecordDeletionProperty, value); }
        }

        #endregion //SuppressAutoActivationOnRecordDeletion

        #region SuppressedEvents

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ObservableCollection<RoutedEventWrapper> SuppressedEvents
        {
            get
            {
                // The SuppressedEventsCollection owner is created on first read, and the getter
                // hands out only its inner Collection. Callers therefore edit the observable
                // collection, and designer serialization writes its contents because of the
                // Content visibility.
                if (_suppressedEvents == null)
                    _suppressedEvents = new SuppressedEventsCollection(this);

                return _suppressedEvents.Collection;
            }
        }

        #endregion //SuppressedEvents

        #region OnThemeChanged Private Method

        /// <summary>
        /// The resource set, style cache, merged cells and layout version counters are reset before
        /// layout is forced and before the routed ThemeChanged event is raised, so nothing measured
        /// afterwards uses values from the previous theme.
        /// </summary>
        private static void OnThemeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            DataPresenterBase dp = target as DataPresenterBase;
            string newThemeName = (string)e.NewValue;

            // Get the data grid theme resourceset here
            if (newThemeName != null && newThemeName.Length > 0)
            {
                // The resource set for a non-empty theme name is looked up once per change and
                // kept on the instance.
                dp._themeRegistered_DP_ResourceSet = ThemeManager.GetResourceSet(newThemeName, DataPresenterResourceSet<DataPresenterGeneric.Locator>.Location.Grouping);
            }
            else
            {
                // A null name and an empty name are handled the same way: no theme-specific
                // resource set is kept.
                dp._themeRegistered_DP_ResourceSet = null;
            }

            dp.ClearPendingActiveRecordPresenter();

            // Implicit styles cache things like locator keys to resources
            // so the style cache has to be cleared
            dp.ClearStyleCache();

            // Also need to retry the merged cell map since grid-level implicit styles may have
            // changed
            dp.ClearMergedCells();

            // Also need to bump the field layout version counters since they are being
            // used for caching implicit styles
            dp.FieldLayouts.BumpLayoutVersions();

            // Force a remeasure and update
            dp.InvalidateMeasure();
            // A synchronous UpdateLayout is forced only after initialization. Before that, the
            // InvalidateMeasure call above is enough and layout runs in its normal pass.
            if (dp.IsInitialized)
                dp.UpdateLayout();

            //Also measure appropriate view
            if (dp.CurrentPanel != null)
            {
                // The panel is invalidated on its own because WPF does not pass measure
                // invalidation down from a parent to its children.
                dp.CurrentPanel.InvalidateMeasure();
            }

            // The routed event is raised last, so handlers run after the caches are cleared and
            // layout has been refreshed with the new theme.
            dp.OnThemeChanged((string)e.OldValue, (string)e.NewValue);
        }

        #endregion //OnThemeChanged Private Method

        #region Theme

        [Bindable(true)]
        [DefaultValue((string)null)]
        [TypeConverter(typeof(Infragistics.Windows.Themes.Internal.DataPresenterThemeTypeConverter))]
        public string Theme
        {
            get { return (string)this.GetValue(ThemeProperty); }
            set { this.SetValue(ThemeProperty, value); }
        }

        /// <summary>
        /// The routed event is built and raised here, so an override that skips the base call also
        /// stops ThemeChanged from being raised.
        /// </summary>
        protected virtual void OnThemeChanged(string previousValue, string currentValue)
        {
            RoutedPropertyChangedEventArgs<string> args = new RoutedPropertyChangedEventArgs<string>(previousValue, currentValue);
            args.RoutedEvent = ThemeChangedEvent;
            args.Source = this;
            this.RaiseEventHelper(args);
        }

        /// <summary>
        /// The event has no backing delegate field. Handlers are kept by the routed event system
        /// under ThemeChangedEvent, which is what OnThemeChanged raises.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<string> ThemeChanged
        {
            add { this.AddHandler(ThemeChangedEvent, value); }
            remove { this.RemoveHandler(ThemeChangedEvent, value); }
        }

        #endregion //Theme

        #region UndoLimit

        /// <summary>
        /// Only a history that already exists gets the new limit. If _history has not been created,
        /// nothing is applied here, because the History getter builds it from the presenter alone.
        /// </summary>
        private static void OnUndoLimitChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataPresenterBase dp = (DataPresenterBase)d;

            if (dp._history != null)
                dp._history.UndoLimit = (int)e.NewValue;
        }

        [Bindable(true)]
        public int UndoLimit
        {
            get { return (int)this.GetValue(UndoLimitProperty); }
            set { this.SetValue(UndoLimitProperty, value); }
        }

        #endregion //UndoLimit

        #region UpdateMode

        [Bindable(true)]
        [DefaultValue(Infragistics.Windows.DataPresenter.UpdateMode.OnRecordChangeOrLostFocus)]
        public UpdateMode UpdateMode
        {
            get { return (UpdateMode)this.GetValue(UpdateModeProperty); }
            set { this.SetValue(UpdateModeProperty, value); }
        }

        #endregion //UpdateMode

        #region OnViewableRecordsChanged Private Method

        /// <summary>
        /// The PropertyChanged subscription moves from the old collection to the new one. Only the
        /// current collection can then mark the overall scroll count dirty, and a replaced
        /// collection keeps no handler pointing back at this presenter.
        /// </summary>
        private static void OnViewableRecordsChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            DataPresenterBase dp = target as DataPresenterBase;
            if (dp != null)
            {
                ViewableRecordCollection oldViewableRecords = e.OldValue as ViewableRecordCollection;
                if (oldViewableRecords != null)
                {
                    oldViewableRecords.PropertyChanged -= new PropertyChangedEventHandler(dp.OnViewableRecordsPropertyChanged);
                }

                ViewableRecordCollection newViewableRecords = e.NewValue as ViewableRecordCollection;

                if (newViewableRecords != null)
                {
                    newViewableRecords.PropertyChanged += new PropertyChangedEventHandler(dp.OnViewableRecordsPropertyChanged);
                    // The cached overall scroll count is marked dirty in both branches. Losing the
                    // collection also resets the overall scroll position to 0, because there are
                    // no records left to scroll through.
                    dp._cachedOverallScrollCountDirty = true;
                }
                else
                {
                    dp._cachedOverallScrollCountDirty = true;
                    dp._overallScrollPosition = 0;
                }
            }
        }
        /// <summary>
        /// Only ScrollCount changes are handled. Every other property name on the collection is
        /// ignored.
        /// </summary>
        private void OnViewableRecordsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ScrollCount")
            {
                // We shouldn't defer the bumping because our cached value would be out of date.
                _cachedOverallScrollCountDirty = true;

                // This event won't be raised in a synchronous scrollable area
                // so we need to bump this and invalidate the scroll bars directly.
                if (this.IsSynchronousControl)
                {
                    // A synchronous control bumps the version right away and returns, so it never
                    // queues a dispatcher operation.
                    this.BumpScrollableRecordCountVersion();
                    return;
                }

                // While an operation is pending (the field is non-null), no second one is queued,
                // and later ScrollCount changes only set the dirty flag. For example, three
                // changes in quick succession queue a single bump at Input priority.
                if (_bumpScrollCountOperation == null)
                {
                    _bumpScrollCountOperation = base.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                        (GridUtilities.MethodDelegate)BumpScrollableRecordCountVersion);
                }
            }
        }
        #endregion //OnViewableRecordsChanged Private Method

        #region ViewableRecords

        [Bindable(true)]
        [ReadOnly(true)]
        [Browsable(false)]
        public ViewableRecordCollection ViewableRecords
        {
            get
            {
                // The first read stores the record manager's collection through
                // ViewableRecordsPropertyKey, because the public property is read-only. Later
                // reads return the stored instance.
                ViewableRecordCollection viewableRecords = (ViewableRecordCollection)this.GetValue(ViewableRecordsProperty);

                if (viewableRecords == null)
                {
                    viewableRecords = this.RecordManager.ViewableRecords;
                    this.SetValue(ViewableRecordsPropertyKey, viewableRecords);
                }

                // Until the record manager's data source is initialized, each read also runs
                // VerifyRecordManagerDataSource, so this getter can do more work than returning a
                // collection.
                if (!_isRecordManagerDataSourceInitialized)
                    this.VerifyRecordManagerDataSource();

                return viewableRecords;
            }
        }

        #endregion //ViewableRecords

        #region OnDataPresenterChanged Private Method

        private static void OnDataPresenterChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
        }

        #endregion //OnDataPresenterChanged Private Method

        #region OnDataSourceInternalChanged Private Method

        /// <summary>
        /// Every change to the coerced data source is checked again against the current view
        /// through VerifyDataSourceWithView.
        /// </summary>
        private static void OnDataSourceInternalChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            DataPresenterBase grid = target as DataPresenterBase;

            if (grid != null)
                grid.VerifyDataSourceWithView();
        }
        #endregion //OnDataSourceInternalChanged Private Method

        #endregion //Action

        #region CoerceDataSourceInternal Private Method

        /// <summary>
        /// Turns whatever was assigned into the enumerable the presenter shows. A list source
        /// becomes its list, and a non-enumerable becomes null after the root list is unwired. A
        /// one-item list whose object is itself enumerable yields that object, unless it is a
        /// string or XmlNode. A one-item ITypedList whose item properties are all enumerable yields
        /// one child list or a reconciled collection of wrappers. Everything else is returned
        /// unchanged.
        /// </summary>
        private static object CoerceDataSourceInternal(DependencyObject target, object value)
        {
            DataPresenterBase grid = target as DataPresenterBase;

            // When the target is not a data presenter, the value is returned untouched.
            if (grid == null)
                return value;

            // Try and flatten the result. A list source (e.g. a DataTable) is
            // replaced by the IList it returns.
            IListSource sourceValue = value as IListSource;

            if (null != sourceValue)
            {
                // Can't return null, because the source might return an empty list and
                // we don't want to view that as 'resetting' the control.
                value = sourceValue.GetList();
            }

            IEnumerable ienSource = value as IEnumerable;

            // We can return early if the value is not an IEnumerable.
            if (ienSource == null)
            {
                // Before null is returned, any root list earlier wired by WireDataSourceRootList
                // is unwired, so switching to a non-enumerable value leaves no root list hooked.
                grid.UnwireDataSourceRootList();
                return null;
            }

            // If the source consists of a single generic object that is not IEnumerable
            // we should display that object's IEnumerable properties as it's child lists.
            // If the list implements ITypedList we can enumerate the object's properties
            // such that we can work with IEnumerables that are created on demand.
            IList list = ienSource as IList;

            // Enumerables that are not IList, and lists whose Count is anything but 1 (including
            // empty lists), skip this block and are returned as they are.
            if (list != null)
            {
                if (list.Count == 1) // if there is only one object we may have to enum
                                     // its properties to find IEnumerables
                {
                    // The list is wired before its item is inspected, so it stays wired whichever
                    // branch returns below.
                    grid.WireDataSourceRootList(list);

                    // if the object is not an IEnumerable then we have to see if we can
                    // enumerate it's ITypedList properties to display a hierarchical
                    // meta data object
                    object source = list[0];

                    // A null single item falls through to the final return of the list. For
                    // example, a list holding one string returns the list, while a list holding
                    // one List<int> returns that inner List<int>.
                    if (source != null)
                    {
                        // let through things that are IEnumerables
                        if (source is IEnumerable)
                        {
                            // strings and XmlNodes are treated as single items
                            // so return the list itself
                            if (source is string || source is System.Xml.XmlNode)
                                return ienSource;

                            // Return the child enumerable itself so the datasource
                            // doesn't get enumerated twice
                            return source;
                        }

                        // we only want to do the following if the list is a single object
                        // collection that implements ITypedList such that 
                        // we can get it's properties
                        ITypedList typedList = list as ITypedList;

                        // Only a list that also implements ITypedList is examined further. A plain
                        // IList holding one non-enumerable object is returned unchanged.
                        if (typedList != null)
                        {
                            // get the propertyDescriptore collection from the ITypedList interface
                            PropertyDescriptorCollection itemProps = typedList.GetItemProperties(null);

                            // GetItemProperties(null) asks for the properties of the list's items,
                            // not those of a nested child list.
                            if (itemProps != null)
                            {
                                int count = itemProps.Count;

                                // If the object has no properties
                                // we should just return the ITypedList itself.
                                if (count == 0)
                                    return typedList;

                                // iterate all the itemProperties to see if we need to handle this
                                // special case
                                bool valid = true;

                                // The scan stops at the first property that is a string, an
                                // XmlNode or not IEnumerable. For example, Orders (List<Order>)
                                // passes but Name (string) fails, so the list itself is returned.
                                for (int i = 0; i < count; i++)
                                {
                                    Type t = itemProps[i].PropertyType;

                                    // If any one of the properites are either a string,
                                    // XmlNode or doesn't support IEnumerable we know we don't
                                    // need to do anything.
                                    if (t == typeof(string) ||
                                        t == typeof(System.Xml.XmlNode) ||
                                        !typeof(IEnumerable).IsAssignableFrom(t))
                                    {
                                        valid = false;
                                        break;
                                    }
                                }

                                // Only reached when every property type is a non-string,
                                // non-XmlNode IEnumerable. One such property returns its value
                                // directly. Two or more lead to the shared wrapper collection
                                // being reconciled.
                                if (valid)
                                {
                                    // if there is only one property there will only be one child
                                    // list so just return the value of the one endumerable
                                    // property
                                    if (count == 1)
                                        return itemProps[0].GetValue(source);

                                    // if there are multiple child list that need to be displayed
                                    // under the source we can create an IList of wrappers around
                                    // each of these IEnumerables
                                    List<EnumerableObjectWrapper> itemWrappersToRemove = null;
                                    // origCount records how many wrappers existed before this
                                    // pass. New wrappers are only appended after them, so the
                                    // removal loop only has to search the first origCount slots of
                                    // the live collection.
                                    int origCount = 0;

                                    // The wrapper collection lives on the presenter and is changed
                                    // in place. Every multi-property coercion returns the same
                                    // ObservableCollection instance, and listeners see adds,
                                    // removes and moves instead of a replaced source.
                                    if (grid._dataSourceRootChildListWrappers == null)
                                    {
                                        grid._dataSourceRootChildListWrappers = new ObservableCollection<EnumerableObjectWrapper>();
                                    }
                                    else
                                    {
                                        if (grid._dataSourceRootChildListWrappers.Count > 0)
                                        {
                                            // This is a snapshot of the wrappers from the last
                                            // pass. Entries matched below are removed from it, so
                                            // whatever remains belongs to child lists that are
                                            // gone.
                                            itemWrappersToRemove = new List<EnumerableObjectWrapper>(grid._dataSourceRootChildListWrappers);
                                            origCount = itemWrappersToRemove.Count;
                                        }
                                    }


                                    for (int i = 0; i < count; i++)
                                    {
                                        PropertyDescriptor prop = itemProps[i];

                                        // Each child list is read through its descriptor. A value
                                        // that is null or not IEnumerable gets no wrapper, which
                                        // can leave fewer wrappers than properties.
                                        IEnumerable items = prop.GetValue(source) as IEnumerable;

                                        // With no earlier wrappers, every non-null child list
                                        // simply gets a new wrapper.
                                        if (null != itemWrappersToRemove && itemWrappersToRemove.Count > 0)
                                        {
                                            bool itemFound = false;
                                            DataView dataView = items as DataView;

                                            for (int j = 0; j < itemWrappersToRemove.Count; j++)
                                            {
                                                // Use object.Equals when comparing DataViews.
                                                IEnumerable wrapperItems = itemWrappersToRemove[j].Items;
                                                DataView dataViewCurrentWrapper = wrapperItems as DataView;
                                                // A wrapper matches when it holds the same
                                                // reference, or when both values are DataViews that
                                                // DataView.Equals considers equal. A fresh DataView
                                                // over the same table can therefore keep the
                                                // existing wrapper.
                                                if (items == wrapperItems || (dataView != null && dataView.Equals(dataViewCurrentWrapper)))
                                                {
                                                    itemFound = true;

                                                    // Removing the match from the snapshot stops one
                                                    // wrapper from matching two properties and keeps it
                                                    // off the removal list.
                                                    itemWrappersToRemove.RemoveAt(j);
                                                    break;
                                                }
                                            }

                                            // A matched child list keeps its existing wrapper and
                                            // is not appended a second time.
                                            if (itemFound)
                                                continue;
                                        }

                                        // An unmatched child list gets a new wrapper named after
                                        // its property and is appended at the end.
                                        if (items != null)
                                            grid._dataSourceRootChildListWrappers.Add(new EnumerableObjectWrapper(items, prop.Name));
                                        
                                    }

                                    // Wrappers left in the snapshot no longer match any property,
                                    // so they are found by reference among the first origCount
                                    // entries and removed from the live collection.
                                    if (itemWrappersToRemove != null && itemWrappersToRemove.Count > 0)
                                    {
                                        for (int i = 0; i < itemWrappersToRemove.Count; i++)
                                        {
                                            EnumerableObjectWrapper wrapper = itemWrappersToRemove[i];

                                            for (int j = 0; j < origCount; j++)
                                            {
                                                if (wrapper == grid._dataSourceRootChildListWrappers[j])
                                                {
                                                    grid._dataSourceRootChildListWrappers.RemoveAt(j);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    
                                    // Preserve the order of the list.
                                    if (count == grid._dataSourceRootChildListWrappers.Count)
                                    {
                                        // The order pass runs only when the wrapper count equals
                                        // the property count. Slot i is compared with property i,
                                        // and on a mismatch slots i+1 to count-1 are searched and
                                        // the matching wrapper is moved to i. For example,
                                        // properties A, B, C with wrappers [A, C, B]: at i=1, C is
                                        // not B, B is found at slot 2 and moved, giving [A, B, C].
                                        for (int i = 0; i < count; i++)
                                        {
                                            PropertyDescriptor prop = itemProps[i];

                                            // The property values are read again here, so each
                                            // descriptor's GetValue runs a second time during
                                            // reordering.
                                            IEnumerable items = prop.GetValue(source) as IEnumerable;

                                            // Use object.Equals when comparing DataViews.
                                            DataView dataView = items as DataView;
                                            IEnumerable itemsCurrentWrapper = grid._dataSourceRootChildListWrappers[i].Items;
                                            DataView dataViewCurrentWrapper = itemsCurrentWrapper as DataView;

                                            // The same reference-or-DataView equality used above
                                            // decides whether slot i already holds the right
                                            // wrapper.
                                            if (items != itemsCurrentWrapper &&
                                                (dataView == null || !dataView.Equals(dataViewCurrentWrapper)) )
                                            {
                                                // It appears that the order was rearranged so
                                                // try to find the property that corresponds to the
                                                // wrapper and reinsert the wrapper at its new position
                                                for (int j = i + 1; j < count; j++)
                                                {
                                                    EnumerableObjectWrapper pw = grid._dataSourceRootChildListWrappers[j];
                                                    itemsCurrentWrapper = pw.Items;
                                                    
                                                    dataViewCurrentWrapper = itemsCurrentWrapper as DataView;

                                                    if (items == itemsCurrentWrapper ||
                                                        (dataView != null && dataView.Equals(dataViewCurrentWrapper)))
                                                    {
                                                        grid._dataSourceRootChildListWrappers.RemoveAt(j);
                                                        grid._dataSourceRootChildListWrappers.Insert(i, pw);
                                                        break;
                                                    }

                                                }
                                            }
                                            
                                        }
                                    }
                                    
                                    // The shared wrapper collection becomes the data source, with
                                    // one wrapped child list for each enumerable property of the
                                    // single source object.
                                    return grid._dataSourceRootChildListWrappers;
                                }
                            }
                        }
                    }
                }
            }

            // Reached by multi-item lists, non-IList enumerables and one-item lists whose object
            // did not qualify. The value returned is the one after any IListSource flattening.
            return ienSource;
        }
        #endregion //CoerceDataSourceInternal Private Method

        #region GetDataPresenter

        // Internal so the helper methods can find their associated grid.
        internal static DataPresenterBase GetDataPresenter(DependencyObject d)
        {
            
            // Helpers call this on an element to find its presenter. The explicit cast requires
            // the stored value to be a DataPresenterBase or null.
            return (DataPresenterBase)d.GetValue(DataPresenterProperty);
        }

        #endregion //GetDataPresenter	
    
        #region SetDataPresenter

        // Internal so the helper methods can find their associated grid.
        internal static void SetDataPresenter(DependencyObject d, DataPresenterBase value)
        {
            
            // Stores the presenter as a local value on d, which GetDataPresenter then reads back.
            d.SetValue(DataPresenterProperty, value);
        }

        #endregion //SetDataPresenter	
    
		#endregion //Private Members

		#region Protected Members

        #region AllRecordsAutoSizeMaxDepth

        /// <summary>
        /// A cached value below -1 means the cache is invalid. The getter then starts from -1 and
        /// takes the largest MaxRecordManagerDepth among layouts with all-records auto-size fields.
        /// For example, depths 0 and 2 where only the depth-2 layout qualifies give 2. With no
        /// qualifying layout, -1 stays cached because -1 is not below -1.
        /// </summary>
        internal int AllRecordsAutoSizeMaxDepth
        {
            get
            {
                if (_allRecordsAutoSizeMaxDepth < -1)
                {
                    _allRecordsAutoSizeMaxDepth = -1;

                    foreach (FieldLayout fieldLayout in _fieldLayouts)
                    {
                        if (fieldLayout.AutoSizeInfo.HasAllRecordFields)
                            _allRecordsAutoSizeMaxDepth = Math.Max(_allRecordsAutoSizeMaxDepth, fieldLayout.MaxRecordManagerDepth);
                    }
                }

                return _allRecordsAutoSizeMaxDepth;
            }
        }

        #endregion //AllRecordsAutoSizeMaxDepth

        #region AsyncPagingDataSource

        /// <summary>
        /// This is non-null only when the coerced data source itself implements
        /// IAsyncPagingDataSource. It is cast again on every read and never cached.
        /// </summary>
        internal Infragistics.Windows.DataSources.IAsyncPagingDataSource AsyncPagingDataSource
        {
            get { return this.DataSourceInternal as Infragistics.Windows.DataSources.IAsyncPagingDataSource; }
        }

        #endregion //AsyncPagingDataSource

        #region AlternateIndexOrderVersion

        internal int AlternateIndexOrderVersion
        {
            get { return _alternateIndexOrderVersion; }
        }

        #endregion //AlternateIndexOrderVersion

        #region ClipboardOperationInfo

        internal ClipboardOperationInfo ClipboardOperationInfo
        {
            get
            {
                // Built on first read with a reference to this presenter and then reused.
                if (_clipboardOperationInfo == null)
                    _clipboardOperationInfo = new ClipboardOperationInfo(this);

                return _clipboardOperationInfo;
            }
        }

        #endregion //ClipboardOperationInfo

        #region CommandsBeingExecuted

        internal int CommandsBeingExecuted
        {
            get { return _commandsBeingExecuted; }
        }

        #endregion //CommandsBeingExecuted

        #region CommandsInternal

        internal CommandsBase CommandsInternal
        {
            get { return this.Commands; }
        }

        #endregion //CommandsInternal

        #region CurrentRecordListControl - Internal Method

        /// <summary>
        /// With no control yet, the getter initializes the record manager's data source and returns
        /// whatever that call leaves in the field, which may still be null. An existing control
        /// that sits in a Grid other than _dataAreaGrid is first removed from that Grid's children.
        /// </summary>
        internal RecordListControl CurrentRecordListControl
        {
            get 
            {
                if ( _currentRecordListControl == null )
                    this.InitializeRecordManagerDataSource();
                else
                {
                    // Only a Grid parent is checked. A control whose parent is some other panel
                    // type, or that is already in _dataAreaGrid, stays where it is.
                    Grid recordListControlContainer = _currentRecordListControl.Parent as Grid;

                    if (recordListControlContainer != null &&
                        recordListControlContainer != _dataAreaGrid)
                        recordListControlContainer.Children.Remove(_currentRecordListControl);
                } 
                
                return _currentRecordListControl; 
            }
        }

        #endregion //CurrentRecordListControl - Internal Method

        #region CurrentPanel - Internal Method

        internal Panel CurrentPanel
        {
            get 
            {
                // Without a record list control the result is null. Otherwise VerifyCurrentPanel
                // runs on every read and decides which panel is returned.
                if (_currentRecordListControl != null  )
                    return this.VerifyCurrentPanel();
                else
                    return null; 
            }
        }

        #endregion //CurrentPanel - Internal Method

        #region CurrentViewInternal

        internal ViewBase CurrentViewInternal
        {
            get { return _currentViewInternal; }
            set
            {
                // Assigning the view that is already current does nothing. Every step below runs
                // only on an actual change, including a change to null.
                if (value != _currentViewInternal)
                {
                    // Flag to indicate whether we had a current view internal
                    bool hadCurrentViewInternal = _currentViewInternal != null;

                    // The proxy for the previous view is disposed before the field changes, so
                    // only one proxy exists at a time and it belongs to the current view.
                    if (_viewEventProxy != null)
                    {
                        _viewEventProxy.Dispose();
                        _viewEventProxy = null;
                    }

                    _currentViewInternal = value;

                    if (value != null)
                    {
                        // A new proxy pairs the new view with this presenter. A null view leaves
                        // no proxy.
                        _viewEventProxy = new ViewBase.EventProxy(value, this);
                    }
                    // The teardown and rebuild below run only when an existing view is replaced.
                    // The first assignment from null skips them but still runs the layout
                    // notification and data source check that follow.
                    if (hadCurrentViewInternal)
                    {
                        // Edit mode is ended before the items host is cleared and the panel reset,
                        // so an editor does not outlive the panel it was in.
                        this.EditHelper.EndEditMode(false, true);


                        // The cached items panel is dropped before the scroll bar update, the host
                        // clear and the panel reinitialization that follow.
                        _itemsPanel = null;
                        this.UpdateScrollBarVisibility();
                        this.ClearItemsHost();

                        // Implicit styles cache things like locator keys to resources
                        // that are derived from the view type.
                        this.InvalidateFormatSettings();

                        // Called after ClearItemsHost so that it can
                        // clear out data areas that are now invalid.
                        this.ResetItemsPanel();

                        // Call InitializeItemsPanel to reinitialize everything based on the new view.
                        this.InitializeItemsPanel();

                        // clear any cached scrollable area counts in the default field layout
                        // so that we will reinitialize them correctly
                        if (this.DefaultFieldLayout != null)
                            this.DefaultFieldLayout.SetFieldLayoutInfo(null, false, false, null, null);

                        // whether a record expands depends on the view, so the scroll counts are taken again
                        ViewableRecordCollection viewableRecords = (ViewableRecordCollection)this.GetValue(ViewableRecordsProperty);

                        // The collection is read with GetValue instead of through the
                        // ViewableRecords getter, which would create a collection and verify the
                        // data source. Only a collection that already exists is marked dirty.
                        if (viewableRecords != null)
                            viewableRecords.DirtyScrollCount();

                        _cachedOverallScrollCountDirty = true;
                    }

                    // FieldLayoutsIfAllocated avoids creating layouts during a view switch. Each
                    // layout that already exists is told about the change, including on the first
                    // assignment.
                    FieldLayoutCollection fieldLayouts = this.FieldLayoutsIfAllocated;

                    if (fieldLayouts != null)
                    {
                        foreach (FieldLayout fieldLayout in fieldLayouts)
                        {
                            fieldLayout.OnCurrentViewChanged(false);
                        }
                    }

                    this.VerifyGroupByAreaLocation();

                    // When the Grid switches its view, we should nullify the _treeFilterManager if the new view is not TreeView.
                    if (_treeFilterManager != null && !IsTreeView)
                    {
                        // Besides stopping the filter manager, leaving a tree view resets the
                        // record manager's cached records. Staying in a tree view keeps both.
                        _treeFilterManager.Stop();
                        _treeFilterManager = null;

                        // The records are reset after the filter manager is stopped and released.
                        this.RecordManager.ClearCachedRecordsAndReset();
                    }

                    this.InitializeSpacingOnResizeController();

                    // Until the view is hooked up we won't recognize it. So we need to reverify the datasource
                    // after setting the view.
                    this.VerifyDataSourceWithView();
                }
            }
        }

        #endregion //CurrentViewInternal

        #region CustomizationsManager

        internal CustomizationsManager CustomizationsManager
        {
            get
            {
                if (_customizationsManager == null)
                    _customizationsManager = new CustomizationsManager(this);

                return _customizationsManager;
            }
        }

        #endregion //CustomizationsManager

        #region DataSourceInternal

        internal object DataSourceInternal
        {
            get { return this.GetValue(DataSourceInternalProperty); }
        }

        #endregion //DataSourceInternal

        #region DefaultConverterCulture - Internal Property

        internal CultureInfo DefaultConverterCulture
        {
            get
            {
                // The culture is resolved once through GetNonNeutralCulture and cached. This
                // getter never resets it, so later culture changes on the element are not picked
                // up here.
                if (_defaultConverterCulture == null)
                    _defaultConverterCulture = Infragistics.Windows.Utilities.GetNonNeutralCulture(this);

                return _defaultConverterCulture;
            }
        }

        #endregion //DefaultConverterCulture - Internal Property 

        #region DefaultConverterUICulture - Internal Method

        internal CultureInfo DefaultConverterUICulture
        {
            get
            {
                // The starting culture is the UI culture of whichever thread reads this first.
                // That value is then cached for the presenter's lifetime.
                if (_defaultConverterUICulture == null)
                    _defaultConverterUICulture = Infragistics.Windows.Utilities.GetNonNeutralCulture(this,
                        System.Threading.Thread.CurrentThread.CurrentUICulture);

                return _defaultConverterUICulture;
            }
        }

        #endregion //DefaultConverterUICulture - Internal Method

        #region EditHelper - Internal Method

        internal EditModeHelper EditHelper
        {
            get
            {
                // The edit helper is created lazily and shared. The view setter reaches it through
                // this getter, so a view switch can create it.
                if (_editHelper == null)
                    _editHelper = new EditModeHelper(this);

                return _editHelper;
            }
        }

        #endregion //EditHelper - Internal Method

        #region CellRaisedDataValueChanged
        // Since the binding mode is sometimes changed temporarily back to TwoWay, make sure we don't do
        // anything in the setter or getter here like we would with a normally dependency property that has
        // a property changed callback.
        internal Cell CellRaisedDataValueChanged 
        { 
            get 
            {
                return _cellRaisedDataValueChanged;
            }
            set
            {
                _cellRaisedDataValueChanged = value;
            }
        }
        #endregion //CellRaisedDataValueChanged
        
        #region ExportHelper - Internal Property
        internal ExportHelper ExportHelper
        {
            get
            {
                // Built on first read with a reference to this presenter and then reused.
                if (_exportHelper == null)
                    _exportHelper = new ExportHelper(this);

                return _exportHelper;
            }
        }
        #endregion //ExportHelper

        #region Field Layout Related

        internal bool HasAutoSizeAllRecordFields
        {
            // True only when the counter is positive. A count of zero, or a negative count, reads
            // as no layout with all-records auto-size fields.
            get { return _fieldLayoutAutoSizeAllRecordsCount > 0; }
        }

        internal int FieldLayoutAutoSizeRecordsInViewCount
        {
            get { return _fieldLayoutAutoSizeRecordsInViewCount; }
            set { _fieldLayoutAutoSizeRecordsInViewCount = value; }
        }

        internal int FieldLayoutAutoSizeViewableCount
        {
            get { return _fieldLayoutAutoSizeViewableCount; }
            set { _fieldLayoutAutoSizeViewableCount = value; }
        }

        internal bool HasFieldLayoutSettings
        {
            get
            {
                // This checks the backing field directly, so asking the question never creates
                // settings.
                return _x_FieldLayoutSettings != null;
            }
        }

        internal bool HasFieldLayouts
        {
            get
            {
                // Accessing the FieldLayouts property would cause a FieldLayout to be generated, which needs a valid
                // instance of the FieldLayoutSettings that may not be set yet. Instead we just
                // check the backing field.
                return _fieldLayouts != null;
            }
        }

        internal bool HasFieldSettings
        {
            get
            {
                return _x_FieldSettings != null;
            }
        }


        #endregion //Field Layout Related

        #region GridMeasureVersion

        private void BumpGridMeasureVersion()
        {
            // The stored version is read, cast to int and written back plus one, so bindings on
            // GridMeasureVersionProperty see a new value. For example, 4 becomes 5. At
            // int.MaxValue the unchecked addition wraps to int.MinValue.
            int version = (int)this.GetValue(GridMeasureVersionProperty);
            this.SetValue(GridMeasureVersionProperty, version + 1);
        }

        #endregion //GridMeasureVersion

        #region History

        internal DataPresenterHistory History
        {
            get
            {
                // Created lazily. A limit set through UndoLimit before this point is not pushed by
                // OnUndoLimitChanged, because _history was still null then.
                if (_history == null)
                    _history = new DataPresenterHistory(this);

                return _history;
            }
        }

        #endregion //History

        #region InternalCellPresenterStyleSelector

        internal StyleSelector InternalCellPresenterStyleSelector
        {
            get
            {
                // This and each style selector getter below build their selector on first read
                // with a reference to this presenter, then return the same instance on later
                // reads.
                if (_internalCellPresenterStyleSelector == null)
                    _internalCellPresenterStyleSelector = new DPCellPresenterStyleSelector(this);

                return _internalCellPresenterStyleSelector;
            }
        }

        #endregion //InternalCellPresenterStyleSelector

        #region InternalCellValuePresenterStyleSelector

        internal StyleSelector InternalCellValuePresenterStyleSelector
        {
            get
            {
                if (_internalCellValuePresenterStyleSelector == null)
                    _internalCellValuePresenterStyleSelector = new DPCellValuePresenterStyleSelector(this);

                return _internalCellValuePresenterStyleSelector;
            }
        }

        #endregion //InternalCellValuePresenterStyleSelector

        #region InternalEditorStyleSelector

        internal StyleSelector InternalEditorStyleSelector
        {
            get
            {
                if (_internalEditorStyleSelector == null)
                    _internalEditorStyleSelector = new DPEditorStyleSelector(this);

                return _internalEditorStyleSelector;
            }
        }

        #endregion //InternalEditorStyleSelector	

        #region InternalExpandedCellStyleSelector

        internal StyleSelector InternalExpandedCellStyleSelector
        {
            get
            {
                if (_internalExpandedCellStyleSelector == null)
                    _internalExpandedCellStyleSelector = new DPExpandedCellStyleSelector(this);

                return _internalExpandedCellStyleSelector;
            }
        }

        #endregion //InternalExpandedCellStyleSelector	

        #region InternalHeaderPresenterStyleSelector

        internal StyleSelector InternalHeaderPresenterStyleSelector
        {
            get
            {
                if (_internalHeaderPresenterStyleSelector == null)
                    _internalHeaderPresenterStyleSelector = new DPHeaderPresenterStyleSelector(this);

                return _internalHeaderPresenterStyleSelector;
            }
        }

        #endregion //InternalHeaderPresenterStyleSelector	

        #region InternalHeaderLabelAreaStyleSelector

        internal StyleSelector InternalHeaderLabelAreaStyleSelector
        {
            get
            {
                if (_internalHeaderLabelAreaStyleSelector == null)
                    _internalHeaderLabelAreaStyleSelector = new DPHeaderLabelAreaStyleSelector(this);

                return _internalHeaderLabelAreaStyleSelector;
            }
        }

        #endregion //InternalHeaderLabelAreaStyleSelector	

        #region InternalHeaderPrefixAreaStyleSelector

        internal StyleSelector InternalHeaderPrefixAreaStyleSelector
        {
            get
            {
                if (_internalHeaderPrefixAreaStyleSelector == null)
                    _internalHeaderPrefixAreaStyleSelector = new DPHeaderPrefixAreaStyleSelector(this);

                return _internalHeaderPrefixAreaStyleSelector;
            }
        }

        #endregion //InternalHeaderPrefixAreaStyleSelector	

        #region InternalMergedCellPresenterStyleSelector

        internal StyleSelector InternalMergedCellPresenterStyleSelector
        {
            get
            {
                if (_internalMergedCellPresenterStyleSelector == null)
                    _internalMergedCellPresenterStyleSelector = new DPMergedCellPresenterStyleSelector(this);

                return _internalMergedCellPresenterStyleSelector;
            }
        }

        #endregion //InternalMergedCellPresenterStyleSelector

        #region InternalLabelPresenterStyleSelector

        internal StyleSelector InternalLabelPresenterStyleSelector
        {
            get
            {
                if (_internalLabelPresenterStyleSelector == null)
                    _internalLabelPresenterStyleSelector = new DPLabelPresenterStyleSelector(this);

                return _internalLabelPresenterStyleSelector;
            }
        }

        #endregion //InternalLabelPresenterStyleSelector	

        #region InternalRecordCellAreaStyleSelector

        internal StyleSelector InternalRecordCellAreaStyleSelector
        {
            get
            {
                if (_internalRecordCellAreaStyleSelector == null)
                    _internalRecordCellAreaStyleSelector = new DPRecordCellAreaStyleSelector(this);

                return _internalRecordCellAreaStyleSelector;
            }
        }

        #endregion //InternalRecordCellAreaStyleSelector	

        #region InternalRecordStyleSelector

        internal StyleSelector InternalRecordStyleSelector
        {
            get
            {
                if (_internalRecordStyleSelector == null)
                    _internalRecordStyleSelector = new DPRecordPresenterStyleSelector(this);

                return _internalRecordStyleSelector;
            }
        }

        #endregion //InternalRecordStyleSelector

        #region InternalRecordSelectorStyleSelector

        internal StyleSelector InternalRecordSelectorStyleSelector
        {
            get
            {
                if (_internalRecordSelectorStyleSelector == null)
                    _internalRecordSelectorStyleSelector = new DPRecordSelectorStyleSelector(this);

                return _internalRecordSelectorStyleSelector;
            }
        }

        #endregion //InternalRecordSelectorStyleSelector	

        #region InternalRecordSelectorNumberStyleSelector

        internal StyleSelector InternalRecordSelectorNumberStyleSelector
        {
            get
            {
                if (_internalRecordSelectorNumberStyleSelector == null)
                    _internalRecordSelectorNumberStyleSelector = new DPRecordSelectorNumberStyleSelector(this);

                return _internalRecordSelectorNumberStyleSelector;
            }
        }

        #endregion //InternalRecordSelectorNumberStyleSelector	

        #region InternalRecords

        internal System.Collections.Generic.IList<Record> InternalRecords
        {
            // The cast requires the property to hold an IList<Record> or null. Nothing is created
            // or cached here.
            get { return (IList<Record>)this.GetValue(InternalRecordsProperty); }
        } 
        #endregion //InternalRecords

        #region IsExportControl
        /// <summary>
        /// The base presenter reports false. Derived classes may override this to return true.
        /// </summary>
        internal virtual bool IsExportControl
        {
            get { return false; }
        }
        #endregion //IsExportControl

		#endregion //Protected Members	
		
        #endregion //Memebers
    }
}
