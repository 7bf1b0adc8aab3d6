/*
 * Implements resizing and selection hosting for the data presenter. On the resize side, CanResize
 * decides whether a card, label, cell or record element may be resized along an axis.
 * InitializeResizeConstraints computes the minimum and maximum extents for the drag and sets
 * _initialResizeIsPending. Resize applies the drag delta through the cell panel's resize layout
 * manager, and PerformAutoSize handles auto-sizing on request. The pending flag is cleared by
 * whichever of Resize or PerformAutoSize runs next; Resize hands its value to ResizeItems. On the
 * selection side, the code activates cells, records and fields and auto-scrolls the current panel.
 * It also hit-tests the mouse position to find the nearest compatible item and returns the pivot
 * item kept for each item kind.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
    #region DataPresenterBase Class

    /// <summary>
    /// Superset of all data presenter controls including the ignite UI for WPF - Data Grid, see <see cref="XamDataGrid"/>.
    /// </summary>
    /// <seealso cref="XamDataGrid"/>
    public abstract partial class DataPresenterBase :
        Infragistics.Windows.Controls.IGControlBase,
        Infragistics.Windows.Resizing.IResizeHost,
        Infragistics.Windows.Selection.ISelectionHost,
        Infragistics.Windows.Commands.ICommandHost,
        Infragistics.Windows.Scrolling.IDeferredScrollHost,
        IViewPanelInfo, IAutoResizeHost, IWeakEventListener,
        Infragistics.Controls.ISupportScrollHelper,
        Infragistics.Windows.Reporting.IEmbeddedVisualPaginatorFactory,
        Infragistics.Windows.DataSources.IAsyncPagingDataSourceConsumer,
        Infragistics.IComplexFocusableControl
    {
        #region IResizeHost Members

            #region IAutoResizeHost.PerformAutoSize

        /// <summary>
        /// Resolves the field item from the element's ResizeContext and auto-sizes it together with
        /// related layout items in the same cell panel. Returns false when the request was not
        /// handled: no field or owner, wrong axis, no auto-size options, no panel or record
        /// manager, nothing to size, no preferred sizes, or ResizeItems failing. Returns true when
        /// it was handled, including when it was cancelled or edit mode could not be exited.
        /// </summary>
        bool IAutoResizeHost.PerformAutoSize(FrameworkElement resizableItem, bool resizeInXAxis)
        {
            IResizableElement resizable = resizableItem as IResizableElement;
            FieldItem fieldItem = null != resizable ? resizable.ResizeContext as FieldItem : null;
            FieldLayout fl = null != fieldItem ? fieldItem.Owner : null;
            if (null == fieldItem || null == fl)
                return false;

            // Mirrors the record-resizing test in CanResize: for a horizontal layout the X axis is
            // the record axis, otherwise the Y axis is. Auto-sizing only applies along the field
            // axis, so the record axis is rejected here.
            if (resizeInXAxis ? fl.IsHorizontal : !fl.IsHorizontal)
                return false;

            FieldAutoSizeOptions autoSizeOptionsToUse = fieldItem.AutoSizeOptionsResolved;
            if (FieldAutoSizeOptions.None == autoSizeOptionsToUse)
                return false;

            // The cell panel supplies both the resize layout manager and the container size used
            // further down, so without it nothing can be measured.
            var vdrcp = Utilities.GetAncestorFromType(resizableItem, typeof(VirtualizingDataRecordCellPanel), true) as VirtualizingDataRecordCellPanel;
            if (null == vdrcp)
                return false;

            RecordManager recordManagerToUse =
                GridUtilities.GetFieldRecordManager(resizableItem, fieldItem, false);

            if (null == recordManagerToUse)
                return false;

            // Labels and group labels select the label-side layout items, while every other
            // element selects the cell-side items.
            var labelPresenterOrLabelContainer =
                resizableItem is LabelPresenter || resizableItem is FieldGroupLabelPresenter;

            IList<FieldLayoutItemBase> fieldsToAutoSize =
                this.GetAllResizableFieldItems(vdrcp, fieldItem, labelPresenterOrLabelContainer, resizeInXAxis, true);

            if (fieldsToAutoSize == null || fieldsToAutoSize.Count == 0)
                return false;

            if (!this.VerifyOperationIsAllowed(UIOperation.FieldAutoSizing))
            {
                // Return true so when double-clicking on the resizable item nothing
                // else happens in addition to the auto-size operation being cancelled.
                // 
                return true;
            }

            // Collects one settings entry per field, because a field may appear more than once in
            // the list, for example as a label item and as a cell item.
            Dictionary<FieldItem, AutoSizeFieldSettings> fieldAutoSizeInfo =
                new Dictionary<FieldItem, AutoSizeFieldSettings>();

            bool useCellPresenters = fieldItem.Owner.UseCellPresenters;

            foreach (FieldLayoutItemBase layoutItem in fieldsToAutoSize)
            {
                FieldItem field = layoutItem.Field;

                if (null != field)
                {
                    FieldAutoSizeOptions autoSizeOptionsResolved = field.AutoSizeOptionsResolved;

                    // When cell presenters are used, a label item contributes only the Label flag
                    // and a cell item contributes every flag except Label. If both items of a
                    // field are present, the OR below merges them back into the field's full
                    // options.
                    if (useCellPresenters)
                    {
                        if (layoutItem.IsLabel)
                            autoSizeOptionsResolved &= FieldAutoSizeOptions.Label;
                        else
                            autoSizeOptionsResolved &= (~FieldAutoSizeOptions.Label);
                    }

                    AutoSizeFieldSettings autoSizeSetting;

                    // The first occurrence of a field creates its settings with the resolved
                    // scope. Later occurrences only OR in their options, so the scope always comes
                    // from the first one.
                    if (!fieldAutoSizeInfo.TryGetValue(field, out autoSizeSetting))
                    {
                        autoSizeSetting = new AutoSizeFieldSettings(autoSizeOptionsResolved, field.AutoSizeScopeResolved);
                    }
                    else
                    {
                        autoSizeSetting.Options |= autoSizeOptionsResolved;
                    }

                    fieldAutoSizeInfo[layoutItem.Field] = autoSizeSetting;
                }
            }

            AutoSizeFieldHelper fieldAutoSizeHelper = new AutoSizeFieldHelper
            (
                fieldAutoSizeInfo
                , fieldItem.Owner
            );

            // The nesting depth of the resolved record manager is passed to Calculate as the view
            // level.
            int viewLevel = AutoSizeFieldHelper.GetNestingDepth(recordManagerToUse);

            var flags = AutoSizeCalculationFlags.RecalculateRecords | AutoSizeCalculationFlags.UseTemplateRecordAsFallback;

            // Commit any edits before proceeding. 
            //
            if (false == fieldAutoSizeHelper.ExitEditModeIfNeeded())
                return true;

            // A failed calculation still returns true, so the request counts as handled even
            // though no size changed.
            if (!fieldAutoSizeHelper.Calculate(this.Records, viewLevel, flags, null))
                return true;

            var layoutManager = vdrcp.GetResizeLayoutManager();

            // Preferred sizes are computed only for the collected items, using the panel's resize
            // layout manager.
            var newSizes = fieldAutoSizeHelper.GetPreferredSizes(layoutManager, fieldsToAutoSize);

            if (newSizes.Count == 0)
                return false;

            // The container rectangle starts at the origin and has the panel's layout manager
            // size.
            var containerSize = new Rect( vdrcp.LayoutManagerSize );

            Dictionary<ILayoutItem, bool> widthMinWidthOverridden = null,
                heightMinHeightOverridden = null;

            // Only the requested axis is auto-sized. The two ref maps come back filled with the
            // items whose minimum width or height was overridden, and only the map for the resized
            // axis is passed on.
            Dictionary<ILayoutItem, Size> autoSizedSizes = layoutManager.PerformAutoSize( CalcSizeLayoutContainer.Instance, containerSize, newSizes,
                fl.IsGridBagAutoFitWidth, fl.IsGridBagAutoFitHeight, ref widthMinWidthOverridden, ref heightMinHeightOverridden, resizeInXAxis, !resizeInXAxis );

            // Auto-sizing consumes any pending flag set by InitializeResizeConstraints and always
            // passes true in the position where Resize passes that flag, so the result is always
            // applied as an initial resize.
            _initialResizeIsPending = false;
            if ( layoutManager.ResizeItems( autoSizedSizes, resizeInXAxis, null, true, ItemSizeType.AutoSize,
                resizeInXAxis ? widthMinWidthOverridden : heightMinHeightOverridden ) == false )
            {
                return false;
            }

            return true;
        }

            #endregion //IAutoResizeHost.PerformAutoSize

            #region AddResizerBar

        /// <summary>
        /// The resizer bar becomes a visual child of this control; RemoveResizerBar undoes this.
        /// </summary>
        void IResizeHost.AddResizerBar( FrameworkElement resizerBar )
        {
            this.AddVisualChild(resizerBar);
        }

            #endregion //AddResizerBar

            #region Controller

        /// <summary>
        /// Created lazily on first access, and the spacing is initialised only at creation, so
        /// later accesses reuse the same configured controller.
        /// </summary>
        ResizeController IResizeHost.Controller
        {
            get
            {
                if ( null == _resizeController )
                {
                    _resizeController = new ResizeController( this, true );
                    this.InitializeSpacingOnResizeController();
                }
                return _resizeController;
            }
        }

            #endregion //Controller

            #region CanResize

        /// <summary>
        /// The checks run in order: basic validity, then card view cards, then labels hosted
        /// outside the grid, then whether the context is a field or a record, and finally the
        /// record-resizing or field-resizing rules. The first failing check returns false.
        /// </summary>
        bool IResizeHost.CanResize( FrameworkElement resizableItem, bool resizeInXAxis )
        {
            
            #region Basic Validations

            if ( null == resizableItem )
                return false;

            ViewBase currView = this.CurrentViewInternal;

            if ( null == currView )
                return false;
            

            // test to see if the item implements the resizable interface
            //
            IResizableElement resizable = resizableItem as IResizableElement;
            if ( null == resizable )
                return false;

            #endregion //Basic Validations

            #region Card View Card Sizing

            // A card may be resized only when it is expanded and the card view settings allow
            // resizing along the requested axis.
            if ( this.CurrentViewInternal is CardView && resizable is CardViewCard )
            {
                if ( ((CardViewCard)resizable).IsCollapsed )
                    return false;

                CardViewSettings viewSettings = ((CardView)this.CurrentViewInternal).ViewSettings;
                return resizeInXAxis ? viewSettings.AllowCardWidthResizing : viewSettings.AllowCardHeightResizing;
            }

            #endregion //Card View Card Sizing

            #region Labels in Group By Area or Field Chooser Dialog

            // cannot resize labels hosted in the group by area or field chooser
            // dialog. they need to be the same width as the cell area.
            var labelPresenter = resizableItem as LabelPresenter;
            if ( null != labelPresenter )
            {
                if ( labelPresenter.IsInGroupByArea ||
                    labelPresenter.IsInFieldChooser )
                    return false;
            }

            var groupLabelPresenter = resizableItem as FieldGroupLabelPresenter;
            if ( null != groupLabelPresenter )
            {
                if ( groupLabelPresenter.IsInFieldChooser )
                    return false;
            }

            #endregion //Labels in Group By Area or Field Chooser Dialog

            #region Deal with Fields

            // The resize context must be either a field item with an owning layout or a Record;
            // anything else cannot be resized.
            FieldItem fi = resizable.ResizeContext as FieldItem;
            
            bool isRecordResizing;
            FieldLayout fl;
            if ( null == fi || null == fi.Owner )
            {
                Record record = resizable.ResizeContext as Record;
                if ( null == record )
                    return false;

                isRecordResizing = true;
                fl = record.FieldLayout;
                // For a record context, a horizontal layout allows only the X axis and a vertical
                // one only the Y axis. For example, with a vertical layout a record can only
                // change height.
                if ( resizeInXAxis != fl.IsHorizontal )
                    return false;
            }
            else
            {
                // Don't allow resizing of expandable fields.
                // 
                if ( fi is Field && ((Field)fi).IsExpandableResolved )
                    return false;

                fl = fi.Owner;
                // For a field context the axis decides the kind of resize. In a vertical layout, X
                // means changing field width and Y means record height, which falls under the
                // record rules below.
                isRecordResizing = resizeInXAxis ? fl.IsHorizontal : !fl.IsHorizontal;
            }

            #endregion //Deal with Fields

            #region Record Resizing

            if ( isRecordResizing )
            {
                // can't be labels in record resizing
                if (labelPresenter != null )
                    return false;

                // need to check if record resizing is enabled at the current view level
                //
                if ( !currView.IsLogicalFieldHeightResizingAllowed )
                    return false;

                // CellsOnly requires the element to be a cell value presenter, and
                // RecordSelectorsOnly requires a record selector. Any other area value adds no
                // restriction here.
                switch ( fl.RecordResizingAreaResolved )
                {
                    case RecordResizingArea.CellsOnly:
                        if ( ! ( resizableItem is CellValuePresenter ) )
                            return false;
                        break;

                    case RecordResizingArea.RecordSelectorsOnly:
                        if ( ! ( resizableItem is RecordSelector ) )
                            return false;
                        break;
                }

                // Record resizing is allowed only in the three sizing modes listed; every other
                // mode refuses it.
                switch ( fl.DataRecordSizingModeResolved )
                {
                    case DataRecordSizingMode.IndividuallySizable:
                    case DataRecordSizingMode.AutoSizeVisibleRecords:
                    case DataRecordSizingMode.AutoSizeScrollingRecords:
                        break;
                    default:
                        return false;
                }
            }

            #endregion //Record Resizing

            #region Field Resizing

            else
            {
                // if the view does not support field resizing then bail
                if ( ! currView.IsLogicalFieldWidthResizingAllowed )
                    return false;

                // there is a seperate setting at the field level that disables resizing
                if ( ! fi.AllowResizeResolved )
                    return false;

                // Same pattern for fields: CellsOnly needs a cell value presenter and LabelsOnly
                // needs a label or group label. Other area values add no restriction.
                switch ( fl.FieldResizingAreaResolved )
                {
                    case FieldResizingArea.CellsOnly:
                        if ( ! ( resizableItem is CellValuePresenter ) )
                            return false;
                        break;

                    case FieldResizingArea.LabelsOnly:
                        if ( !( resizableItem is LabelPresenter || resizableItem is FieldGroupLabelPresenter ) )
                            return false;
                        break;
                }

                // With auto-fit on this axis, the constraints are computed into a temporary
                // object. A range whose minimum equals its maximum leaves no room to drag. This
                // call also sets _initialResizeIsPending as a side effect.
                if ( ( resizeInXAxis && fl.IsAutoFitWidth ) ||
                    ( ! resizeInXAxis && fl.IsAutoFitHeight ) )
                {
                    // if the fl is auto fit then test to see if there is any extra space to distribute
                    // that would indicate that the field can be resized.
                    FrameworkElement resizeContextElement = 
                        ((IResizeHost)this).GetResizeAreaForItem( resizableItem );

                    ResizeConstraints resizeConstraintsTemp = 
                        new ResizeConstraints( null, resizeContextElement, resizeInXAxis );

                    ((IResizeHost)this).InitializeResizeConstraints( 
                        resizeContextElement, resizableItem, resizeConstraintsTemp );

                    if ( resizeConstraintsTemp.MinExtent == resizeConstraintsTemp.MaxExtent )
                        return false;
                }
            }

            #endregion //Field Resizing

            return true;
        }

            #endregion //CanResize

            #region GetResizeAreaForItem

        /// <summary>
        /// Resizing is measured against the ScrollContentPresenter above the current panel when one
        /// exists, otherwise against this control itself.
        /// </summary>
        FrameworkElement IResizeHost.GetResizeAreaForItem( FrameworkElement resizableItem )
        {
            System.Windows.Controls.Panel panel = this.CurrentPanel;
            if (panel != null)
            {
                ScrollContentPresenter scp = Utilities.GetAncestorFromType(panel, typeof(ScrollContentPresenter), false, this) as ScrollContentPresenter;
                if (scp != null)
                    return scp;
            }

            return this;
        }

            #endregion //GetResizeAreaForItem

            #region GetResizeCursor

        /// <summary>
        /// Keeps whatever cursor the caller proposes.
        /// </summary>
        Cursor IResizeHost.GetResizeCursor( FrameworkElement resizableItem, bool resizeInXAxis, Cursor cursor )
        {
            return cursor;
        }

            #endregion //GetResizeCursor

            #region InitializeResizeConstraints

        /// <summary>
        /// Sets _initialResizeIsPending so that the next Resize call passes true to ResizeItems. It
        /// also fills in the drag range and decides whether the size updates live while dragging.
        /// </summary>
        void IResizeHost.InitializeResizeConstraints( FrameworkElement resizeArea, FrameworkElement resizableItem, ResizeConstraints constraints )
        {
            _initialResizeIsPending = true;

            // by default all resizing updates are deferred until the completion of the 
            // operation.
            //
            constraints.ResizeWhileDragging = false;


            #region Card View Card Resizing
            
            // Cards use fixed limits rather than the layout manager and return before the
            // resizing-mode handling below, so card resizing always stays deferred.
            if ( resizableItem is CardViewCard )
            {
                CardViewPanel panel = this.CurrentPanel as CardViewPanel;
                if ( null == panel )
                    return;

                var scp = Utilities.GetAncestorFromType( resizableItem, typeof( System.Windows.Controls.ScrollContentPresenter ), true )
                    as System.Windows.Controls.ScrollContentPresenter;
                
                CardViewSettings vs = panel.ViewSettings;

                Point cardPoint = resizableItem.TranslatePoint( new Point( 0, 0 ), panel );

                // The minimum is the smaller of 50 and the desired size, but never below the
                // element's own minimum. For example, a desired width of 30 gives 30, while a
                // desired width of 200 gives 50.
                const double minMinExtent = 50;
                
                if ( constraints.ResizeInXAxis )
                {
                    double minExtent = double.IsNaN( resizableItem.DesiredSize.Width )
                        ? minMinExtent
                        : Math.Min( minMinExtent, resizableItem.DesiredSize.Width );

                    constraints.MinExtent = Math.Max( minExtent, resizableItem.MinWidth );

                    // The maximum is the viewport width minus the horizontal padding, the card's
                    // offset in the panel and 4 more. For example, 800 - (10 + 10 + 100) - 4 =
                    // 676.
                    constraints.MaxExtent = (double)( null != scp
                        ? scp.ActualWidth : panel.ActualWidth )
                        - ( vs.Padding.Left + vs.Padding.Right + cardPoint.X ) - 4;
                }
                else
                {
                    double minExtent = double.IsNaN( resizableItem.DesiredSize.Height )
                        ? minMinExtent
                        : Math.Min( minMinExtent, resizableItem.DesiredSize.Height );
                    
                    constraints.MinExtent = Math.Max( minExtent, resizableItem.MinHeight );

                    // Same calculation vertically, using top and bottom padding and the card's Y
                    // offset.
                    constraints.MaxExtent = (double)( null != scp
                        ? scp.ActualHeight : panel.ActualHeight )
                        - ( vs.Padding.Top + vs.Padding.Bottom + cardPoint.Y ) - 4;
                }

                return;
            }

            #endregion //Card View Card Resizing
            
            #region Label & Cell Resizing

            // Stays Default unless a field layout is found. Default leaves ResizeWhileDragging at
            // the false value set above.
            ResizingMode resizingMode = ResizingMode.Default;

            if ( resizableItem is IResizableElement )
            {
                IResizableElement resizable = (IResizableElement)resizableItem;
                FieldItem fi = resizable.ResizeContext as FieldItem;
                Record record = resizable.ResizeContext as Record;
                // The layout comes from the field's owner or, failing that, from the record's
                // field layout.
                FieldLayout fl = null != fi ? fi.Owner : null != record ? record.FieldLayout : null;

                if ( null != fl )
                {
                    resizingMode = fl.ResizingModeResolved;

                    VirtualizingDataRecordCellPanel vdrcp = GetCellPanelForResize( resizableItem, record );

                    if ( null != vdrcp )
                    {
                        var layoutManager = vdrcp.GetResizeLayoutManager();

                        bool labelPresenterOrLabelContainer = resizableItem is LabelPresenter || resizableItem is FieldGroupLabelPresenter;

                        // If we're resizing a record then we may need to get the field from the record manager.
                        //
                        if (record != null && fi == null)
                            fi = GetFieldForRecordResize(layoutManager);

                        FieldLayoutItemBase littem = null != fi ? layoutManager.GetLayoutItem( fi, labelPresenterOrLabelContainer ) : null;

                        if (null != littem)
                        {
                            IList<FieldLayoutItemBase> fieldsToResize = GetAllResizableFieldItems(
                                vdrcp, fi, labelPresenterOrLabelContainer, constraints.ResizeInXAxis, false);

                            double leftExtent, rightExtent, topExtent, bottomExtent;
                            Rect containerRect = new Rect( vdrcp.LayoutManagerSize );

                            // If the layout manager has no panel, temporarily initialize it with this
                            // panel for the duration of the calculation.
                            // 
                            var passedPanelRefToLayoutManager = null == layoutManager.CellPanel;

                            
                            if (passedPanelRefToLayoutManager)
                            {
                                layoutManager.InitializePanelReference( vdrcp );
                                vdrcp.InitializeCachedDimensions();
                                layoutManager.InvalidateLayout();
                            }

                            // The template record cache is verified before the layout, so the
                            // layout is checked against current template data.
                            fl.TemplateDataRecordCache.Verify();

                            layoutManager.VerifyLayout();

                            // GetResizeRange reports how far each edge of the item can move within
                            // the container, taking the other resizable items into account.
                            layoutManager.GetResizeRange( CalcSizeLayoutContainer.Instance, containerRect, littem,
                                out leftExtent, out rightExtent,
                                out topExtent, out bottomExtent,
                                fl.IsGridBagAutoFitWidth, fl.IsGridBagAutoFitHeight,
                                FieldGridBagLayoutManager.ConvertLayoutItems(fieldsToResize));

                            if (passedPanelRefToLayoutManager)
                            {
                                vdrcp.ReleaseCachedDimensions();
                                layoutManager.InitializePanelReference(null);
                            }

                            if (constraints.ResizeInXAxis)
                            {
                                // The minimum never exceeds the current size and the maximum is
                                // never below it. For example, with width 100, left extent 40 and
                                // right extent 60 the range is 60 to 160; a negative extent
                                // collapses that side to 100.
                                constraints.MinExtent = Math.Min(resizableItem.ActualWidth - leftExtent, resizableItem.ActualWidth);
                                constraints.MaxExtent = Math.Max(resizableItem.ActualWidth + rightExtent, resizableItem.ActualWidth);
                            }
                            else
                            {
                                constraints.MinExtent = Math.Min(resizableItem.ActualHeight - topExtent, resizableItem.ActualHeight);
                                constraints.MaxExtent = Math.Max(resizableItem.ActualHeight + bottomExtent, resizableItem.ActualHeight);
                            }

                            // The computed range, together with the field and panel, is then
                            // handed to ConstrainFixedFieldMaxExtent.
                            ConstrainFixedFieldMaxExtent( resizableItem, constraints, fi, vdrcp );
                        }
                    }
                }
            }

            // Only an explicit Deferred or Immediate mode changes the flag; Default keeps the
            // deferred behaviour.
            if (resizingMode == ResizingMode.Deferred)
            {
                constraints.ResizeWhileDragging = false;
                
            }
            else if (resizingMode == ResizingMode.Immediate)
            {
                constraints.ResizeWhileDragging = true;
            }
            
            #endregion //Label & Cell Resizing
        }

            #endregion //InitializeResizeConstraints

            #region RootElement

        FrameworkElement IResizeHost.RootElement
        {
            get
            {
                return this;
            }
        }

            #endregion //RootElement

            #region RemoveResizerBar

        void IResizeHost.RemoveResizerBar( FrameworkElement resizerBar )
        {
            this.RemoveVisualChild(resizerBar);
        }

            #endregion //RemoveResizerBar

            #region Resize

        /// <summary>
        /// Applies a drag delta, where a delta of zero does nothing. It may be called once at the
        /// end of a drag or repeatedly while dragging, depending on ResizeWhileDragging.
        /// </summary>
        void IResizeHost.Resize( FrameworkElement resizableItem, bool resizeInXAxis, double delta )
        {
            if ( null == resizableItem || 0d == delta )
                return;

            IResizableElement resizable = resizableItem as IResizableElement;
            if ( null == resizable )
                return;

            
            #region Card View Card Resizing

            if ( resizableItem is CardViewCard )
            {
                CardView view = this.CurrentViewInternal as CardView;
                if ( null != view )
                {
                    // The delta is added to the card's current size and stored in the shared view
                    // settings, so for example a width of 200 with a delta of -30 sets CardWidth
                    // to 170.
                    if ( resizeInXAxis )
                        view.ViewSettings.CardWidth = resizableItem.ActualWidth + delta;
                    else
                        view.ViewSettings.CardHeight = resizableItem.ActualHeight + delta;
                }
                return;
            }

            #endregion //Card View Card Resizing


            FieldItem fi = resizable.ResizeContext as FieldItem;
            Record record = resizable.ResizeContext as Record;
            // The context must be a field item with an owner or a record; otherwise there is
            // nothing to resize.
            if ( null == fi || null == fi.Owner )
            {
                if ( null == record )
                    return;
            }

            // The record's layout takes precedence when the context is a record.
            FieldLayout fl = null != record ? record.FieldLayout : fi.Owner;

            var isLabelPresenterOrLabelContainer = resizableItem is LabelPresenter || resizableItem is FieldGroupLabelPresenter;
            // Uses the same axis rule as CanResize.
            bool isRecordResizing = resizeInXAxis ? fl.IsHorizontal : !fl.IsHorizontal;

            VirtualizingDataRecordCellPanel vdrcp = GetCellPanelForResize( resizableItem, record );

            if ( null == vdrcp )
                return;

            // verify the operation
            if ( isLabelPresenterOrLabelContainer || !isRecordResizing )
            {
                if ( !this.VerifyOperationIsAllowed(UIOperation.FieldResizing ) )
                    return;
            }

            if ( isRecordResizing )
            {
                if ( !this.VerifyOperationIsAllowed( UIOperation.RecordResizing ) )
                    return;
            }

            var layoutManager = vdrcp.GetResizeLayoutManager();

            // When we are doing a record resizing we may need to get the field from the record manager
            // from the owner of the items.
            //
            if (record != null && fi == null)
                fi = GetFieldForRecordResize(layoutManager);

            FieldLayoutItemBase item = layoutManager.GetLayoutItem( fi, isLabelPresenterOrLabelContainer );

            Record resizeScopeRecord = null;

            if ( null != item )
            {
                Rect containerRect = new Rect( vdrcp.LayoutManagerSize );

                // With ExtendLastField, axes that are not grid-bag auto-fit get an unbounded
                // container, so the item can grow past the panel size in that direction.
                if(fl.AutoFitModeResolved == AutoFitMode.ExtendLastField)
                {
                    containerRect = new Rect(containerRect.X, containerRect.Y,
                        !fl.IsGridBagAutoFitWidth ? double.PositiveInfinity : containerRect.Width,
                        !fl.IsGridBagAutoFitHeight ? double.PositiveInfinity : containerRect.Height
                        );
                }
                
                object scope = containerRect;

                CellValuePresenter presenter = null;

                bool initingResizeLayoutManagerPanel = false;

                if (!isLabelPresenterOrLabelContainer && isRecordResizing)
                {
                    // The presenter is either the element itself or a cell value presenter found
                    // below it, and it supplies the record when the context did not.
                    presenter = resizableItem as CellValuePresenter ?? Utilities.GetDescendantFromType(resizableItem, typeof(CellValuePresenter), true) as CellValuePresenter;

                    if (null == record && null != presenter)
                        record = presenter.Record;

                    if (null == record)
                        return;

                    // In variable-height modes the resize targets the record's own layout manager
                    // instead of the panel's. It is temporarily bound to the panel and laid out
                    // before ResizeItem, and that record becomes the scope passed to ResizeItems.
                    if (GridUtilities.IsVariableHeightRecordMode(item.RecordSizingMode))
                    {
                        resizeScopeRecord = record;
                        layoutManager = resizeScopeRecord.GetLayoutManager(true);
                        item = layoutManager.GetLayoutItem(fi, isLabelPresenterOrLabelContainer);

                        if (null == item)
                            return;

                        layoutManager.InitializePanelReference(vdrcp);
                        vdrcp.InitializeCachedDimensions();
                        layoutManager.InvalidateLayout();

                        layoutManager.LayoutContainer(CalcSizeLayoutContainer.Instance, scope);
                        initingResizeLayoutManagerPanel = true;
                    }
                }

                IList<FieldLayoutItemBase> fieldsToResize = this.GetAllResizableFieldItems(
                            vdrcp, fi, isLabelPresenterOrLabelContainer, resizeInXAxis, false);

                // Reads and clears the flag set by InitializeResizeConstraints. The first Resize
                // after constraints were initialised passes true, and later live updates in the
                // same drag pass false.
                bool isInitialResizePending = _initialResizeIsPending;
                _initialResizeIsPending = false;

                Dictionary<ILayoutItem, bool> widthMinWidthOverridden = null, 
                    heightMinHeightOverridden = null;
                // The delta is applied only to the requested axis, and the other axis gets 0.
                Dictionary<ILayoutItem, Size> newSizes = layoutManager.ResizeItem(CalcSizeLayoutContainer.Instance, scope, item,
                    resizeInXAxis ? delta : 0, resizeInXAxis ? 0 : delta,
                    fl.IsGridBagAutoFitWidth, fl.IsGridBagAutoFitHeight,
                   FieldGridBagLayoutManager.ConvertLayoutItems(fieldsToResize), ref widthMinWidthOverridden, ref heightMinHeightOverridden);

                // Only the binding made for the variable-height case is released; a panel
                // reference the manager already had is left in place.
                if (initingResizeLayoutManagerPanel)
                {
                    vdrcp.ReleaseCachedDimensions();
                    layoutManager.InitializePanelReference(null);
                }

                // resizeScopeRecord is null unless the variable-height branch ran.
                layoutManager.ResizeItems(newSizes, resizeInXAxis, 
                    resizeScopeRecord,
                    isInitialResizePending,
                    ItemSizeType.Cell,
                    resizeInXAxis ? widthMinWidthOverridden : heightMinHeightOverridden);
            }
        }

            #endregion //Resize

        #endregion //IResizeHost Members

        #region Infragistics.Windows.Selection.ISelectionHost Members

        #region RootElement

        FrameworkElement ISelectionHost.RootElement
        {
            get { return this; }
        }

        #endregion //RootElement

        #region ActivateItem

        /// <summary>
        /// Scroll-into-view is bypassed only for the duration of this call, because the finally
        /// block resets the flag. The pending item is stored only when bypassing and only when the
        /// item changed.
        /// </summary>
        bool ISelectionHost.ActivateItem(ISelectableItem item, bool preventScrollItemIntoView)
        {
            this.VerifyPivots();
            _bypassScrollIntoView = preventScrollItemIntoView;
            if (item != _itemPendingScrollItemIntoView)
            {
                _itemPendingScrollItemIntoView = _bypassScrollIntoView ? item : null;
            }

            try
            {
                if (item is Cell)
                {
                    Cell cell = (Cell)item;

                    // ensure that the element belongs to the correct dp
                    //
                    if (cell.DataPresenter != this)
                        return false;

                    // if the record is different the update the active record
                    //
                    if (cell.Record != this.ActiveRecord)
                        this.ActiveRecord = cell.Record;

                    // if the record of the cell matches the active record
                    //
                    if (cell.Record == this.ActiveRecord)
                        this.ActiveCell = cell;

                    // return whether this cell is the active cell
                    //
                    return this.ActiveCell == cell;
                }
                else if (item is Record)
                {
                    Record record = (Record)item;

                    // ensure that the element belongs to the correct dp
                    //
                    if (record.DataPresenter != this)
                        return false;

                    // active record can be set
                    //
                    this.ActiveRecord = record;

                    // Reports whether the assignment took effect rather than assuming it did.
                    return this.ActiveRecord == record;
                }
                else if (item is Field)
                {
                    Field field = (Field)item;
                    // Fields are never activated; they are only scrolled into view, and this
                    // always counts as success.
                    this.BringFieldIntoView(field);
                    return true;
                }
            }
            finally
            {
                _bypassScrollIntoView = false;
            }

            // Item kinds other than cells, records and fields are not activated.
            return false;
        }

        #endregion //ActivateItem


        void ISelectionHost.ClearSnapshot()
        {
            // Clears all three snapshot collections together so no stale selection of any kind
            // remains.
            this.SelectionSnapshot.SetCells( null );
            this.SelectionSnapshot.SetFields( null );
            this.SelectionSnapshot.SetRecords( null );
        }


        bool ISelectionHost.DeselectItem(ISelectableItem item)
        {
            return this.InternalSelectItem(item, false, false);
        }

        bool ISelectionHost.DeselectRange(ISelectableItem item)
        {
            return this.InternalSelectRange(item, false, false);
        }

        /// <summary>
        /// Auto scrolls the specified item horizontally
        /// </summary>
        /// <param name="item">The item to which the auto-scroll applies (cell, record, etc.)</param>
        /// <param name="direction">The direction in which to scroll.</param>
        /// <param name="speed">The speed at which to scroll.</param>
        void ISelectionHost.DoAutoScrollHorizontal(ISelectableItem item, ScrollDirection direction, ScrollSpeed speed)
        {
            // Views without a logical orientation do not auto-scroll.
            IScrollInfo scrollInfo = this.CurrentPanel as IScrollInfo;
            
            if (scrollInfo == null)
                return;

            ViewBase view = this.CurrentViewInternal;
            if (view.HasLogicalOrientation)
            {
                double scrollOffsetFactor;
                if (view.LogicalOrientation == Orientation.Horizontal)
                {
                    // When records run horizontally, the horizontal offset counts records, so the
                    // step is computed in records; otherwise it is computed in pixels.
                    scrollOffsetFactor = CalculateScrollOffsetFactorInRecords(speed, scrollInfo.ViewportWidth);
                }
                else
                {
                    scrollOffsetFactor = CalculateScrollOffsetFactorInPixels(speed, scrollInfo.ViewportWidth);
                }
                
                double delta;
                if (direction == ScrollDirection.Increment)
                {
                    delta = 1;
                }
                else
                {
                    delta = -1;
                }

                delta = delta * scrollOffsetFactor;
                // The new offset is clamped between 0 and extent minus viewport. For example, an
                // offset of 90, a step of 20, an extent of 300 and a viewport of 200 give min(110,
                // 100) = 100.
                scrollInfo.SetHorizontalOffset(Math.Max(Math.Min(scrollInfo.HorizontalOffset + delta, scrollInfo.ExtentWidth - scrollInfo.ViewportWidth), 0));

                // A pixel-based scroll triggers a layout pass right away.
                if (view.LogicalOrientation != Orientation.Horizontal)
                {
                    UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Auto scrolls the specified item vertically
        /// </summary>
        /// <param name="item">The item to which the auto-scroll applies (cell, record, etc.)</param>
        /// <param name="direction">The direction in which to scroll.</param>
        /// <param name="speed">The speed at which to scroll.</param>
        void ISelectionHost.DoAutoScrollVertical(ISelectableItem item, ScrollDirection direction, ScrollSpeed speed)
        {
            // Vertical counterpart of the horizontal auto-scroll, with the roles of the
            // orientations swapped.
            IScrollInfo scrollInfo = this.CurrentPanel as IScrollInfo;

            if (scrollInfo == null)
                return;

            ViewBase view = this.CurrentViewInternal;
            if (view.HasLogicalOrientation)
            {
                double scrollOffsetFactor;
                if (view.LogicalOrientation == Orientation.Vertical)
                {
                    // In a vertical orientation the vertical offset counts records, so the step is
                    // computed in records.
                    scrollOffsetFactor = CalculateScrollOffsetFactorInRecords(speed, scrollInfo.ViewportHeight);
                }
                else
                {
                    scrollOffsetFactor = CalculateScrollOffsetFactorInPixels(speed, scrollInfo.ViewportHeight);
                }

                double delta;
                if (direction == ScrollDirection.Increment)
                {
                    delta = 1;
                }
                else
                {
                    delta = -1;
                }

                delta = delta * scrollOffsetFactor;
                // Clamped to the range 0 to extent minus viewport, as in the horizontal case.
                scrollInfo.SetVerticalOffset(Math.Max(Math.Min(scrollInfo.VerticalOffset + delta, scrollInfo.ExtentHeight - scrollInfo.ViewportHeight), 0));

                if (view.LogicalOrientation != Orientation.Vertical)
                {
                    UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Snaking applies only to cells. It is switched on when the cell lies on a different tier
        /// from the pivot cell along the view's logical orientation.
        /// </summary>
        void ISelectionHost.EnterSnakingMode( ISelectableItem item )
        {
            Cell cell = item as Cell;
            if ( null == cell )
                return;

            ISelectableItem pivotItem = ((ISelectionHost)this).GetPivotItem( item );
            Cell pivotCell = pivotItem as Cell;
            if ( null == pivotCell )
                return;

            if ( null == this.CurrentViewInternal )
                return;

            this._snaking = !pivotCell.IsOnSameTier( cell, this.CurrentViewInternal.LogicalOrientation );
        }

        /// <summary>
        /// Reports which directions can scroll, based on the current offsets, and removes the axis
        /// an item kind cannot extend along.
        /// </summary>
        AutoScrollInfo ISelectionHost.GetAutoScrollInfo(ISelectableItem item)
        {
            IScrollInfo panel = this.CurrentPanel as IScrollInfo;
            ViewBase view = this.CurrentViewInternal;
            if (panel == null || !view.HasLogicalOrientation)
            {
                return new AutoScrollInfo(this, false, false, false, false);
            }

            bool canScrollDown = panel.CanVerticallyScroll && panel.VerticalOffset + panel.ViewportHeight < panel.ExtentHeight;
            bool canScrollUp = panel.CanVerticallyScroll && panel.VerticalOffset > 0.0;
            bool canScrollRight = panel.CanHorizontallyScroll && panel.HorizontalOffset + panel.ViewportWidth < panel.ExtentWidth;
            bool canScrollLeft = panel.CanHorizontallyScroll && panel.HorizontalOffset > 0.0;
            // In a vertical orientation, records extend only vertically and fields only
            // horizontally; in a horizontal orientation the axes are swapped.
            if (view.LogicalOrientation == Orientation.Vertical)
            {
                if (item is Record)
                {
                    canScrollLeft = false;
                    canScrollRight = false;
                }
                else if (item is Field)
                {
                    canScrollDown = false;
                    canScrollUp = false;
                }
            }
            else
            {
                if (item is Record)
                {
                    canScrollDown = false;
                    canScrollUp = false;
                }
                else if (item is Field)
                {
                    canScrollLeft = false;
                    canScrollRight = false;
                }
            }

            var autoScrollInfo = new AutoScrollInfo( this, 
                canScrollDown, canScrollLeft, canScrollRight, canScrollUp );
            // The fixed-scroll adjustment callback is attached only when at least one direction
            // can scroll.
            if ( canScrollDown | canScrollLeft | canScrollRight | canScrollUp )
                autoScrollInfo.AdjustScrollInfoCallback = _fixedScrollHelper.AdjustScrollInfoCallback;

            return autoScrollInfo;
        }

        /// <summary>
        /// Hit-tests the mouse position and returns an item of the same kind as the given one. It
        /// first tries a compatible element under the mouse, then falls back to records, cells or
        /// fields located by position.
        /// </summary>
        ISelectableItem ISelectionHost.GetNearestCompatibleItem( ISelectableItem item, MouseEventArgs e )
        {
            this.VerifyPivots( );

            if ( item == null )
                return null;

            Point clickPosition = e.MouseDevice.GetPosition( this );

            // used to calculate the threshold for determining a drag start
            //
            if ( _selectionPoint == null )
                _selectionPoint = new Point?( clickPosition );

            // use hit test to find the element under the mouse position
            //
            DependencyObject element = InputHitTest( clickPosition ) as DependencyObject;

            RecordPresenter recordPresenter = null;

            if ( element != null )
            {
                // get a selectable element from the host that is compatible with the given item
                //
                ISelectableElement itemElement = GetCompatibleSelectableElement( item, element );

                // The fixed-scroll helper may replace or reject the element that was found.
                itemElement = _fixedScrollHelper.VerifyNearestCompatibleItem(itemElement, item, e); 
                
                if ( null != itemElement )
                {
                    return itemElement.SelectableItem;
                }
                
                // if we dont find an item compatible with the given item then try to find a record
                // presenter via the hit test since we will adjust the selection accordingly if the
                // same parent record can be located.
                //
                recordPresenter = Utilities.GetAncestorFromType( element as Visual, typeof( RecordPresenter ), true, this ) as RecordPresenter;

                // cells are not selected while the mouse is over a fixed field splitter
                //
                if ( null != recordPresenter && 
                    item is Cell &&
                    null != Utilities.GetAncestorFromType( element as Visual, typeof( FixedFieldSplitter ), true, recordPresenter ) )
                    return null;

                if ( recordPresenter != null )
                {
                    // In case of TOP/BOTTOM fixed location, make sure that the top/bottom fixed record
                    // is not operated on. Skip over it and find the other records.
                    //
                    var fxLoc = recordPresenter.Record.FixedRecordLocationOverride;
                    // A record fixed at the top or bottom is skipped in favour of the nearest
                    // scrollable compatible record, which may also update recordPresenter.
                    if ( fxLoc == FixedRecordLocationInternal.Top || fxLoc == FixedRecordLocationInternal.Bottom )
                    {
                        ISelectableItem fxItem = this.FindNearesScrollableCompatibleRecord(
                            fxLoc == FixedRecordLocationInternal.Top, item, ref recordPresenter );

                        if ( null != fxItem )
                            return fxItem;
                    }

                    // A record presenter was hit, but no compatible element was found for a record
                    // item, so none is returned.
                    if ( item is Record )
                        return null;

                    // A cell from an unrelated record cannot extend the selection, so the nearest
                    // cell by position is used instead.
                    if ( item is Cell && false == ((Cell)item).Record.IsSiblingOf( recordPresenter.Record ) )
                    {
                        // even though we found a record we cant operate with the record so
                        // find a cell that exists under the cursor
                        //
                        return GetNearestCompatibleCell( item, clickPosition );
                    }
                    
                    if ( item is Field )
                    {
                        // A field is only compatible with records of its own field layout.
                        if ( ((Field)item).Owner != recordPresenter.Record.FieldLayout )
                            return null;

                        return this.GetNearestCompatibleField( item, clickPosition, recordPresenter ) as Field;
                    }
                }

                // Replaces the ancestor found above with the presenter the host considers
                // compatible with the item.
                recordPresenter = GetCompatibleRecordPresenter( item, element );
            }

            // Cells and fields are always resolved by position from here on, whatever presenter
            // was found.
            if ( item is Cell )
            {
                // if we are being passed a cell item we will loop thru all of the cell
                // presenters in the host and find one that is directly under a cell...
                //
                return GetNearestCompatibleCell( item, clickPosition );
            }
            else if ( item is Field )
            {
                return this.GetNearestCompatibleField( item, clickPosition, null ) as Field;
            }

            // When the mouse is outside the elements, the host's presenters are searched by
            // position instead.
            if ( null == recordPresenter )
            {
                // if we can't find an element walk the elements in the host, this
                // could happen because user moves the mouse outside of the host.
                //
                recordPresenter = GetNearestCompatibleRecordPresenter( item, clickPosition );
            }
            
            if ( null == recordPresenter )
            {
                return null;
            }
            else
            {
                // Only record items are answered from the presenter; any other kind gets null.
                if ( item is Record )
                    return recordPresenter.Record;
            }

            return null;
        }

        /// <summary>
        /// Pivots are refreshed first, and one pivot is kept per item kind: cell, record or field.
        /// </summary>
        ISelectableItem ISelectionHost.GetPivotItem( ISelectableItem item )
        {
            this.VerifyPivots( );

            if ( item is Cell )
                return _pivotCell;
            else if ( item is Record )
                return _pivotRecord;
            else if ( item is Field )
                return _pivotField;

            // cannot honor the pivot of an element when we dont know anything about it...
            //
            return null;
        }

        #endregion //Infragistics.Windows.Selection.ISelectionHost Members
    }

    #endregion //DataPresenterBase Class
}
