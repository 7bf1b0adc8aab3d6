/*
 * Swaps a button's RoutedCommand for a proxy whose CanExecute is always true and which never
 * raises CanExecuteChanged, so the command's own availability never disables the button. When
 * clicked, the proxy checks the real command against the button's CommandTarget, or against the
 * button itself when no target is set, and executes it only if that check passes.
 */
using System;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows;

namespace Infragistics.Windows.DataPresenter.Internal
{
    internal class RoutedCommandProxy : ICommand
    {
        private ButtonBase _button;
        private RoutedCommand _command;

        private RoutedCommandProxy( ButtonBase button, RoutedCommand command )
        {
            this._button = button;
            this._command = command;
        }

        internal static void WireProxy( ButtonBase button )
        {
            GridUtilities.ValidateNotNull( button );

            var command = button.Command as RoutedCommand;
            if ( null != command )
                button.Command = new RoutedCommandProxy( button, command );
        }

        #region ICommand Members

        bool ICommand.CanExecute( object parameter )
        {
            return true;
        }

        event EventHandler ICommand.CanExecuteChanged
        {
            add { }
            remove { }
        }

        void ICommand.Execute( object parameter )
        {
            // Acts only while the button still holds this proxy; once its Command is replaced,
            // this proxy does nothing.
            if ( object.ReferenceEquals( this._button.Command, this ) )
            {
                IInputElement target = this._button.CommandTarget;
                if ( null == target )
                    target = this._button;

                if ( this._command.CanExecute( parameter, target ) )
                    this._command.Execute( parameter, target );
            }
        }

        #endregion
    }
}
