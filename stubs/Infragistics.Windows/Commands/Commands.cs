// Stand-in for the vendor's shared WPF library, namespace Infragistics.Windows.Commands (outside code): only the members part 005 calls.
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.Commands
{
	#region ICommandHost

	/// <summary>
	/// Implemented by a control that executes the commands of a <see cref="Commands{T}"/> class.
	/// </summary>
	public interface ICommandHost
	{
		/// <summary>
		/// Returns the host's current state bits, limited to <paramref name="statesToQuery"/>.
		/// </summary>
		long GetCurrentState( long statesToQuery );

		/// <summary>
		/// Returns whether the command can be executed now.
		/// </summary>
		bool CanExecute( ExecuteCommandInfo commandInfo );

		/// <summary>
		/// Executes the command; returns true if it was handled.
		/// </summary>
		bool Execute( ExecuteCommandInfo commandInfo );
	}

	#endregion //ICommandHost

	#region ExecuteCommandInfo

	/// <summary>
	/// The command, parameter and source of one execution request.
	/// </summary>
	public class ExecuteCommandInfo
	{
		/// <summary>
		/// Creates the request.
		/// </summary>
		public ExecuteCommandInfo( ICommand command, object parameter, object originalSource )
		{
			this.Command = command;
			this.Parameter = parameter;
			this.OriginalSource = originalSource;
		}

		/// <summary>The command.</summary>
		public ICommand Command { get; private set; }

		/// <summary>The command as a <see cref="System.Windows.Input.RoutedCommand"/>, or null.</summary>
		public RoutedCommand RoutedCommand
		{
			get { return this.Command as RoutedCommand; }
		}

		/// <summary>The command parameter.</summary>
		public object Parameter { get; private set; }

		/// <summary>The element the request came from, or null.</summary>
		public object OriginalSource { get; private set; }

		/// <summary>Set by the host to let the originating input keep routing after the command ran, or when it can't run it.</summary>
		public bool ContinueRouting { get; set; }
	}

	#endregion //ExecuteCommandInfo

	#region IGRoutedCommand

	/// <summary>
	/// A routed command that can run only while the host has all of the <see cref="MinimumState"/> bits and none of the
	/// <see cref="DisallowedState"/> bits.
	/// </summary>
	public class IGRoutedCommand : RoutedCommand
	{
		/// <summary>
		/// Creates the command.
		/// </summary>
		public IGRoutedCommand( string name, Type ownerType, long minimumState, long disallowedState )
			: base( name, ownerType )
		{
			this.MinimumState = minimumState;
			this.DisallowedState = disallowedState;
		}

		/// <summary>State bits the host must have.</summary>
		public long MinimumState { get; private set; }

		/// <summary>State bits the host must not have.</summary>
		public long DisallowedState { get; private set; }
	}

	#endregion //IGRoutedCommand

	#region CommandWrapper

	/// <summary>
	/// A command with the key gestures that trigger it and the host states in which those gestures apply.
	/// </summary>
	public class CommandWrapper
	{
		/// <summary>
		/// Creates the wrapper; the gestures apply while the host has all <paramref name="requiredState"/> bits and none of
		/// the <paramref name="disallowedState"/> bits.
		/// </summary>
		public CommandWrapper( RoutedCommand command, long requiredState, long disallowedState, InputGestureCollection inputGestures )
		{
			CoreUtilities.ValidateNotNull( command, "command" );

			this.Command = command;
			this.RequiredState = requiredState;
			this.DisallowedState = disallowedState;
			this.InputGestures = inputGestures ?? new InputGestureCollection();
		}

		/// <summary>The command.</summary>
		public RoutedCommand Command { get; private set; }

		/// <summary>State bits the host must have for the gestures to apply.</summary>
		public long RequiredState { get; private set; }

		/// <summary>State bits the host must not have for the gestures to apply.</summary>
		public long DisallowedState { get; private set; }

		/// <summary>The key gestures that trigger the command.</summary>
		public InputGestureCollection InputGestures { get; private set; }
	}

	#endregion //CommandWrapper

	#region Commands<T>

	/// <summary>
	/// The commands of a control type T: the command wrappers registered through <see cref="Initialize"/> map keys to commands,
	/// and their commands are bound to T so that command sources (buttons, menu items) in or targeting a T run them.
	/// </summary>
	public abstract class Commands<T> : CommandsBase
	{
		private static CommandWrapper[] s_commandWrappers = new CommandWrapper[0];

		/// <summary>
		/// Registers the command wrappers of T and binds each of their commands to T's class: the command can run when the
		/// <see cref="ICommandHost"/> is in the states it needs and says it can, and runs through the host.
		/// </summary>
		protected static void Initialize( CommandWrapper[] commandWrappers )
		{
			s_commandWrappers = commandWrappers ?? new CommandWrapper[0];

			HashSet<RoutedCommand> boundCommands = new HashSet<RoutedCommand>();

			foreach ( CommandWrapper wrapper in s_commandWrappers )
			{
				if ( boundCommands.Add( wrapper.Command ) )
					CommandManager.RegisterClassCommandBinding( typeof( T ), new CommandBinding( wrapper.Command, OnExecuted, OnCanExecute ) );
			}
		}

		private static void OnCanExecute( object sender, CanExecuteRoutedEventArgs e )
		{
			ICommandHost host = sender as ICommandHost;
			RoutedCommand command = e.Command as RoutedCommand;

			if ( host == null || command == null )
				return;

			ExecuteCommandInfo info = new ExecuteCommandInfo( command, e.Parameter, e.OriginalSource );

			e.CanExecute = IsMinimumStatePresentForCommand( host, command ) && host.CanExecute( info );
			e.ContinueRouting = info.ContinueRouting;
			e.Handled = !info.ContinueRouting;
		}

		private static void OnExecuted( object sender, ExecutedRoutedEventArgs e )
		{
			ICommandHost host = sender as ICommandHost;
			RoutedCommand command = e.Command as RoutedCommand;

			if ( host == null || command == null )
				return;

			ExecuteCommandInfo info = new ExecuteCommandInfo( command, e.Parameter, e.OriginalSource );

			if ( host.Execute( info ) )
				e.Handled = !info.ContinueRouting;
		}

		/// <summary>
		/// Returns whether the host is in the states the command needs (any command that is not an
		/// <see cref="IGRoutedCommand"/> needs none).
		/// </summary>
		public static bool IsMinimumStatePresentForCommand( ICommandHost commandHost, RoutedCommand command )
		{
			IGRoutedCommand igCommand = command as IGRoutedCommand;

			if ( igCommand == null )
				return true;

			return IsStatePresent( commandHost, igCommand.MinimumState, igCommand.DisallowedState );
		}

		/// <summary>
		/// Executes on the host the first command whose gesture the key event matches and whose states the host is in;
		/// returns true if a command was executed (and the key should not route on).
		/// </summary>
		public override bool ProcessKeyboardInput( KeyEventArgs e, ICommandHost commandHost )
		{
			if ( e == null || commandHost == null )
				return false;

			foreach ( CommandWrapper wrapper in s_commandWrappers )
			{
				if ( !MatchesGesture( wrapper, e ) )
					continue;

				if ( !IsStatePresent( commandHost, wrapper.RequiredState, wrapper.DisallowedState )
					|| !IsMinimumStatePresentForCommand( commandHost, wrapper.Command ) )
					continue;

				ExecuteCommandInfo info = new ExecuteCommandInfo( wrapper.Command, null, e.OriginalSource );

				if ( commandHost.CanExecute( info ) && commandHost.Execute( info ) )
					return !info.ContinueRouting;
			}

			return false;
		}

		private static bool IsStatePresent( ICommandHost commandHost, long requiredState, long disallowedState )
		{
			if ( requiredState == 0 && disallowedState == 0 )
				return true;

			long state = commandHost.GetCurrentState( requiredState | disallowedState );
			return ( state & requiredState ) == requiredState && ( state & disallowedState ) == 0;
		}

		private static bool MatchesGesture( CommandWrapper wrapper, KeyEventArgs e )
		{
			foreach ( InputGesture gesture in wrapper.InputGestures )
			{
				if ( gesture.Matches( null, e ) )
					return true;
			}

			return false;
		}
	}

	#endregion //Commands<T>
}
