/*
 * A menu item of the menus the grid builds for its fields; it only differs from a MenuItem in the UI
 * Automation peer it reports (FieldMenuItemAutomationPeer), which also exposes the children of
 * items whose standard peer has none.
 */
using System.ComponentModel;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Infragistics.Windows.Automation.Peers.DataPresenter;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A <see cref="MenuItem"/> used in the menus of the fields of a <see cref="DataPresenterBase"/>.
	/// </summary>
	[DesignTimeVisible(false)]
	public class FieldMenuItem : MenuItem
	{
		#region Base class overrides

		#region OnCreateAutomationPeer

		/// <summary>
		/// Returns a <see cref="FieldMenuItemAutomationPeer"/>.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new FieldMenuItemAutomationPeer(this);
		}

		#endregion //OnCreateAutomationPeer

		#endregion //Base class overrides
	}
}
