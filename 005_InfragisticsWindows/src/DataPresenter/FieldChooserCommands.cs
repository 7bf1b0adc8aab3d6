/*
 * The static constructor assigns both routed commands and then passes the command wrappers to
 * Initialize. LoadCommands has an empty body, so calling it only ensures that the static
 * constructor has run. Keyboard input reaches the base handling only after a focus-scope check
 * against the hosting FieldChooser. The gesture helpers build a collection holding each
 * combination from a fixed list that is contained in a given modifier set.
 */
using System.Windows.Input;
using System.Windows;
using Infragistics.Windows.Commands;
namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Command class that registers the agruments needed for commanding on FieldChoosers.
	/// </summary>
	public partial class FieldChooserCommands : Commands<FieldChooser>
	{
		static FieldChooserCommands()
		{
			ToggleVisibility = new IGRoutedCommand("ToggleVisibility", typeof(FieldChooserCommands), 0, 1);
			// Stop is the shared WPF ApplicationCommands.Stop object itself, not a newly created
			// command.
			Stop = ApplicationCommands.Stop;

			// Both command fields are assigned before this call, so Initialize sees them already
			// set.
			Initialize(GetCommandWrappers());
		}

		/// <summary>
		/// Load the commands.
		/// </summary>
		public static void LoadCommands()
		{
		}

		#region Command Definitions

		/// <summary>
		/// Toggles the visibility state of the <see cref="FieldChooser"/> portion selected by the user
		/// </summary>
		public static readonly RoutedCommand ToggleVisibility;

		/// <summary>
		/// Stops the current operation.
		/// </summary>
		public static readonly RoutedCommand Stop;

		#endregion // Command Definitions

		#region Private Members

		private static FieldChooserCommands g_instance;
		/// <summary>
		/// Created on first access and the same instance is returned afterwards.
		/// </summary>
		internal static FieldChooserCommands Instance
		{
			get
			{
				if (g_instance == null)
					g_instance = new FieldChooserCommands();

				return g_instance;
			}
		}

		private const ModifierKeys AllCtrlShiftModifiers = ModifierKeys.Control | ModifierKeys.Shift;

		/// <summary>
		/// For modifiers of Control|Shift, only Ctrl+Shift, Shift, Control and the bare key pass
		/// the subset test. That gives four gestures, since every combination containing Alt is
		/// rejected.
		/// </summary>
		private static InputGestureCollection CreateGestureCombinations(Key key, ModifierKeys modifiers)
		{
			InputGestureCollection inputGestures = new InputGestureCollection();

			// According to the design spec, we need to allow ctrl/shift keys to be pressed,
			// so create all the combinations.

			AddGesture(inputGestures, key, modifiers, ModifierKeys.Control | ModifierKeys.Shift);
			AddGesture(inputGestures, key, modifiers, ModifierKeys.Control | ModifierKeys.Shift | ModifierKeys.Alt);
			AddGesture(inputGestures, key, modifiers, ModifierKeys.Shift | ModifierKeys.Alt);
			AddGesture(inputGestures, key, modifiers, ModifierKeys.Control | ModifierKeys.Alt);
			AddGesture(inputGestures, key, modifiers, ModifierKeys.Shift);
			AddGesture(inputGestures, key, modifiers, ModifierKeys.Control);
			AddGesture(inputGestures, key, modifiers, ModifierKeys.Alt);
			// ModifierKeys.None passes the subset test for any input, so the bare key is always
			// added.
			AddGesture(inputGestures, key, modifiers, ModifierKeys.None);

			return inputGestures;
		}

		private static void AddGesture(InputGestureCollection gestures, Key key, ModifierKeys gestureModifiers, ModifierKeys modifierToCheck)
		{
			// This is a subset test: every flag in modifierToCheck must also be set in
			// gestureModifiers.
			if ((gestureModifiers & modifierToCheck) == modifierToCheck)
				gestures.Add(new KeyGesture(key, modifierToCheck));
		}

		#endregion // Private Members

		#region Base Class Overrides

		/// <summary>
		/// This method supports the infrastructure and is not intended to be used directly from your code.
		/// </summary>
		public override bool ProcessKeyboardInput(KeyEventArgs e, ICommandHost commandHost)
		{
			FieldChooser fieldChooser = commandHost as FieldChooser;
			if (fieldChooser != null)
			{
				// Now what if the focus is on an element created outside of the fieldchooser.
				//
				if (Keyboard.FocusedElement is DependencyObject)
				{
					// The focus scopes are compared by reference. If the focused element's scope
					// is a different object from the chooser's, the method returns false and the
					// key is left unhandled.
					DependencyObject focusedScope = FocusManager.GetFocusScope(Keyboard.FocusedElement as DependencyObject);
					DependencyObject containingScope = FocusManager.GetFocusScope(fieldChooser);

					// if the focused element was not located w/in the same focus scope as the field chooser
					// then we shouldn't process the key
					if (focusedScope != containingScope)
						return false;
				}
			}

			// This is also reached when the host is not a FieldChooser or the focused element is
			// not a DependencyObject, and in both cases the scope check is skipped.
			return base.ProcessKeyboardInput(e, commandHost);
		}
		#endregion // Base Class Overrides
	}
} // End Infragistics.Windows.DataPresenter
