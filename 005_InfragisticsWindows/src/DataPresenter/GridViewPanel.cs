/*
 * The panel of the grid views: records stacked top to bottom (or left to right when the view's
 * logical orientation is Horizontal), each as wide (high) as the widest record or the viewport.
 * Scrolling across the records moves the fixed fields' transforms through the panel's
 * FixedFieldInfo. Above the records it hosts the overlay that shows merged cells; clearing the
 * merged cells drops the overlay, which the next measure creates anew.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Infragistics.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	#region GridViewPanel Class

	/// <summary>
	/// The panel that lays out the records of a <see cref="GridView"/> or <see cref="TreeView"/>.
	/// </summary>
	public class GridViewPanel : ViewPanelBase
	{
		#region Member Variables

		private FixedFieldInfo _fixedFieldInfo;
		private MergedCellOverlayPanel _mergedCellOverlay;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="GridViewPanel"/>.
		/// </summary>
		public GridViewPanel()
		{
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region ArrangeOverride

		/// <summary>
		/// Arranges the records, then the merged cell overlay over them.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize)
		{
			Size size = base.ArrangeOverride(finalSize);

			if (_mergedCellOverlay != null)
				_mergedCellOverlay.Arrange(new Rect(finalSize));

			return size;
		}

		#endregion //ArrangeOverride

		#region GetNavigationStep

		/// <summary>
		/// Returns one record forwards or backwards along the orientation, none across it.
		/// </summary>
		protected override int GetNavigationStep(PanelNavigationDirection navigationDirection)
		{
			return GetLinearStep(navigationDirection, this.LogicalOrientation, 0);
		}

		#endregion //GetNavigationStep

		#region GetVisualChild

		/// <summary>
		/// Returns the records, then the merged cell overlay.
		/// </summary>
		protected override Visual GetVisualChild(int index)
		{
			if (_mergedCellOverlay != null && index == base.VisualChildrenCount)
				return _mergedCellOverlay;

			return base.GetVisualChild(index);
		}

		#endregion //GetVisualChild

		#region LayoutStyle

		/// <summary>
		/// Returns GridViewVertical or GridViewHorizontal after the orientation.
		/// </summary>
		public override PanelLayoutStyle LayoutStyle
		{
			get { return this.LogicalOrientation == Orientation.Vertical ? PanelLayoutStyle.GridViewVertical : PanelLayoutStyle.GridViewHorizontal; }
		}

		#endregion //LayoutStyle

		#region MeasureItems

		/// <summary>
		/// Stacks the records along the orientation.
		/// </summary>
		protected override Size MeasureItems(Size availableSize, IList<Rect> itemRects)
		{
			bool vertical = this.LogicalOrientation == Orientation.Vertical;
			UIElementCollection children = this.InternalChildren;
			Size infinite = new Size(double.PositiveInfinity, double.PositiveInfinity);
			double cross = 0, along = 0;

			foreach (UIElement child in children)
			{
				child.Measure(infinite);
				cross = Math.Max(cross, vertical ? child.DesiredSize.Width : child.DesiredSize.Height);
			}

			// every record spans the widest record or the viewport
			double available = vertical ? availableSize.Width : availableSize.Height;

			if (!double.IsInfinity(available))
				cross = Math.Max(cross, available);

			foreach (UIElement child in children)
			{
				double extent = vertical ? child.DesiredSize.Height : child.DesiredSize.Width;

				itemRects.Add(vertical ? new Rect(0, along, cross, extent) : new Rect(along, 0, extent, cross));
				along += extent;
			}

			this.MeasureMergedCellOverlay(availableSize);

			return vertical ? new Size(cross, along) : new Size(along, cross);
		}

		#endregion //MeasureItems

		#region OnScrollOffsetChanged

		/// <summary>
		/// Passes the scroll state across the records to the fixed fields.
		/// </summary>
		protected override void OnScrollOffsetChanged()
		{
			if (_fixedFieldInfo == null)
				return;

			bool vertical = this.LogicalOrientation == Orientation.Vertical;

			_fixedFieldInfo.Offset = vertical ? this.HorizontalOffset : this.VerticalOffset;
			_fixedFieldInfo.ViewportExtent = vertical ? this.ViewportWidth : this.ViewportHeight;
			_fixedFieldInfo.Extent = vertical ? this.ExtentWidth : this.ExtentHeight;
		}

		#endregion //OnScrollOffsetChanged

		#region OnSelectedItemsChanged

		internal override void OnSelectedItemsChanged()
		{
			// merged cells show the selection of their records
			if (_mergedCellOverlay != null)
				_mergedCellOverlay.InvalidateMeasure();
		}

		#endregion //OnSelectedItemsChanged

		#region VisualChildrenCount

		/// <summary>
		/// Returns the number of records plus the merged cell overlay.
		/// </summary>
		protected override int VisualChildrenCount
		{
			get { return base.VisualChildrenCount + (_mergedCellOverlay != null ? 1 : 0); }
		}

		#endregion //VisualChildrenCount

		#endregion //Base Class Overrides

		#region Properties

		#region FixedFieldInfo

		/// <summary>
		/// The scroll state that keeps the fixed fields of the records in place.
		/// </summary>
		internal FixedFieldInfo FixedFieldInfo
		{
			get
			{
				if (_fixedFieldInfo == null)
				{
					_fixedFieldInfo = new FixedFieldInfo();
					this.OnScrollOffsetChanged();
				}

				return _fixedFieldInfo;
			}
		}

		#endregion //FixedFieldInfo

		#endregion //Properties

		#region Methods

		#region ClearMergedCells

		/// <summary>
		/// Removes the merged cells; they are created again by the next measure.
		/// </summary>
		internal void ClearMergedCells()
		{
			if (_mergedCellOverlay == null)
				return;

			this.RemoveVisualChild(_mergedCellOverlay);
			_mergedCellOverlay = null;
		}

		#endregion //ClearMergedCells

		#region MeasureMergedCellOverlay

		private void MeasureMergedCellOverlay(Size availableSize)
		{
			if (_mergedCellOverlay == null)
			{
				DataPresenterBase dp = this.DataPresenter;

				if (dp == null)
					return;

				_mergedCellOverlay = new MergedCellOverlayPanel(this, dp);
				this.AddVisualChild(_mergedCellOverlay);
			}

			_mergedCellOverlay.Measure(availableSize);
		}

		#endregion //MeasureMergedCellOverlay

		#endregion //Methods
	}

	#endregion //GridViewPanel Class
}
