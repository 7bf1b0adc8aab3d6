/*
 * Supplies child peers for a field menu item when the standard menu item peer reports none. For
 * top-level and submenu items, it falls back to the peers of the item's visual children.
 */
using System.Collections.Generic;
using System.Dynamic;
using Infragistics.Windows.DataPresenter;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Automation;

namespace Infragistics.Windows.Automation.Peers.DataPresenter
{
	/// <summary>
	/// Exposes a <see cref="FieldMenuItem"/> to UI Automation.
	/// </summary>
	public class FieldMenuItemAutomationPeer : MenuItemAutomationPeer
	{
		#region Constructor

		/// <summary>
		/// Creates a new instance of the FieldMenuItemAutomationPeer class.
		/// </summary>
		/// <param name="owner">The <see cref="FieldMenuItem"/> that is the owner of the peer.</param>
		public FieldMenuItemAutomationPeer(FieldMenuItem owner) : base(owner) { } 

		#endregion //Constructor

		#region Base Class Overrides

		#region GetChildrenCore
		/// <summary>
		/// Gets a collection of peer elements that are controlled by this instance of <see cref="AutomationPeer"/>.
		/// </summary>
		/// <returns>The child peers of the menu item.</returns>
		protected override List<AutomationPeer> GetChildrenCore()
		{
			var children = base.GetChildrenCore();
			
			// Only a null child list from the base triggers the fallback. An empty list is
			// returned unchanged.
			if (children == null)
			{
				var mi = base.Owner as MenuItem;
				if (mi.Role == MenuItemRole.TopLevelItem || mi.Role == MenuItemRole.SubmenuItem)
				{
					// A fresh UIElementAutomationPeer over the same owner collects the peers of
					// its visual descendants. A new one is created on every call.
					children = new UIElementAutomationPeer(base.Owner).GetChildren();
				}
			}

			return children;
		}
		#endregion //GetChildrenCore
		#endregion //Base Class Overrides
	}
}
