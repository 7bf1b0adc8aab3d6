/*
 * A breadcrumb of a carousel: a content control naming one level the user navigated through, by
 * the record entered there (its description, else its field layout's). A nested CarouselViewPanel
 * shows one for each record on the way down to its level. A mouse click, or Invoke through the
 * CarouselBreadcrumbAutomationPeer, runs OnCarouselBreadcrumbClick: the record is collapsed, so
 * its level shows again.
 */
using System.ComponentModel;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Windows.Automation.Peers.DataPresenter;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// An element showing one level of the navigation path of a <see cref="XamDataCarousel"/>.
	/// </summary>
	[DesignTimeVisible(false)]
	public class CarouselBreadcrumb : ContentControl
	{
		#region Member Variables

		private Record _record;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="CarouselBreadcrumb"/>.
		/// </summary>
		public CarouselBreadcrumb()
		{
		}

		/// <summary>
		/// Initializes a breadcrumb for the record entered at its level.
		/// </summary>
		internal CarouselBreadcrumb(Record record)
		{
			string description = record.Description;

			_record = record;
			this.Content = description.Length > 0 ? description : record.FieldLayout.Description;
			this.Cursor = Cursors.Hand;
		}

		#endregion //Constructor

		#region Base class overrides

		#region OnCreateAutomationPeer

		/// <summary>
		/// Returns a <see cref="CarouselBreadcrumbAutomationPeer"/>.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new CarouselBreadcrumbAutomationPeer(this);
		}

		#endregion //OnCreateAutomationPeer

		#region OnMouseLeftButtonDown

		/// <summary>
		/// Goes back to the breadcrumb's level.
		/// </summary>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			this.OnCarouselBreadcrumbClick();
			e.Handled = true;
		}

		#endregion //OnMouseLeftButtonDown

		#endregion //Base class overrides

		#region Methods

		#region OnCarouselBreadcrumbClick

		/// <summary>
		/// The breadcrumb's click handler (also run when it is invoked through UI Automation): collapses the record
		/// entered at the breadcrumb's level, so that the level shows again.
		/// </summary>
		internal void OnCarouselBreadcrumbClick()
		{
			if (null != _record)
				_record.IsExpanded = false;
		}

		#endregion //OnCarouselBreadcrumbClick

		#endregion //Methods
	}
}
