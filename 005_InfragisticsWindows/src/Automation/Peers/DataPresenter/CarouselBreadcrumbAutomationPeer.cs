/*
 * Exposes a carousel breadcrumb to UI Automation as a hyperlink that supports the Invoke pattern.
 * Invoking it through automation calls the breadcrumb's own click handler, so automation clients
 * get the same navigation as a mouse click. Apart from the control type, class name and Invoke
 * support, the peer relies on FrameworkElementAutomationPeer defaults. The constructor requires a
 * CarouselBreadcrumb owner, which the cast in Invoke depends on.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Infragistics.Windows.DataPresenter;
using Infragistics.Shared;

namespace Infragistics.Windows.Automation.Peers.DataPresenter
{
	/// <summary>
	/// Exposes <see cref="Infragistics.Windows.DataPresenter.CarouselBreadcrumb"/> types to UI Automation.
	/// </summary>
	/// <remarks><para class="body">See: <see cref="System.Windows.Automation.Peers.AutomationPeer">AutomationPeer Class</see></para></remarks>
	/// <remarks><para class="body">See: <see cref="System.Windows.Automation.Peers.FrameworkElementAutomationPeer">FrameworkElementAutomationPeer Class</see></para></remarks>
	/// <remarks><para class="body">See: <see cref="System.Windows.Automation.Provider.IInvokeProvider">IInvokeProvider Interface</see></para></remarks>
	public class CarouselBreadcrumbAutomationPeer
		: FrameworkElementAutomationPeer, IInvokeProvider
	{
		#region CarouselBreadcrumbAutomationPeer

		/// <summary>
		/// Creates a new instance of the <see cref="CarouselBreadcrumbAutomationPeer"/>
		/// </summary>
		/// <param name="owner">CarouselBreadcrumb</param>
		public CarouselBreadcrumbAutomationPeer( CarouselBreadcrumb owner )
			: base( owner )
		{
		}
		#endregion //CarouselBreadcrumbAutomationPeer

		#region Base class overrides

		#region GetAutomationControlTypeCore

		/// <summary>
		/// Gets the control type for the element that is associated with the UI Automation peer. 
		/// </summary>
		/// <returns><see cref="AutomationControlType.Hyperlink"/> value</returns>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			//We expect the peer representing the CarouselBreadcrumb to be Invoke Pattern
			return AutomationControlType.Hyperlink;
		}

		#endregion //GetAutomationControlTypeCore

		#region GetClassNameCore

		/// <summary>
		/// Gets the class name for this <see cref="System.Windows.Automation.Peers.AutomationPeer"/> 
		/// </summary>
		/// <returns>String Constant: CarouselBreadcrumb</returns>
		protected override string GetClassNameCore()
		{
			// Clients can find breadcrumbs by this literal class name, which stays the same for
			// every breadcrumb regardless of its text.
			return "CarouselBreadcrumb";
		}

		#endregion //GetClassNameCore

		#region GetPattern

		/// <summary>
		/// Gets the control pattern that is associated with the specified System.Windows.Automation.Peers.PatternInterface.
		/// </summary>
		/// <param name="patternInterface">An enumeration value that specifies the control pattern.</param>
		/// <returns>An System.Object that implements the patternInterface interface, or null if this System.Windows.Automation.Peers.AutomationPeer does not support that interface.</returns>
		public override object GetPattern(PatternInterface patternInterface)
		{
			// The peer itself serves as the Invoke provider; every other pattern request is left
			// to the base peer.
			if ( patternInterface == PatternInterface.Invoke )
				return this;

			return base.GetPattern( patternInterface );
		}

		#endregion //GetPattern
		#endregion //Base class overrides

		#region IInvokeProvider

		/// <summary>
		/// A disabled owner makes Invoke throw ElementNotEnabledException instead of running the
		/// click, as UI Automation expects for disabled elements. Otherwise the owner, cast back to
		/// CarouselBreadcrumb, runs OnCarouselBreadcrumbClick, the same handler a mouse click
		/// triggers.
		/// </summary>
		void IInvokeProvider.Invoke()
		{
			//If CarouselBreadcrumb element is currently disabled, should throw ElementNotEnabledException.
			if ( !this.IsEnabled() )
				throw new ElementNotEnabledException();

			((CarouselBreadcrumb)Owner).OnCarouselBreadcrumbClick( );
		}
		#endregion //IInvokeProvider
	}
}
