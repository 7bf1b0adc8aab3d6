/*
 * The panel of the carousel view: the cards stand around an ellipse that fills the panel, the
 * current card in front at the bottom, the others smaller and further back the further round they
 * are. Scrolling horizontally turns the carousel, one card per ItemSpacing pixels; bringing a
 * record into view turns it to the front. A panel showing the child records of an expanded record
 * puts a row of CarouselBreadcrumbs above the ellipse, one per record entered on the way down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Infragistics.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	#region CarouselViewPanel Class

	/// <summary>
	/// The panel that lays out the records of a <see cref="CarouselView"/> around an ellipse.
	/// </summary>
	public class CarouselViewPanel : ViewPanelBase
	{
		#region Member Variables

		// the scroll distance that turns the carousel by one card
		private const double ItemSpacing = 50;

		private Size _maxItemSize;

		// the breadcrumbs of a panel showing child records, else null
		private StackPanel _breadcrumbs;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="CarouselViewPanel"/>.
		/// </summary>
		public CarouselViewPanel()
		{
		}

		#endregion //Constructor

		#region Properties

		#region Breadcrumbs

		/// <summary>
		/// Returns the breadcrumbs shown above the ellipse (none for a panel of top-level records).
		/// </summary>
		internal IEnumerable<CarouselBreadcrumb> Breadcrumbs
		{
			get { return null != _breadcrumbs ? _breadcrumbs.Children.OfType<CarouselBreadcrumb>() : Enumerable.Empty<CarouselBreadcrumb>(); }
		}

		#endregion //Breadcrumbs

		#endregion //Properties

		#region Base Class Overrides

		#region ArrangeItems

		/// <summary>
		/// Places the cards around the ellipse for the current turn, the front ones on top.
		/// </summary>
		protected override void ArrangeItems(Size finalSize)
		{
			UIElementCollection children = this.InternalChildren;
			double top = null != _breadcrumbs ? _breadcrumbs.DesiredSize.Height : 0;

			if (null != _breadcrumbs)
				_breadcrumbs.Arrange(new Rect(0, 0, finalSize.Width, top));

			this.PlaceItems(new Size(finalSize.Width, Math.Max(0, finalSize.Height - top)), top);

			for (int i = 0, count = Math.Min(children.Count, this.ItemRects.Count); i < count; i++)
			{
				UIElement child = children[i];
				Rect rect = this.ItemRects[i];
				double depth = this.GetDepth(i, count);
				double scale = 0.4 + 0.6 * depth;

				rect.Offset(-this.HorizontalOffset, 0);
				child.Arrange(rect);
				child.RenderTransformOrigin = new Point(0.5, 0.5);
				child.RenderTransform = new ScaleTransform(scale, scale);
				Panel.SetZIndex(child, (int)(depth * 1000));
			}
		}

		#endregion //ArrangeItems

		#region BringRecordPresenterIntoView

		/// <summary>
		/// Turns the carousel so that the card holding the record presenter is in front.
		/// </summary>
		protected override void BringRecordPresenterIntoView(RecordPresenter recordPresenter)
		{
			UIElementCollection children = this.InternalChildren;

			for (int i = 0; i < children.Count; i++)
			{
				if (children[i] == recordPresenter || recordPresenter.IsDescendantOf(children[i]))
				{
					this.SetHorizontalOffset(i * ItemSpacing);
					return;
				}
			}
		}

		#endregion //BringRecordPresenterIntoView

		#region GetNavigationStep

		/// <summary>
		/// Returns one card forwards or backwards whatever the direction.
		/// </summary>
		protected override int GetNavigationStep(PanelNavigationDirection navigationDirection)
		{
			return GetLinearStep(navigationDirection, Orientation.Horizontal, 1);
		}

		#endregion //GetNavigationStep

		#region GetVisualChild

		/// <summary>
		/// Returns the cards, then the breadcrumbs.
		/// </summary>
		protected override Visual GetVisualChild(int index)
		{
			return null != _breadcrumbs && index == base.VisualChildrenCount ? _breadcrumbs : base.GetVisualChild(index);
		}

		#endregion //GetVisualChild

		#region LayoutStyle

		/// <summary>
		/// Returns Custom.
		/// </summary>
		public override PanelLayoutStyle LayoutStyle
		{
			get { return PanelLayoutStyle.Custom; }
		}

		#endregion //LayoutStyle

		#region MeasureItems

		/// <summary>
		/// Measures the cards; the extent lets the horizontal offset turn the carousel through all of them.
		/// </summary>
		protected override Size MeasureItems(Size availableSize, IList<Rect> itemRects)
		{
			UIElementCollection children = this.InternalChildren;
			Size infinite = new Size(double.PositiveInfinity, double.PositiveInfinity);
			double top = this.MeasureBreadcrumbs(availableSize);

			_maxItemSize = new Size();

			foreach (UIElement child in children)
			{
				child.Measure(infinite);
				_maxItemSize.Width = Math.Max(_maxItemSize.Width, child.DesiredSize.Width);
				_maxItemSize.Height = Math.Max(_maxItemSize.Height, child.DesiredSize.Height);
			}

			// without a limit the ellipse is three cards wide and two high, below the breadcrumbs
			Size size = new Size(
				double.IsInfinity(availableSize.Width) ? 3 * _maxItemSize.Width : availableSize.Width,
				double.IsInfinity(availableSize.Height) ? top + 2 * _maxItemSize.Height : availableSize.Height);

			// the cards are placed round the ellipse at arrange, for the final size and the current turn
			for (int i = 0; i < children.Count; i++)
				itemRects.Add(Rect.Empty);

			return new Size(size.Width + Math.Max(0, children.Count - 1) * ItemSpacing, size.Height);
		}

		#endregion //MeasureItems

		#region VisualChildrenCount

		/// <summary>
		/// Returns the number of cards, and one for the breadcrumbs.
		/// </summary>
		protected override int VisualChildrenCount
		{
			get { return base.VisualChildrenCount + (null != _breadcrumbs ? 1 : 0); }
		}

		#endregion //VisualChildrenCount

		#endregion //Base Class Overrides

		#region Methods

		#region GetAngle

		// The angle of the card round the ellipse: 0 in front.
		private double GetAngle(int index, int count)
		{
			return 2 * Math.PI * (index - this.HorizontalOffset / ItemSpacing) / Math.Max(1, count);
		}

		#endregion //GetAngle

		#region GetDepth

		// 1 for the card in front, 0 for the one at the back.
		private double GetDepth(int index, int count)
		{
			return (1 + Math.Cos(this.GetAngle(index, count))) / 2;
		}

		#endregion //GetDepth

		#region MeasureBreadcrumbs

		// Creates the breadcrumbs once the panel shows the child records of a record (one for that record and one for
		// each of its ancestors, the topmost first) and measures them; returns their height.
		private double MeasureBreadcrumbs(Size availableSize)
		{
			if (null == _breadcrumbs)
			{
				RecordListControl rlc = ItemsControl.GetItemsOwner(this) as RecordListControl;
				ViewableRecordCollection records = null != rlc ? rlc.ItemsSource as ViewableRecordCollection : null;
				Record parent = null != records && null != records.RecordCollection ? records.RecordCollection.ParentRecord : null;

				if (null == parent)
					return 0;

				_breadcrumbs = new StackPanel();
				_breadcrumbs.Orientation = Orientation.Horizontal;

				for (Record record = parent; null != record; record = record.ParentRecord)
				{
					if (_breadcrumbs.Children.Count > 0)
						_breadcrumbs.Children.Insert(0, new TextBlock { Text = " \u203A " });

					_breadcrumbs.Children.Insert(0, new CarouselBreadcrumb(record));
				}

				this.AddVisualChild(_breadcrumbs);
			}

			_breadcrumbs.Measure(new Size(availableSize.Width, double.PositiveInfinity));

			return _breadcrumbs.DesiredSize.Height;
		}

		#endregion //MeasureBreadcrumbs

		#region PlaceItems

		// Sets the rectangle of each card on the ellipse for the current turn, unscrolled, below the top.
		private void PlaceItems(Size size, double top)
		{
			UIElementCollection children = this.InternalChildren;
			IList<Rect> rects = this.ItemRects;
			int count = Math.Min(children.Count, rects.Count);
			double radiusX = Math.Max(0, (size.Width - _maxItemSize.Width) / 2);
			double radiusY = Math.Max(0, (size.Height - _maxItemSize.Height) / 2);

			for (int i = 0; i < count; i++)
			{
				Size desired = children[i].DesiredSize;
				double angle = this.GetAngle(i, count);
				double x = size.Width / 2 + radiusX * Math.Sin(angle) - desired.Width / 2;
				double y = top + size.Height / 2 + radiusY * Math.Cos(angle) - desired.Height / 2;

				rects[i] = new Rect(x + this.HorizontalOffset, y, desired.Width, desired.Height);
			}
		}

		#endregion //PlaceItems

		#endregion //Methods
	}

	#endregion //CarouselViewPanel Class
}
