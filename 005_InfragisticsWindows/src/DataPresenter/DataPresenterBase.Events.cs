/*
 * Raises the control's routed events for paste, cross-field filtering, data errors, data source
 * and value changes, editing, commands, field choosers and groups, field layouts and positions,
 * grouping, cell and record initialization, and record activation, adding and collapsing. Every
 * event takes the same path. An internal Raise method sets the routed event on the args and makes
 * this control the Source. It then calls a protected virtual On method, which passes the args to
 * RaiseEventHelper. Several cancellable events are first checked with VerifyOperationIsAllowed.
 * Some events also call a plain "Direct" CLR event after the routed handlers. A data error that no
 * handler cancels ends in a message box.
 */
#region Namespaces

using System;
using System.Collections;
using System.Windows;
using System.Windows.Threading;
using Infragistics.Controls;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.DataSources;
using Infragistics.Windows.Reporting;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Selection;

#endregion	// Namespaces

namespace Infragistics.Windows.DataPresenter
{
    #region DataPresenterBase Class

    /// <summary>
	/// <see cref="DataPresenterBase"/> represents an abstract base class for an <see cref="XamDataPresenter"/>.
	/// </summary>
	public abstract partial class DataPresenterBase : IGControlBase, IResizeHost, ISelectionHost, ICommandHost, IDeferredScrollHost, IViewPanelInfo, IAutoResizeHost, IWeakEventListener, ISupportScrollHelper, IEmbeddedVisualPaginatorFactory, IAsyncPagingDataSourceConsumer, IComplexFocusableControl
	{
		#region Clipboard Events

        #region ClipboardPasting

		/// <summary>
		/// Called before an update is made using the content of the clipboard.
		/// </summary>
		/// <param name="args">The <see cref="Infragistics.Windows.DataPresenter.Events.ClipboardPastingEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="ClipboardPastingEvent"/> 
        protected virtual void OnClipboardPasting(ClipboardPastingEventArgs args)
        {
            // When VerifyOperationIsAllowed returns false, the method returns before
            // RaiseEventHelper, so no ClipboardPasting handler sees the paste. An override that
            // does not call this base method skips both the check and the event.
            if (this.VerifyOperationIsAllowed(args) == false)
                return;

            // RaiseEventHelper receives args that RaiseClipboardPasting has already tied to
            // ClipboardPastingEvent, with this control as Source. A call to OnClipboardPasting
            // from anywhere else passes whatever RoutedEvent and Source the caller set on the
            // args.
            this.RaiseEventHelper(args);			
        }

        /// <summary>
        /// Raises the <see cref="ClipboardPastingEvent"/>.
        /// </summary>
        internal void RaiseClipboardPasting(ClipboardPastingEventArgs args)
        {
            // RoutedEvent and Source are set before the virtual call, so an override of
            // OnClipboardPasting and every handler see args already bound to this event and this
            // control. Every Raise method below repeats this two-step setup.
            args.RoutedEvent = DataPresenterBase.ClipboardPastingEvent;
            args.Source = this;
            // Raise methods are internal, so only code in this assembly can start the event path.
            // The protected virtual On method is the hook for subclasses. An override that leaves
            // out the base call stops the routed event entirely.
            OnClipboardPasting(args);
        }

        /// <summary>
        /// Called before an update is made using the content of the clipboard.
        /// </summary>
        public event EventHandler<ClipboardPastingEventArgs> ClipboardPasting
        {
            // The CLR event is only a wrapper over the routed event. AddHandler and RemoveHandler
            // store the delegate in the element's routed handler list. A handler attached here is
            // therefore the same entry as one attached with AddHandler(ClipboardPastingEvent,
            // ...).
            add { this.AddHandler(DataPresenterBase.ClipboardPastingEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.ClipboardPastingEvent, value); }
        }

        #endregion //ClipboardPasting

		#endregion // Clipboard Events

		#region Cross-Field Filter Events

		#region CrossFieldRecordFilterChanged

		/// <summary>
		/// Called after the cross-field record filters have changed.
		/// </summary>
		/// <param name="args">The <see cref="Infragistics.Windows.DataPresenter.Events.CrossFieldRecordFilterChangedEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="CrossFieldRecordFilterChangedEvent"/>
		/// <seealso cref="CrossFieldRecordFilterChangingEvent"/>
        protected virtual void OnCrossFieldRecordFilterChanged(CrossFieldRecordFilterChangedEventArgs args)
        {
            // Unlike the Changing counterpart, this notification does not pass through
            // VerifyOperationIsAllowed. The base implementation raises it every time
            // RaiseCrossFieldRecordFilterChanged runs.
            this.RaiseEventHelper(args);
        }

		/// <summary>
		/// Raises the <see cref="CrossFieldRecordFilterChangedEvent"/>.
		/// </summary>
        internal void RaiseCrossFieldRecordFilterChanged(CrossFieldRecordFilterChangedEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.CrossFieldRecordFilterChangedEvent;
            args.Source = this;
            // Handlers run first and the async paging step runs after them. A handler therefore
            // sees the filter change before ProcessRecordFilterChangeForAsyncPagingDataSource acts
            // on it. If a handler throws, that step does not run for this change.
            this.OnCrossFieldRecordFilterChanged(args);
			
			// Call helper method to process any async paging data source operations.
			this.ProcessRecordFilterChangeForAsyncPagingDataSource();
        }

        /// <summary>
		/// Called after the cross-field record filters have changed.
        /// </summary>
		public event EventHandler<CrossFieldRecordFilterChangedEventArgs> CrossFieldRecordFilterChanged
        {
            add { this.AddHandler(DataPresenterBase.CrossFieldRecordFilterChangedEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.CrossFieldRecordFilterChangedEvent, value); }
        }

		#endregion //CrossFieldRecordFilterChanged

		#region CrossFieldRecordFilterChanging

		/// <summary>
		/// Called before the cross-field record filters have changed.
		/// </summary>
		/// <param name="args">The <see cref="Infragistics.Windows.DataPresenter.Events.CrossFieldRecordFilterChangingEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="CrossFieldRecordFilterChangingEvent"/>
		/// <seealso cref="CrossFieldRecordFilterChangedEvent"/>
        protected virtual void OnCrossFieldRecordFilterChanging(CrossFieldRecordFilterChangingEventArgs args)
        {
            // This is the cancellable side of the cross-field filter pair. It uses the same
            // VerifyOperationIsAllowed check as the other Changing events, so a false result means
            // no handler is asked about the change.
            if (this.VerifyOperationIsAllowed(args) == false)
                return;

            this.RaiseEventHelper(args);
        }

		/// <summary>
		/// Raises the <see cref="CrossFieldRecordFilterChangingEvent"/>.
		/// </summary>
        internal void RaiseCrossFieldRecordFilterChanging(CrossFieldRecordFilterChangingEventArgs args)
        {
            // The caller keeps its reference to the args and can read back anything handlers set
            // on them after this returns. This method itself returns nothing.
            args.RoutedEvent = DataPresenterBase.CrossFieldRecordFilterChangingEvent;
            args.Source = this;
            this.OnCrossFieldRecordFilterChanging(args);
        }

        /// <summary>
		/// Called before the cross-field record filters have changed.
        /// </summary>
		public event EventHandler<CrossFieldRecordFilterChangingEventArgs> CrossFieldRecordFilterChanging
        {
            add { this.AddHandler(DataPresenterBase.CrossFieldRecordFilterChangingEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.CrossFieldRecordFilterChangingEvent, value); }
        }

		#endregion //CrossFieldRecordFilterChanging

		#endregion // Cross-Field Filter Events

		#region CustomFilterSelectionControlOpening

		/// <summary>
		/// Called when the control used to enter in a custom filter is about to appear.
		/// </summary>
		/// <param name="args">The <see cref="Infragistics.Windows.DataPresenter.Events.CustomFilterSelectionControlOpeningEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="CustomFilterSelectionControlOpeningEvent"/> 
		protected virtual void OnCustomFilterSelectionControlOpening(CustomFilterSelectionControlOpeningEventArgs args)
		{
			// There is no VerifyOperationIsAllowed check here. The base implementation passes the
			// opening notification to handlers every time RaiseCustomFilterSelectionControlOpening
			// is called.
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="CustomFilterSelectionControlOpeningEvent"/>.
		/// </summary>
		internal void RaiseCustomFilterSelectionControlOpening(CustomFilterSelectionControlOpeningEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.CustomFilterSelectionControlOpeningEvent;
			args.Source = this;
			this.OnCustomFilterSelectionControlOpening(args);
		}

		/// <summary>
		/// Called when the control used to enter in a custom filter is about to appear.
		/// </summary>
		public event EventHandler<CustomFilterSelectionControlOpeningEventArgs> CustomFilterSelectionControlOpening
		{
			add { this.AddHandler(DataPresenterBase.CustomFilterSelectionControlOpeningEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.CustomFilterSelectionControlOpeningEvent, value); }
		}

		#endregion //CustomFilterSelectionControlOpening

		#region DataError

		/// <summary>
		/// Method raised when the data presenter receives an error from the underlying data provider.		/// </summary>
		/// <param name="args">The <see cref="DataErrorEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="DataErrorEvent"/>
		protected virtual void OnDataError(DataErrorEventArgs args)
		{
			// The base implementation only routes the event. Whether the message box appears is
			// decided afterwards in RaiseDataError(DataErrorInfo, bool), from the value of
			// args.Cancel after this method returns.
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="DataErrorEvent"/>.
		/// </summary>
		internal void RaiseDataError(DataRecord record, Field field, Exception exception, DataErrorOperation operation, string message)
		{
			// This overload and RaiseDataError(DataErrorInfo) pass false for defaultCancelValue,
			// so the message box is shown unless something sets Cancel to true. All four overloads
			// end in RaiseDataError(DataErrorInfo, bool).
			this.RaiseDataError(record, field, exception, operation, message, false);
		}

		/// <summary>
		/// Raises the <see cref="DataErrorEvent"/>.
		/// </summary>
		internal void RaiseDataError(DataRecord record, Field field, Exception exception, DataErrorOperation operation, string message, bool defaultCancelValue)
		{
			// Packs the record, field, exception, operation and message into a DataErrorInfo. It
			// forwards that with the caller's defaultCancelValue unchanged.
			DataErrorInfo info = new DataErrorInfo(record, field, exception, operation, message);
			this.RaiseDataError(info, defaultCancelValue);
		}

		/// <summary>
		/// Raises the <see cref="DataErrorEvent"/>.
		/// </summary>
		internal void RaiseDataError(DataErrorInfo info)
		{
			this.RaiseDataError(info, false);
		}

		/// <summary>
		/// Raises the <see cref="DataErrorEvent"/> and displays the error unless it was canceled.
		/// </summary>		
		internal void RaiseDataError(DataErrorInfo info, bool defaultCancelValue)
		{
			// Cancel is set before any handler runs, so defaultCancelValue decides the outcome
			// when no handler changes it. Example: with true and no handlers, args.Cancel stays
			// true and the method returns without a message box. With true and a handler that sets
			// Cancel to false, the box is shown.
			DataErrorEventArgs args = new DataErrorEventArgs(info);
			args.Cancel = defaultCancelValue;

			args.RoutedEvent = DataPresenterBase.DataErrorEvent;
			args.Source = this;

			// OnDataError is virtual and runs before the Cancel check below. An override can set
			// args.Cancel itself and so decide whether the box appears, even with no handler
			// attached.
			this.OnDataError(args);

			// If the Cancel property was set in an event handler, then don't show the error message box.
			//
			if ( args.Cancel )
				return;

			// The text comes from args.Message, read after the handlers ran. The title comes from
			// the DataErrorMessageTitle resource string. Passing true lets DisplayDataError try
			// once more on the dispatcher if the first attempt throws.
			this.DisplayDataError( args.Message, GetString( "DataErrorMessageTitle" ),
				MessageBoxButton.OK, MessageBoxImage.Information, true );
		}

		/// <summary>
		/// Shows the message box and swallows any exception from it. If it fails while
		/// processAsyncOnException is true and the dispatcher has not started shutting down, it
		/// posts itself at Render priority. The posted call uses the same message, title, buttons
		/// and image but false for processAsyncOnException, so it never posts again. A box that
		/// fails twice is dropped without notice. The values given to BeginInvoke are passed to
		/// DataErrorMessageDelegate by position, so they must keep this method's parameter order.
		/// </summary>
		private void DisplayDataError( string message, string title, MessageBoxButton buttons, 
			MessageBoxImage image, bool processAsyncOnException )
		{
			try
			{
				Utilities.ShowMessageBox( this, message, title, buttons, image );
			}
			catch ( Exception )
			{
				// Ignore the exception if it occurs during the initial loading of the app
				//
				if ( processAsyncOnException && ! this.Dispatcher.HasShutdownStarted )
				{
					// Post a message to show the message box at a later time.
					//
					this.Dispatcher.BeginInvoke(
						DispatcherPriority.Render,
						new DataErrorMessageDelegate( DisplayDataError ),
						message, title, buttons, image, false );
				}
			}
		}

		/// <summary>
		/// Called when an error is received from the DataProvider
		/// </summary>
		public event EventHandler<DataErrorEventArgs> DataError
		{
			add { this.AddHandler( DataPresenterBase.DataErrorEvent, value); }
			remove { this.RemoveHandler( DataPresenterBase.DataErrorEvent, value); }
		}

		#endregion // DataError

		#region DataSourceChanged

		/// <summary>
		/// Called after <see cref="DataSource"/> has been changed internally on the data presenter.
		/// </summary>
		/// <param name="args">The <see cref="System.Windows.RoutedPropertyChangedEventArgs&lt;System.Collections.IEnumerable&gt;"/> instance containing the event data.</param>
		/// <seealso cref="DataSourceChangedEvent"/>
		/// <seealso cref="DataSource"/>
		protected virtual void OnDataSourceChanged(RoutedPropertyChangedEventArgs<IEnumerable> args)
		{
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="DataSourceChangedEvent"/>.
		/// </summary>
		internal void RaiseDataSourceChanged(RoutedPropertyChangedEventArgs<IEnumerable> args)
		{
			args.RoutedEvent = DataPresenterBase.DataSourceChangedEvent;
			args.Source = this;
			this.OnDataSourceChanged(args);


            // The current panel is told about the reset only when the presenter ends up with no
            // data source. CurrentPanel may be null or may not implement IViewPanelInternal, in
            // which case nothing more happens. Because this check runs after the handlers, a
            // handler that assigns a non-null DataSource prevents the reset.
            if ( this.DataSource == null )
            {
                IViewPanelInternal viewPanelInternal = this.CurrentPanel as IViewPanelInternal;


                if ( viewPanelInternal != null )
                    viewPanelInternal.OnRootDataSourceReset( );
            }
		}

		/// <summary>
		/// Called after <see cref="DataSource"/> has been changed internally on the data presenter.
		/// </summary>
		public event RoutedPropertyChangedEventHandler<IEnumerable> DataSourceChanged
		{
			// This event uses RoutedPropertyChangedEventHandler rather than EventHandler<T>, so
			// handlers receive RoutedPropertyChangedEventArgs<IEnumerable> carrying the old and
			// new source.
			add { this.AddHandler( DataPresenterBase.DataSourceChangedEvent, value); }
			remove { this.RemoveHandler( DataPresenterBase.DataSourceChangedEvent, value); }
		}

		#endregion // DataSourceChanged

		#region DataValueChanged

		/// <summary>
		/// Called after a <see cref="Cell.Value"/> has been changed internally on the data presenter.		/// </summary>
		/// <param name="args">The <see cref="DataValueChangedEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="DataValueChangedEvent"/> 
		protected virtual void OnDataValueChanged(DataValueChangedEventArgs args)
		{
			// Routed handlers run first, then DataValueChangedDirect subscribers, both with the
			// same args instance. The Direct event is a plain field-backed CLR event. Its
			// subscribers are not in the routed handler list and are called whether or not any
			// routed handler exists.
			this.RaiseEventHelper(args);
			// Added a way to subscribe to events directly.
			// 
			if ( null != this.DataValueChangedDirect )
				this.DataValueChangedDirect( this, args );
		}

		/// <summary>
		/// Raises the <see cref="DataValueChangedEvent"/>.
		/// </summary>
		internal void RaiseDataValueChanged(DataValueChangedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.DataValueChangedEvent;
			args.Source = this;
			this.OnDataValueChanged(args);
		}

		/// <summary>
		/// Called after a <see cref="Cell.Value"/> has been changed internally on the data presenter.
		/// </summary>
		public event EventHandler<DataValueChangedEventArgs> DataValueChanged
		{
			add { this.AddHandler( DataPresenterBase.DataValueChangedEvent, value); }
			remove { this.RemoveHandler( DataPresenterBase.DataValueChangedEvent, value); }
		}

		// Added a way to subscribe to events directly.
		// 
		/// <summary>
		/// Called after a <see cref="Cell.Value"/> has been changed internally on the data presenter.
		/// </summary>
		public event EventHandler<DataValueChangedEventArgs> DataValueChangedDirect;

		#endregion // DataValueChanged

		#region EditModeEnded

		/// <summary>
		/// Called after an edit operation has finished.		/// </summary>
		/// <param name="args">The <see cref="EditModeEndedEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="EditModeEndedEvent"/>
		protected virtual void OnEditModeEnded(EditModeEndedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="EditModeEndedEvent"/>.
		/// </summary>
		internal void RaiseEditModeEnded(EditModeEndedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.EditModeEndedEvent;
			args.Source = this;
			this.OnEditModeEnded(args);
		}

		/// <summary>
		/// Called after an edit operation has finished.
		/// </summary>
		public event EventHandler<EditModeEndedEventArgs> EditModeEnded
		{
			add { this.AddHandler( DataPresenterBase.EditModeEndedEvent, value); }
			remove { this.RemoveHandler( DataPresenterBase.EditModeEndedEvent, value); }
		}

		#endregion // EditModeEnded

		#region EditModeEnding

		/// <summary>
		/// Called before an edit operation is finished.		/// </summary>
		/// <param name="args">The <see cref="EditModeEndingEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="EditModeEndingEvent"/> 
		protected virtual void OnEditModeEnding(EditModeEndingEventArgs args)
		{
			// EditModeEnding is not checked with VerifyOperationIsAllowed, unlike
			// EditModeStarting. The base implementation raises it for every request that reaches
			// this method.
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="EditModeEndingEvent"/>.
		/// </summary>
		internal void RaiseEditModeEnding(EditModeEndingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.EditModeEndingEvent;
			args.Source = this;
			this.OnEditModeEnding(args);
		}

		/// <summary>
		/// Called before an edit operation is finished.
		/// </summary>
		public event EventHandler<EditModeEndingEventArgs> EditModeEnding
		{
			add { this.AddHandler( DataPresenterBase.EditModeEndingEvent, value); }
			remove { this.RemoveHandler( DataPresenterBase.EditModeEndingEvent, value); }
		}

		#endregion // EditModeEnding

		#region EditModeStarted

		/// <summary>
		/// Called after an edit operation has begun.		/// </summary>
		/// <param name="args">The <see cref="EditModeStartedEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="EditModeStartedEvent"/> 
		protected virtual void OnEditModeStarted(EditModeStartedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="EditModeStartedEvent"/>.
		/// </summary>
		internal void RaiseEditModeStarted(EditModeStartedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.EditModeStartedEvent;
			args.Source = this;
			this.OnEditModeStarted(args);
		}

		/// <summary>
		/// Called after an edit operation has begun.
		/// </summary>
		public event EventHandler<EditModeStartedEventArgs> EditModeStarted
		{
			add { this.AddHandler( DataPresenterBase.EditModeStartedEvent, value); }
			remove { this.RemoveHandler( DataPresenterBase.EditModeStartedEvent, value); }
		}

		#endregion // EditModeStarted

		#region EditModeStarting

		/// <summary>
		/// Called before an edit operation is begun.		/// </summary>
		/// <param name="args">The <see cref="EditModeStartingEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="EditModeStartingEvent"/> 
		protected virtual void OnEditModeStarting(EditModeStartingEventArgs args)
		{
			// Of the four edit-mode events, only the start of an edit goes through
			// VerifyOperationIsAllowed. When it returns false, no EditModeStarting handler runs.
			if ( this.VerifyOperationIsAllowed( args ) == false )
				return;

			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="EditModeStartingEvent"/>.
		/// </summary>
		internal void RaiseEditModeStarting(EditModeStartingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.EditModeStartingEvent;
			args.Source = this;
			this.OnEditModeStarting(args);
		}

		/// <summary>
		/// Called before an edit operation is begun.
		/// </summary>
		public event EventHandler<EditModeStartingEventArgs> EditModeStarting
		{
			add { this.AddHandler( DataPresenterBase.EditModeStartingEvent, value); }
			remove { this.RemoveHandler( DataPresenterBase.EditModeStartingEvent, value); }
		}

		#endregion // EditModeStarting

		#region EditModeValidationError

		/// <summary>
		/// Method raised when the value of a Cell cannot be validated.
		/// </summary>
		/// <param name="args">The <see cref="EditModeValidationErrorEventArgs"/> instance containing the event data.</param>
		protected virtual void OnEditModeValidationError( EditModeValidationErrorEventArgs args )
		{
			// The base implementation only routes the args and does nothing with the invalid value
			// itself. Anything handlers record on the args is there for the caller of
			// RaiseEditModeValidationError to read.
			this.RaiseEventHelper( args );
		}

		/// <summary>
		/// Raises the <see cref="EditModeValidationErrorEvent"/>.
		/// </summary>
		internal void RaiseEditModeValidationError( EditModeValidationErrorEventArgs args )
		{
			args.RoutedEvent = DataPresenterBase.EditModeValidationErrorEvent;
			args.Source = this;
			this.OnEditModeValidationError( args );
		}

		/// <summary>
		/// Method raised when the value of a Cell cannot be validated.
		/// </summary>
		public event EventHandler<EditModeValidationErrorEventArgs> EditModeValidationError
		{
			add { this.AddHandler( DataPresenterBase.EditModeValidationErrorEvent, value ); }
			remove { this.RemoveHandler( DataPresenterBase.EditModeValidationErrorEvent, value ); }
		}

		#endregion // EditModeValidationError

		#region ExecutingCommand

		/// <summary>
		/// Called after a command has been called but before it is executed.		/// </summary>
		/// <param name="args">The <see cref="Infragistics.Windows.Controls.Events.ExecutingCommandEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="ExecutingCommandEvent"/> 
        protected virtual void OnExecutingCommand(ExecutingCommandEventArgs args)
        {
			// ExecutingCommandDirect subscribers run after the routed handlers and see Cancel as
			// those handlers left it. Either group setting Cancel to true makes
			// RaiseExecutingCommand return false. A Direct subscriber can also clear a Cancel that
			// a routed handler set.
			this.RaiseEventHelper(args);

			// Added a way to subscribe to events directly.
			// 
			if ( null != this.ExecutingCommandDirect )
				this.ExecutingCommandDirect( this, args );
        }

        /// <summary>
        /// Raises the <see cref="ExecutingCommandEvent"/>.
        /// </summary>
        /// <returns><b>False</b> if the command was canceled; otherwise <b>True</b>.</returns>
        internal bool RaiseExecutingCommand(ExecutingCommandEventArgs args)
        {
			// Unlike the other Raise methods, this one reports the outcome, so callers can branch
			// on cancellation without inspecting the args.
			args.RoutedEvent = DataPresenterBase.ExecutingCommandEvent;
			args.Source = this;

            this.OnExecutingCommand(args);

            // The value is inverted so that true means the command may proceed. Example: a handler
            // sets Cancel to true, so this returns false and the command counts as canceled. With
            // no handlers, Cancel keeps whatever value the args were created with.
            return !args.Cancel;
        }

        /// <summary>
		/// Called after a command has been called but before it is executed.
        /// </summary>
        public event EventHandler<ExecutingCommandEventArgs> ExecutingCommand
        {
            add { this.AddHandler(DataPresenterBase.ExecutingCommandEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.ExecutingCommandEvent, value); }
        }

		// Added a way to subscribe to events directly.
		// 
		/// <summary>
		/// Called after a command has been called but before it is executed.
		/// </summary>
		public event EventHandler<ExecutingCommandEventArgs> ExecutingCommandDirect;

		#endregion // ExecutingCommand

		#region ExecutedCommand

		/// <summary>
		/// Called after a command has been executed.		/// </summary>
		/// <param name="args">The <see cref="Infragistics.Windows.Controls.Events.ExecutedCommandEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="ExecutedCommandEvent"/> 
        protected virtual void OnExecutedCommand(ExecutedCommandEventArgs args)
        {
			// Same order as ExecutingCommand: routed handlers first, then ExecutedCommandDirect.
			// Nothing is returned because this is a notification with no cancel outcome.
			this.RaiseEventHelper(args);

			// Added a way to subscribe to events directly.
			// 
			if ( null != this.ExecutedCommandDirect )
				this.ExecutedCommandDirect( this, args );
        }

        /// <summary>
        /// Raises the <see cref="ExecutedCommandEvent"/>.
        /// </summary>
        internal void RaiseExecutedCommand(ExecutedCommandEventArgs args)
        {
			args.RoutedEvent = DataPresenterBase.ExecutedCommandEvent;
			args.Source = this;
            this.OnExecutedCommand(args);
        }

        /// <summary>
		/// Called after a command has been executed.
        /// </summary>
        public event EventHandler<ExecutedCommandEventArgs> ExecutedCommand
        {
            add { this.AddHandler(DataPresenterBase.ExecutedCommandEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.ExecutedCommandEvent, value); }
        }

		// Added a way to subscribe to events directly.
		// 
		/// <summary>
		/// Called after a command has been executed.
		/// </summary>
		public event EventHandler<ExecutedCommandEventArgs> ExecutedCommandDirect;

		#endregion // ExecutedCommand

		#region FieldChooserOpening

		/// <summary>
		/// Called when the <see cref="DisplayChooserUI"/> command is called.
		/// </summary>
		/// <param name="args">The <see cref="Infragistics.Windows.DataPresenter.Events.FieldChooserOpeningEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="FieldChooserOpeningEvent"/> 
		protected virtual void OnFieldChooserOpening(FieldChooserOpeningEventArgs args)
		{
			// The base implementation routes the opening notification with no
			// VerifyOperationIsAllowed check. Callers of RaiseFieldChooserOpening hold the args
			// and can read back what handlers set on them.
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="FieldChooserOpeningEvent"/>.
		/// </summary>
		internal void RaiseFieldChooserOpening(FieldChooserOpeningEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.FieldChooserOpeningEvent;
			args.Source = this;
			this.OnFieldChooserOpening(args);
		}

		/// <summary>
		/// Called when the <see cref="DisplayChooserUI"/> command is called.
		/// </summary>
		public event EventHandler<FieldChooserOpeningEventArgs> FieldChooserOpening
		{
			add { this.AddHandler(DataPresenterBase.FieldChooserOpeningEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.FieldChooserOpeningEvent, value); }
		}

		#endregion // FieldChooserOpening

		#region FieldGroupCollapsed

		/// <summary>
		/// Called after a group of fields has been collapsed.		/// </summary>
		/// <param name="args">The <see cref="Infragistics.Windows.DataPresenter.Events.FieldGroupCollapsedEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="FieldGroupCollapsedEvent"/>
		protected virtual void OnFieldGroupCollapsed(FieldGroupCollapsedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="FieldGroupCollapsedEvent"/>.
		/// </summary>
		internal void RaiseFieldGroupCollapsed(FieldGroupCollapsedEventArgs args)
		{
			// FieldGroupCollapsed and FieldGroupExpanded take the plain notification path: no
			// VerifyOperationIsAllowed check and no Direct event.
			args.RoutedEvent = DataPresenterBase.FieldGroupCollapsedEvent;
			args.Source = this;
			this.OnFieldGroupCollapsed(args);
		}

		/// <summary>
		/// Called after a group of fields has been collapsed.
		/// </summary>
		public event EventHandler<FieldGroupCollapsedEventArgs> FieldGroupCollapsed
		{
			add { this.AddHandler(DataPresenterBase.FieldGroupCollapsedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.FieldGroupCollapsedEvent, value); }
		}

		#endregion // FieldGroupCollapsed

		#region FieldGroupExpanded

		/// <summary>
		/// Called after a group of fields has been expanded.		/// </summary>
		/// <param name="args">The <see cref="Infragistics.Windows.DataPresenter.Events.FieldGroupExpandedEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="FieldGroupExpandedEvent"/>
		protected virtual void OnFieldGroupExpanded(FieldGroupExpandedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="FieldGroupExpandedEvent"/>.
		/// </summary>
		internal void RaiseFieldGroupExpanded(FieldGroupExpandedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.FieldGroupExpandedEvent;
			args.Source = this;
			this.OnFieldGroupExpanded(args);
		}

		/// <summary>
		/// Called after a group of fields has been expanded.
		/// </summary>
		public event EventHandler<FieldGroupExpandedEventArgs> FieldGroupExpanded
		{
			add { this.AddHandler(DataPresenterBase.FieldGroupExpandedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.FieldGroupExpandedEvent, value); }
		}

		#endregion // FieldGroupExpanded

		#region FieldLayoutInitializing

		/// <summary>
		/// Called when a FieldLayout is being initialized.
		/// </summary>
		/// <param name="layout">The layout.</param>
		/// <seealso cref="FieldLayoutInitializingEvent"/> 
		internal void RaiseFieldLayoutInitializingEvent( FieldLayout layout )
		{
			// Unlike most Raise methods, both field layout methods build their own args from the
			// layout. Callers pass only the FieldLayout and cannot set anything on the args
			// beforehand.
			FieldLayoutInitializingEventArgs args = new FieldLayoutInitializingEventArgs( layout );

			args.RoutedEvent = DataPresenterBase.FieldLayoutInitializingEvent;
			args.Source = this;
			this.OnFieldLayoutInitializing( args );
		}

		/// <summary>
		/// Raised when a <see cref="FieldLayout"/> is being initialized.
		/// </summary>
		/// <param name="args">The <see cref="Infragistics.Windows.DataPresenter.Events.FieldLayoutInitializingEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="FieldLayoutInitializingEvent"/>
		protected virtual void OnFieldLayoutInitializing( FieldLayoutInitializingEventArgs args )
		{
			this.RaiseEventHelper(args);
		}

        /// <summary>
        /// Raised when a FieldLayout is being initialized.
        /// </summary>
        public event EventHandler<FieldLayoutInitializingEventArgs> FieldLayoutInitializing
        {
            add { this.AddHandler(DataPresenterBase.FieldLayoutInitializingEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.FieldLayoutInitializingEvent, value); }
        }

		#endregion // FieldLayoutInitializing

		#region FieldLayoutInitialized

		/// <summary>
		/// Called when a FieldLayout is initialized.
		/// </summary>
		/// <param name="layout">The field layout.</param>
		/// <seealso cref="FieldLayoutInitializedEvent"/> 
		internal void RaiseFieldLayoutInitializedEvent(FieldLayout layout)
		{
			FieldLayoutInitializedEventArgs args = new FieldLayoutInitializedEventArgs( layout );

			args.RoutedEvent = DataPresenterBase.FieldLayoutInitializedEvent;
			args.Source = this;
			this.OnFieldLayoutInitialized(args);
		}

		/// <summary>
		/// Raised when a <see cref="FieldLayout"/> is initialized.
		/// </summary>
		/// <param name="args">The <see cref="Infragistics.Windows.DataPresenter.Events.FieldLayoutInitializedEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="FieldLayoutInitializedEvent"/>
		protected virtual void OnFieldLayoutInitialized(FieldLayoutInitializedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

        /// <summary>
        /// Raised when a FieldLayout is initialized.
        /// </summary>
        public event EventHandler<FieldLayoutInitializedEventArgs> FieldLayoutInitialized
        {
            add { this.AddHandler(DataPresenterBase.FieldLayoutInitializedEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.FieldLayoutInitializedEvent, value); }
        }

		#endregion // FieldLayoutInitialized

		#region FieldPositionChanged

		/// <summary>
		/// Called after a field has been been repositioned by the user as when a field is dragged and dropped in a CardLabelArea.
		/// </summary>
		/// <param name="args">The <see cref="Infragistics.Windows.DataPresenter.Events.FieldPositionChangedEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="FieldPositionChangedEvent"/>
		protected virtual void OnFieldPositionChanged(FieldPositionChangedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="FieldPositionChangedEvent"/>.
		/// </summary>
		internal void RaiseFieldPositionChanged(FieldPositionChangedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.FieldPositionChangedEvent;
			args.Source = this;
			this.OnFieldPositionChanged(args);
		}

		/// <summary>
		/// Called after a field has been been repositioned by the user as when a field is dragged and dropped in a CardLabelArea.
		/// </summary>
		public event EventHandler<FieldPositionChangedEventArgs> FieldPositionChanged
		{
			add { this.AddHandler(DataPresenterBase.FieldPositionChangedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.FieldPositionChangedEvent, value); }
		}

		#endregion // FieldPositionChanged

		#region FieldPositionChanging

		/// <summary>
		/// Called before a field is repositioned by the user as when the user drags and drops a field in the CardLabelArea.
		/// </summary>
		/// <param name="args">The <see cref="Infragistics.Windows.DataPresenter.Events.FieldPositionChangingEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="FieldPositionChangingEvent"/> 
		protected virtual void OnFieldPositionChanging(FieldPositionChangingEventArgs args)
		{
			// Repositioning is cancellable and checked like the other Changing events. A false
			// result from VerifyOperationIsAllowed means FieldPositionChanging handlers never see
			// the move.
			if (this.VerifyOperationIsAllowed(args) == false)
				return;

			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="FieldPositionChangingEvent"/>.
		/// </summary>
		internal void RaiseFieldPositionChanging(FieldPositionChangingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.FieldPositionChangingEvent;
			args.Source = this;
			this.OnFieldPositionChanging(args);
		}

		/// <summary>
		/// Called before a field is repositioned by the user as when the user drags and drops a field in the CardLabelArea.
		/// </summary>
		public event EventHandler<FieldPositionChangingEventArgs> FieldPositionChanging
		{
			add { this.AddHandler(DataPresenterBase.FieldPositionChangingEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.FieldPositionChangingEvent, value); }
		}

		#endregion // FieldPositionChanging

		#region Grouping

		/// <summary>
		/// Called before a group of records are being grouped.
		/// </summary>
		/// <param name="args">The <see cref="GroupingEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="GroupingEvent"/> 
		protected virtual void OnGrouping(GroupingEventArgs args)
		{
			// Grouping is the checked, cancellable half of the Grouping/Grouped pair. OnGrouped
			// below has no such check and always routes its args when the base implementation
			// runs.
			if (this.VerifyOperationIsAllowed(args) == false)
				return;

			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="GroupingEvent"/>.
		/// </summary>
		internal void RaiseGrouping(GroupingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.GroupingEvent;
			args.Source = this;
			this.OnGrouping(args);
		}

		/// <summary>
		/// Called before a group of records are being grouped.
		/// </summary>
		public event EventHandler<GroupingEventArgs> Grouping
		{
			add { this.AddHandler(DataPresenterBase.GroupingEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.GroupingEvent, value); }
		}

		#endregion // Grouping

		#region Grouped

		/// <summary>
		/// Called after a group of records are being grouped.
		/// </summary>
		/// <param name="args">The <see cref="GroupedEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="GroupedEvent"/> 
		protected virtual void OnGrouped(GroupedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="GroupedEvent"/>.
		/// </summary>
		internal void RaiseGrouped(GroupedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.GroupedEvent;
			args.Source = this;
			this.OnGrouped(args);
		}

		/// <summary>
		/// Called after a group of records are being grouped.
		/// </summary>
		public event EventHandler<GroupedEventArgs> Grouped
		{
			add { this.AddHandler(DataPresenterBase.GroupedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.GroupedEvent, value); }
		}

		#endregion // Grouped

		#region InitializeCellValuePresenter

		/// <summary>
		/// Called when a cell value presenter is being initialized.		/// </summary>
		/// <param name="args">The <see cref="InitializeCellValuePresenterEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="InitializeCellValuePresenterEvent"/> 
		protected virtual void OnInitializeCellValuePresenter(InitializeCellValuePresenterEventArgs args)
		{
			// InitializeCellValuePresenterDirect subscribers run after the routed handlers and
			// receive the same args, including any changes those handlers made.
			this.RaiseEventHelper(args);

			// Added a way to subscribe to events directly.
			// 
			if ( null != this.InitializeCellValuePresenterDirect )
				this.InitializeCellValuePresenterDirect( this, args );
		}

		/// <summary>
		/// Raises the <see cref="InitializeCellValuePresenterEvent"/>.
		/// </summary>
		internal void RaiseInitializeCellValuePresenter(InitializeCellValuePresenterEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.InitializeCellValuePresenterEvent;
			args.Source = this;
			this.OnInitializeCellValuePresenter(args);
		}

		/// <summary>
		/// Called when a cell value presenter is being initialized.
		/// </summary>
		public event EventHandler<InitializeCellValuePresenterEventArgs> InitializeCellValuePresenter
		{
			add { this.AddHandler( DataPresenterBase.InitializeCellValuePresenterEvent, value); }
			remove { this.RemoveHandler( DataPresenterBase.InitializeCellValuePresenterEvent, value); }
		}

		// Added a way to subscribe to events directly.
		// 
		/// <summary>
		/// Called when a cell value presenter is being initialized.
		/// </summary>
		public event EventHandler<InitializeCellValuePresenterEventArgs> InitializeCellValuePresenterDirect;

		#endregion // InitializeCellValuePresenter

		#region InitializeRecord

		/// <summary>
		/// Called when a record is being initialized.
		/// </summary>
		/// <param name="args">The <see cref="InitializeRecordEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="InitializeRecordEvent"/> 
		protected internal virtual void OnInitializeRecord(InitializeRecordEventArgs args)
		{
			// This method is protected internal, so code elsewhere in the assembly can call it
			// directly. Such calls skip the suppression, header-record and suspend checks in
			// RaiseInitializeRecord. The args then carry whatever RoutedEvent and Source the
			// caller set.
			this.RaiseEventHelper(args);

			// Added a way to subscribe to events directly.
			// 
			if ( null != this.InitializeRecordDirect )
				this.InitializeRecordDirect( this, args );
		}

		/// <summary>
		/// Called when a record is being initialized.
		/// </summary>
		public event EventHandler<InitializeRecordEventArgs> InitializeRecord
		{
			add { this.AddHandler(DataPresenterBase.InitializeRecordEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.InitializeRecordEvent, value); }
		}

		// Added a way to subscribe to events directly.
		// 
		/// <summary>
		/// Called when a record is being initialized.
		/// </summary>
		public event EventHandler<InitializeRecordEventArgs> InitializeRecordDirect;

		/// <summary>
		/// Raises InitializeRecord for one record unless three checks stop it, in this order: no
		/// one can observe the event, the record is a header record, or the record is currently
		/// suspended. Only the last check involves a call with a matching resume. Because the
		/// method is internal virtual, a subclass in this assembly can replace the whole sequence.
		/// </summary>
		internal virtual void RaiseInitializeRecord( Record record, bool reInitialize, bool sortvalueChanged )
		{
			// IsEventSuppressed is asked only once. Its answer is cached in
			// _cachedInitializeRecordEventSuppressed and reused while that nullable holds a value,
			// since this method can run for every record.
			if ( ! _cachedInitializeRecordEventSuppressed.HasValue )
				_cachedInitializeRecordEventSuppressed = this.IsEventSuppressed( DataPresenterBase.InitializeRecordEvent );

			// All work is skipped only when the routed event is suppressed, _isDerived is false
			// and there is no InitializeRecordDirect subscriber. Example: suppressed true,
			// _isDerived false and one Direct subscriber, so the method continues and that
			// subscriber runs. If _isDerived is true, the method also continues even with no
			// subscribers at all.
			if ( _cachedInitializeRecordEventSuppressed.Value && ! _isDerived && null == this.InitializeRecordDirect )
				return;

			// Skip the InitializeRecord event for header records.
			//
			if ( record is HeaderRecord )
				return;

			// When SuspendInitializeRecordFor returns true, the method leaves without raising and
			// without calling ResumeInitializeRecordFor. A resume is issued only after a suspend
			// that returned false.
			bool suspended = this.SuspendInitializeRecordFor( record );
			if ( suspended )
				return;

			// The finally block pairs the resume with that suspend even when a handler or an
			// override throws. Without it, an exception would leave the record without its
			// matching ResumeInitializeRecordFor call.
			try
			{
				// reInitialize and sortvalueChanged are passed through unchanged for handlers to
				// read. The args are built here, so callers cannot set anything else on them.
				InitializeRecordEventArgs args = new InitializeRecordEventArgs( record, reInitialize, sortvalueChanged );
				args.RoutedEvent = DataPresenterBase.InitializeRecordEvent;
				args.Source = this;
				this.OnInitializeRecord( args );
			}
			finally
			{
				this.ResumeInitializeRecordFor( record );
			}
		}

		#endregion // InitializeRecord

		#region InitializeTemplateAddRecord

		/// <summary>
		/// Called when a record is being initialized from the template record.
		/// </summary>
		/// <param name="args">The <see cref="InitializeTemplateAddRecordEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="InitializeTemplateAddRecordEvent"/> 
		protected internal virtual void OnInitializeTemplateAddRecord( InitializeTemplateAddRecordEventArgs args )
		{
			// No check and no Direct event: the base implementation always hands the template
			// add-record args to RaiseEventHelper.
			this.RaiseEventHelper( args );
		}

		/// <summary>
		/// Called when a record is being initialized from the template add-record.
		/// </summary>
		public event EventHandler<InitializeTemplateAddRecordEventArgs> InitializeTemplateAddRecord
		{
			add { this.AddHandler( DataPresenterBase.InitializeTemplateAddRecordEvent, value ); }
			remove { this.RemoveHandler( DataPresenterBase.InitializeTemplateAddRecordEvent, value ); }
		}

		/// <summary>
		/// Raises the <see cref="InitializeTemplateAddRecordEvent"/>.
		/// </summary>
		internal void RaiseInitializeTemplateAddRecord( DataRecord record )
		{
			// Builds its own args from the DataRecord, so callers supply only the record and
			// cannot read back what handlers set.
			InitializeTemplateAddRecordEventArgs args = new InitializeTemplateAddRecordEventArgs( record );
			args.RoutedEvent = DataPresenterBase.InitializeTemplateAddRecordEvent;
			args.Source = this;
			this.OnInitializeTemplateAddRecord( args );
		}

		#endregion // InitializeTemplateAddRecord

		#region RecordActivated

		/// <summary>
		/// Called after an activation has completed.
		/// </summary>
		/// <param name="args">The <see cref="RecordActivatedEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="RecordActivatedEvent"/> 
		protected virtual void OnRecordActivated(RecordActivatedEventArgs args)
		{
			// RecordActivatedDirect subscribers run after the routed handlers, with the same args
			// instance.
			this.RaiseEventHelper(args);

			// Added a way to subscribe to events directly.
			// 
			if ( null != this.RecordActivatedDirect )
				this.RecordActivatedDirect( this, args );
		}

		/// <summary>
		/// Raises the <see cref="RecordActivatedEvent"/>.
		/// </summary>
		internal void RaiseRecordActivated(RecordActivatedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.RecordActivatedEvent;
			args.Source = this;

			this.OnRecordActivated(args);
		}

		/// <summary>
		/// Called after an activation has completed.
		/// </summary>
		public event EventHandler<RecordActivatedEventArgs> RecordActivated
		{
			add { this.AddHandler( DataPresenterBase.RecordActivatedEvent, value); }
			remove { this.RemoveHandler( DataPresenterBase.RecordActivatedEvent, value); }
		}

		// Added a way to subscribe to events directly.
		// 
		/// <summary>
		/// Called after an activation has completed.
		/// </summary>
		public event EventHandler<RecordActivatedEventArgs> RecordActivatedDirect;

		#endregion // RecordActivated

		#region RecordActivating

		/// <summary>
		/// Called before an activation occurs.
		/// </summary>
		/// <param name="args">The <see cref="RecordActivatingEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="RecordActivatingEvent"/>
		protected virtual void OnRecordActivating(RecordActivatingEventArgs args)
		{
			// RecordActivating fires before activation but has no VerifyOperationIsAllowed check.
			// Routed handlers run first, then RecordActivatingDirect, which sees any changes the
			// routed handlers made to the args.
			this.RaiseEventHelper(args);

			// Added a way to subscribe to events directly.
			// 
			if ( null != this.RecordActivatingDirect )
				this.RecordActivatingDirect( this, args );
		}

		/// <summary>
		/// Raises the <see cref="RecordActivatingEvent"/>.
		/// </summary>
		internal void RaiseRecordActivating(RecordActivatingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.RecordActivatingEvent;
			args.Source = this;

			this.OnRecordActivating(args);
		}

		/// <summary>
		/// Called before an activation occurs.
		/// </summary>
		public event EventHandler<RecordActivatingEventArgs> RecordActivating
		{
			add { this.AddHandler( DataPresenterBase.RecordActivatingEvent, value); }
			remove { this.RemoveHandler( DataPresenterBase.RecordActivatingEvent, value); }
		}

		// Added a way to subscribe to events directly.
		// 
		/// <summary>
		/// Called before an activation occurs.
		/// </summary>
		public event EventHandler<RecordActivatingEventArgs> RecordActivatingDirect;

		#endregion // RecordActivating

		#region RecordAdding

		/// <summary>
		/// Called before a Record is added.		/// </summary>
		/// <param name="args">The <see cref="Infragistics.Windows.DataPresenter.Events.RecordAddingEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="RecordAddingEvent"/> 
		protected virtual void OnRecordAdding(RecordAddingEventArgs args)
		{
			// RecordAdding has no VerifyOperationIsAllowed check. The base implementation raises
			// it every time RaiseRecordAdding is called, and the caller keeps the args to read
			// back the handlers' results.
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="RecordAddingEvent"/>.
		/// </summary>
		internal void RaiseRecordAdding(RecordAddingEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.RecordAddingEvent;
			args.Source = this;
			this.OnRecordAdding(args);
		}

		/// <summary>
		/// Called before a Record is added.
		/// </summary>
		public event EventHandler<RecordAddingEventArgs> RecordAdding
		{
			add { this.AddHandler(DataPresenterBase.RecordAddingEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.RecordAddingEvent, value); }
		}

		#endregion // RecordAdding

		#region RecordAdded

		/// <summary>
		/// Called after a Record is added.		/// </summary>
		/// <param name="args">The <see cref="Infragistics.Windows.DataPresenter.Events.RecordAddedEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="RecordAddedEvent"/> 
		protected virtual void OnRecordAdded(RecordAddedEventArgs args)
		{
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="RecordAddedEvent"/>.
		/// </summary>
		internal void RaiseRecordAdded(RecordAddedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.RecordAddedEvent;
			args.Source = this;
			this.OnRecordAdded(args);
		}

		/// <summary>
		/// Called after a Record is added.
		/// </summary>
		public event EventHandler<RecordAddedEventArgs> RecordAdded
		{
			add { this.AddHandler(DataPresenterBase.RecordAddedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.RecordAddedEvent, value); }
		}

		#endregion // RecordAdded

		#region RecordCollapsed

		/// <summary>
		/// Called after a Record is collapsed.		/// </summary>
		/// <param name="args">The <see cref="RecordCollapsedEventArgs"/> instance containing the event data.</param>
		/// <seealso cref="RecordCollapsedEvent"/> 
		protected virtual void OnRecordCollapsed(RecordCollapsedEventArgs args)
		{
			// Like RecordAdded, this notification is raised with no check and no Direct event, so
			// it reaches only routed handlers.
			this.RaiseEventHelper(args);
		}

		/// <summary>
		/// Raises the <see cref="RecordCollapsedEvent"/>.
		/// </summary>
		internal void RaiseRecordCollapsed(RecordCollapsedEventArgs args)
		{
			args.RoutedEvent = DataPresenterBase.RecordCollapsedEvent;
			args.Source = this;
			this.OnRecordCollapsed(args);
		}

		/// <summary>
		/// Called after a Record is collapsed.
		/// </summary>
		public event EventHandler<RecordCollapsedEventArgs> RecordCollapsed
		{
			add { this.AddHandler(DataPresenterBase.RecordCollapsedEvent, value); }
			remove { this.RemoveHandler(DataPresenterBase.RecordCollapsedEvent, value); }
		}

		#endregion // RecordCollapsed
    }

    #endregion DataPresenterBase Class
}
