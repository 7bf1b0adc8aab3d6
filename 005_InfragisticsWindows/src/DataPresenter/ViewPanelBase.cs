/*
 * Base of the panels the views name as their items panel. The panel is the items host of a
 * RecordListControl: it creates a container (the record's presenter) for every record of the list
 * through the list's generator, lets the derived panel measure them and give each a rectangle,
 * and places them scrolled by its own offsets (IScrollInfo, pixels). Any change of the list's
 * items drops the containers; they are created again on the next measure. As IViewPanel it tells
 * the presenter which records are displayed and which record lies in a navigation direction:
 * one step forwards or backwards follows the presenter's overall scroll order (which includes
 * nested and flattened child records), a bigger step (a card in the next row) the panel's items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Virtualization;

namespace Infragistics.Windows.DataPresenter
{
	#region ViewPanelBase Class

	/// <summary>
	/// Abstract base class of the panels that lay out the records of a view.
	/// </summary>
	public abstract class ViewPanelBase : RecyclingItemsPanel, IViewPanel, IScrollInfo
	{
		#region Member Variables

		private const double LineSize = 16;

		private readonly List<Rect> _itemRects = new List<Rect>();
		private bool _areChildrenDirty = true;
		private Size _extent;
		private Size _viewport;
		private Vector _offset;

		// the records in the viewport when the panel last told the data presenter
		private List<Record> _recordsInView = new List<Record>();

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ViewPanelBase"/>.
		/// </summary>
		protected ViewPanelBase()
		{
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region ArrangeOverride

		/// <summary>
		/// Places the items at their rectangles, scrolled by the offsets.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize)
		{
			this.UpdateScrollInfo(_extent, finalSize);
			this.ArrangeItems(finalSize);
			this.VerifyRecordsInView();

			return finalSize;
		}

		#endregion //ArrangeOverride

		#region MeasureOverride

		/// <summary>
		/// Creates the containers if needed and measures them; returns the extent, limited to the available size.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			this.GenerateChildren();

			_itemRects.Clear();

			Size extent = this.MeasureItems(availableSize, _itemRects);
			Size viewport = new Size(
				double.IsInfinity(availableSize.Width) ? extent.Width : availableSize.Width,
				double.IsInfinity(availableSize.Height) ? extent.Height : availableSize.Height);

			this.UpdateScrollInfo(extent, viewport);

			return new Size(Math.Min(extent.Width, viewport.Width), Math.Min(extent.Height, viewport.Height));
		}

		#endregion //MeasureOverride

		#region OnItemsChanged

		/// <summary>
		/// Drops the containers; they are created again on the next measure.
		/// </summary>
		protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
		{
			base.OnItemsChanged(sender, args);

			if (this.InternalChildren.Count > 0)
				this.RemoveInternalChildRange(0, this.InternalChildren.Count);

			_areChildrenDirty = true;
			this.InvalidateMeasure();
		}

		#endregion //OnItemsChanged

		#region OnVisualChildrenChanged

		/// <summary>
		/// Lays the items out again when a child was removed, e.g. a deactivated container.
		/// </summary>
		protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
		{
			base.OnVisualChildrenChanged(visualAdded, visualRemoved);

			if (visualRemoved != null)
				this.InvalidateMeasure();
		}

		#endregion //OnVisualChildrenChanged

		#endregion //Base Class Overrides

		#region Properties

		#region DataPresenter

		/// <summary>
		/// The data presenter whose records the panel lays out.
		/// </summary>
		internal DataPresenterBase DataPresenter
		{
			get
			{
				return DataPresenterBase.GetDataPresenter(this)
					?? Utilities.GetAncestorFromType(this, typeof(DataPresenterBase), true) as DataPresenterBase;
			}
		}

		#endregion //DataPresenter

		#region LogicalOrientation

		/// <summary>
		/// The direction in which the records flow: the current view's logical orientation, or Vertical.
		/// </summary>
		internal Orientation LogicalOrientation
		{
			get
			{
				DataPresenterBase dp = this.DataPresenter;
				ViewBase view = dp != null ? dp.CurrentViewInternal : null;

				return view != null && view.HasLogicalOrientation ? view.LogicalOrientation : Orientation.Vertical;
			}
		}

		#endregion //LogicalOrientation

		#region ItemRects

		/// <summary>
		/// The rectangle of each item, unscrolled, in the order of the children.
		/// </summary>
		protected IList<Rect> ItemRects
		{
			get { return _itemRects; }
		}

		#endregion //ItemRects

		#region LayoutStyle

		/// <summary>
		/// The way the panel lays out its records.
		/// </summary>
		public abstract PanelLayoutStyle LayoutStyle { get; }

		#endregion //LayoutStyle

		#endregion //Properties

		#region Methods

		#region ArrangeItems

		/// <summary>
		/// Arranges each child at its rectangle moved by the scroll offsets.
		/// </summary>
		protected virtual void ArrangeItems(Size finalSize)
		{
			UIElementCollection children = this.InternalChildren;

			for (int i = 0, count = Math.Min(children.Count, _itemRects.Count); i < count; i++)
			{
				Rect rect = _itemRects[i];

				rect.Offset(-_offset.X, -_offset.Y);
				children[i].Arrange(rect);
			}
		}

		#endregion //ArrangeItems

		#region BringRecordPresenterIntoView

		/// <summary>
		/// Scrolls the least needed to show the record presenter, a descendant of the panel.
		/// </summary>
		protected virtual void BringRecordPresenterIntoView(RecordPresenter recordPresenter)
		{
			this.MakeVisible(recordPresenter, new Rect(recordPresenter.RenderSize));
		}

		#endregion //BringRecordPresenterIntoView

		#region CreateChild

		/// <summary>
		/// Returns the element the panel shows for an item container: the container itself, or an element hosting it.
		/// </summary>
		protected virtual UIElement CreateChild(UIElement container)
		{
			return container;
		}

		#endregion //CreateChild

		#region GenerateChildren

		// Creates a container for every item of the owning list, in order.
		private void GenerateChildren()
		{
			if (!_areChildrenDirty)
				return;

			_areChildrenDirty = false;

			IItemContainerGenerator generator = this.ItemContainerGenerator;
			ItemsControl owner = ItemsControl.GetItemsOwner(this);

			if (generator == null || owner == null)
				return;

			if (this.InternalChildren.Count > 0)
				this.RemoveInternalChildRange(0, this.InternalChildren.Count);

			generator.RemoveAll();

			using (generator.StartAt(generator.GeneratorPositionFromIndex(0), GeneratorDirection.Forward, true))
			{
				for (int i = 0, count = owner.Items.Count; i < count; i++)
				{
					bool isNewlyRealized;
					UIElement child = generator.GenerateNext(out isNewlyRealized) as UIElement;

					if (child == null)
						break;

					this.AddInternalChild(this.CreateChild(child));
					generator.PrepareItemContainer(child);
				}
			}
		}

		#endregion //GenerateChildren

		#region GetNavigationStep

		/// <summary>
		/// Returns how many items forwards (positive) or backwards (negative) the direction leads, 0 when none.
		/// </summary>
		protected abstract int GetNavigationStep(PanelNavigationDirection navigationDirection);

		#endregion //GetNavigationStep

		#region GetLinearStep

		/// <summary>
		/// Returns the step of the direction for items that flow in the orientation: one item along the flow, crossStep items across it.
		/// </summary>
		protected static int GetLinearStep(PanelNavigationDirection navigationDirection, Orientation orientation, int crossStep)
		{
			bool vertical = orientation == Orientation.Vertical;

			switch (navigationDirection)
			{
				case PanelNavigationDirection.Next:
				case PanelNavigationDirection.NextSibling:
					return 1;
				case PanelNavigationDirection.Previous:
				case PanelNavigationDirection.PreviousSibling:
					return -1;
				case PanelNavigationDirection.Below:
				case PanelNavigationDirection.Down:
					return vertical ? 1 : crossStep;
				case PanelNavigationDirection.Above:
				case PanelNavigationDirection.Up:
					return vertical ? -1 : -crossStep;
				case PanelNavigationDirection.Right:
					return vertical ? crossStep : 1;
				case PanelNavigationDirection.Left:
					return vertical ? -crossStep : -1;
			}

			return 0;
		}

		#endregion //GetLinearStep

		#region GetRecord

		/// <summary>
		/// Returns the record shown by the child at the index, or null.
		/// </summary>
		protected Record GetRecord(int index)
		{
			UIElement child = this.InternalChildren[index];
			ContentControl host = child as ContentControl;
			RecordPresenter rp = RecordListControl.GetRecordPresenterFromContainer(child)
				?? (host != null ? host.Content as RecordPresenter : null);

			return rp != null ? rp.Record : null;
		}

		#endregion //GetRecord

		#region MeasureItems

		/// <summary>
		/// Measures the children and adds the rectangle of each to itemRects; returns the extent of all.
		/// </summary>
		protected abstract Size MeasureItems(Size availableSize, IList<Rect> itemRects);

		#endregion //MeasureItems

		#region OnScrollOffsetChanged

		/// <summary>
		/// Called when a scroll offset changed.
		/// </summary>
		protected virtual void OnScrollOffsetChanged()
		{
		}

		#endregion //OnScrollOffsetChanged

		#region ScrollRectIntoView

		// Scrolls the least needed to show the unscrolled rectangle.
		private void ScrollRectIntoView(Rect rect)
		{
			if (rect.Right > _offset.X + _viewport.Width)
				this.SetHorizontalOffset(rect.Right - _viewport.Width);
			if (rect.Left < _offset.X)
				this.SetHorizontalOffset(rect.Left);
			if (rect.Bottom > _offset.Y + _viewport.Height)
				this.SetVerticalOffset(rect.Bottom - _viewport.Height);
			if (rect.Top < _offset.Y)
				this.SetVerticalOffset(rect.Top);
		}

		#endregion //ScrollRectIntoView

		#region UpdateScrollInfo

		private void UpdateScrollInfo(Size extent, Size viewport)
		{
			if (extent == _extent && viewport == _viewport)
				return;

			_extent = extent;
			_viewport = viewport;

			// keep the offsets within the new extent
			_offset.X = Math.Max(0, Math.Min(_offset.X, _extent.Width - _viewport.Width));
			_offset.Y = Math.Max(0, Math.Min(_offset.Y, _extent.Height - _viewport.Height));

			if (this.ScrollOwner != null)
				this.ScrollOwner.InvalidateScrollInfo();

			this.OnScrollOffsetChanged();
		}

		#endregion //UpdateScrollInfo

		#region VerifyRecordsInView

		// Tells the data presenter when other records are in the viewport (scrolled, resized, sorted, expanded): it
		// raises RecordsInViewChanged and CellsInViewChanged and measures the fields that size to the records in view.
		private void VerifyRecordsInView()
		{
			Rect viewport = new Rect(new Point(_offset.X, _offset.Y), _viewport);
			List<Record> records = new List<Record>();

			for (int i = 0, count = Math.Min(this.InternalChildren.Count, _itemRects.Count); i < count; i++)
			{
				Record record = this.GetRecord(i);

				if (record != null && _itemRects[i].IntersectsWith(viewport))
					records.Add(record);
			}

			IViewPanelInfo info = this.DataPresenter;

			if (info == null || records.SequenceEqual(_recordsInView))
				return;

			_recordsInView = records;
			info.OnRecordsInViewChanged();
		}

		#endregion //VerifyRecordsInView

		#endregion //Methods

		#region IViewPanel Members

		bool IViewPanel.EnsureCellIsVisible(Cell cell)
		{
			return cell != null && ((IViewPanel)this).EnsureRecordIsVisible(cell.Record);
		}

		bool IViewPanel.EnsureRecordIsVisible(Record record)
		{
			RecordPresenter rp = RecordPresenter.FromRecord(record);

			if (rp == null || !rp.IsDescendantOf(this))
				return false;

			this.BringRecordPresenterIntoView(rp);

			return true;
		}

		Record IViewPanel.GetFirstDisplayedRecord(Type recordType)
		{
			Rect viewport = new Rect(new Point(_offset.X, _offset.Y), _viewport);

			for (int i = 0, count = Math.Min(this.InternalChildren.Count, _itemRects.Count); i < count; i++)
			{
				Record record = this.GetRecord(i);

				if (record != null && _itemRects[i].IntersectsWith(viewport) && (recordType == null || recordType.IsInstanceOfType(record)))
					return record;
			}

			return null;
		}

		Record IViewPanel.GetLastDisplayedRecord(Type recordType)
		{
			Rect viewport = new Rect(new Point(_offset.X, _offset.Y), _viewport);

			for (int i = Math.Min(this.InternalChildren.Count, _itemRects.Count) - 1; i >= 0; i--)
			{
				Record record = this.GetRecord(i);

				if (record != null && _itemRects[i].IntersectsWith(viewport) && (recordType == null || recordType.IsInstanceOfType(record)))
					return record;
			}

			return null;
		}

		Record IViewPanel.GetFirstOverallRecord(Type recordType)
		{
			IViewPanelInfo info = this.DataPresenter;

			for (int i = 0, count = info != null ? info.OverallScrollCount : 0; i < count; i++)
			{
				Record record = info.GetRecordAtOverallScrollPosition(i);

				if (record != null && (recordType == null || recordType.IsInstanceOfType(record)))
					return record;
			}

			return null;
		}

		Record IViewPanel.GetLastOverallRecord(Type recordType)
		{
			IViewPanelInfo info = this.DataPresenter;

			for (int i = (info != null ? info.OverallScrollCount : 0) - 1; i >= 0; i--)
			{
				Record record = info.GetRecordAtOverallScrollPosition(i);

				if (record != null && (recordType == null || recordType.IsInstanceOfType(record)))
					return record;
			}

			return null;
		}

		Record IViewPanel.GetNavigationTargetRecord(Record currentRecord, PanelNavigationDirection navigationDirection, ISelectionHost selectionHost, bool shiftKeyDown, bool ctlKeyDown, PanelSiblingNavigationStyle siblingNavigationStyle, Type recordType)
		{
			int step = this.GetNavigationStep(navigationDirection);
			IViewPanelInfo info = this.DataPresenter;

			if (currentRecord == null || step == 0 || info == null)
				return null;

			if (Math.Abs(step) > 1)
			{
				// across the flow of the items: the item that many places further
				for (int i = 0, count = this.InternalChildren.Count; i < count; i++)
				{
					if (this.GetRecord(i) == currentRecord)
						return i + step >= 0 && i + step < count ? this.GetRecord(i + step) : null;
				}

				return null;
			}

			bool siblingsOnly = (navigationDirection == PanelNavigationDirection.NextSibling || navigationDirection == PanelNavigationDirection.PreviousSibling) &&
				siblingNavigationStyle != PanelSiblingNavigationStyle.AcrossParentsNoWrap;
			int scrollCount = info.OverallScrollCount;
			int start = info.GetOverallScrollPositionForRecord(currentRecord);

			for (int pass = 0; pass < 2; pass++)
			{
				for (int position = start + step; position >= 0 && position < scrollCount; position += step)
				{
					Record record = info.GetRecordAtOverallScrollPosition(position);

					if (record == null || record == currentRecord || (recordType != null && !recordType.IsInstanceOfType(record)))
						continue;

					if (!siblingsOnly || record.ParentRecord == currentRecord.ParentRecord)
						return record;
				}

				// wrap around to the other end of the siblings
				if (!siblingsOnly || siblingNavigationStyle != PanelSiblingNavigationStyle.StayWithinParentAndWrap)
					break;

				start = step > 0 ? -1 : scrollCount;
			}

			return null;
		}

		void IViewPanel.OnActiveRecordChanged(Record record)
		{
			// the record presenters show the active state themselves
		}

		void IViewPanel.OnSelectedItemsChanged()
		{
			this.OnSelectedItemsChanged();
		}

		/// <summary>
		/// Called when the selected items of the data presenter changed.
		/// </summary>
		internal virtual void OnSelectedItemsChanged()
		{
		}

		void IViewPanel.Scroll(PanelNavigationScrollType scrollType)
		{
			switch (scrollType)
			{
				case PanelNavigationScrollType.PageAbove:
					this.PageUp();
					break;
				case PanelNavigationScrollType.PageBelow:
					this.PageDown();
					break;
				case PanelNavigationScrollType.PageLeft:
					this.PageLeft();
					break;
				case PanelNavigationScrollType.PageRight:
					this.PageRight();
					break;
			}
		}

		#endregion //IViewPanel Members

		#region IScrollInfo Members

		/// <summary>
		/// Gets/sets whether the panel can scroll horizontally.
		/// </summary>
		public bool CanHorizontallyScroll { get; set; }

		/// <summary>
		/// Gets/sets whether the panel can scroll vertically.
		/// </summary>
		public bool CanVerticallyScroll { get; set; }

		/// <summary>
		/// Returns the width of the items' extent.
		/// </summary>
		public double ExtentWidth
		{
			get { return _extent.Width; }
		}

		/// <summary>
		/// Returns the height of the items' extent.
		/// </summary>
		public double ExtentHeight
		{
			get { return _extent.Height; }
		}

		/// <summary>
		/// Returns the horizontal scroll offset.
		/// </summary>
		public double HorizontalOffset
		{
			get { return _offset.X; }
		}

		/// <summary>
		/// Returns the vertical scroll offset.
		/// </summary>
		public double VerticalOffset
		{
			get { return _offset.Y; }
		}

		/// <summary>
		/// Returns the width of the visible area.
		/// </summary>
		public double ViewportWidth
		{
			get { return _viewport.Width; }
		}

		/// <summary>
		/// Returns the height of the visible area.
		/// </summary>
		public double ViewportHeight
		{
			get { return _viewport.Height; }
		}

		/// <summary>
		/// Gets/sets the scroll viewer the panel scrolls for.
		/// </summary>
		public ScrollViewer ScrollOwner { get; set; }

		/// <summary>Scrolls one line up.</summary>
		public void LineUp() { this.SetVerticalOffset(_offset.Y - LineSize); }

		/// <summary>Scrolls one line down.</summary>
		public void LineDown() { this.SetVerticalOffset(_offset.Y + LineSize); }

		/// <summary>Scrolls one line left.</summary>
		public void LineLeft() { this.SetHorizontalOffset(_offset.X - LineSize); }

		/// <summary>Scrolls one line right.</summary>
		public void LineRight() { this.SetHorizontalOffset(_offset.X + LineSize); }

		/// <summary>Scrolls one page up.</summary>
		public void PageUp() { this.SetVerticalOffset(_offset.Y - _viewport.Height); }

		/// <summary>Scrolls one page down.</summary>
		public void PageDown() { this.SetVerticalOffset(_offset.Y + _viewport.Height); }

		/// <summary>Scrolls one page left.</summary>
		public void PageLeft() { this.SetHorizontalOffset(_offset.X - _viewport.Width); }

		/// <summary>Scrolls one page right.</summary>
		public void PageRight() { this.SetHorizontalOffset(_offset.X + _viewport.Width); }

		/// <summary>Scrolls up for the mouse wheel.</summary>
		public void MouseWheelUp() { this.SetVerticalOffset(_offset.Y - 3 * LineSize); }

		/// <summary>Scrolls down for the mouse wheel.</summary>
		public void MouseWheelDown() { this.SetVerticalOffset(_offset.Y + 3 * LineSize); }

		/// <summary>Scrolls left for the mouse wheel.</summary>
		public void MouseWheelLeft() { this.SetHorizontalOffset(_offset.X - 3 * LineSize); }

		/// <summary>Scrolls right for the mouse wheel.</summary>
		public void MouseWheelRight() { this.SetHorizontalOffset(_offset.X + 3 * LineSize); }

		/// <summary>
		/// Sets the horizontal scroll offset, kept within the extent.
		/// </summary>
		public void SetHorizontalOffset(double offset)
		{
			offset = Math.Max(0, Math.Min(offset, _extent.Width - _viewport.Width));

			if (offset == _offset.X)
				return;

			_offset.X = offset;
			this.OnOffsetSet();
		}

		/// <summary>
		/// Sets the vertical scroll offset, kept within the extent.
		/// </summary>
		public void SetVerticalOffset(double offset)
		{
			offset = Math.Max(0, Math.Min(offset, _extent.Height - _viewport.Height));

			if (offset == _offset.Y)
				return;

			_offset.Y = offset;
			this.OnOffsetSet();
		}

		/// <summary>
		/// Scrolls the visual, a descendant of the panel, into view and returns its rectangle in the panel.
		/// </summary>
		public Rect MakeVisible(Visual visual, Rect rectangle)
		{
			if (visual == null || visual == this || !visual.IsDescendantOf(this))
				return Rect.Empty;

			Rect rect = visual.TransformToAncestor(this).TransformBounds(rectangle);

			rect.Offset(_offset.X, _offset.Y);
			this.ScrollRectIntoView(rect);
			rect.Offset(-_offset.X, -_offset.Y);

			return rect;
		}

		private void OnOffsetSet()
		{
			this.InvalidateArrange();

			if (this.ScrollOwner != null)
				this.ScrollOwner.InvalidateScrollInfo();

			this.OnScrollOffsetChanged();
		}

		#endregion //IScrollInfo Members
	}

	#endregion //ViewPanelBase Class
}
