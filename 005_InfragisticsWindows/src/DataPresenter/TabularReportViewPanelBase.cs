/*
 * Base of the panels of the report views (TabularReportViewPanel, TreeReportViewPanel): the records
 * of a report are laid out like those of a grid, one under the other, and shown a page at a time
 * (MoveToNextPage): the panel is moved so that the page's first record is at its top and clipped
 * after the page's last record that fits whole.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Windows.DataPresenter
{
	#region TabularReportViewPanelBase Class

	/// <summary>
	/// Abstract base class of the panels that lay out the records of a report view.
	/// </summary>
	public abstract class TabularReportViewPanelBase : GridViewPanel
	{
		#region Member Variables

		// where the page shown ends along the records' orientation
		private double _pageEnd;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TabularReportViewPanelBase"/>.
		/// </summary>
		protected TabularReportViewPanelBase()
		{
		}

		#endregion //Constructor

		#region Methods

		#region MoveToNextPage

		/// <summary>
		/// Shows the first page, or the page after the one shown: a page starts where the page before ended and ends before
		/// the first record that does not fit whole on it (a record longer than a page is cut where the page ends). Returns
		/// false when no record is left for the next page, or the pages have no room for records.
		/// </summary>
		internal bool MoveToNextPage(bool isFirstPage)
		{
			bool vertical = this.LogicalOrientation == Orientation.Vertical;
			double pageStart = isFirstPage ? 0 : _pageEnd;
			double pageExtent = vertical ? this.ViewportHeight : this.ViewportWidth;

			// pages with no room for records: the first page is the only one
			if (!isFirstPage && (pageStart >= (vertical ? this.ExtentHeight : this.ExtentWidth) || pageExtent <= 0))
				return false;

			_pageEnd = pageStart + pageExtent;

			foreach (Rect rect in this.ItemRects)
			{
				if ((vertical ? rect.Bottom : rect.Right) > _pageEnd)
				{
					double recordStart = vertical ? rect.Top : rect.Left;

					if (recordStart > pageStart)
						_pageEnd = recordStart;

					break;
				}
			}

			Size size = this.RenderSize;

			this.RenderTransform = vertical ? new TranslateTransform(0, -pageStart) : new TranslateTransform(-pageStart, 0);
			this.Clip = new RectangleGeometry(vertical
				? new Rect(0, pageStart, size.Width, _pageEnd - pageStart)
				: new Rect(pageStart, 0, _pageEnd - pageStart, size.Height));

			return true;
		}

		#endregion //MoveToNextPage

		#endregion //Methods
	}

	#endregion //TabularReportViewPanelBase Class
}
