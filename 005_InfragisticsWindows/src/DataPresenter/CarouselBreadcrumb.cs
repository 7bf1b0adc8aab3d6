/*
 * A breadcrumb of a carousel: a content control naming one level the user navigated through. A
 * left click, or Invoke through UI Automation (CarouselBreadcrumbAutomationPeer), runs
 * OnCarouselBreadcrumbClick, which raises the Click routed event for the carousel to act on.
 */
using System.ComponentModel;
using System.Windows;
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
		#region Events

		#region Click

		/// <summary>
		/// Identifies the <see cref="Click"/> routed event
		/// </summary>
		public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent("Click",
			RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CarouselBreadcrumb));

		/// <summary>
		/// Occurs when the breadcrumb is clicked or invoked.
		/// </summary>
		public event RoutedEventHandler Click
		{
			add { this.AddHandler(ClickEvent, value); }
			remove { this.RemoveHandler(ClickEvent, value); }
		}

		#endregion //Click

		#endregion //Events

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

		#region OnMouseLeftButtonUp

		/// <summary>
		/// Treats the release of the left button over the breadcrumb as a click.
		/// </summary>
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(e);

			if (!e.Handled && this.IsEnabled)
			{
				e.Handled = true;
				this.OnCarouselBreadcrumbClick();
			}
		}

		#endregion //OnMouseLeftButtonUp

		#endregion //Base class overrides

		#region Methods

		#region OnCarouselBreadcrumbClick

		/// <summary>
		/// Raises the <see cref="Click"/> event.
		/// </summary>
		internal void OnCarouselBreadcrumbClick()
		{
			this.RaiseEvent(new RoutedEventArgs(ClickEvent, this));
		}

		#endregion //OnCarouselBreadcrumbClick

		#endregion //Methods
	}
}
