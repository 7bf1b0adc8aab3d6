/*
 * Exposes a fixed-field button to UI Automation with the Custom control type and the fixed class
 * name FixedFieldButton. It adds no patterns or children beyond those of the framework element
 * peer.
 */
using Infragistics.Windows.DataPresenter;
using System.Windows.Automation.Peers;
using System.Windows;

namespace Infragistics.Windows.Automation.Peers.DataPresenter
{
	/// <summary>
	/// Exposes a <see cref="FixedFieldButton"/> to UI Automation.
	/// </summary> 
	public class FixedFieldButtonAutomationPeer : FrameworkElementAutomationPeer
	{
		#region Constructor
		/// <summary>
		/// Creates a new instance of the FixedFieldButtonAutomationPeer class.
		/// </summary>
		/// <param name="element">The <see cref="FixedFieldButton"/> that is the owner of the peer.</param>
		public FixedFieldButtonAutomationPeer(FixedFieldButton element)
			: base(element)
		{
		}
		#endregion //Constructor

		#region Base Class Overrides

		#region GetAutomationControlTypeCore
		/// <summary>
		/// Gets the <see cref="AutomationControlType"/> of the instance.
		/// </summary>
		/// <returns>The hard-coded value <b>Custom</b>.</returns>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			// Because no standard control type is reported, clients can tell this button apart
			// only by the class name below.
			return AutomationControlType.Custom;
		}
		#endregion //GetAutomationControlTypeCore

		#region GetClassNameCore
		/// <summary>
		/// Gets the class name of the instance.
		/// </summary>
		/// <returns>The hard-coded value <b>FixedFieldButton</b>.</returns>
		protected override string GetClassNameCore()
		{
			// The same string is returned for every button, whatever its field or state.
			return "FixedFieldButton";
		}
		#endregion //GetClassNameCore

		#endregion //Base Class Overrides
	} 
	
}
