/*
 * Presents a field group's label to UI Automation as a header item. When the element has no name,
 * its name falls back to the text of the group's label. The peer reports itself disabled
 * while no field group is attached.
 */
using System.Windows;
using Infragistics.Windows.DataPresenter;
using System.Windows.Automation.Peers;
using System.Windows.Automation;

namespace Infragistics.Windows.Automation.Peers.DataPresenter
{
	/// <summary>
	/// Exposes a <see cref="FieldGroupLabelPresenter"/> to UI Automation.
	/// </summary>
	public class FieldGroupLabelPresenterAutomationPeer : FrameworkElementAutomationPeer
	{
		#region Constructor
		/// <summary>
		/// Creates a new instance of the FieldGroupLabelPresenterAutomationPeer class.
		/// </summary>
		/// <param name="owner">The <see cref="FieldGroupLabelPresenter"/> that is the owner of the peer.</param>
		public FieldGroupLabelPresenterAutomationPeer(FieldGroupLabelPresenter owner) : 
			base(owner)
		{
		}
		#endregion //Constructor

		#region Base Class Overrides

		#region GetAutomationControlTypeCore

		/// <summary>
		/// Gets the <see cref="AutomationControlType"/> of the instance.
		/// </summary>
		/// <returns>The hard-coded value <b>HeaderItem</b>.</returns>
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.HeaderItem;
		}

		#endregion //GetAutomationControlTypeCore

		#region GetClassNameCore

		/// <summary>
		/// Gets the class name of the instance.
		/// </summary>
		/// <returns>The hard-coded value <b>FieldGroupLabelPresenter</b>.</returns>
		protected override string GetClassNameCore()
		{
			return "FieldGroupLabelPresenter";
		}

		#endregion //GetClassNameCore

		#region GetNameCore

		/// <summary>
		/// Gets the name of the instance.
		/// </summary>
		/// <returns>The name of the element or, when it has none, the text of the label of its field group.</returns>
		protected override string GetNameCore()
		{
			// This starts from the element's automation name. Only when that is null or empty is
			// the group label turned into text through ClipboardOperationInfo.GetText.
			string text = base.GetNameCore();
			if (string.IsNullOrEmpty(text))
			{
				FieldGroupLabelPresenter presenter = base.Owner as FieldGroupLabelPresenter;
				FieldGroup group = presenter != null ? presenter.FieldGroup : null;

				// With no presenter or no field group, the null or empty name from the base is
				// returned as it is.
				if (group != null)
					text = ClipboardOperationInfo.GetText(group.Label);

			}

			return text;
		}

		#endregion //GetNameCore

		#region GetPattern
		/// <summary>
		/// Overridden. Returns a pattern object that supports the specified control pattern interface
		/// </summary>
		/// <param name="patternInterface">An enumeration value that specifies the control pattern.</param>
		/// <returns></returns>
		public override object GetPattern(PatternInterface patternInterface)
		{
			// No patterns are added here; every request goes to the base peer.
			return base.GetPattern(patternInterface);
		}
		#endregion //GetPattern

		#region IsEnabledCore
		/// <summary>
		/// Indicates whether the element that is associated with the outer peer is enabled.
		/// </summary>
		/// <returns>Indicates whether the element is enabled or disabled.</returns>
		protected override bool IsEnabledCore()
		{
			// The direct cast relies on the owner being the FieldGroupLabelPresenter passed to the
			// constructor.
			FieldGroupLabelPresenter presenter = (FieldGroupLabelPresenter)base.Owner;

			// A presenter not yet bound to a field group is reported as disabled, whatever its own
			// enabled state.
			if (presenter.FieldGroup == null)
				return false;
				
			return base.IsEnabledCore();
		} 
		#endregion //IsEnabled 
		#endregion //Base Class Overrides
	}
}
