/*
 * Gives the card header presenter a UI Automation peer that reports a Custom control type and the
 * fixed class name "CardHeaderPresenter". Everything else, including children, names and bounds,
 * comes from FrameworkElementAutomationPeer's defaults for the owner element. The constructor
 * accepts any FrameworkElement and does not check that the owner is actually a card header
 * presenter.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Internal;

namespace Infragistics.Windows.Automation.Peers.DataPresenter
{
	/// <summary>
	/// Exposes <see cref="CardHeaderPresenter"/> types to UI Automation.
	/// </summary>
	/// <remarks><para class="body">See: <see cref="System.Windows.Automation.Peers.AutomationPeer">AutomationPeer Class</see></para></remarks>
	/// <remarks><para class="body">See: <see cref="System.Windows.Automation.Peers.FrameworkElementAutomationPeer">FrameworkElementAutomationPeer Class</see></para></remarks>
	public class CardHeaderPresenterAutomationPeer
		: FrameworkElementAutomationPeer
	{
		#region CardHeaderPresenterAutomationPeer

		/// <summary>
		/// Creates a new instance of the <see cref="CardHeaderPresenterAutomationPeer"/>
		/// </summary>
		/// <param name="owner">CardHeaderPresenter</param>
		public CardHeaderPresenterAutomationPeer( FrameworkElement owner )
			: base( owner )
		{
		}

		#endregion //CardHeaderPresenterAutomationPeer

		#region Base class overrides

		#region GetAutomationControlTypeCore

		/// <summary>
		/// Gets the control type for the element that is associated with the UI Automation peer. 
		/// </summary>
		/// <returns><see cref="AutomationControlType.Custom"/> value</returns>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			// No built-in control type fits a card header, so automation clients see it as Custom
			// and have to tell it apart by class name.
			return AutomationControlType.Custom;
		}

		#endregion //GetAutomationControlTypeCore

		#region GetClassNameCore

		/// <summary>
		/// Gets the class name for this <see cref="System.Windows.Automation.Peers.AutomationPeer"/> 
		/// </summary>
		/// <returns>String Constant: "CardHeaderPresenter"</returns>
		protected override string GetClassNameCore()
		{
			// Clients match on this literal string, so changing it breaks any automation script
			// that looks up the header by class name.
			return "CardHeaderPresenter";
		}

		#endregion //GetClassNameCore

		#endregion //Base class overrides
	}
}
