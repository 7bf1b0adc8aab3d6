/*
 * A breadcrumb of a carousel: a content control naming one level the user navigated through. It
 * exposes itself to UI Automation through a CarouselBreadcrumbAutomationPeer, whose Invoke runs
 * OnCarouselBreadcrumbClick.
 */
using System.ComponentModel;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Infragistics.Windows.Automation.Peers.DataPresenter;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// An element showing one level of the navigation path of a <see cref="XamDataCarousel"/>.
	/// </summary>
	[DesignTimeVisible(false)]
	public class CarouselBreadcrumb : ContentControl
	{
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

		#endregion //Base class overrides

		#region Methods

		#region OnCarouselBreadcrumbClick

		/// <summary>
		/// The breadcrumb's click handler, run when it is invoked through UI Automation; the carousel does not navigate by breadcrumbs, so it does nothing.
		/// </summary>
		internal void OnCarouselBreadcrumbClick()
		{
		}

		#endregion //OnCarouselBreadcrumbClick

		#endregion //Methods
	}
}
