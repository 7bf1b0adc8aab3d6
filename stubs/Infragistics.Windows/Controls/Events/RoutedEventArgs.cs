// Stand-in for the vendor's shared WPF library, namespace Infragistics.Windows.Controls.Events (outside code): only the members part 005 calls.
using System.Windows;
using System.Windows.Input;

namespace Infragistics.Windows.Controls.Events
{
	/// <summary>
	/// Arguments of a routed event a handler can cancel.
	/// </summary>
	public class CancelableRoutedEventArgs : RoutedEventArgs
	{
		/// <summary>Set to true to stop the action the event announces.</summary>
		public bool Cancel { get; set; }
	}

	/// <summary>
	/// Arguments of the event raised before a command executes; a handler can cancel it.
	/// </summary>
	public class ExecutingCommandEventArgs : CancelableRoutedEventArgs
	{
		/// <summary>
		/// Creates the arguments for the command and its parameter.
		/// </summary>
		public ExecutingCommandEventArgs( RoutedCommand command, object parameter )
		{
		}

		/// <summary>Set to true to let the key that triggered a cancelled command keep routing.</summary>
		public bool ContinueKeyRouting { get; set; }
	}

	/// <summary>
	/// Arguments of the event raised after a command executed.
	/// </summary>
	public class ExecutedCommandEventArgs : RoutedEventArgs
	{
		/// <summary>
		/// Creates the arguments for the command and its parameter.
		/// </summary>
		public ExecutedCommandEventArgs( RoutedCommand command, object parameter )
		{
		}
	}
}
