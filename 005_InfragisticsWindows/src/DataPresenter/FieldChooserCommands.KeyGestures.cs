using System.Windows.Input;
using Infragistics.Windows.Commands;

namespace Infragistics.Windows.DataPresenter
{
	public partial class FieldChooserCommands
	{
		#region GetCommandWrappers

		/// <summary>
		/// The keys of the field chooser's commands: Space, alone or with Ctrl and/or Shift, toggles the
		/// visibility of the selected item; Escape stops the current operation.
		/// </summary>
		private static CommandWrapper[] GetCommandWrappers()
		{
			return new CommandWrapper[]
			{
				new CommandWrapper(ToggleVisibility, 0, 0, CreateGestureCombinations(Key.Space, AllCtrlShiftModifiers)),
				new CommandWrapper(Stop, 0, 0, new InputGestureCollection { new KeyGesture(Key.Escape) })
			};
		}

		#endregion //GetCommandWrappers
	}
}
