/*
 * Builds and caches a hidden, fully measured template record presenter for one field layout, then
 * derives layout data from it. That data includes the cell and label placeholders, which fields'
 * cells, labels, filter cells and summaries may be virtualized, grid row and column definition
 * items, default cell sizes, and pixel offsets between the record, its cell panel and its nested
 * content. Most accessors call VerifyCache first: the first call builds everything through
 * InitializeCachedCellArea, and later calls rebuild the cell information when _cacheVersion has
 * moved past _verifiedCacheVersion. BumpCacheVersion and ReleaseCache invalidate the cache, and
 * several queries defer to the alignment field layout's cache when one is set. For report controls
 * it also sorts cell elements into report order and keeps a ReportLayoutInfo per horizontal
 * offset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Infragistics.Windows.DataPresenter.Internal
{
    #region TemplateDataRecordCache Class

    internal class TemplateDataRecordCache
    {
        #region Constants

        /// <summary>
        /// Sentinel size with both dimensions NaN, used by _templateGridSize to mean no template
        /// grid size has been read yet; ReleaseCache restores it.
        /// </summary>
        internal static readonly Size NaNSize = new Size(double.NaN, double.NaN);

        #endregion Constants

        #region Member Variables

        /// <summary>
        /// The field layout this cache belongs to; every derived value is computed from its
        /// template record, style generator and fields.
        /// </summary>
        private FieldLayout                             _fieldLayout;

        /// <summary>
        /// The hidden template presenters and the panels inside them; these are null until
        /// InitializeCachedCellArea runs and are nulled again by ReleaseCache. _lastCellArea being
        /// null is what VerifyCache and GetPlaceHolder treat as "not built yet".
        /// </summary>
        private DataRecordPresenter                     _lastRecordPresenter;
        private DataRecordCellArea                      _lastCellArea;
        private Panel                                   _lastCellPanel;
        private Panel                                   _lastLabelPanel;
        /// <summary>
        /// Placeholders from the cell panel, sorted by field order; a field's TemplateCellIndex is
        /// its position in this list, so GetCellPlaceHolder and GetPlaceHolder index straight into
        /// it.
        /// </summary>
        private List<CellPlaceholder>                   _cellPlaceHolders;

        /// <summary>
        /// Width and height of the generator's template grid, or NaNSize until
        /// InitializeGridDefinitionItems has found a template grid.
        /// </summary>
        private Size                                    _templateGridSize = NaNSize;

        /// <summary>
        /// Cell and label controls keyed by each field's element key, filled through
        /// CacheCellElement while a panel is verified; VerifyCellPanel clears the matching map
        /// before it refills it.
        /// </summary>
        private Dictionary<CellElementKey, Control>     _cellElements;
        private Dictionary<LabelElementKey, Control>    _labelElements;

        /// <summary>
        /// True while the template presenter is being built or re-verified; GetCellPresenterMargin
        /// and OnTemplateRecordTemplateChanged check it so they do not re-enter verification.
        /// </summary>
        private bool                                    _isInitializingCache;

        /// <summary>
        /// Fields split by whether their cell may be virtualized; InitializeCellInfo rebuilds both
        /// lists together and sorts them by IndexForCompare.
        /// </summary>
        private List<FieldItem>                         _virtualizedCellFields;
        private List<FieldItem>                         _unVirtualizedCellFields;

        private List<FieldItem>                         _virtualizedFilterCellFields;
        private List<FieldItem>                         _unVirtualizedFilterCellFields;
        /// <summary>
        /// Maps a filter cell element key to the one virtualized-cell field whose filter cell
        /// stands for every field sharing that key when the filter row is measured.
        /// </summary>
        private Dictionary<FilterCellElementKey, FieldItem> _filterCellFieldMap;

        private List<FieldItem>                         _virtualizedLabelFields;
        private List<FieldItem>                         _unVirtualizedLabelFields;

        // these are filled in lazily through the relevant properties but
        // are not supposed to change while the template is being used, and
        // as such once they are initialized they are only cleared if the
        // template changes. we are caching these to avoid creating multiple
        // lists of items every time the property is called
        //
        private List<GridDefinitionLayoutItem>          _rowLayoutItems;
        private List<GridDefinitionLayoutItem>          _colLayoutItems;
        private Dictionary<FieldItem, Size>             _gridDefinitionSizes;
        private List<FieldItem>                         _allFields;

        /// <summary>
        /// Distance along the layout's cross axis from the edge of a data record presenter to its
        /// record content site (near) and from the content site's far edge to the presenter's far
        /// edge (far).
        /// </summary>
        private double                                  _nearOffsetDataRecord;
        private double                                  _farOffsetDataRecord;

        /// <summary>
        /// Near and far distance from the record content site to its ContentItemGrid panel,
        /// measured inside the content site.
        /// </summary>
        private double                                  _nearOffsetVirtualizingPanel;
        private double                                  _farOffsetVirtualizingPanel;

        /// <summary>
        /// Same ContentItemGrid distances, but measured relative to the whole record presenter
        /// instead of the content site.
        /// </summary>
        private double                                  _nearOffsetVirtualizingPanelToRP;
        private double                                  _farOffsetVirtualizingPanelToRP;

        /// <summary>
        /// Record offsets for group-by and expandable-field records; NaN means not measured yet,
        /// and GetRecordOffset then measures a live presenter and stores the result here.
        /// </summary>
        private double                                  _nearOffsetGroupByRecord = double.NaN;
        private double                                  _nearOffsetExpandableFieldRecord = double.NaN;

        private double                                  _farOffsetGroupByRecord = double.NaN;
        private double                                  _farOffsetExpandableFieldRecord = double.NaN;


        /// <summary>
        /// Offsets between each record kind's nested content site and the items it hosts; NaN means
        /// GetNestedContentChrome has not measured it yet.
        /// </summary>
        private double                                  _nearOffsetGroupByChrome = double.NaN;
        private double                                  _nearOffsetExpandableFieldChrome = double.NaN;

        private double                                  _nearOffsetDataRecordChrome = double.NaN;
        private double                                  _farOffsetDataRecordChrome = double.NaN;

        private double                                  _farOffsetGroupByChrome = double.NaN;
        private double                                  _farOffsetExpandableFieldChrome = double.NaN;


        /// <summary>
        /// _cacheVersion starts at 1 and the verified version at -1 so that the first verification
        /// after the cell area exists counts as stale; VerifyCache rebuilds cell info whenever the
        /// two differ.
        /// </summary>
        private int                                     _cacheVersion = 1;
        private int                                     _verifiedCacheVersion = -1;
        /// <summary>
        /// Combined version of summaries, fields, layout items and this cache that was current when
        /// _virtualizedSummaryFieldCache was last cleared.
        /// </summary>
        private int                                     _verifiedSummaryFieldsVersion = -1;

        /// <summary>
        /// Largest record selector number size seen for each data-record nesting level, plus the
        /// largest over all levels; these only grow, through OnRecordSelectorNumberMeasure.
        /// </summary>
        private List<Size>                              _levelRecordNumberSizes;
        private Size                                    _largestRecordNumberSize;

        /// <summary>
        /// Cell elements sorted for report output; built lazily by CellElementsInReportOrder and
        /// reset to null whenever a cell element is cached.
        /// </summary>
        private List<Control>                           _cellElementsInReportOrder;



        /// <summary>
        /// Report layout info keyed by horizontal offset, and the offset last used for each nesting
        /// depth; both are dropped when the panel extent, orientation or page span strategy
        /// changes.
        /// </summary>
        private Dictionary<double, ReportLayoutInfo>    _reportLayoutInfos;
        private Dictionary<int, double>                 _reportLayoutNestingDepthOffsetCache;

        // report view information; the offset is shared by the layouts' caches and is null on a
        // thread that has not measured a root record yet
        [ThreadStatic]
        private static double?                          s_lastZeroIndentOffset;
        /// <summary>
        /// Panel extent, orientation and cell page span strategy at the time the report layout
        /// infos were built; GetReportLayoutInfoForRecord compares against these to decide whether
        /// to discard them.
        /// </summary>
        private double                                  _lastPanelExtent;
        private bool                                    _lastIsHorizontal;
        private CellPageSpanStrategy                    _lastCellPageSpanStrategy;
        /// <summary>
        /// Set on the first OnAutoSizeCalculate so the report layout infos are reset only once.
        /// </summary>
        private bool                                    _wasOnAutoSizeCalculateCalled;

        /// <summary>
        /// Offset of each cell presenter's layout element inside the presenter, keyed by cell
        /// element key, filled only when cell presenters are used.
        /// </summary>
        private Dictionary<CellElementKey, Thickness>   _cellPresenterMargins;
        private GroupByRecordPresenter                  _lastGroupByPresenter;
        /// <summary>
        /// Auto-fit cell area sizes keyed by record nesting depth; a stored NaN is treated as no
        /// value by the getters.
        /// </summary>
        private Dictionary<int, double>                 _autoFitCellAreaWidthCache;
        private Dictionary<int, double>                 _autoFitCellAreaHeightCache;
        /// <summary>
        /// Compressed label and cell grid maps, built on first access and nulled by
        /// BumpCacheVersion and ReleaseCache.
        /// </summary>
        private GridFieldMap                            _cellFieldMap;
        private GridFieldMap                            _labelFieldMap;

        /// <summary>
        /// Virtualized and non-virtualized summary field lists per summary display area context,
        /// cleared whenever the combined summary version changes.
        /// </summary>
        private Dictionary<SummaryDisplayAreaContext, Tuple<IList<FieldItem>, IList<FieldItem>>> _virtualizedSummaryFieldCache;

        #endregion Member Variables

        #region Constructor

        /// <summary>
        /// Only stores the field layout and creates the summary cache; nothing is built until a
        /// member that verifies the cache is used.
        /// </summary>
        internal TemplateDataRecordCache( FieldLayout fieldLayout )
        {
            _fieldLayout = fieldLayout;
            _virtualizedSummaryFieldCache = new Dictionary<SummaryDisplayAreaContext, Tuple<IList<FieldItem>, IList<FieldItem>>>();
        }
        #endregion Constructor

        #region Properties


        #region AllFields

        /// <summary>
        /// Every field that has a cell in the template, virtualized or not, sorted by
        /// IndexForCompare; field groups without cell presenters are not in it.
        /// </summary>
        internal List<FieldItem>  AllFields
        {
            get
            {
                this.VerifyCache();

                return _allFields;
            }
        }
        #endregion AllFields


        #region CacheVersion

        internal int CacheVersion
        {
            get { return _cacheVersion; }
        }
        #endregion CacheVersion


        #region CellElementsInReportOrder

        /// <summary>
        /// Lazily copies the cached cell controls into an array and merge-sorts them with
        /// ReportElementComparer, ordering by column when the view is vertical and by row
        /// otherwise. The list is built only for report controls, so on any other presenter this
        /// stays null. CacheCellElement drops the list so the next read sorts again.
        /// </summary>
        public List<Control> CellElementsInReportOrder
        {
            get
            {
                if ( _cellElementsInReportOrder == null && _fieldLayout.DataPresenter.IsReportControl )
                {
                    this.VerifyCache();
                    Control[] cellElements = new Control[ _cellElements.Count ];
                    if ( cellElements.Length != 0 )
                    {
                        _cellElements.Values.CopyTo( cellElements, 0 );

                        // A single element needs no sort; an empty map yields an empty list.
                        if ( 1 < cellElements.Length )
                            CoreUtilities.SortMerge( cellElements, new ReportElementComparer( _fieldLayout.DataPresenter.CurrentViewInternal.LogicalOrientation == Orientation.Vertical ) );
                    }

                    _cellElementsInReportOrder = new List<Control>( cellElements );
                }

                return _cellElementsInReportOrder;
            }
        }

        #endregion //CellElementsInReportOrder


        #region CellFieldMap

        /// <summary>
        /// Built on first read from the fields' cell positions; BumpCacheVersion or ReleaseCache
        /// forces a rebuild on the next read.
        /// </summary>
        internal GridFieldMap CellFieldMap
        {
            get 
            { 
                if ( _cellFieldMap == null )
                {
                    _cellFieldMap = InitializeCompressedFieldMap( false );
                }

                return _cellFieldMap; 
            }
        }

        #endregion //CellFieldMap


        #region GridColumnLayoutItems


        /// <summary>
        /// Column items for the template grid, built together with the row items and default sizes
        /// by InitializeGridDefinitionItems and kept until ReleaseCache.
        /// </summary>
        internal IList<GridDefinitionLayoutItem> GridColumnLayoutItems
        {
            get
            {
                if ( _colLayoutItems == null )
                    this.InitializeGridDefinitionItems();

                return _colLayoutItems;
            }
        }

        #endregion GridColumnLayoutItems


        #region GridRowLayoutItems


        /// <summary>
        /// Row counterpart of GridColumnLayoutItems; reading either property builds both lists.
        /// </summary>
        internal IList<GridDefinitionLayoutItem> GridRowLayoutItems
        {
            get
            {
                if ( _rowLayoutItems == null )
                    this.InitializeGridDefinitionItems();

                return _rowLayoutItems;
            }
        }
        #endregion GridRowLayoutItems


        #region IsInitializingCache

        /// <summary>
        /// Read by callers that must not start a new verification while the template presenter is
        /// still being built.
        /// </summary>
        internal bool IsInitializingCache
        {
            get { return _isInitializingCache; }
        }
        #endregion IsInitializingCache


        #region IsTemplateRecordPanel 

        /// <summary>
        /// Identifies the IsTemplateRecordPanel attached dependency property
        /// </summary>
        internal static readonly DependencyProperty IsTemplateRecordPanelProperty = DependencyProperty.RegisterAttached(
            "IsTemplateRecordPanel",
            typeof(bool),
            typeof(TemplateDataRecordCache),
            new FrameworkPropertyMetadata(KnownBoxes.FalseBox, OnIsTemplateRecordPanelChanged));

        private static bool GetIsTemplateRecordPanel(DependencyObject d)
        {
            return (bool)d.GetValue(IsTemplateRecordPanelProperty);
        }

        private static void SetIsTemplateRecordPanel(DependencyObject d, bool value)
        {
            d.SetValue(IsTemplateRecordPanelProperty, value);
        }

        private static void OnIsTemplateRecordPanelChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // We want to make sure the panel becomes the LCAs visual parent before verifying the cache
            // otherwise the verification may happen before the property is cleared on the ItemsPresenter
            // and we may verify an old record group gen
            //
            if (true.Equals(e.NewValue))
            {
                // Setting the property to true posts the check at Send priority instead of running
                // it now, so the panel is in its final visual parent before the cache looks for
                // the owning record presenter.
                d.Dispatcher.BeginInvoke(DispatcherPriority.Send, new DispatcherOperationCallback(VerifyTemplateCache), d);
            }
        }
        /// <summary>
        /// Finds the record presenter above the template panel and asks that presenter's field
        /// layout cache whether the panel is one it already knows; non-panels and panels outside a
        /// record presenter are ignored.
        /// </summary>
        private static object VerifyTemplateCache(object param)
        {            
            Panel templatePanel = param as Panel;

            if ( templatePanel != null )
            {
                // get the record presenter associated with it
                RecordPresenter rp = Utilities.GetAncestorFromType( templatePanel, typeof( RecordPresenter ), true ) as RecordPresenter;
                // The panel's own field layout is used, which may differ from the layout of the
                // cache that created the panel.
                FieldLayout fieldLayout = rp != null ? rp.FieldLayout : null;

                if ( fieldLayout != null )
                {
                    fieldLayout.TemplateDataRecordCache.VerifyTemplateRecordPanel( templatePanel, rp );                    
                }
            }

            return null;
        }
        #endregion // IsTemplateRecordPanel


        #region LabelFieldMap

        internal GridFieldMap LabelFieldMap
        {
            get
            {
                if ( _labelFieldMap == null )
                {
                    _labelFieldMap = InitializeCompressedFieldMap( true );
                }

                return _labelFieldMap;
            }
        }

        #endregion //LabelFieldMap


        #region NonVirtualizedCellFields

        /// <summary>
        /// Each of these field list accessors verifies the cache first, so the returned list
        /// reflects the current template; the list is replaced, not updated, on the next rebuild.
        /// </summary>
        internal List<FieldItem> NonVirtualizedCellFields
        {
            get 
            {
                this.VerifyCache();

                return _unVirtualizedCellFields; 
            }
        }
        #endregion NonVirtualizedCellFields


        #region NonVirtualizedFilterCellFields 

        internal List<FieldItem> NonVirtualizedFilterCellFields
        {
            get 
            {
                this.VerifyCache();

                return _unVirtualizedFilterCellFields; 
            }
        }
        #endregion // NonVirtualizedFilterCellFields 


        #region NonVirtualizedLabelFields

        internal List<FieldItem> NonVirtualizedLabelFields
        {
            get 
            {
                this.VerifyCache();

                return _unVirtualizedLabelFields; 
            }
        }
        #endregion NonVirtualizedLabelFields


        #region TemplateGridSize

        /// <summary>
        /// An aligned layout reports the grid size of the layout it aligns to. Otherwise the grid
        /// definition items are built on demand, since they are what read the size; the value stays
        /// NaNSize when the generator has no template grid.
        /// </summary>
        internal Size TemplateGridSize 
        { 
            get 
            {
                FieldLayout alignmentFieldLayout = _fieldLayout.AlignmentFieldLayout;

                if (alignmentFieldLayout != null)
                {
                    return alignmentFieldLayout.TemplateDataRecordCache.TemplateGridSize;
                }

                if ( _rowLayoutItems == null )
                    this.InitializeGridDefinitionItems();

                return _templateGridSize; 
            } 
        }
        #endregion TemplateGridSize


        #region VirtualizedCellFields

        internal List<FieldItem> VirtualizedCellFields
        {
            get 
            {
                this.VerifyCache();

                return _virtualizedCellFields; 
            }
        }
        #endregion VirtualizedCellFields


        #region VirtualizedFilterCellFields

        internal List<FieldItem> VirtualizedFilterCellFields
        {
            get 
            {
                this.VerifyCache();

                return _virtualizedFilterCellFields; 
            }
        }
        #endregion VirtualizedFilterCellFields

        #region VirtualizedLabelFields

        internal List<FieldItem> VirtualizedLabelFields
        {
            get 
            {
                this.VerifyCache();

                return _virtualizedLabelFields; 
            }
        }
        #endregion VirtualizedLabelFields
        #endregion Properties

        #region Methods


        #region BumpCacheVersion

        /// <summary>
        /// Always drops the grid field maps and summary cache. With releaseCache the whole template
        /// presenter is thrown away (which also bumps the version when a presenter exists);
        /// otherwise only the version is bumped, so the next VerifyCache re-verifies the existing
        /// panels instead of building new ones.
        /// </summary>
        internal void BumpCacheVersion(bool releaseCache)
        {
            _cellFieldMap = null;
            _labelFieldMap = null;

            _virtualizedSummaryFieldCache.Clear();

            if ( releaseCache )
            {
                this.ReleaseCache();
            }
            else
            {
                _cacheVersion++;
            }
        }
        #endregion //BumpCacheVersion

        #region CacheCellElement

        /// <summary>
        /// Later registrations for the same key replace earlier ones. Caching a cell, not a label,
        /// invalidates the report-order list because that list is a sorted copy of the cell map.
        /// </summary>
        internal void CacheCellElement( FieldItem field, Control control, bool label )
        {
            if ( label )
            {
                if ( _labelElements == null )
                    _labelElements = new Dictionary<LabelElementKey, Control>();

                _labelElements[field.LabelElementKey] = control;
            }
            else
            {
                if ( _cellElements == null )
                    _cellElements = new Dictionary<CellElementKey, Control>();

                _cellElements[field.CellElementKey] = control;
                _cellElementsInReportOrder = null;
            }
        }
        #endregion CacheCellElement


        #region EditorAllowsVirtualization

        /// <summary>
        /// Returns true when the field has no cached cell element at all, false when it has one but
        /// no editor, and otherwise true only if the editor's extent does not depend on its value
        /// in the given orientation.
        /// </summary>
        internal bool EditorAllowsVirtualization( Field field, Orientation? orientation )
        {
            this.VerifyCache();

            FrameworkElement fe = this.GetCellElement( field ) as FrameworkElement;

            if ( fe != null )
            {
                CellValuePresenter cvp;
                CellPresenter cp = fe as CellPresenter;

                if ( cp != null )
                {
                    cvp = cp.CellValuePresenter;
                }
                else
                    cvp = fe as CellValuePresenter;

                // The template must be applied before the presenter's Editor exists.
                if ( cvp != null )
                    cvp.ApplyTemplate();

                if ( cvp != null && cvp.Editor != null )
                {
                    // With no orientation given, the field layout's own orientation is used.
                    orientation =  orientation ?? ( _fieldLayout.IsHorizontal ? Orientation.Horizontal : Orientation.Vertical );

                    return false == cvp.Editor.IsExtentBasedOnValue( orientation.Value );
                }

                return false;
            }

            return true;
        }
        #endregion // EditorAllowsVirtualization


        #region GetCachedAutoFitHeight

        /// <summary>
        /// Returns the height stored for the record's nesting depth, or null when nothing was
        /// stored or NaN was stored.
        /// </summary>
        internal double? GetCachedAutoFitHeight(Record rcd)
        {
            double height = double.NaN;
            if (_autoFitCellAreaHeightCache != null &&
                        _autoFitCellAreaHeightCache.TryGetValue(rcd.NestingDepth, out height) &&
                        !double.IsNaN(height))
            {
                return height;                
            }

            return null;
        }
        #endregion //GetCachedAutoFitHeight

        #region GetCachedAutoFitWidth

        /// <summary>
        /// Width counterpart of GetCachedAutoFitHeight, keyed by nesting depth in the same way.
        /// </summary>
        internal double? GetCachedAutoFitWidth(Record rcd)
        {
            double width = double.NaN;
            if (_autoFitCellAreaWidthCache != null &&
                        _autoFitCellAreaWidthCache.TryGetValue(rcd.NestingDepth, out width) &&
                        !double.IsNaN(width))
            {
                return width;                
            }

            return null;
        }

        #endregion //GetCachedAutoFitWidth

        #region GetCellCount

        /// <summary>
        /// Verifies this cache even when it then defers to the alignment layout, whose placeholder
        /// count it returns; 0 when no cell placeholders were found.
        /// </summary>
        internal int GetCellCount()
        {
            this.VerifyCache();

            FieldLayout alignmentFieldLayout = _fieldLayout.AlignmentFieldLayout;

            if (alignmentFieldLayout != null)
            {
                return alignmentFieldLayout.TemplateDataRecordCache.GetCellCount();
            }

            if (null == _cellPlaceHolders)
            {
                return 0;
            }

            return _cellPlaceHolders.Count;
        }
        #endregion GetCellCount


        #region GetCellElement

        internal Control GetCellElement( FieldItem field )
        {
            return this.GetCellElement( field, false );
        }

        /// <summary>
        /// Pure lookup with no verification: returns null when the matching map was never created
        /// or has no element for the field's key.
        /// </summary>
        internal Control GetCellElement( FieldItem field, bool label )
        {
            if ( ! label && null == _cellElements ||
                   label && null == _labelElements )
            {
                return null;
            }

            Control control;

            if ( label )
                _labelElements.TryGetValue( field.LabelElementKey, out control );
            else
                _cellElements.TryGetValue( field.CellElementKey, out control );

            return control;
        }
        #endregion // GetCellElement

        #region GetCellPlaceHolder

        /// <summary>
        /// Throws for an index outside the placeholder list, so callers must use a valid
        /// TemplateCellIndex.
        /// </summary>
        internal CellPlaceholder GetCellPlaceHolder( int index )
        {
            this.VerifyCache();

            return _cellPlaceHolders[ index ];
        }
        #endregion // GetCellPlaceHolder

        #region GetCellValuePresenter

        internal CellValuePresenter GetCellValuePresenter( Field field )
        {
            return this.GetCellValuePresenter( field, false ) ;
        }

        /// <summary>
        /// When createIfNull is set and the panel has no element for a valid field, a placeholder
        /// is added to the cell panel and measured at infinite size so it creates its child, then
        /// the lookup is repeated without createIfNull so it cannot loop.
        /// </summary>
        internal CellValuePresenter GetCellValuePresenter( Field field, bool createIfNull )
        {
            this.VerifyCache();


            FrameworkElement fe = this.GetCellElement( field ) as FrameworkElement;

            if ( createIfNull && fe == null && _lastCellPanel != null && field != null && field.IsValid )
            {
                // I hate to do this again since we did this in the Verify, but since
                // we needed it here create the placeholder synchronously
                // NOTE: this is only if the panel didn't include the placeholder
                //
                var ph = AddPlaceholder(_lastCellPanel, field, false);
                ph.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

                return this.GetCellValuePresenter( field );
            }

            if (fe is CellPresenter)
                return ((CellPresenter)fe).CellValuePresenter;

            return fe as CellValuePresenter;
        }
        #endregion GetCellValuePresenter


        #region GetLabelPresenter

        /// <summary>
        /// Tries the cached label element first, then the label inside a cached CellPresenter, and
        /// finally the cell element itself if it is a ContentControl.
        /// </summary>
        private ContentControl GetLabelPresenter( FieldItem field )
        {
            this.VerifyCache();

            ContentControl ret = this.GetCellElement( field, true ) as ContentControl;

            if ( ret != null )
                return ret;

            FrameworkElement fe = this.GetCellElement( field );

            if (fe is CellPresenter )
                return ((CellPresenter)fe).LabelPresenter;

            return fe as ContentControl;
        }

        #endregion GetLabelPresenter

        #region GetCellPresenterMargin
  
        /// <summary>
        /// Non-data fields get a zero margin. While the cache is initializing, verification is
        /// skipped so InitializeCellInfo can call this without re-entering VerifyCache; missing
        /// entries also give a zero margin.
        /// </summary>
        internal Thickness GetCellPresenterMargin( FieldItem fieldItem )
        {
            Field field = fieldItem as Field;
            if ( field == null )
                return new Thickness( );

            if ( null == _cellPresenterMargins && ! _isInitializingCache )
                this.VerifyCache();

            Thickness margin;
            if ( null == _cellPresenterMargins || ! _cellPresenterMargins.TryGetValue( field.CellElementKey, out margin ) )
                margin = new Thickness();

            return margin;
        }
        #endregion //GetCellPresenterMargin

        #region GetCellValuePresenterHeight

        /// <summary>
        /// NaN means there is no data field or no cached cell value presenter to read a size from.
        /// </summary>
        internal double GetCellValuePresenterHeight( FieldItem fieldItem )
        {
            Field field = fieldItem as Field;
            if ( field == null )
                return double.NaN;

            Size size;
            if ( this.GetCellValuePresenterDesiredSize( field, out size ) )
                return size.Height;

            return double.NaN;
        }

        /// <summary>
        /// Reports the presenter's last desired size without measuring it; size is Size.Empty and
        /// the result false when no presenter is cached.
        /// </summary>
        internal bool GetCellValuePresenterDesiredSize( Field field, out Size size )
        {
            CellValuePresenter cvp = this.GetCellValuePresenter( field );

            if ( cvp != null )
            {
                size = cvp.DesiredSize; 
                return true;
            }

            size = Size.Empty;
            return false;
        }

        #endregion GetCellValuePresenterHeight

        #region GetDefaultCellWidth

        /// <summary>
        /// Returns the absolute width of the field's single template column when one was recorded,
        /// otherwise the extent passed in, so callers supply their own fallback.
        /// </summary>
        internal double GetDefaultCellWidth( FieldItem field, double extent )
        {
            if ( null == _gridDefinitionSizes )
                this.InitializeGridDefinitionItems();

            Size size;
            if ( _gridDefinitionSizes.TryGetValue( field, out size ) )
            {
                if ( ! double.IsNaN( size.Width ) )
                    extent = size.Width;
            }

            return extent;
        }
        #endregion GetDefaultCellWidth


        #region GetField

        internal FieldItem GetField( int index )
        {
            return this.GetCellPlaceHolder( index ).Field;
        }
        #endregion GetField


        #region GetFieldIndex

        /// <summary>
        /// Verification runs first because InitializeCellInfo is what assigns TemplateCellIndex; -1
        /// marks a field outside the layout.
        /// </summary>
        internal int GetFieldIndex( FieldItem field )
        {
            this.VerifyCache();

            return field.TemplateCellIndex;
        }

        #endregion //GetFieldIndex


        #region GetFilterFieldToMeasure

        /// <summary>
        /// Returns the field whose filter cell is measured for this field's filter key, or null
        /// when no virtualized-cell field shares that key.
        /// </summary>
        internal FieldItem GetFilterFieldToMeasure( FieldItem field )
        {
            this.VerifyCache();

            FieldItem ret;
            _filterCellFieldMap.TryGetValue( field.FilterCellElementKey, out ret );
            return ret;
        }
        #endregion // GetFilterFieldToMeasure

        #region GetLabelPresenterHeight

        internal double GetLabelPresenterHeight( FieldItem field )
        {
            Size size;
            if ( this.GetLabelPresenterDesiredSize( field, out size ) )
                return size.Height;

            return double.NaN;
        }

        /// <summary>
        /// Measures the label at infinite size when its measure is stale, so DesiredSize is
        /// current; false with Size.Empty when there is no field or no label presenter.
        /// </summary>
        private bool GetLabelPresenterDesiredSize( FieldItem field, out Size size )
        {
            if ( field != null )
            {
                ContentControl cc = this.GetLabelPresenter( field );
                if ( cc != null )
                {
                    // Measuring only when invalid avoids redoing layout for a label that is
                    // already up to date.
                    if (!cc.IsMeasureValid)
                        cc.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                        
                    size = cc.DesiredSize;
                    return true;
                }
            }

            size = Size.Empty;
            return false;
        }
        #endregion GetLabelPresenterHeight

        #region GetLabelPresenterWidth

        /// <summary>
        /// Uses the placeholder whose child must belong to this field, applies templates and
        /// measures it when needed, then returns the desired width of the LabelPresenter inside;
        /// NaN when no placeholder, child or label presenter is found.
        /// </summary>
        internal double GetLabelPresenterWidth( FieldItem field )
        {
            CellPlaceholder ph = this.GetPlaceHolder( field, true, true );
            if ( ph != null && ph.ChildCellElement != null )
            {
                Control child = ph.ChildCellElement;


                if (!child.IsMeasureValid)
                {
                    // Templates are applied down the whole tree first so the LabelPresenter exists
                    // before measuring.
                    VirtualizingDataRecordCellPanel.ApplyTemplateRecursively(child);
                    child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                }

                LabelPresenter lp = AutoSizeFieldHelper.GetCellElement( child, true ) as LabelPresenter;
                if ( lp != null )
                    return lp.DesiredSize.Width;
            }

            return double.NaN;
        }
        #endregion //GetLabelPresenterWidth

        #region GetNestedContentChrome

        /// <summary>
        /// Returns the cached offset for the record kind if it is known; other record kinds get 0.
        /// Otherwise it measures the live presenter's items presenter inside the nested content
        /// site, in the host's coordinates with its render transform applied.
        /// </summary>
        internal double GetNestedContentChrome( Record record, bool near )
        {
            double chrome = double.NaN;

            if (record is DataRecord)
                chrome = near ? _nearOffsetDataRecordChrome : _farOffsetDataRecordChrome;
            else if (record is GroupByRecord)
                chrome = near ? _nearOffsetGroupByChrome : _farOffsetGroupByChrome;
            else if (record is ExpandableFieldRecord)
                chrome = near ? _nearOffsetExpandableFieldChrome : _farOffsetExpandableFieldChrome;
            else
                return 0;

            if (!double.IsNaN(chrome))
                return chrome;

            // Without a presenter or nested content nothing can be measured, and 0 is returned
            // without caching.
            RecordPresenter rp = record.AssociatedRecordPresenter;

            if (rp == null || rp.NestedContent == null)
                return 0;

            FrameworkElement host = rp.GetNestedContentSite();
            
            double nearOffset = 0;
            double farOffset = 0;
            
            if ( host != null )
            {
                RecordListControl rlc = rp.NestedContent as RecordListControl;

                ItemsPresenter ip = rlc != null 
                    ? Utilities.GetDescendantFromType(rlc, typeof(ItemsPresenter), true) as ItemsPresenter
                    : null;

                // Offsets are only measured and cached when both elements have a valid arrange;
                // otherwise 0 is returned and the next call tries again.
                if (ip != null && ip.IsArrangeValid && host.IsArrangeValid)
                {
                    Size childSize = ip.DesiredSize;
                    Size hostSize = host.DesiredSize;
                    Point point1 = ip.TranslatePoint(new Point(), host);
                    Point point2 = ip.TranslatePoint(new Point(childSize.Width, childSize.Height), host);

                    // The host's render transform is applied to both corners so a transformed host
                    // still yields offsets in its displayed space.
                    var transform = host.RenderTransform;

                    if (transform != Transform.Identity && transform != null)
                    {
                        point1 = transform.Transform(point1);
                        point2 = transform.Transform(point2);
                    }

                    // Near is the items presenter's start along the cross axis; far is what
                    // remains of the host after its end. For example, a host 200 wide with items
                    // from x 12 to 190 gives near 12 and far 10.
                    if (_fieldLayout.IsHorizontal)
                    {
                        nearOffset = point1.Y;
                        farOffset = hostSize.Height - point2.Y;
                    }
                    else
                    {
                        nearOffset = point1.X;
                        farOffset = hostSize.Width - point2.X;
                    }

                    if ( GridUtilities.AreClose(0, nearOffset) )
                        nearOffset = 0;

                    if ( GridUtilities.AreClose(0, farOffset) )
                        farOffset = 0;
                    
                    // Records that reached this point are data, group-by or expandable-field
                    // records, so the last branch covers expandable-field records.
                    if (record is DataRecord)
                    {
                        _nearOffsetDataRecordChrome = nearOffset;
                        _farOffsetDataRecordChrome = farOffset;
                    }
                    else if (record is GroupByRecord)
                    {
                        _nearOffsetGroupByChrome = nearOffset;
                        _farOffsetGroupByChrome = farOffset;
                    }
                    else
                    {
                        _nearOffsetExpandableFieldChrome = nearOffset;
                        _farOffsetExpandableFieldChrome = farOffset;
                    }

                    // Bumping the record indent version tells dependants that indent-related
                    // offsets just changed.
                    _fieldLayout.BumpRecordIndentVersion();
                }
            }


            return near ? nearOffset : farOffset;
        }
        #endregion //GetNestedContentChrome


        #region GetPlaceHolder

        /// <summary>
        /// Builds the template presenter if needed without checking the cache version. Label
        /// lookups scan the label panel first; otherwise, or when nothing matches, the cell
        /// placeholder at the field's TemplateCellIndex is used.
        /// </summary>
        internal CellPlaceholder GetPlaceHolder(FieldItem f,
            bool label, bool requireMatchingField)
        {
            if (_lastCellArea == null)
                this.InitializeCachedCellArea();

            CellPlaceholder ph = null;
            
            if ( label && _lastLabelPanel != null )
                ph = GetPlacedholder( _lastLabelPanel, f );

            // The bounds check covers fields with TemplateCellIndex -1 and indexes left over from
            // a larger layout.
            if (ph == null && _cellPlaceHolders != null && 
                f.TemplateCellIndex >= 0 && f.TemplateCellIndex < _cellPlaceHolders.Count)
                ph = _cellPlaceHolders[ f.TemplateCellIndex ];
            
            if (ph != null && ph.ChildCellElement != null)
            {
                // If the field got virtualized and then brought back into view the Field
                // might not have access to the UIElement at that index since first verification
                // that we haven't surpassed the number of column may have failed. this can
                // happen within the same grid verification.
                //
                if ( requireMatchingField && f != GridUtilities.GetFieldFromControl( ph.ChildCellElement ) )
                    ph.EnsureHasOwnControl();
            }

            return ph;
        }

        /// <summary>
        /// Linear scan over the panel's visual children, returning the first placeholder bound to
        /// this exact field.
        /// </summary>
        private static CellPlaceholder GetPlacedholder( Panel parent, FieldItem field )
        {
            for ( int i = 0, count = VisualTreeHelper.GetChildrenCount( parent ); i < count; i++ )
            {
                CellPlaceholder cph = VisualTreeHelper.GetChild( parent, i ) as CellPlaceholder;

                if ( cph != null && cph.Field == field )
                    return cph;
            }

            return null;
        }

        #endregion // GetPlaceHolder

        #region GetVirtPanelOffset

        /// <summary>
        /// Sums whichever of the near and far content-site-to-panel offsets are requested; both
        /// false gives 0.
        /// </summary>
        internal double GetVirtPanelOffset( bool near, bool far )
        {
            this.VerifyCache();

            double chrome = 0;

            if ( near )
                chrome += _nearOffsetVirtualizingPanel;

            if ( far )
                chrome += _farOffsetVirtualizingPanel;

            return chrome;
        }
        #endregion GetVirtPanelOffset

        #region GetVirtPanelOffsetToRecordPresenter

        /// <summary>
        /// Same as GetVirtPanelOffset but with the offsets measured against the whole record
        /// presenter.
        /// </summary>
        internal double GetVirtPanelOffsetToRecordPresenter( bool near, bool far )
        {
            this.VerifyCache();

            double chrome = 0;

            if ( near )
                chrome += _nearOffsetVirtualizingPanelToRP;

            if ( far )
                chrome += _farOffsetVirtualizingPanelToRP;

            return chrome;
        }
        #endregion GetVirtPanelOffsetToRecordPresenter


        #region GetVirtualizedSummaryFields

        /// <summary>
        /// Lists are computed once per summary display area context and reused until the combined
        /// version changes, at which point the whole cache is emptied.
        /// </summary>
        internal void GetVirtualizedSummaryFields(SummaryRecord record, out IList<FieldItem> virtualizedFields, out IList<FieldItem> nonVirtualizedFields)
        {
            this.VerifyCache();

            // The version is the sum of four counters, so a change to any one of them clears the
            // cache.
            int version = _fieldLayout.SummaryDefinitions.SummariesVersion + 
                _fieldLayout.Fields.Version + _fieldLayout.LayoutItemVersion + _cacheVersion;

            if (_verifiedSummaryFieldsVersion != version)
            {
                _verifiedSummaryFieldsVersion = version;
                _virtualizedSummaryFieldCache.Clear();
            }

            Tuple<IList<FieldItem>, IList<FieldItem>> lists;
            if (!_virtualizedSummaryFieldCache.TryGetValue(record.SummaryDisplayAreaContext, out lists))
            {
                CreateVirtualizedSummaryFieldList(record, out virtualizedFields, out nonVirtualizedFields);
                _virtualizedSummaryFieldCache[record.SummaryDisplayAreaContext] = lists =
                Tuple.Create<IList<FieldItem>, IList<FieldItem>>(virtualizedFields, nonVirtualizedFields);
            }
            else
            {
                virtualizedFields = lists.Item1;
                nonVirtualizedFields = lists.Item2;
            }
        }
        #endregion //GetVirtualizedSummaryFields		

        #region GetRecordOffset

        /// <summary>
        /// Data and summary records always get the offsets measured from the template data record.
        /// Group-by and expandable-field records use their cached offsets when the near value is
        /// not NaN, and other record kinds fall back to the data record offset.
        /// </summary>
        internal double GetRecordOffset( Record record, bool near )
        {
            if (record == null)
                return 0;

            this.VerifyCache();

            double recordOffset;
            
            if ( near )
                recordOffset = _nearOffsetDataRecord;
            else
                recordOffset = _farOffsetDataRecord;

            if (record is DataRecord || record is SummaryRecord)
            {
                return recordOffset;
            }
            else if (record is GroupByRecord)
            {
                if (false == double.IsNaN(_nearOffsetGroupByRecord))
                {
                    return near ? _nearOffsetGroupByRecord : _farOffsetGroupByRecord;
                }
            }
            else if (record is ExpandableFieldRecord)
            {
                if (false == double.IsNaN(_nearOffsetExpandableFieldRecord))
                {
                    return near ? _nearOffsetExpandableFieldRecord : _farOffsetExpandableFieldRecord;
                }
            }
            else
                return recordOffset;

            // The measurement needs an initialized, arranged presenter; until then the data record
            // offset stands in.
            RecordPresenter rp = record.AssociatedRecordPresenter;

            if ( rp == null || ! rp.IsInitialized || ! rp.IsArrangeValid )
                return recordOffset;

            recordOffset = 0;

            double n, f;
            if ( GetRecordOffset( rp, out n, out f ) )
            {
                // Only a non-zero result is cached, so a presenter that measures to zero is
                // measured again on a later call; in that case this returns 0.
                if ( 0 != n || 0 != f )
                {
                    if (record is GroupByRecord)
                    {
                        _nearOffsetGroupByRecord = n;
                        _farOffsetGroupByRecord = f;
                    }
                    else
                    {
                        _nearOffsetExpandableFieldRecord = n;
                        _farOffsetExpandableFieldRecord = f;
                    }

                    _fieldLayout.BumpRecordIndentVersion();

                    recordOffset += near ? n : f;
                }
            }

            return recordOffset;
        }
        /// <summary>
        /// Measures, in the presenter's coordinates, where the record content site (or the nested
        /// site for group-by presenters) starts and ends along the cross axis. Returns false,
        /// leaving both offsets NaN, when the presenter has no content site or field layout.
        /// </summary>
        private static bool GetRecordOffset(RecordPresenter rp, out double nearOffset, out double farOffset )
        {
            nearOffset = double.NaN;
            farOffset = double.NaN;

            FrameworkElement host = rp == null
                ? null
                : rp.GetRecordContentSite();

            if ( host == null )
                return false;

            FieldLayout fl = rp.FieldLayout;

            if ( fl == null )
                return false;

            Size hostSize = host.DesiredSize;
            Size nestedHostSize;

            FrameworkElement nch = rp.GetNestedContentSite();

            if ( nch != null)
                nestedHostSize = nch.DesiredSize;
            else
                nestedHostSize = Size.Empty;
            

            Point point1, point2;

            // For group-by presenters the nested content site marks the region; the far corner
            // uses the larger of the two sites' sizes.
            if ( nch != null && rp is GroupByRecordPresenter)
            {
                point1 = nch.TranslatePoint( new Point( ), rp );
                point2 = nch.TranslatePoint(new Point(Math.Max(hostSize.Width, nestedHostSize.Width), Math.Max(hostSize.Height, nestedHostSize.Height)), rp);
            }
            else
            {
                point1 = host.TranslatePoint(new Point(), rp);
                point2 = host.TranslatePoint(new Point(Math.Max(hostSize.Width, nestedHostSize.Width), Math.Max(hostSize.Height, nestedHostSize.Height)), rp);
            }


            // This is done through the FieldLayout so it will reflect the Orientation.
            // If you have a horizontal field layout, the vertical orientation includes
            // the RecordPresenter's margin offset.
            if (fl.IsHorizontal)
            {
                // In horizontal layouts the near offset is the site's start plus the content
                // host's height. For example, a site at y 5 with a host 20 high gives 25, and with
                // a margin of 2 top and 3 bottom the result becomes 30.
                nearOffset = point1.Y + hostSize.Height;
                farOffset = rp.DesiredSize.Height - point2.Y;

                // For some reason the point2 was a little off in some cases - not much
                // more than .00005 which ends up being treated like a pixel off. Will
                // check to see if we're close for now and early exit
                if ( GridUtilities.AreClose( farOffset, 0 ) )
                    farOffset = 0;

                // The presenter's vertical margin is added only when some offset was found, so a
                // zero result stays zero.
                if ( nearOffset != 0 || farOffset != 0 )
                {
                    Thickness margin = rp.Margin;
                    nearOffset += margin.Top + margin.Bottom;
                }
            }
            else
            {
                nearOffset = point1.X;
                farOffset = rp.DesiredSize.Width - point2.X;

                // For some reason the point2 was a little off in some cases - not much
                // more than .00005 which ends up being treated like a pixel off. Will
                // check to see if we're close for now and early exit
                if (GridUtilities.AreClose(farOffset, 0))
                    farOffset = 0;
            }

            return true;
        }
        #endregion GetRecordOffset		
  
        #region GetRecordSelectorNumberSize
  
        /// <summary>
        /// Aligned layouts share the alignment layout's sizes. Tree views, null records and levels
        /// not measured yet all get the largest size seen across levels.
        /// </summary>
        internal Size GetRecordSelectorNumberSize( Record rcd )
        {
            FieldLayout alignmentFieldLayout = _fieldLayout.AlignmentFieldLayout;

            if (alignmentFieldLayout != null)
            {
                return alignmentFieldLayout.TemplateDataRecordCache.GetRecordSelectorNumberSize(rcd);
            }

            if ( ! _fieldLayout.IsTreeView && rcd != null && _levelRecordNumberSizes != null )
            {
                int level = rcd.NestingDepthOfDataRcds;

                if ( level < _levelRecordNumberSizes.Count )
                    return _levelRecordNumberSizes[ level ];
            }

            return _largestRecordNumberSize;
        }

        #endregion //GetRecordSelectorNumberSize



        #region GetReportLayoutInfoForRecord

        /// <summary>
        /// Returns null and drops the report caches unless this is a report control with a report
        /// view, section and panel, the layout is not auto-fit, horizontal pagination is on and
        /// cells are not continued across pages. Otherwise it returns the ReportLayoutInfo for the
        /// record's horizontal offset, creating and caching it on first use.
        /// </summary>
        internal ReportLayoutInfo GetReportLayoutInfoForRecord( Record record, double? recordOffset )
        {
            // get our report view objects
            DataPresenterReportControl drc = _fieldLayout.DataPresenter as DataPresenterReportControl;
            ReportViewBase reportView = null;
            Infragistics.Windows.Reporting.ReportSection section = null;

            if ( drc != null )
            {
                reportView = drc.CurrentViewInternal as ReportViewBase;
                section = drc.Section;
            }

            // Any one of these conditions means no horizontal report layout is needed.
            if (drc == null || reportView == null || section == null || drc.CurrentPanel == null || _fieldLayout.IsAutoFit ||
                section.Report.ReportSettings.HorizontalPaginationMode == Reporting.HorizontalPaginationMode.None ||
                reportView.CellPageSpanStrategy == CellPageSpanStrategy.Continue)
            {
                _reportLayoutInfos = null;
                _reportLayoutNestingDepthOffsetCache = null;
                return null;
            }

            double lastPanelExtent;
            CellPageSpanStrategy cellPageSpanStrategy = reportView.CellPageSpanStrategy;

            // verify that the panel is the same size as when we last did our calculations
            bool isHorizontal = _fieldLayout.IsHorizontal;
            // The extent is the panel's height in horizontal layouts and its width in vertical
            // ones.
            if ( isHorizontal )
                lastPanelExtent = drc.CurrentPanel.ActualHeight;
            else
                lastPanelExtent = drc.CurrentPanel.ActualWidth;

            // reset whenever we switch orientations
            if ( lastPanelExtent != _lastPanelExtent ||
                isHorizontal != _lastIsHorizontal ||
                cellPageSpanStrategy != _lastCellPageSpanStrategy)
            {
                _lastPanelExtent = lastPanelExtent;
                _lastIsHorizontal = isHorizontal;
                _lastCellPageSpanStrategy = cellPageSpanStrategy;
                _reportLayoutInfos = null;
                _reportLayoutNestingDepthOffsetCache = null;
            }

            // get the offset into the panel
            double offset;
            bool isTreeView = _fieldLayout.IsTreeView;
            // Tree views treat every record as depth 0; a null record is depth 0 too.
            int nestingDepth = isTreeView == true ? 0 : record != null ? record.NestingDepth : 0;
            if ( null != recordOffset )
            {
                offset = recordOffset.Value;

                if ( 0 == nestingDepth )
                    s_lastZeroIndentOffset = offset;
            }
            else if ( 0 < nestingDepth &&
                ! isTreeView &&
                _reportLayoutNestingDepthOffsetCache != null && 
                _reportLayoutNestingDepthOffsetCache.ContainsKey(nestingDepth ))
            {
                offset = _reportLayoutNestingDepthOffsetCache[ nestingDepth ];
            }
            else
            {
                // Estimated offset when no explicit offset is given and none is cached for this
                // depth. For example, depth 2 with LevelIndentation 15 and a root offset of 30 on
                // this thread gives 60; a non-tabular view with no root offset yet gives 1 times
                // 10 plus 20, or 30, at depth 1.
                double indentation =  reportView is TabularReportView 
                    ? ( (TabularReportView)reportView ).LevelIndentation 
                    : 10;

                offset = nestingDepth * indentation + (s_lastZeroIndentOffset ?? 20);
            }

            ReportLayoutInfo rli = null;

            // Infos are shared by offset, so records at different depths with the same offset get
            // the same instance.
            if ( null == _reportLayoutInfos )
            {
                _reportLayoutInfos = new Dictionary<double, ReportLayoutInfo>();
            }
            else
            {
                _reportLayoutInfos.TryGetValue( offset, out rli );
            }

            if ( null == rli )
            {
                rli = new ReportLayoutInfo( offset, lastPanelExtent, _fieldLayout );
                _reportLayoutInfos[ offset ] = rli;
            }


            if ( _reportLayoutNestingDepthOffsetCache == null )
                _reportLayoutNestingDepthOffsetCache = new Dictionary<int, double>();

            // The offset used is remembered for this depth, so later calls for the same depth
            // without an explicit offset reuse it.
            _reportLayoutNestingDepthOffsetCache[ nestingDepth ] = offset;

            return rli;
        }
        #endregion GetReportLayoutInfoForRecord		

  
        #region IsTemplateRecordPresenter

        /// <summary>
        /// True only for the hidden data record presenter this cache built; null never matches.
        /// </summary>
        internal bool IsTemplateRecordPresenter( DataRecordPresenter rp )
        {
            return rp != null && rp == _lastRecordPresenter;
        }
        #endregion //IsTemplateRecordPresenter

        #region OnAutoSizeCalculate

        /// <summary>
        /// Only the first call ever resets the report layout infos; later calls do nothing even
        /// after the cache is released.
        /// </summary>
        internal void OnAutoSizeCalculate()
        {
            if ( false == _wasOnAutoSizeCalculateCalled )
            {
                _wasOnAutoSizeCalculateCalled = true;

                // re-initialize the report layout info list.
                //
                DataPresenterBase dpb = _fieldLayout.DataPresenter;

                if ( dpb != null && dpb.IsReportControl )
                {
                    _reportLayoutInfos = null;
                }
            }
        }
        #endregion // OnAutoSizeCalculate 


        #region OnFieldLayoutRemoved

        /// <summary>
        /// Detaches both template presenters from the data presenter's logical tree but keeps the
        /// cache itself intact.
        /// </summary>
        internal void OnFieldLayoutRemoved()
        {
            DataPresenterBase dpb = _fieldLayout.DataPresenter;
            if (dpb != null)
            {
                // We need to remove the RecordPresenter from the logical tree
                // once the field layout is removed.
                //
                if (_lastRecordPresenter != null)
                    dpb.InternalRemoveLogicalChild(_lastRecordPresenter);

                if (_lastGroupByPresenter != null)
                    dpb.InternalRemoveLogicalChild(_lastGroupByPresenter);
            }
        }
        #endregion //OnFieldLayoutRemoved

        #region OnRecordSelectorNumberMeasure

        /// <summary>
        /// Grows the overall and per-level largest sizes with desiredSize and returns true if
        /// either grew. Aligned layouts forward to the alignment layout. Whenever something
        /// changed, including in the forwarded case, a record selector number size version bump is
        /// scheduled asynchronously from the finally block.
        /// </summary>
        internal bool OnRecordSelectorNumberMeasure( Record rcd, Size desiredSize )
        {
            bool changed = false;

            try
            {
                FieldLayout alignmentFieldLayout = _fieldLayout.AlignmentFieldLayout;

                if (alignmentFieldLayout != null)
                {
                    changed = alignmentFieldLayout.TemplateDataRecordCache.OnRecordSelectorNumberMeasure(rcd, desiredSize);
                    return changed;
                }

                // For example, a largest size of 20 by 10 and a desired size of 25 by 8 give 25 by
                // 10, which counts as a change.
                Size maxSize = new Size();
                maxSize.Width = Math.Max( _largestRecordNumberSize.Width, desiredSize.Width );
                maxSize.Height = Math.Max( _largestRecordNumberSize.Height, desiredSize.Height );

                if ( maxSize != _largestRecordNumberSize )
                {
                    changed = true;
                    _largestRecordNumberSize = maxSize;
                }

                if ( rcd == null )
                    return changed;

                int level = rcd.NestingDepthOfDataRcds;

                if ( _levelRecordNumberSizes == null )
                    _levelRecordNumberSizes = new List<Size>();

                // Missing levels up to and including this one are filled with desiredSize, so a
                // new level starts equal to its first measurement.
                while( _levelRecordNumberSizes.Count <= level )
                    _levelRecordNumberSizes.Add( desiredSize );

                maxSize = _levelRecordNumberSizes[ level ];
                maxSize.Width = Math.Max( maxSize.Width, desiredSize.Width );
                maxSize.Height = Math.Max( maxSize.Height, desiredSize.Height );

                if ( maxSize != _levelRecordNumberSizes[ level ]  )
                {
                    changed = true;
                    _levelRecordNumberSizes[ level ] = maxSize;
                }
            }
            finally
            {
                // Bump the version number on an async invoke to
                // avoid measuring all elements again.
                //
                if (changed)
                    _fieldLayout.BumpRecordSelectorNumberSizeVersionAsync();
            }

            return changed;
        }
        #endregion //OnRecordSelectorNumberMeasure	
    
        #region OnTemplateRecordTemplateChanged

        /// <summary>
        /// Ignored while the cache is initializing; only a change on the cached group-by presenter
        /// releases the cache and bumps the layout item version.
        /// </summary>
        internal void OnTemplateRecordTemplateChanged(FrameworkElement fe)
        {
            if (this.IsInitializingCache)
                return;

            // We don't want to release the record presenter if the
            // group-by row or expansion indicator changes.
            bool release = false;

            if (fe == _lastGroupByPresenter)
                release = true;

            if (release)
            {
                this.ReleaseCache();
                _fieldLayout.BumpLayoutItemVersion();
            }
        }
        #endregion //OnTemplateRecordTemplateChanged	

        #region ReleaseCache

        /// <summary>
        /// Does nothing when no template record presenter exists. Otherwise it bumps the version,
        /// detaches both presenters, drops every derived list, map and measured offset, resets
        /// every field's TemplateCellIndex to -1 and clears the old presenters' DataContext, so the
        /// next verification builds everything from scratch.
        /// </summary>
        internal void ReleaseCache()
        {
            if (_lastRecordPresenter != null)
            {
                _cellFieldMap = null;
                _labelFieldMap = null;
                // Bumping here also marks any later verification as stale relative to the version
                // recorded during the old build.
                _cacheVersion++;

                DataPresenterBase dpb = _fieldLayout.DataPresenter;
                if (dpb != null)
                {
                    // We need to remove the RecordPresenter from the logical tree
                    // when the cache is released.
                    //
                    dpb.InternalRemoveLogicalChild(_lastRecordPresenter);

                    dpb.InternalRemoveLogicalChild(_lastGroupByPresenter);
                }

                DataRecordPresenter dummyRecordPresenter = _lastRecordPresenter;
                GroupByRecordPresenter dummyGroupByRecordPresenter = _lastGroupByPresenter;

                _lastRecordPresenter = null;

                _lastCellArea = null;

                _cellPlaceHolders = null;
                _lastCellPanel = null;
                _lastGroupByPresenter = null;
                _cellElements = null;
                _labelElements = null;

                _virtualizedCellFields = null;
                _unVirtualizedCellFields = null;

                _virtualizedSummaryFieldCache.Clear();

                _virtualizedFilterCellFields = null;
                _unVirtualizedFilterCellFields = null;
                _filterCellFieldMap = null;

                _rowLayoutItems = null;
                _colLayoutItems = null;
                _gridDefinitionSizes = null;
                _templateGridSize = NaNSize;

                _virtualizedLabelFields = null;
                _unVirtualizedLabelFields = null;

                _allFields = null;

                _cellPresenterMargins = null;

                _lastCellPanel = null;
                _lastLabelPanel = null;

                _nearOffsetGroupByRecord = double.NaN;
                _nearOffsetExpandableFieldRecord = double.NaN;
                
                _farOffsetGroupByRecord = double.NaN;
                _farOffsetExpandableFieldRecord = double.NaN;
                
                _nearOffsetGroupByChrome = double.NaN;
                _nearOffsetExpandableFieldChrome = double.NaN;

                _nearOffsetDataRecordChrome = double.NaN;
                _farOffsetDataRecordChrome = double.NaN;

                _farOffsetGroupByChrome = double.NaN;
                _farOffsetExpandableFieldChrome = double.NaN;

                // Since FieldLayout can no longer have a reference to the record
                // presenters, it has no way of restoring the field settings. As
                // such we need to go clear it.
                FieldCollection fields = _fieldLayout.Fields;
                
                // Template indexes are stored on the fields themselves, so they must be reset here
                // or they would point into the discarded placeholder list.
                for( int i = 0, count = fields.Count; i < count; i++ )
                {
                    fields[i].TemplateCellIndex = - 1;
                }

                // Make sure to clear the DataContext otherwise when the
                // RecordPresenter gets reused if the field layout makes its
                // way out of the logical tree, the parent will be the FieldLayout
                // from the old record.
                //
                if (null != dummyRecordPresenter)
                    dummyRecordPresenter.ClearValue(FrameworkElement.DataContextProperty);

                if (null != dummyGroupByRecordPresenter)
                    dummyGroupByRecordPresenter.ClearValue(FrameworkElement.DataContextProperty);
            }
        }

        #endregion //ReleaseCache

        #region SetCachedAutoFitHeight

        /// <summary>
        /// Keyed by nesting depth, so records at the same depth share one value and a later call
        /// overwrites it.
        /// </summary>
        internal void SetCachedAutoFitHeight(Record rcd, double height)
        {
            if (_autoFitCellAreaHeightCache == null)
                _autoFitCellAreaHeightCache = new Dictionary<int, double>();

            _autoFitCellAreaHeightCache[rcd.NestingDepth] = height;
        }
        #endregion //SetCachedAutoFitHeight

        #region SetCachedAutoFitWidth

        /// <summary>
        /// Width counterpart of SetCachedAutoFitHeight.
        /// </summary>
        internal void SetCachedAutoFitWidth(Record rcd, double width)
        {
            if (_autoFitCellAreaWidthCache == null)
                _autoFitCellAreaWidthCache = new Dictionary<int, double>();

            _autoFitCellAreaWidthCache[rcd.NestingDepth] = width;
        }
        #endregion //SetCachedAutoFitWidth

        #region Verify

        /// <summary>
        /// Public entry point that forces verification, building or re-verifying the template
        /// presenter as needed.
        /// </summary>
        internal void Verify()
        {
            this.VerifyCache( );
        }
        #endregion // Verify



        #region Private Methods

        #region AddPlaceholder

        /// <summary>
        /// Creates a placeholder for one field and adds it to the panel; it is asked to use cell
        /// presenters only in card view with UseCellPresenters on.
        /// </summary>
        private CellPlaceholder AddPlaceholder( 
            Panel placeholderPanel, 
            FieldItem field, 
            bool isLabel 
            )
        {
            // Use the indicators to determine if we want to use a 
            // cell presenter, not all fields.
            bool wantUseCellPresenters = this._fieldLayout.CellPresentation == CellPresentation.CardView && this._fieldLayout.UseCellPresenters;

            // IsLabel and Field are set between BeginInit and EndInit, and the add happens before
            // EndInit, so initialization completes with both values in place and the placeholder
            // already in the panel.
            CellPlaceholder cph = new CellPlaceholder(wantUseCellPresenters);
            cph.BeginInit();
            cph.SetValue(CellPlaceholder.IsLabelProperty, isLabel);
            cph.SetValue(CellPlaceholder.FieldProperty, field);
            placeholderPanel.Children.Add(cph);
            cph.EndInit();

            return cph;
        }
        #endregion //AddPlaceholder

        #region CreateVirtualizedSummaryFieldList
        /// <summary>
        /// Counts summaries per visible, in-layout field that has a template cell. In preload mode
        /// every such field is returned as non-virtualized; otherwise, in each grid row, the field
        /// carrying the most summaries (ties go to the lower IndexForCompare) stays non-virtualized
        /// and the rest of that row become virtualized. Both outputs are sorted by IndexForCompare.
        /// </summary>
        private static void CreateVirtualizedSummaryFieldList(SummaryRecord record, out IList<FieldItem> virtualizedFields, out IList<FieldItem> nonVirtualizedFields)
        {
            // determine which fields we'll never need to virtualize, and just put the rest into
            // a collection that we can sort by the field's order and return from this call
            //
            Dictionary<FieldItem, int> virtualizableSummaryFields = new Dictionary<FieldItem, int>();        

            
            foreach (SummaryResult summary in record.SummaryResults)
            {
                Field summaryField = summary.PositionFieldResolved;

                // Don't demand virtualize fields that are in the FieldLayout but not the CurrentViewInternal.
                //
                if (summaryField != null 
                    && summaryField.VisibilityResolved != Visibility.Collapsed
                    // the template cell index will be -1 if the field is not part of the layout
                    && summaryField.TemplateCellIndex >= 0
                    && summaryField.IsInLayout)
                {
                    // TryGetValue leaves count at 0 for a new field, so the first summary stores 1
                    // and each further one adds 1.
                    int count;
                    virtualizableSummaryFields.TryGetValue(summaryField, out count);
                    virtualizableSummaryFields[summaryField] = ++count;
                }
            }

            DataPresenterBase dp = record.DataPresenter;
            IComparer<FieldItem> comparer = CoreUtilities.CreateComparer<FieldItem>((f1, f2) => f1.IndexForCompare.CompareTo(f2.IndexForCompare));

            // Without a data presenter, or in preload mode, nothing is virtualized and the
            // virtualized array stays empty.
            if (dp == null || dp.SummaryCellContainerGenerationMode == CellContainerGenerationMode.PreLoad)
            {

                FieldItem[] virtualizablefieldsArray = new FieldItem[0];
                FieldItem[] nonVirtualizablefieldsArray = new FieldItem[virtualizableSummaryFields.Count];
                virtualizableSummaryFields.Keys.CopyTo(nonVirtualizablefieldsArray, 0);

                // sort them to be based on their location in the FieldLayout
                //
                Array.Sort(virtualizablefieldsArray, comparer);
                Array.Sort(nonVirtualizablefieldsArray, comparer);

                virtualizedFields = virtualizablefieldsArray;
                nonVirtualizedFields = nonVirtualizablefieldsArray;

                return;
            }

            // Rows are indexed by ActualPosition.Row, with empty lists inserted for rows that have
            // no summary fields.
            List<List<KeyValuePair<FieldItem, int>>> fieldByRow = new List<List<KeyValuePair<FieldItem, int>>>();

            // split the fields into separate lists based on their location within the FieldLayout
            //
            foreach (KeyValuePair<FieldItem, int> keyValue in virtualizableSummaryFields)
            {
                FieldPosition f = keyValue.Key.ActualPosition;

                while (fieldByRow.Count <= f.Row)
                    fieldByRow.Add(new List<KeyValuePair<FieldItem, int>>());

                fieldByRow[f.Row].Add(keyValue);
            }

            // since there could be multiple summaries defined on multiple fields we need to
            // determine which summary belongs to which field - we'll do this by taking the
            // field that has the most summaries defined on it as the point where we start
            // virtualizing - all summary results that are on other fields will be virtualized
            //
            IComparer<KeyValuePair<FieldItem, int>> rowComparer = CoreUtilities.CreateComparer<KeyValuePair<FieldItem, int>>((p1, p2) =>
                {
                    // Higher summary counts sort first. For example, in a row with A carrying 2
                    // summaries and B carrying 1, A stays non-virtualized and B is virtualized.
                    int result = p2.Value.CompareTo(p1.Value);

                    if (result == 0) 
                        result = p1.Key.IndexForCompare.CompareTo(p2.Key.IndexForCompare);

                    return result;
                });    

            List<FieldItem> nonVirtualizablefields = new List<FieldItem>();
            List<FieldItem> virtualizablefields = new List<FieldItem>();

            // for each row
            for (int i = fieldByRow.Count - 1; i >= 0; i--)
            {
                // Empty rows are skipped, so each row with any summary field contributes exactly
                // one non-virtualized field.
                List<KeyValuePair<FieldItem, int>> fieldsFromRow = fieldByRow[i];

                if (fieldsFromRow.Count > 0)
                {
                    // sort it based on the rule we defined above
                    fieldsFromRow.Sort(rowComparer);

                    // add the first to the list of fields that we won't virtualize
                    nonVirtualizablefields.Add(fieldsFromRow[0].Key);

                    for (int j = 1, count = fieldsFromRow.Count; j < count; j++)
                        virtualizablefields.Add(fieldsFromRow[j].Key);
                }
            }            

            // sort them to be based on their location in the FieldLayout
            //
            nonVirtualizablefields.Sort(comparer);
            virtualizablefields.Sort(comparer);

            virtualizedFields = virtualizablefields;
            nonVirtualizedFields = nonVirtualizablefields;
        }
        #endregion CreateVirtualizedSummaryFieldList 


        #region GetCellPanel

        /// <summary>
        /// Verifies the cache, so this can trigger a full build; null when the template has no
        /// ContentItemGrid panel.
        /// </summary>
        internal Panel GetCellPanel( )
        {
            this.VerifyCache( );

            return _lastCellPanel;
        }
        #endregion GetCellPanel

        #region InitializeCachedCellArea
        /// <summary>
        /// Builds the hidden template data record presenter, attaches it logically to the data
        /// presenter, applies templates, adds placeholders to its label and cell panels, measures
        /// and arranges it, and then reads cell info and offsets from it. Nothing happens if the
        /// cell area already exists or there is no data presenter or style generator.
        /// </summary>
        private void InitializeCachedCellArea()
        {
            if ( _lastCellArea == null )
            {
                // The version is marked verified before building, so VerifyCache does not
                // immediately re-verify what this is about to create.
                _verifiedCacheVersion = _cacheVersion;

                bool wasInInit = _isInitializingCache;

                try
                {
                    _isInitializingCache = true;

                    DataPresenterBase dpb = _fieldLayout.DataPresenter;

                    if ( dpb != null )
                    {
                        FieldLayoutTemplateGenerator tg = _fieldLayout.StyleGenerator;

                        if (tg != null)
                        {
                            // Flagged as a hidden measuring element and tagged as the template
                            // presenter so other code can tell it apart from real record
                            // presenters.
                            DataRecordPresenter rp = new DataRecordPresenter();
                            Utilities.SetIsHiddenElementForMeasuring(rp, true);
                            _lastRecordPresenter = rp;

                            // Override this command so that it doesn't try and route up.
                            //
                            CanExecuteRoutedEventHandler ceh = (sender, e) =>
                                {
                                    e.CanExecute = true;
                                    e.Handled = true;
                                };
                            // The handler marks every command as executable and handled, so
                            // command queries from the hidden presenter stop there; it is removed
                            // again once the build finishes.
                            CommandManager.AddCanExecuteHandler(rp, ceh);

                            rp.Tag = RecordPresenter.TemplateRecordPresenterId;

                            DataRecord templateRecord = _fieldLayout.TemplateDataRecord;

                            // The template data record is the data context and the prepared item,
                            // so bindings resolve against it.
                            rp.DataContext = templateRecord;

                            // In case we somehow get into this situation we'll just log a warning
                            // since throwing an exception will cause a lot of other issues.
                            //
                            if (_fieldLayout.WasRemovedFromCollection)
                            {
                                GridUtilities.LogDebuggerWarning("Should not be initializing a TemplateDataRecordCache for a FieldLayout that was removed from the FieldLayouts collection.");
                            }

                            // Adding it as a logical child gives it the data presenter's resources
                            // before templates are applied.
                            dpb.InternalAddLogicalChild(rp);

                            rp.PrepareContainerForItem(templateRecord);

                            // We need to make sure we've initialized the record presenter
                            // header content so that the generated templates can run.
                            //
                            rp.InitializeHeaderContent(true);

                            // Templates are applied down the whole tree so the label area, cell
                            // area and their named panels exist for the lookups below.
                            VirtualizingDataRecordCellPanel.ApplyTemplateRecursively(rp);

                            // get the expansion indicator for the record
                            Infragistics.Windows.Controls.ExpansionIndicator ei = GridUtilities.GetExpansionIndicator(_lastRecordPresenter);

                            // The expansion indicator is forced visible and measured so the field
                            // layout learns its size; an empty size is not recorded.
                            if (null != ei)
                            {
                                ei.Visibility = Visibility.Visible;
                                ei.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                                ei.Arrange(new Rect(ei.DesiredSize));
                                Size eiSize = ei.DesiredSize;
                                if (!eiSize.IsEmpty)
                                    _fieldLayout.ExpansionIndicatorSize = eiSize;
                            }

                            HeaderLabelArea labelArea = Utilities.GetDescendantFromType<HeaderLabelArea>( rp, true, null );
                            
                            if ( labelArea != null )
                            {
                                // Placeholders are added to the HeaderItemGrid panel inside the
                                // label area, when both exist.
                                _lastLabelPanel = Utilities.GetDescendantFromName(labelArea, "HeaderItemGrid") as Panel;
                                this.InitializeCellPanel( _lastLabelPanel, true );
                            }

                            // have to have the cell area as a child of the record presenter
                            // to make sure it has all the correct resources available to it
                            _lastCellArea = Utilities.GetDescendantFromType<DataRecordCellArea>( rp, true, null );

                            if ( _lastCellArea != null )
                            {
                                // Placeholders are added to the ContentItemGrid panel inside the
                                // cell area before the whole presenter is measured, so they
                                // generate their children during that measure.
                                _lastCellPanel = Utilities.GetDescendantFromName( _lastCellArea, "ContentItemGrid" ) as Panel;
                                this.InitializeCellPanel( _lastCellPanel, false );
                            }

                            // measure the record presenter so the cell area details are also available
                            _lastRecordPresenter.Measure( new Size( Double.PositiveInfinity, Double.PositiveInfinity ) );
                            // Arranging gives the elements valid render sizes and positions for
                            // the TranslatePoint calls below.
                            _lastRecordPresenter.Arrange(new Rect(rp.DesiredSize));

                            // Don't assume the CellInfo will be available at this point.
                            //
                            if ( _lastCellPanel != null )
                                this.InitializeCellInfo();

                            // now compare the record presenter's content size + offset to the cell area's size + offset
                            FrameworkElement scrollingPanel = _lastRecordPresenter.GetRecordContentSite( );

                            // Offsets come from translating the corners of the content site into
                            // presenter coordinates; the far corner uses the larger of the content
                            // site and label area sizes.
                            if ( scrollingPanel != null )
                            {
                                bool isHorizontal = _fieldLayout.IsHorizontal;
                                Size rpSize = scrollingPanel.RenderSize;
                                Size hostSize = labelArea == null ? new Size() : labelArea.RenderSize;
                                Point point1 = scrollingPanel.TranslatePoint( new Point(), rp );
                                Point point2 = scrollingPanel.TranslatePoint(new Point(Math.Max(rpSize.Width, hostSize.Width), Math.Max(rpSize.Height, hostSize.Height)), rp);

                                FrameworkElement scrollingItemsAreaGrid = Utilities.GetDescendantFromName(scrollingPanel, "ContentItemGrid");

                                // The virtualizing panel offsets are only set when the content
                                // site contains a ContentItemGrid.
                                if (scrollingItemsAreaGrid != null)
                                {
                                    Size itemPanelSize = scrollingItemsAreaGrid.RenderSize;
                                    Size recordPresSize = scrollingPanel.RenderSize;
                                    Point itemPoint1 = scrollingItemsAreaGrid.TranslatePoint(new Point(), scrollingPanel);
                                    Point itemPoint2 = scrollingItemsAreaGrid.TranslatePoint(
                                        new Point(itemPanelSize.Width, itemPanelSize.Height), scrollingPanel);

                                    // Near is the grid's start within the content site along the
                                    // cross axis; far is the remaining distance to the site's far
                                    // edge.
                                    if (isHorizontal)
                                    {
                                        _nearOffsetVirtualizingPanel = itemPoint1.Y;
                                        _farOffsetVirtualizingPanel = recordPresSize.Height - itemPoint2.Y;
                                    }
                                    else
                                    {
                                        _nearOffsetVirtualizingPanel = itemPoint1.X;
                                        _farOffsetVirtualizingPanel = recordPresSize.Width - itemPoint2.X;
                                    }

                                    // The same grid corners are measured again against the whole
                                    // presenter for the ...ToRP offsets.
                                    itemPoint1 = scrollingItemsAreaGrid.TranslatePoint(new Point(), _lastRecordPresenter);
                                    itemPoint2 = scrollingItemsAreaGrid.TranslatePoint(
                                        new Point(itemPanelSize.Width, itemPanelSize.Height), _lastRecordPresenter);

                                    if (isHorizontal)
                                    {
                                        _nearOffsetVirtualizingPanelToRP = itemPoint1.Y;
                                        _farOffsetVirtualizingPanelToRP = _lastRecordPresenter.RenderSize.Height - itemPoint2.Y;
                                    }
                                    else
                                    {
                                        _nearOffsetVirtualizingPanelToRP = itemPoint1.X;
                                        _farOffsetVirtualizingPanelToRP = _lastRecordPresenter.RenderSize.Width - itemPoint2.X;
                                    }
                                }

                                // For example, in a vertical layout a content site starting at x 8
                                // inside a 300 wide presenter and ending at x 290 gives near 8 and
                                // far 10.
                                if ( isHorizontal )
                                {
                                    _nearOffsetDataRecord = point1.Y;
                                    _farOffsetDataRecord = _lastRecordPresenter.RenderSize.Height - point2.Y;
                                }
                                else
                                {
                                    _nearOffsetDataRecord = point1.X;
                                    _farOffsetDataRecord = _lastRecordPresenter.RenderSize.Width - point2.X;
                                }
                            }


                            // to make life easier we'll just have a GroupByRecord and RecordPresenter
                            // initialized here as well
                            this.InitializeGroupByRecordCache();

                            // remove the handler that was added above.
                            //
                            if (null != ceh)
                                CommandManager.RemoveCanExecuteHandler(rp, ceh);
                        }
                    }
                }
                finally
                {
                    // The initializing flag is restored to its earlier value, and the layout item
                    // version is bumped even when nothing was built.
                    _isInitializingCache = wasInInit;

                    // The template generator may have not run for this panel but suddenly the template
                    // is ready. We need to make sure to bump the LayoutItemVersion so we recreate our
                    // collections.
                    //
                    _fieldLayout.BumpLayoutItemVersion();
                }
            }
        }
        #endregion InitializeCachedCellArea

        #region InitializeCellInfo
        /// <summary>
        /// Rebuilds every field list from the placeholders now in the cell panel: assigns each
        /// field its TemplateCellIndex, sets its cell, label and filter virtualization flags, sorts
        /// every list by IndexForCompare, and records cell presenter margins. Requires the cell
        /// panel to exist.
        /// </summary>
        private void InitializeCellInfo()
        {
            Panel cellPanel = this.GetCellPanel();
            List<CellPlaceholder> cellPlaceHolders = new List<CellPlaceholder>();

            _virtualizedCellFields = new List<FieldItem>();
            _unVirtualizedCellFields = new List<FieldItem>();

            _virtualizedFilterCellFields = new List<FieldItem>();
            _unVirtualizedFilterCellFields = new List<FieldItem>();
            _filterCellFieldMap = new Dictionary<FilterCellElementKey, FieldItem>();

            _virtualizedLabelFields = new List<FieldItem>();
            _unVirtualizedLabelFields = new List<FieldItem>();

            _allFields = new List<FieldItem>();

            _cellPresenterMargins = new Dictionary<CellElementKey, Thickness>();
            
            // Preload mode disables all cell and label virtualization; without a data presenter it
            // counts as off.
            bool preLoad = _fieldLayout.DataPresenter != null
                ? _fieldLayout.DataPresenter.CellContainerGenerationMode == CellContainerGenerationMode.PreLoad
                : false;

            // Use the indicators to determine if we want to use a 
            // cell presenter, not all fields
            bool useCellPresenters = _fieldLayout.UseCellPresenters;

            // Only CellPlaceholder children are kept; other panel children are ignored.
            for ( int i = 0, count = cellPanel.Children.Count; i < count; i++ )
            {
                CellPlaceholder cph = cellPanel.Children[i] as CellPlaceholder;

                if ( cph == null )
                    continue;

                cellPlaceHolders.Add( cph );
            }

            // Placeholders without a field sort before the rest, since they compare as -1.
            Comparison<CellPlaceholder> comparison = (c1, c2) =>
            {
                FieldItem f1 = c1.Field;
                FieldItem f2 = c2.Field;

                int index1 = f1 != null ? f1.IndexForCompare : -1;
                int index2 = f2 != null ? f2.IndexForCompare : -1;

                return index1.CompareTo(index2);
            };

            // sort the fields - they aren't supposed to be but why not...
            cellPlaceHolders.Sort(CoreUtilities.CreateComparer<CellPlaceholder>(comparison));

            int templateCellIndex = 0;

            // Indexes follow the sorted order, so TemplateCellIndex matches the position in
            // _cellPlaceHolders.
            for (int i = 0, count = cellPlaceHolders.Count; i < count; i++)
            {
                
                CellPlaceholder ph = cellPlaceHolders[i];
                
                if ( ph == null )
                    continue;

                FieldItem field = ph.Field;

                // Need to store the position in the Field's own structure.
                //
                field.TemplateCellIndex = templateCellIndex;
                templateCellIndex++;

                // Field groups are only classified as cells when cell presenters are used;
                // otherwise a group gets no cell flag and lands in neither cell list.
                bool virtualizable = false;

                FieldGroup group = field as FieldGroup;

                // A cell is virtualizable only outside preload mode, when the field allows it and,
                // with cell presenters, when its label may be virtualized too.
                if ( null == group || useCellPresenters )
                {
                    virtualizable = ! preLoad && 
                        field.AllowCellVirtualizationResolved &&
                        (!useCellPresenters || field.AllowLabelVirtualizationResolved);

                    field.IsCellVirtualized = virtualizable;

                    if ( virtualizable )
                        _virtualizedCellFields.Add( field );
                    else
                    {
                        // we'll always add the non-virtualized filter cell fields
                        _unVirtualizedFilterCellFields.Add(field);
                        field.IsFilterCellVirtualized = false;

                        _unVirtualizedCellFields.Add( field );
                    }
                }

                // With cell presenters, label and cell are one element, so the label follows the
                // cell's decision.
                bool labelVirtualizable = useCellPresenters ? virtualizable : ! preLoad && field.AllowLabelVirtualizationResolved;

                field.IsLabelVirtualized = labelVirtualizable;

                if (labelVirtualizable)
                    _virtualizedLabelFields.Add(field);
                else
                    _unVirtualizedLabelFields.Add(field);
            }

            // process the filter cell fields
            #region Process Filer Cell Fields
            foreach( FieldItem fieldItem in _virtualizedCellFields )
            {
                // Virtualized data fields without a filter operand UI get no filter cell and are
                // left out of both filter lists.
                Field dataField = fieldItem as Field;

                if (dataField != null && 
                    dataField.FilterOperandUITypeResolved == FilterOperandUIType.None)
                {
                    // We should set the IsFilterCellVirtualized back to false since we are no longer
                    // virtualizing it.
                    //
                    dataField.IsFilterCellVirtualized = false;
                    continue;
                }

                // add the field to a map to determine which fields need to be used for determine the height of the filter row
                FieldItem mappedField;
                // The first field seen for a filter key becomes its non-virtualized
                // representative; later fields with the same key are virtualized.
                _filterCellFieldMap.TryGetValue( fieldItem.FilterCellElementKey, out mappedField);

                if ( mappedField == null )
                {
                    _filterCellFieldMap[ fieldItem.FilterCellElementKey ] = fieldItem;
                    fieldItem.IsFilterCellVirtualized = false;
                    _unVirtualizedFilterCellFields.Add( fieldItem );
                }
                else
                {
                    fieldItem.IsFilterCellVirtualized = true;
                    _virtualizedFilterCellFields.Add( fieldItem );
                }
            }

            // go through the non-virtualized list and remove the fields that don't have filter ui's
            for (int i = _unVirtualizedFilterCellFields.Count - 1; i >= 0; i--)
            {
                // Walks backwards so RemoveAt does not shift entries not yet visited; this drops
                // the non-virtualized cell fields added earlier that have no filter UI.
                Field field = _unVirtualizedFilterCellFields[i] as Field;

                if (field != null && 
                    field.FilterOperandUITypeResolved == FilterOperandUIType.None)
                    _unVirtualizedFilterCellFields.RemoveAt( i );
            }
            #endregion //Process Filer Cell Fields
            
            // Every classified cell field goes into the combined list before sorting.
            _allFields.AddRange( _unVirtualizedCellFields );
            _allFields.AddRange( _virtualizedCellFields );

            // Use the cached index so we don't end up calling GetFieldPosition on the
            // same field for multiple comparisons.
            //
            Comparison<FieldItem> fieldComparison = ( f1, f2 ) =>
                {
                    return f1.IndexForCompare.CompareTo(f2.IndexForCompare);
                };
            IComparer<FieldItem> fieldComparer = CoreUtilities.CreateComparer<FieldItem>( fieldComparison );

            // Each list is sorted independently, using the cached IndexForCompare.
            _allFields.Sort( fieldComparer );
            _virtualizedCellFields.Sort( fieldComparer );
            _virtualizedFilterCellFields.Sort( fieldComparer );
            _virtualizedLabelFields.Sort( fieldComparer );
            _unVirtualizedCellFields.Sort( fieldComparer );
            _unVirtualizedFilterCellFields.Sort( fieldComparer );
            _unVirtualizedLabelFields.Sort( fieldComparer );

            // Need to have this set before calling GetCellPresenterMargin
            // from somewhere below.
            //
            _cellPlaceHolders = cellPlaceHolders;

            // The placeholder list is assigned above, before this loop, so GetCellPresenterMargin
            // can find placeholders while the loop runs.
            for( int i = 0, count = _cellPlaceHolders.Count; i < count; i++)
            {
                CellPlaceholder cph = _cellPlaceHolders[i];

                if ( cph == null )
                    continue;

                FieldItem field = cph.Field;

                // Only the first placeholder per cell element key is measured, and only when it
                // already has a child.
                if (useCellPresenters && !_cellPresenterMargins.ContainsKey(field.CellElementKey)
                    && VisualTreeHelper.GetChildrenCount(cph) > 0)
                {
                    CellPresenter cp = VisualTreeHelper.GetChild(cph, 0) as CellPresenter;

                    if (cp != null)
                    {
                        // Make sure that the presenter has first
                        // been measured, as well as the template applied so that the
                        // LayoutElement has been associated with it.
                        //
                        cp.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                        cp.Arrange(new Rect(cp.DesiredSize));

                        CellPresenterLayoutElementBase layoutElement = Utilities.GetDescendantFromType(cp, typeof(CellPresenterLayoutElementBase), true) as CellPresenterLayoutElementBase;

                        if ( layoutElement != null )
                        {
                            Size size = layoutElement.RenderSize;
                            Point point1 = layoutElement.TranslatePoint(new Point(), cp);
                            Point point2 = layoutElement.TranslatePoint(new Point(size.Width, size.Height), cp);

                            // The margin is the layout element's inset from each edge of the cell
                            // presenter. For example, a presenter 100 wide whose layout element
                            // spans x 4 to 94 gets left 4 and right 6.
                            Thickness margin = new Thickness(point1.X, point1.Y, cp.ActualWidth - point2.X, cp.ActualHeight - point2.Y);

                            _cellPresenterMargins[field.CellElementKey] = margin;

                            // the cell presenter will likely be measured before the column width
                            // is determined. so invalidate it so the cell presenter calculates
                            // the right value the next time around
                            cp.InvalidateLayoutElement();

                            // the CellPresenter won't be reset generated on the next position change
                            // so we also need to invalidate it 
                            cp.InvalidateMeasure();
                        }
                    }
                }
            }
        }
        #endregion //InitializeCellInfo
   
        #region InitializeCellPanel

        /// <summary>
        /// Adds one placeholder per field item in the layout; a null panel is ignored.
        /// </summary>
        private void InitializeCellPanel( Panel placeholderPanel, bool isLabelPanel )
        {
            if ( placeholderPanel == null )
                return ;

            foreach ( FieldItem field in _fieldLayout.GetAllFieldItems( false, true, true ) )
            {
                if ( ! field.IsInLayout )
                    continue;

                this.AddPlaceholder( placeholderPanel, field, isLabelPanel );
            }
        }
        #endregion InitializeCellPanel

        #region InitializeCompressedFieldMap

        /// <summary>
        /// Builds a row by column array of the fields that occupy each cell, using positions from
        /// ExportLayoutInformation. When no field has a position, the style generator's existing
        /// map is returned instead.
        /// </summary>
        private GridFieldMap InitializeCompressedFieldMap(bool header)
        {
            // when unbound we'll get a different map
            ExportLayoutInformation context =
                new ExportLayoutInformation(_fieldLayout, header);

            FieldCollection fields = _fieldLayout.Fields;
            int count = fields.Count;

            int row = 0;
            int col = 0;

            // The grid is sized by the furthest row and column any field reaches. For example, a
            // field at row 1 with row span 2 makes the map at least 3 rows tall.
            for (int i = 0; i < count; i++)
            {
                Field field = fields[i];

                // With differing fields having differing labels we need to see where the
                // field will go (or if it should even go in the layout) and set the number
                // of rows and columns so far
                //
                FieldPosition? positionNullable = context.GetFieldPosition( field, header );

                if ( positionNullable != null )
                {
                    FieldPosition position = positionNullable.Value;
                
                    row = System.Math.Max(position.Row + position.RowSpan, row);
                    col = System.Math.Max(position.Column + position.ColumnSpan, col);
                }
            }

            // No positioned field means no grid can be built.
            if ( row == 0 || col == 0 )
                return _fieldLayout.StyleGenerator.GridFieldMap;

            Field[,] fieldMap = new Field[ row, col ];

            // initialize all the items to null in case they get marked as uninitialized internally
            for (int i = 0; i < row; i++)
            {
                for (int j = 0; j < col; j++)
                {
                    fieldMap[i, j] = null;
                }
            }

            // A field spanning rows or columns is written into every cell it covers; later fields
            // overwrite earlier ones in a shared cell.
            for (int i = 0; i < count; i++)
            {
                Field field = fields[i];

                // Build the GridFieldMap starting from the upper left corner. This is based on the premise
                // That rows are defined first and then the columns. Fields are processed based on their
                // index. The index values themselves don't play a pivotal part in this. However, it has 
                // been established that the flow order is first row, first column, then first row second
                // column. The skips and spans are accommodated in this ordering.

                // Need to check that the field has a position - if the assigned 
                // index is out of range or another field falls within the same
                // position then it could be null.
                //
                FieldPosition? positionNullable = context.GetFieldPosition( field, header );

                if ( positionNullable != null )
                {
                    FieldPosition position = positionNullable.Value;

                    int j = position.Row;
                    int iLastRow = j + position.RowSpan - 1;
                    int jStart = position.Column;
                    int jEnd = jStart + position.ColumnSpan - 1;

                    for (; j <= iLastRow; j++)
                    {
                        for (int k = jStart; k <= jEnd; k++)
                        {
                            fieldMap[j, k] = field;
                        }
                    }
                }
            }

            return new GridFieldMap(_fieldLayout.StyleGenerator, header, fieldMap, context);
        }

        #endregion //InitializeCompressedFieldMap	
    
        #region InitializeGridDefinitionItems
        /// <summary>
        /// Reads the template grid's column and row definitions, generating templates first if
        /// needed, and turns the definitions that need it into GridDefinitionLayoutItems. It also
        /// records absolute sizes for fields that occupy a single column or row. With no style
        /// generator the lists stay empty.
        /// </summary>
        private void InitializeGridDefinitionItems()
        {
            _colLayoutItems = new List<GridDefinitionLayoutItem>();
            _rowLayoutItems = new List<GridDefinitionLayoutItem>();
            _gridDefinitionSizes = new Dictionary<FieldItem, Size>();

            FieldLayoutTemplateGenerator generator = _fieldLayout.StyleGenerator;

            if ( generator == null )
                return; 

            // Templates are generated here unless generation is already under way.
            if ( ! generator.IsGeneratingTemplates )
                generator.GenerateTemplates();

            ColumnDefinition defaultColDef = generator.DefaultColumnDefinition;
            RowDefinition defaultRowDef = generator.DefaultRowDefinition;
            Grid templateGrid = generator.TemplateGrid;
            bool useCellPresenters = _fieldLayout.UseCellPresenters;

            if ( templateGrid != null )           
                _templateGridSize = new Size( templateGrid.Width, templateGrid.Height );

            List<ColumnDefinition> colDefs = new List<ColumnDefinition>();
            List<RowDefinition> rowDefs = new List<RowDefinition>();

            // Indexes past the template grid's own definitions, or a missing grid, use the
            // generator's default definitions.
            for ( int i = 0, count = _fieldLayout.TotalColumnsGenerated; i < count; i++ )
            {
                ColumnDefinition colDef = templateGrid == null || i >= templateGrid.ColumnDefinitions.Count
                    ? defaultColDef
                    : templateGrid.ColumnDefinitions[ i ];

                colDefs.Add( colDef );
            }

            for ( int i = 0, count = _fieldLayout.TotalRowsGenerated; i < count; i++ )
            {
                RowDefinition rowDef = templateGrid == null || i >= templateGrid.RowDefinitions.Count
                    ? defaultRowDef
                    : templateGrid.RowDefinitions[ i ];

                rowDefs.Add( rowDef );
            }

            bool autoFitWidth = _fieldLayout.IsAutoFitWidth;
            bool autoFitHeight = _fieldLayout.IsAutoFitHeight;

            // determine if any of the auto-fit lines need autofiting before looking at
            // each definition
            bool resolveColItems = false;
            bool resolveRowItems = false;

            // When auto-fitting width, column items are only needed if some column is not exactly
            // one star; without auto-fit they are always resolved. The same rule applies to rows
            // below.
            if ( autoFitWidth )
            {
                for ( int i = 0, count = colDefs.Count; i < count; i++ )
                {
                    if ( colDefs[ i ].Width.IsStar && GridUtilities.AreClose( 1.0, colDefs[ i ].Width.Value ) )
                        continue;

                    resolveColItems = true;
                    break;
                }
            }
            else
            {
                resolveColItems = true;
            }

            if ( autoFitHeight )
            {
                for ( int i = 0, count = rowDefs.Count; i < count; i++ )
                {
                    if ( rowDefs[ i ].Height.IsStar && GridUtilities.AreClose( 1.0, rowDefs[ i ].Height.Value ) )
                        continue;

                    resolveRowItems = true;
                    break;
                }
            }
            else
            {
                resolveRowItems = true;
            }

            // IsItemNeeded decides per definition whether it gets a layout item; the item keeps
            // the definition's index.
            if ( resolveColItems )
            {
                for ( int i = 0, count = colDefs.Count; i < count; i++ )
                {
                    ColumnDefinition colDef = colDefs[ i ];

                    if (GridDefinitionLayoutItem.IsItemNeeded(colDef))
                        _colLayoutItems.Add(new GridDefinitionLayoutItem(colDef, i, useCellPresenters));
                }
            }

            if ( resolveRowItems )
            {
                for ( int j = 0, count = rowDefs.Count; j < count; j++ )
                {
                    RowDefinition rowDef = rowDefs[ j ];

                    if (GridDefinitionLayoutItem.IsItemNeeded(rowDef))
                        _rowLayoutItems.Add(new GridDefinitionLayoutItem(rowDef, j, useCellPresenters));
                }
            }

            LabelLocation labelLocation = _fieldLayout.LabelLocationResolved;

            // get the list of all field items       
            foreach ( FieldItem field in  _fieldLayout.GetAllFieldItems(false, true, true ) )
            {
                if ( field.IsInLayout == false)
                    continue;

                // Field groups are skipped when labels are hidden.
                FieldGroup fieldGroup = field as FieldGroup;
                if (fieldGroup == null || labelLocation != LabelLocation.Hidden )
                {
                    Field.FieldGridPosition gridPosition = field.GridPosition;

                    // Only a span of one maps to a single definition; absolute widths or heights
                    // are kept and other sizes stay NaN. Fields with neither dimension known are
                    // not recorded.
                    Size size = new Size(double.NaN, double.NaN);

                    if (gridPosition.ColumnSpan == 1)
                    {
                        var col = colDefs[gridPosition.Column];
                        if (col.Width.IsAbsolute)
                            size.Width = col.Width.Value;
                    }

                    if ( gridPosition.RowSpan == 1 )
                    {
                        var row = rowDefs[ gridPosition.Row ];
                        if (row.Height.IsAbsolute)
                            size.Height = row.Height.Value;
                    }

                    if (!double.IsNaN(size.Width) || !double.IsNaN(size.Height))
                        _gridDefinitionSizes.Add(field, size);
                }
            }
        }

        #endregion //InitializeGridDefinitionItems


        #region InitializeGroupByRecordCache
        /// <summary>
        /// Builds the hidden template group-by presenter, gives it a bare FrameworkElement as
        /// nested content, applies templates, measures and arranges it, and then reads its chrome
        /// and record offsets. Called at the end of building the data record template.
        /// </summary>
        private void InitializeGroupByRecordCache()
        {
            GroupByRecordPresenter rp = new GroupByRecordPresenter();

            _lastGroupByPresenter = rp;
            Utilities.SetIsHiddenElementForMeasuring(rp, true);
            rp.Tag = RecordPresenter.TemplateRecordPresenterId;

            // Make sure to do this after the _lastRecordPresenter so before the group by rp.
            // It can create the field layout resources object.
            //
            _fieldLayout.DataPresenter.InternalAddLogicalChild(rp);

            // It is prepared with and bound to the field layout's template group-by record.
            rp.PrepareContainerForItem(_fieldLayout.TemplateGroupByRecord);

            // We need to force this to be different so it will invoke the 
            // LabelArea template again which will then implicitly set the 
            // expansion indicators to close for the GroupByRecords. Otherwise
            // when we have ClipGroupByRows == true then we can get into a situation
            // where the grouping of TemplateGroupByRecords closes all groups up
            // to it instead of the expanded group by state on the TemplateGroupByRowRecord.
            //
            rp.DataContext = _fieldLayout.TemplateGroupByRecord;

            rp.InitializeGroupByRecordContentVisibility(true);

            // The empty host stands in for nested records, so the offsets measure only the
            // presenter's own chrome around it.
            FrameworkElement host = new FrameworkElement();
            rp.InitializeNestedContent(host);

            VirtualizingDataRecordCellPanel.ApplyTemplateRecursively(rp);

            // get the expansion indicator for the groupbyrow
            Infragistics.Windows.Controls.ExpansionIndicator ei = GridUtilities.GetExpansionIndicator(rp);

            if (null != ei)
                ei.Visibility = Visibility.Visible;

            _lastGroupByPresenter.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            _lastGroupByPresenter.Arrange(new Rect(_lastGroupByPresenter.DesiredSize));

            bool isHorizontal = _fieldLayout.IsHorizontal;

            // Chrome offsets are the host's position inside the nested content site along the
            // cross axis, as in GetNestedContentChrome.
            FrameworkElement scrollingPanel = rp.GetNestedContentSite();

            if ( scrollingPanel != null )
            {
                Size hostSize = host.DesiredSize;
                Size rpSize = scrollingPanel.DesiredSize;
                Point point1 = host.TranslatePoint(new Point(), scrollingPanel);
                Point point2 = host.TranslatePoint(new Point(hostSize.Width, hostSize.Height), scrollingPanel);

                if (isHorizontal)
                {
                    _nearOffsetGroupByChrome = point1.Y;
                    _farOffsetGroupByChrome = rpSize.Height - point2.Y;
                }
                else
                {
                    _nearOffsetGroupByChrome = point1.X;
                    _farOffsetGroupByChrome = rpSize.Width - point2.X;
                }
            }

            // The static helper writes straight into the group-by record offsets; if it fails they
            // are left NaN, so GetRecordOffset measures a live presenter later.
            GetRecordOffset(rp, out _nearOffsetGroupByRecord, out _farOffsetGroupByRecord);

        }

        #endregion //InitializeGroupByRecordCache	
    
        #region ReinitializeCellInfo
        /// <summary>
        /// Re-verifies both existing panels and rebuilds the field lists without building a new
        /// presenter; the layout item version is bumped only when this is not nested inside another
        /// initialization.
        /// </summary>
        private void ReinitializeCellInfo()
        {
            bool wasInInit = _isInitializingCache;

            try
            {
                _isInitializingCache = true;

                // verify the cell fields have the matching items
                VerifyCellPanel( _lastCellPanel, false );

                this.VerifyCellPanel( this._lastLabelPanel,  true );

                // update the virtualized/non-virtualized fields and field map
                InitializeCellInfo();
            }
            finally
            {
                _isInitializingCache = wasInInit;

                if (_isInitializingCache == false)
                    _fieldLayout.BumpLayoutItemVersion();
            }
        }
        #endregion //ReinitializeCellInfo	
        
        #region VerifyCache

        /// <summary>
        /// Aligned layouts verify their alignment layout's cache first, without forcing a layout
        /// pass. A missing cell area triggers a full build; otherwise a stale version triggers
        /// template regeneration and re-verification of the existing panels. Returns whether
        /// anything was rebuilt, and for export controls a rebuild forces UpdateLayout unless
        /// suppressed.
        /// </summary>
        private bool VerifyCache( bool suppressUpdateLayout = false )
        {
            bool resourcesModified = false;

            // if the field layout is aligned, then we rely on the cache of that
            // fl since they all have the same cell/label area
            //
            FieldLayout alignmentFieldLayout = _fieldLayout.AlignmentFieldLayout;
            // The alignment layout's result counts as a modification of this cache too.
            if (alignmentFieldLayout != null)
            {
                resourcesModified = alignmentFieldLayout.TemplateDataRecordCache.VerifyCache( true );
            }

            if ( _lastCellArea == null )
            {
                this.InitializeCachedCellArea();
                resourcesModified = true;
            }
            else if ( this._cacheVersion != this._verifiedCacheVersion )
            {
                // A stale version is left alone while a placeholder is measuring, so verification
                // does not run in the middle of that measure; it is picked up on a later call.
                if ( CellPlaceholder.IsInMeasure )
                    return resourcesModified;

                _verifiedCacheVersion = _cacheVersion;

                // Should generate templates so that we have the proper datatemplate
                // for the editors and column chooser item dependent on the CellHeight.
                // We cannot have this call things like GenerateTemplates from within
                // the the CellContentPresenter's GenerateChildren. However we can
                // avoid that by handling it at this point.
                //
                _fieldLayout.VerifyStyleGeneratorTemplates( );

                // The cell area is checked again because regenerating templates can release the
                // cache.
                if ( _lastCellArea == null )
                {
                    this.InitializeCachedCellArea();
                }
                else
                {
                    // verify the cell area is the same as before
                    this.ReinitializeCellInfo( );
                    
                }

                resourcesModified = true;
            }

            // Export controls need the new elements laid out right away, so a full layout pass
            // runs here.
            if (resourcesModified && !suppressUpdateLayout && this._fieldLayout.DataPresenter is DataPresenterExportControl)
            {
                this._fieldLayout.DataPresenter.UpdateLayout();
            }

            return resourcesModified;
        }

        #endregion //VerifyCache	
        
        #region VerifyCellPanel

        /// <summary>
        /// Brings one placeholder panel in line with the current fields: clears the element map for
        /// its kind, removes placeholders whose element belongs to an invalid or out-of-layout
        /// field, re-caches matching elements, adds placeholders for in-layout fields that lack one
        /// and removes those for fields no longer in the layout. The panel is then measured at
        /// infinite size.
        /// </summary>
        private void VerifyCellPanel(Panel cellPanel, bool isLabel)
        {
            if ( cellPanel == null )
                return;

            // remove any elements that aren't part of the current layout because they were removed
            // also, the non-virtualized cell elements will be readded
            if ( isLabel )
            {
                if ( _labelElements != null )
                    _labelElements.Clear();
            }
            else
            {
                if ( _cellElements != null )
                    _cellElements.Clear();
            }

            // Keep track of the other cph's that match the field layout
            // since we need to remove the placeholders that are extraneous.
            //
            Dictionary<FieldItem, CellPlaceholder> cphs = new Dictionary<FieldItem, CellPlaceholder>();

            // Walks backwards so RemoveAt leaves the unvisited indexes unchanged.
            for ( int i = cellPanel.Children.Count - 1; i >= 0; i-- )
            {
                CellPlaceholder cph = cellPanel.Children[ i ] as CellPlaceholder;
                
                if ( cph == null )
                    continue;

                FieldItem field = cph.Field;

                // if the element is null then we're probably generating the template
                if ( cph.ChildCellElement != null )
                {
                    // we may need to null out the field on the layout items
                    FieldItem elementField = GridUtilities.GetFieldFromControl( cph.ChildCellElement );
                    
                    // Placeholders without a child element yet are kept, since their content may
                    // still be generating.
                    if ( elementField == null || ! elementField.IsValid || ! elementField.IsInLayout )
                    {
                        cellPanel.Children.RemoveAt( i );
                        continue;
                    }

                    // Only cache the element if the placeholder's field is the
                    // same as the one in the control.
                    //
                    if ( elementField == field )
                        this.CacheCellElement( field, cph.ChildCellElement, isLabel );
                }

                // If two placeholders share a field, the one nearer the start of the panel is the
                // one remembered.
                cphs[field] = cph;
            }

            foreach ( FieldItem field in _fieldLayout.GetAllFieldItems( true, true, true ) )
            {
                // Can't remove the cph if it is hidden by a card field, but
                // should set its template index to negative one.
                //
                CellPlaceholder cph;

                // Fields without a placeholder get one if they are in the layout; otherwise their
                // template index is reset to -1.
                if (false == cphs.TryGetValue(field, out cph))
                {
                    if (!field.IsInLayout)
                        field.TemplateCellIndex = -1;
                    else
                        AddPlaceholder(cellPanel, field, isLabel);
                }
                else if ( ! field.IsInLayout )
                {
                    field.TemplateCellIndex = -1;
                    cellPanel.Children.Remove(cph);
                }
            }

            // ensure the children have been measured
            cellPanel.Measure( new Size( Double.PositiveInfinity, Double.PositiveInfinity ) );
        }
        #endregion //VerifyCellPanel

        #region VerifyTemplateRecordPanel
        /// <summary>
        /// Only panels inside this cache's own template presenter are checked. A panel there that
        /// is neither the cached cell nor label panel means the template was replaced, so the cache
        /// is released and the layout item version bumped; nothing happens during initialization.
        /// </summary>
        internal void VerifyTemplateRecordPanel(Panel panel, RecordPresenter rp)
        {
            if (rp == _lastRecordPresenter)
            {
                if (this.IsInitializingCache)
                    return;
                if (panel == this._lastCellPanel || panel == this._lastLabelPanel)
                    return;
                this.ReleaseCache();
                _fieldLayout.BumpLayoutItemVersion();
            }
        }
        #endregion //VerifyTemplateRecordPanel    
    
        #endregion //Private Methods

        #endregion //Methods 
 
        #region ReportElementComparer
        /// <summary>
        /// Orders report cell elements by their field's grid position along the report's axis:
        /// columns when vertical, rows otherwise. Earlier starts come first, then shorter spans.
        /// </summary>
        private class ReportElementComparer : IComparer
        {
            bool _isVertical;

            internal ReportElementComparer( bool isVertical ) { _isVertical = isVertical; }

            public int Compare( object x, object y )
            {
                Control controlX = x as Control;
                Control controlY = y as Control;

                // Null controls sort before non-null ones, and the same reference compares equal.
                if ( object.ReferenceEquals( controlX, controlY ) )
                    return 0;

                if ( controlY == null )
                    return 1;

                if ( controlX == null )
                    return -1;

                FieldItem fieldX = GridUtilities.GetFieldFromControl( controlX );
                FieldItem fieldY = GridUtilities.GetFieldFromControl( controlY );
                
                // Elements of the same field compare equal; elements with no field sort first.
                if ( object.ReferenceEquals( fieldX, fieldY ) )
                    return 0;

                if ( fieldY == null )
                    return 1;

                if ( fieldX == null )
                    return -1;

                // A non-null result from the normalizing helper decides the order directly;
                // otherwise the possibly replaced fields are compared by grid position.
                int? result = FieldItem.NormalizingCompareHelper( ref fieldX, ref fieldY );

                if ( result != null )
                    return result.Value;

                Field.FieldGridPosition positionX = fieldX.GridPosition;
                Field.FieldGridPosition positionY = fieldY.GridPosition;

                int startX, spanX, startY, spanY;
                
                if ( _isVertical )
                {
                    startX = positionX.Column;
                    spanX = positionX.ColumnSpan;
                    startY = positionY.Column;
                    spanY = positionY.ColumnSpan;
                }
                else
                {
                    startX = positionX.Row;
                    spanX = positionX.RowSpan;
                    startY = positionY.Row;
                    spanY = positionY.RowSpan;
                }
                
                // Ends are exclusive. For example, two fields starting at column 0 with spans 2
                // and 1 end at 2 and 1, so the span-1 field sorts first.
                int endX = startX + spanX;
                int endY = startY + spanY;

                if ( startX < startY )
                    return -1;
                else if ( startX > startY )
                    return 1;
                else if ( endX < endY  )
                    return -1;
                else if ( endX > endY )
                    return 1;

                return 0;
            }
        }
        #endregion // ReportElementComparer
    }
    #endregion //TemplateDataRecordCache Class 
}
