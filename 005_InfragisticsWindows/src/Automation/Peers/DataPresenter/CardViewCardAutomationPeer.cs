/*
 * Gives a card in card view a UI Automation peer that reports a Custom control type and the fixed
 * class name "CardViewCard". All other peer behaviour, such as exposing child elements and bounds,
 * is inherited unchanged from FrameworkElementAutomationPeer. The constructor accepts any
 * FrameworkElement without checking its type.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Internal;

namespace Infragistics.Windows.Automation.Peers.DataPresenter
{
	/// <summary>
	/// Exposes <see cref="CardViewCard"/> types to UI Automation.
	/// </summary>
	/// <remarks><para class="body">See: <see cref="System.Windows.Automation.Peers.AutomationPeer">AutomationPeer Class</see></para></remarks>
	/// <remarks><para class="body">See: <see cref="System.Windows.Automation.Peers.FrameworkElementAutomationPeer">FrameworkElementAutomationPeer Class</see></para></remarks>
	public class CardViewCardAutomationPeer
		: FrameworkElementAutomationPeer
	{
		#region CardViewCardAutomationPeer

		/// <summary>
		/// Creates a new instance of the <see cref="CardViewCardAutomationPeer"/>
		/// </summary>
		/// <param name="owner">CardViewCard</param>
		public CardViewCardAutomationPeer( FrameworkElement owner )
			: base( owner )
		{
		}

		#endregion //CardViewCardAutomationPeer

		#region Base class overrides

		#region GetAutomationControlTypeCore

		/// <summary>
		/// Gets the control type for the element that is associated with the UI Automation peer. 
		/// </summary>
		/// <returns><see cref="AutomationControlType.Custom"/> value</returns>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			// Reported as Custom because none of the standard automation control types describes a
			// card.
			return AutomationControlType.Custom;
		}

		#endregion //GetAutomationControlTypeCore

		#region GetClassNameCore

		/// <summary>
		/// Gets the class name for this <see cref="System.Windows.Automation.Peers.AutomationPeer"/> 
		/// </summary>
		/// <returns>String Constant: "CardViewCard"</returns>
		protected override string GetClassNameCore()
		{
			// Automation clients identify cards by this literal string, since the control type
			// alone does not distinguish them.
			return "CardViewCard";
		}
		#endregion //GetClassNameCore

		#endregion //Base class overrides
	}
}
