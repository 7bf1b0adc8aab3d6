using System;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Collapses an expanded field group or expands a collapsed one; the reverse action toggles it back.
	/// </summary>
	internal class FieldGroupExpansionAction : DataPresenterAction
	{
		#region Member Variables

		private readonly FieldGroup _group;

		#endregion //Member Variables

		#region Constructor

		/// <param name="group">The field group whose collapsed state is toggled.</param>
		internal FieldGroupExpansionAction(FieldGroup group)
		{
			_group = group;
		}

		#endregion //Constructor

		#region Base Class Overrides

		internal override bool CanPerform(DataPresenterBase dataPresenter)
		{
			return _group.DataPresenter == dataPresenter;
		}

		internal override bool Perform(DataPresenterBase dataPresenter, out DataPresenterAction reverseAction)
		{
			dataPresenter.ToggleFieldGroupIsCollapsed(_group, false);

			reverseAction = new FieldGroupExpansionAction(_group);
			return true;
		}

		#endregion //Base Class Overrides
	}
}
