/*
 * The header of a card of the card view: a content control showing the description of the card's
 * record. The CardViewCard's template places it on top of the card, beside the button that
 * collapses and expands the card; a collapsed card shows its header only.
 */
using System.ComponentModel;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Infragistics.Windows.Automation.Peers.DataPresenter;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The element showing the header of a <see cref="CardViewCard"/>: the description of its record.
	/// </summary>
	[DesignTimeVisible(false)]
	public class CardHeaderPresenter : ContentControl
	{
		#region Base class overrides

		#region OnCreateAutomationPeer

		/// <summary>
		/// Returns a <see cref="CardHeaderPresenterAutomationPeer"/>.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new CardHeaderPresenterAutomationPeer(this);
		}

		#endregion //OnCreateAutomationPeer

		#endregion //Base class overrides
	}
}
