/*
 * The panel of a record's cells (the content area template of a record) or, within a HeaderLabelArea,
 * of the labels of a field layout. It creates an element for each item of the field layout's grid bag
 * layout manager (the record's own manager when it has one): a CellValuePresenter for a cell (a
 * CellPresenter, label and value together, when the layout uses cell presenters), a LabelPresenter for
 * a label and a FieldGroupLabelPresenter for the label of a field group. The elements take the
 * panel's data context, the record. The layout manager gives each element its rectangle: the items'
 * preferred sizes, stretched to the available size when the field layout auto-fits; the panel measures
 * again whenever the field layout's GridColumnWidthVersion moves (a size, position or fixed location changed).
 * Fields fixed to the near or far edge get the translate transform of the view's FixedFieldInfo, so
 * they stay in place while the records scroll across; the rest (the scrollable area) is clipped by
 * the elements that coerce their Clip through CoerceCellClip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	#region VirtualizingDataRecordCellPanel Class

	/// <summary>
	/// The panel that creates and arranges the cells (or the labels) of a record.
	/// </summary>
	[DesignTimeVisible(false)]
	public class VirtualizingDataRecordCellPanel : Panel, ILayoutContainer
	{
		#region Member Variables

		private static readonly object MeasureContext = new object();

		private FieldLayout _fieldLayout;
		private bool _isLabelPanel;
		private bool _isSummaryPanel;
		private bool _isFilterRecordPanel;
		private FixedFieldInfo _fixedFieldInfo;

		// the elements of the cells [0] and of the labels [1], by field
		private readonly Dictionary<FieldItem, Control>[] _elements = { new Dictionary<FieldItem, Control>(), new Dictionary<FieldItem, Control>() };

		private Size _layoutManagerSize;
		private Size? _cachedLayoutManagerSize;

		// the extents of the fixed areas along the fields' direction, gathered while arranging
		private double _nearFixedExtent;
		private double _farFixedStart;

		// the splitters after the fields fixed to the near edge [0] and before those fixed to the far edge [1]
		private readonly FixedFieldSplitter[] _splitters = new FixedFieldSplitter[2];

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="VirtualizingDataRecordCellPanel"/>
		/// </summary>
		public VirtualizingDataRecordCellPanel()
		{
			this.Unloaded += delegate { this.SetFixedFieldInfo(null); };
		}

		#endregion //Constructor

		#region Base class overrides

		#region ArrangeOverride

		/// <summary>
		/// Places each element at the rectangle the layout manager gives its item.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize)
		{
			FieldGridBagLayoutManager lm = null != _fieldLayout ? this.GetResizeLayoutManager() : null;

			_nearFixedExtent = 0;
			_farFixedStart = this.IsFixedAreaVertical ? finalSize.Height : finalSize.Width;

			if (null == lm)
				return finalSize;

			_layoutManagerSize = this.GetLayoutSize(lm, finalSize);

			lm.LayoutContainer(this, null);

			this.ArrangeSplitters(finalSize);
			this.CoerceClips();

			return finalSize;
		}

		#endregion //ArrangeOverride

		#region MeasureOverride

		/// <summary>
		/// Creates the elements of the layout manager's items and measures each at the size of its item.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			this.VerifyOwner();

			FieldGridBagLayoutManager lm = null != _fieldLayout ? this.GetResizeLayoutManager() : null;

			this.VerifyElements(lm);
			this.VerifySplitters();

			if (null == lm)
				return new Size();

			_layoutManagerSize = this.GetLayoutSize(lm, availableSize);

			lm.LayoutContainer(this, MeasureContext);

			return _layoutManagerSize;
		}

		#endregion //MeasureOverride

		#endregion //Base class overrides

		#region Properties

		#region FixedFieldOffset

		// Bound to the fixed field info's offset: when the records scroll across, the clips of the scrollable area move.
		private static readonly DependencyProperty FixedFieldOffsetProperty = DependencyProperty.Register("FixedFieldOffset",
			typeof(double), typeof(VirtualizingDataRecordCellPanel), new FrameworkPropertyMetadata(0d, new PropertyChangedCallback(OnFixedFieldOffsetChanged)));

		private static void OnFixedFieldOffsetChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			((VirtualizingDataRecordCellPanel)target).CoerceClips();
		}

		#endregion //FixedFieldOffset

		#region GridColumnWidthVersion

		// Bound to the field layout's version, bumped when a field's size, position or fixed location changes: the panel measures its items again.
		private static readonly DependencyProperty GridColumnWidthVersionProperty = DependencyProperty.Register("GridColumnWidthVersion",
			typeof(int), typeof(VirtualizingDataRecordCellPanel), new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnGridColumnWidthVersionChanged)));

		private static void OnGridColumnWidthVersionChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			((VirtualizingDataRecordCellPanel)target).InvalidateMeasure();
		}

		#endregion //GridColumnWidthVersion

		#region LayoutManagerSize

		/// <summary>
		/// Returns the size within which the layout manager arranges the items (kept while the dimensions are cached).
		/// </summary>
		internal Size LayoutManagerSize
		{
			get { return _cachedLayoutManagerSize ?? _layoutManagerSize; }
		}

		#endregion //LayoutManagerSize

		#region ScrollableAreaRect

		/// <summary>
		/// Returns the part of the panel between the fields fixed to the near and to the far edge, where they are shown now.
		/// </summary>
		internal Rect ScrollableAreaRect
		{
			get
			{
				Size size = this.RenderSize;
				Vector nearOffset = this.GetFixedAreaOffset(FixedFieldLocation.FixedToNearEdge, false);
				Vector farOffset = this.GetFixedAreaOffset(FixedFieldLocation.FixedToFarEdge, false);

				if (this.IsFixedAreaVertical)
				{
					double top = _nearFixedExtent > 0 ? _nearFixedExtent + nearOffset.Y : 0;
					double bottom = _farFixedStart < size.Height ? _farFixedStart + farOffset.Y : size.Height;

					return new Rect(0, top, size.Width, Math.Max(0, bottom - top));
				}

				double left = _nearFixedExtent > 0 ? _nearFixedExtent + nearOffset.X : 0;
				double right = _farFixedStart < size.Width ? _farFixedStart + farOffset.X : size.Width;

				return new Rect(left, 0, Math.Max(0, right - left), size.Height);
			}
		}

		#endregion //ScrollableAreaRect

		#endregion //Properties

		#region Methods

		#region Internal Methods

		#region ApplyTemplateRecursively

		/// <summary>
		/// Applies the templates of the element and of all the elements they create, so the whole tree exists before it is measured.
		/// </summary>
		internal static void ApplyTemplateRecursively(DependencyObject element)
		{
			FrameworkElement fe = element as FrameworkElement;

			if (null != fe)
				fe.ApplyTemplate();

			for (int i = 0, count = VisualTreeHelper.GetChildrenCount(element); i < count; i++)
				ApplyTemplateRecursively(VisualTreeHelper.GetChild(element, i));
		}

		#endregion //ApplyTemplateRecursively

		#region CoerceCellClip

		/// <summary>
		/// Coerces the Clip of a cell or label element: an element of the scrollable area is clipped to that area so it
		/// doesn't show over the fixed fields. Elements register it as the coerce callback of their Clip property.
		/// </summary>
		internal static object CoerceCellClip(DependencyObject d, object value)
		{
			UIElement element = d as UIElement;
			FieldItem field = GridUtilities.GetFieldFromControl(d);
			VirtualizingDataRecordCellPanel panel = null != element ? VisualTreeHelper.GetParent(element) as VirtualizingDataRecordCellPanel : null;

			if (null == panel || null == field || field.FixedLocation != FixedFieldLocation.Scrollable || !panel.HasFixedFields)
				return value;

			Rect area = panel.ScrollableAreaRect;

			// the area is in the panel's coordinates; the clip is in the element's
			GeneralTransform toElement = panel.TransformToDescendant(element);

			return null != toElement ? new RectangleGeometry(toElement.TransformBounds(area)) : value;
		}

		#endregion //CoerceCellClip

		#region EnsureCellIsCreated

		/// <summary>
		/// Makes sure the element of the cell exists (the panel measures and arranges if needed).
		/// </summary>
		internal void EnsureCellIsCreated(Cell cell)
		{
			if (null == cell || null != this.GetCellElement(cell.Field, false))
				return;

			this.InvalidateMeasure();
			this.UpdateLayout();
		}

		#endregion //EnsureCellIsCreated

		#region GetCellElement

		/// <summary>
		/// Returns the element of the field's cell (or label), or null.
		/// </summary>
		internal Control GetCellElement(FieldItem field, bool isLabel)
		{
			Control element;

			if (null == field || !_elements[isLabel ? 1 : 0].TryGetValue(field, out element))
				return null;

			return element;
		}

		#endregion //GetCellElement

		#region GetFixedAreaOffset

		/// <summary>
		/// Returns how far the fields fixed at the location are currently moved to stay in place (negated when negate is true).
		/// </summary>
		internal Vector GetFixedAreaOffset(FixedFieldLocation location, bool negate)
		{
			TranslateTransform transform = null != _fixedFieldInfo && location != FixedFieldLocation.Scrollable
				? _fixedFieldInfo.GetTransform(location, this.IsFixedAreaVertical) as TranslateTransform
				: null;

			Vector offset = null != transform ? new Vector(transform.X, transform.Y) : new Vector();

			return negate ? -offset : offset;
		}

		#endregion //GetFixedAreaOffset

		#region GetFixedEdgeScrollState

		/// <summary>
		/// Returns whether the records are scrolled all the way to the near edge and to the far edge.
		/// </summary>
		internal void GetFixedEdgeScrollState(out bool isAtNearEdge, out bool isAtFarEdge)
		{
			if (null == _fixedFieldInfo)
			{
				isAtNearEdge = isAtFarEdge = true;
				return;
			}

			double offset = _fixedFieldInfo.Offset;

			isAtNearEdge = offset <= 0;
			isAtFarEdge = offset >= _fixedFieldInfo.Extent - _fixedFieldInfo.ViewportExtent;
		}

		#endregion //GetFixedEdgeScrollState

		#region GetInViewRect

		/// <summary>
		/// Returns the part of the panel within the viewport of the scroll viewer showing it, in the panel's coordinates;
		/// empty when none of it is in view.
		/// </summary>
		internal Rect GetInViewRect()
		{
			Rect rect = new Rect(this.RenderSize);

			if (!this.IsVisible)
				return Rect.Empty;

			ScrollContentPresenter viewport = Utilities.GetAncestorFromType(this, typeof(ScrollContentPresenter), true) as ScrollContentPresenter;

			if (null != viewport)
			{
				Rect viewportRect = viewport.TransformToDescendant(this).TransformBounds(new Rect(viewport.RenderSize));

				rect.Intersect(viewportRect);
			}

			return rect;
		}

		#endregion //GetInViewRect

		#region GetNearestCompatibleField

		/// <summary>
		/// Returns the field of the element at the point (in the panel's coordinates), or else of the element nearest to
		/// it; only fields (not field groups) with an element of the panel's kind count.
		/// </summary>
		internal FieldItem GetNearestCompatibleField(ISelectableItem item, Point point, Field pivotField, Record pivotRecord)
		{
			FieldItem nearest = null;
			double nearestDistance = double.PositiveInfinity;
			bool labels = _isLabelPanel || item is Field;

			foreach (KeyValuePair<FieldItem, Control> entry in _elements[labels && _elements[1].Count > 0 ? 1 : 0])
			{
				Control element = entry.Value;

				if (!(entry.Key is Field) || element.Visibility != Visibility.Visible || VisualTreeHelper.GetParent(element) != this)
					continue;

				Rect rect = element.TransformToAncestor(this).TransformBounds(new Rect(element.RenderSize));
				double dx = Math.Max(0, Math.Max(rect.Left - point.X, point.X - rect.Right));
				double dy = Math.Max(0, Math.Max(rect.Top - point.Y, point.Y - rect.Bottom));
				double distance = dx * dx + dy * dy;

				if (distance < nearestDistance)
				{
					nearest = entry.Key;
					nearestDistance = distance;
				}
			}

			return nearest;
		}

		#endregion //GetNearestCompatibleField

		#region GetResizeLayoutManager

		/// <summary>
		/// Returns the layout manager arranging the panel's items: the field layout's manager of the labels, or of the
		/// cells (the record's own when it has one).
		/// </summary>
		internal FieldGridBagLayoutManager GetResizeLayoutManager()
		{
			if (null == _fieldLayout)
				this.VerifyOwner();

			if (null == _fieldLayout)
				return null;

			if (_isLabelPanel)
				return _fieldLayout.LabelLayoutManager;

			Record record = this.DataContext as Record;
			FieldGridBagLayoutManager lm = null != record && record.FieldLayout == _fieldLayout ? record.GetLayoutManager(false) : null;

			return lm ?? _fieldLayout.CellLayoutManager;
		}

		#endregion //GetResizeLayoutManager

		#region GetScrollableViewport

		/// <summary>
		/// Returns the part of the viewport extent left to the scrollable fields, less the fixed areas when excludeFixedAreas is true.
		/// </summary>
		internal double GetScrollableViewport(double viewportExtent, bool excludeFixedAreas)
		{
			if (!excludeFixedAreas || !this.HasFixedFields)
				return viewportExtent;

			double fieldsExtent = this.IsFixedAreaVertical ? this.RenderSize.Height : this.RenderSize.Width;
			double fixedExtent = _nearFixedExtent + Math.Max(0, fieldsExtent - _farFixedStart);

			return Math.Max(0, viewportExtent - fixedExtent);
		}

		#endregion //GetScrollableViewport

		#region GetTemplateItemSize

		/// <summary>
		/// Returns the size the field's cell (or label) has in the template record the field layout measures its
		/// fields with; NaN sizes when it has not been measured.
		/// </summary>
		internal static Size GetTemplateItemSize(FieldItem field, bool isLabel)
		{
			FieldLayout fl = null != field ? field.Owner : null;

			if (null == fl || null == fl.DataPresenter || fl.TemplateDataRecordCache.IsInitializingCache)
				return Internal.TemplateDataRecordCache.NaNSize;

			CellPlaceholder placeholder = fl.TemplateDataRecordCache.GetPlaceHolder(field, isLabel, false);

			if (null == placeholder)
				return Internal.TemplateDataRecordCache.NaNSize;

			return placeholder.IsArrangeValid ? placeholder.RenderSize : placeholder.DesiredSize;
		}

		#endregion //GetTemplateItemSize

		#region InitializeCachedDimensions

		/// <summary>
		/// Keeps the <see cref="LayoutManagerSize"/> as it is while a resize is calculated.
		/// </summary>
		internal void InitializeCachedDimensions()
		{
			_cachedLayoutManagerSize = _layoutManagerSize;
		}

		#endregion //InitializeCachedDimensions

		#region ReleaseCachedDimensions

		/// <summary>
		/// Ends <see cref="InitializeCachedDimensions"/>; the panel measures again with the new sizes.
		/// </summary>
		internal void ReleaseCachedDimensions()
		{
			_cachedLayoutManagerSize = null;
			this.InvalidateMeasure();
		}

		#endregion //ReleaseCachedDimensions

		#endregion //Internal Methods

		#region Private Methods

		#region ArrangeSplitters

		// Places the splitters at the edges of the fixed areas, moved along with the fixed fields.
		private void ArrangeSplitters(Size finalSize)
		{
			bool vertical = this.IsFixedAreaVertical;

			for (int i = 0; i < _splitters.Length; i++)
			{
				FixedFieldSplitter splitter = _splitters[i];

				if (null == splitter || splitter.Visibility != Visibility.Visible || null == _fixedFieldInfo)
					continue;

				double thickness = vertical ? splitter.DesiredSize.Height : splitter.DesiredSize.Width;
				double position = 0 == i ? _nearFixedExtent : _farFixedStart - thickness;

				splitter.Arrange(vertical ? new Rect(0, position, finalSize.Width, thickness) : new Rect(position, 0, thickness, finalSize.Height));
				splitter.RenderTransform = _fixedFieldInfo.GetTransform(0 == i ? FixedFieldLocation.FixedToNearEdge : FixedFieldLocation.FixedToFarEdge, vertical);
			}
		}

		#endregion //ArrangeSplitters

		#region CoerceClips

		private void CoerceClips()
		{
			foreach (UIElement child in this.InternalChildren)
				child.CoerceValue(UIElement.ClipProperty);
		}

		#endregion //CoerceClips

		#region CreateElement

		// The element showing the field's cell or label.
		private Control CreateElement(FieldItem field, bool isLabel)
		{
			Field dataField = field as Field;

			if (isLabel)
				return (Control)CellPresenterLayoutElement.CreateLabelPresenter(null, field);

			if (null == dataField)
				return null;

			// a summary record shows the results of the summaries under their fields
			if (_isSummaryPanel)
				return _fieldLayout.UseCellPresenters ? (Control)new SummaryCellPresenter { Field = dataField } : new SummaryResultsPresenter { Field = dataField };

			if (_fieldLayout.UseCellPresenters)
				return new CellPresenter { Field = dataField };

			// the cells of a filter record take the operator and operand of the field's filter
			if (_isFilterRecordPanel)
				return new FilterCellValuePresenter { Field = dataField };

			// the field gives a tree cell (with the expansion indicator) for the tree view's expander field
			CellValuePresenter cvp = dataField.GetCellValuePresenter();
			cvp.Field = dataField;
			return cvp;
		}

		#endregion //CreateElement

		#region GetLayoutSize

		// The preferred size of the items, stretched to the available size along a dimension the field layout auto-fits.
		private Size GetLayoutSize(FieldGridBagLayoutManager lm, Size availableSize)
		{
			Size size = lm.CalculatePreferredSize();

			if (_fieldLayout.IsGridBagAutoFitWidth && !double.IsInfinity(availableSize.Width))
				size.Width = availableSize.Width;

			if (_fieldLayout.IsGridBagAutoFitHeight && !double.IsInfinity(availableSize.Height))
				size.Height = availableSize.Height;

			return size;
		}

		#endregion //GetLayoutSize

		#region HasFixedFields

		private bool HasFixedFields
		{
			get
			{
				double fieldsExtent = this.IsFixedAreaVertical ? this.RenderSize.Height : this.RenderSize.Width;

				return _nearFixedExtent > 0 || _farFixedStart < fieldsExtent;
			}
		}

		#endregion //HasFixedFields

		#region IsFixedAreaVertical

		// the fields of a horizontal layout run top to bottom, so they are fixed vertically
		private bool IsFixedAreaVertical
		{
			get { return null != _fieldLayout && _fieldLayout.IsHorizontal; }
		}

		#endregion //IsFixedAreaVertical

		#region SetFixedFieldInfo

		// Registers the panel with the view's fixed field info (which asks it for the room the fixed fields leave).
		private void SetFixedFieldInfo(FixedFieldInfo info)
		{
			if (info == _fixedFieldInfo)
				return;

			if (null != _fixedFieldInfo)
				_fixedFieldInfo.RemovePanel(this);

			_fixedFieldInfo = info;

			if (null != info)
			{
				info.AddPanel(this);
				this.SetBinding(FixedFieldOffsetProperty, Utilities.CreateBindingObject(FixedFieldInfo.OffsetProperty, System.Windows.Data.BindingMode.OneWay, info));
			}
			else
				System.Windows.Data.BindingOperations.ClearBinding(this, FixedFieldOffsetProperty);
		}

		#endregion //SetFixedFieldInfo

		#region VerifyElements

		// Creates the elements of the manager's items and removes those of fields no longer laid out.
		private void VerifyElements(FieldGridBagLayoutManager lm)
		{
			HashSet<Control> used = new HashSet<Control>();

			if (null != lm)
			{
				lm.VerifyLayout();

				foreach (ILayoutItem item in lm.LayoutItems)
				{
					FieldLayoutItemBase fieldItem = item as FieldLayoutItemBase;

					if (null == fieldItem || item.Visibility == Visibility.Collapsed)
						continue;

					Dictionary<FieldItem, Control> elements = _elements[fieldItem.IsLabel ? 1 : 0];
					Control element;

					if (!elements.TryGetValue(fieldItem.Field, out element))
					{
						element = this.CreateElement(fieldItem.Field, fieldItem.IsLabel);

						if (null == element)
							continue;

						elements[fieldItem.Field] = element;
						this.InternalChildren.Add(element);
					}

					used.Add(element);
				}
			}

			foreach (Dictionary<FieldItem, Control> elements in _elements)
			{
				List<FieldItem> removed = new List<FieldItem>();

				foreach (KeyValuePair<FieldItem, Control> entry in elements)
				{
					if (!used.Contains(entry.Value))
					{
						removed.Add(entry.Key);
						this.InternalChildren.Remove(entry.Value);
					}
				}

				foreach (FieldItem field in removed)
					elements.Remove(field);
			}
		}

		#endregion //VerifyElements

		#region VerifySplitters

		// Shows the splitters the field layout's fixed field info shows (FixedFieldUIType, fixable or fixed fields) and
		// measures them; the record must be one whose fields scroll across.
		private void VerifySplitters()
		{
			Internal.FixedFieldLayoutInfo info = null != _fieldLayout && null != _fixedFieldInfo ? _fieldLayout.GetFixedFieldInfo(false) : null;

			for (int i = 0; i < _splitters.Length; i++)
			{
				Visibility visibility = null == info ? Visibility.Collapsed : 0 == i ? info.NearSplitterVisibility : info.FarSplitterVisibility;

				// the elements are dropped when the panel shows another field layout
				if (null != _splitters[i] && VisualTreeHelper.GetParent(_splitters[i]) != this)
					_splitters[i] = null;

				if (null == _splitters[i] && visibility == Visibility.Visible)
				{
					_splitters[i] = new FixedFieldSplitter();
					Panel.SetZIndex(_splitters[i], 1);
					this.InternalChildren.Add(_splitters[i]);
				}

				if (null != _splitters[i])
				{
					_splitters[i].Visibility = visibility;
					_splitters[i].Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
				}
			}
		}

		#endregion //VerifySplitters

		#region VerifyOwner

		// Finds the record presenter, the field layout and whether the panel shows labels.
		private void VerifyOwner()
		{
			RecordPresenter rp = Utilities.GetAncestorFromType(this, typeof(RecordPresenter), true) as RecordPresenter;
			RecordCellAreaBase area = Utilities.GetAncestorFromType(this, typeof(RecordCellAreaBase), true, rp) as RecordCellAreaBase;
			Record record = this.DataContext as Record;
			FieldLayout fl = null != area && null != area.FieldLayout ? area.FieldLayout
				: null != rp && null != rp.FieldLayout ? rp.FieldLayout
				: null != record ? record.FieldLayout
				: this.DataContext as FieldLayout;

			if (fl != _fieldLayout || _isFilterRecordPanel != record is FilterRecord)
			{
				// the elements belong to the fields of the former layout (or are cells of another kind)
				foreach (Dictionary<FieldItem, Control> elements in _elements)
					elements.Clear();

				this.InternalChildren.Clear();

				if (null != fl)
					this.SetBinding(GridColumnWidthVersionProperty, Utilities.CreateBindingObject(FieldLayout.GridColumnWidthVersionProperty, System.Windows.Data.BindingMode.OneWay, fl));
				else
					System.Windows.Data.BindingOperations.ClearBinding(this, GridColumnWidthVersionProperty);
			}

			_fieldLayout = fl;
			_isLabelPanel = area is HeaderLabelArea;
			_isSummaryPanel = area is SummaryRecordCellArea;
			_isFilterRecordPanel = record is FilterRecord;

			DataRecordPresenter drp = rp as DataRecordPresenter;

			if (null != drp && !_isLabelPanel)
				drp.AssociatedVirtualizingDataRecordCellPanel = this;

			DataPresenterBase dp = null != fl ? fl.DataPresenter : null;

			this.SetFixedFieldInfo(null != dp && null != rp && null != dp.CurrentViewInternal ? dp.GetFixedFieldInfo(rp) : null);
		}

		#endregion //VerifyOwner

		#endregion //Private Methods

		#endregion //Methods

		#region ILayoutContainer Members

		Rect ILayoutContainer.GetBounds(object containerContext)
		{
			return new Rect(_layoutManagerSize);
		}

		void ILayoutContainer.PositionItem(ILayoutItem item, Rect rect, object containerContext)
		{
			FieldLayoutItemBase fieldItem = item as FieldLayoutItemBase;
			Control element = null != fieldItem ? this.GetCellElement(fieldItem.Field, fieldItem.IsLabel) : null;

			if (null == element)
				return;

			if (containerContext == MeasureContext)
			{
				element.Measure(rect.Size);
				return;
			}

			element.Arrange(rect);

			FixedFieldLocation location = fieldItem.FixedLocation;
			bool vertical = this.IsFixedAreaVertical;

			if (location == FixedFieldLocation.Scrollable || null == _fixedFieldInfo)
			{
				element.ClearValue(UIElement.RenderTransformProperty);
				return;
			}

			// a fixed field stays in place while the records scroll across
			element.RenderTransform = _fixedFieldInfo.GetTransform(location, vertical);

			if (location == FixedFieldLocation.FixedToNearEdge)
				_nearFixedExtent = Math.Max(_nearFixedExtent, vertical ? rect.Bottom : rect.Right);
			else
				_farFixedStart = Math.Min(_farFixedStart, vertical ? rect.Top : rect.Left);
		}

		#endregion //ILayoutContainer Members
	}

	#endregion //VirtualizingDataRecordCellPanel Class
}
