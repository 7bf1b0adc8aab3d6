/*
 * The button a field's label shows for fixing the field to the near or far edge (see
 * LabelPresenter.FixedButtonVisibility); its template gives it its look. It reports itself to UI
 * Automation through FixedFieldButtonAutomationPeer.
 */
using System.ComponentModel;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using Infragistics.Windows.Automation.Peers.DataPresenter;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A button within a <see cref="LabelPresenter"/> used to change the fixed location of its <see cref="Field"/>.
	/// </summary>
	[DesignTimeVisible(false)]
	public class FixedFieldButton : ButtonBase
	{
		#region Base class overrides

		#region OnCreateAutomationPeer

		/// <summary>
		/// Returns a <see cref="FixedFieldButtonAutomationPeer"/>.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new FixedFieldButtonAutomationPeer(this);
		}

		#endregion //OnCreateAutomationPeer

		#endregion //Base class overrides
	}
}
