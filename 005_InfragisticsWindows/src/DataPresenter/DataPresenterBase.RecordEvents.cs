/*
 * Defines the public events of the grid base class and the dependency property callbacks that keep
 * the active data item, active record, active cell and auto-fit setting consistent. Each event has
 * three parts. A public accessor stores handlers against a routed event. A protected virtual On
 * method is the override point. An internal Raise method stamps RoutedEvent and Source on the args
 * before calling that On method. The cancelable "before" operations are checked with
 * VerifyOperationIsAllowed before any handler runs. Two notifications are deferred through the
 * Dispatcher and coalesced. The active item, record and cell properties are coerced through
 * private fields, which remain the real state behind them.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Selection;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// Base class for the <see cref="XamDataGrid"/>.
    /// </summary>
    /// <seealso cref="XamDataGrid"/>
    public abstract partial class DataPresenterBase : Infragistics.Windows.Controls.IGControlBase,
        IResizeHost, ISelectionHost, Infragistics.Windows.Commands.ICommandHost, IDeferredScrollHost, IViewPanelInfo, IAutoResizeHost, IWeakEventListener, Infragistics.Controls.ISupportScrollHelper, Infragistics.Windows.Reporting.IEmbeddedVisualPaginatorFactory
        , Infragistics.Windows.DataSources.IAsyncPagingDataSourceConsumer
                   , Infragistics.IComplexFocusableControl
    {

        #region Events

        #region RecordCollapsing Event

        /// <summary>
        /// Event fired when a <see ref="DataPresenter"/> record is about to collapse.
        /// </summary>
        /// <remarks>
        /// <para class="body">This event provides an advanced level of notification for a record that is about to collapse. See <see cref="RecordCollapsingEventArgs"/> for additional details.</para>
        /// </remarks>
        /// <seealso cref="RecordCollapsingEventArgs"/>
        
        public event EventHandler<RecordCollapsingEventArgs> RecordCollapsing
        {
            // Handlers go into the element's routed-event handler store through AddHandler, not
            // into a delegate field. Subscribing here is therefore the same as calling AddHandler
            // with RecordCollapsingEvent directly, and every RaiseRecordCollapsing call reaches
            // such handlers through the same args object.
            add { this.AddHandler(DataPresenterBase.RecordCollapsingEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordCollapsingEvent, value); }
        }

        /// <summary>
        /// Called before the <see cref="RecordCollapsing"/> event is fired.
        /// </summary>
        /// <param name="args">Event parameters.</param>
        /// <seealso cref="RecordCollapsing"/>
        /// <seealso cref="RecordCollapsingEventArgs"/>
        protected virtual void OnRecordCollapsing(RecordCollapsingEventArgs args)
        {
            // Like OnRecordExpanding, this method calls VerifyOperationIsAllowed first, so a
            // refused collapse is not handed to RaiseEventHelper. An override that skips the base
            // call stops the event from being raised at all.
            if (!this.VerifyOperationIsAllowed(args))
                return;

            this.RaiseEventHelper(args);
        }

        /// <summary>
        /// Internal entry point used by the rest of the grid. Callers build the args; this method
        /// only fills in the routing fields and hands off to the virtual method.
        /// </summary>
        internal void RaiseRecordCollapsing(RecordCollapsingEventArgs args)
        {
            // RoutedEvent and Source must be assigned before OnRecordCollapsing runs, because an
            // override or RaiseEventHelper receives only the args object and has no other way to
            // learn which event is being raised or from which grid.
            args.RoutedEvent = DataPresenterBase.RecordCollapsingEvent;
            args.Source = this;
            this.OnRecordCollapsing(args);
        }

        #endregion //RecordCollapsing Event

        #region RecordDeactivating Event

        /// <summary>
        /// Event fired before a record is deactivated.
        /// </summary>
        /// <remarks>
        /// <para class="body">
		/// This event is fired before the current <see cref="Record"/> is deactivated and should be
		/// used to provide the most fine-grained control over the deactivation of a Record.		
		/// </para>
		/// </remarks>
        /// <seealso cref="RecordDeactivatingEventArgs"/>

        public event EventHandler<RecordDeactivatingEventArgs> RecordDeactivating
        {
            // Both accessors forward to the routed-event store, so removing a handler here removes
            // it only from the routed path; handlers attached to RecordDeactivatingDirect are
            // managed separately as an ordinary CLR event.
            add { this.AddHandler(DataPresenterBase.RecordDeactivatingEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordDeactivatingEvent, value); }
        }

        /// <summary>
        /// Called before the <see cref="RecordDeactivating"/> event is invoked.
        /// </summary>
        /// <param name="args">Event parameters.</param>
        /// <seealso cref="RecordDeactivating"/>
        /// <seealso cref="RecordDeactivatingEventArgs"/>
        protected virtual void OnRecordDeactivating(RecordDeactivatingEventArgs args)
        {
            // The routed handlers run first and the direct CLR handlers run afterward with the
            // very same args instance. Anything a routed handler writes into the args is therefore
            // visible to the direct subscribers.
            this.RaiseEventHelper(args);
            // The field is null when nothing subscribed to RecordDeactivatingDirect, so the check
            // avoids a null invocation; the direct event fires only when the base implementation
            // runs, so an override that skips base silences both.
            if (this.RecordDeactivatingDirect != null)
                this.RecordDeactivatingDirect(this, args);
        }

        /// <summary>
        /// Raises the record deactivating event.
        /// </summary>
        /// <param name="args">Event parameters.</param>
        internal void RaiseRecordDeactivating(RecordDeactivatingEventArgs args)
        {
            // Called by the grid when the current record is about to lose activation; the args
            // arrive prepared by the caller and only RoutedEvent and Source are set here before
            // dispatch.
            args.RoutedEvent = DataPresenterBase.RecordDeactivatingEvent;
            args.Source = this;
            this.OnRecordDeactivating(args);
        }

        #endregion //RecordDeactivating Event

        #region RecordDeactivatingDirect Event

        /// <summary>
        /// Event invoked directly after the <see cref="RecordDeactivating"/> routed event has been raised.
        /// </summary>
        public event EventHandler<RecordDeactivatingEventArgs> RecordDeactivatingDirect;

        #endregion //RecordDeactivatingDirect Event

        #region RecordFilterChanged

        /// <summary>
        /// Event fired after one or more record filters have been changed.
        /// </summary>
        /// <remarks>
        /// <para class="body">
		/// The property <see cref="RecordFilterChangedEventArgs.RecordFilters"/>
		/// contains a collection of <see cref="RecordFilter"/> objects, each of which corresponds to
		/// a Record Filter that has been changed.
		/// </para>
        /// </remarks>
        /// <seealso cref="RecordFilter"/>
        /// <seealso cref="RecordFilterChangedEventArgs"/>

        public event EventHandler<RecordFilterChangedEventArgs> RecordFilterChanged
        {
            add { this.AddHandler(DataPresenterBase.RecordFilterChangedEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordFilterChangedEvent, value); }
        }

        /// <summary>
        /// Called when one or more record filters have been changed.
        /// </summary>
        /// <param name="args"><see cref="RecordFilterChangedEventArgs"/> for this event.</param>

        protected virtual void OnRecordFilterChanged(RecordFilterChangedEventArgs args)
        {
            // Plain pass-through to RaiseEventHelper; this "after" notification is not gated by
            // VerifyOperationIsAllowed, so it is raised whenever RaiseRecordFilterChanged is
            // called.
            this.RaiseEventHelper(args);
        }

        /// <summary>
        /// Used after the filters have actually been applied; apart from routing the event it also
        /// informs the async paging data source of the filter change.
        /// </summary>
        internal void RaiseRecordFilterChanged(RecordFilterChangedEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordFilterChangedEvent;
            args.Source = this;
            this.OnRecordFilterChanged(args);
            // The async paging follow-up is in the internal Raise method rather than the virtual
            // On method. It therefore runs even when a derived class overrides
            // OnRecordFilterChanged without calling base, and always after handlers have seen the
            // event.
            this.ProcessRecordFilterChangeForAsyncPagingDataSource();
        }

        #endregion //RecordFilterChanged

        #region RecordFilterChanging
        
        /// <summary>
        /// Event fired before one or more record filters are changed.
        /// </summary>
        /// <remarks>
        /// <para class="body">
		/// The property <see cref="RecordFilterChangingEventArgs.RecordFilters"/>
		/// contains a collection of <see cref="RecordFilter"/> objects, each of which corresponds to
		/// a Record Filter that is about to change.
		/// </para>
        /// <para class="body">
        /// This event, along with the <see cref="RecordFilterChanged"/> event, allows the caller to
        /// validate the <see cref="RecordFilter"/>, canceling the event if the Filter
		/// is not valid. 
        /// </para>
        /// </remarks>
        /// <seealso cref="RecordFilter"/>
        /// <seealso cref="RecordFilterChangingEventArgs"/>

        public event EventHandler<RecordFilterChangingEventArgs> RecordFilterChanging
        {
            add { this.AddHandler(DataPresenterBase.RecordFilterChangingEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordFilterChangingEvent, value); }
        }

        /// <summary>
        /// Called when one or more record filters are about to be changed.
        /// </summary>
        /// <param name="args"><see cref="RecordFilterChangingEventArgs"/> for this event.</param>
        protected virtual void OnRecordFilterChanging(RecordFilterChangingEventArgs args)
        {
            // When VerifyOperationIsAllowed returns false the method returns before
            // RaiseEventHelper, so no RecordFilterChanging handler sees the args. The same gate
            // guards deleting, expanding, fixed-location changes, sorting and opening the summary
            // selection control.
            if (!this.VerifyOperationIsAllowed(args))
                return;

            this.RaiseEventHelper(args);
        }

        /// <summary>
        /// Raised before filters are changed; the caller is expected to inspect the args afterward
        /// to decide whether to proceed, since this method itself returns nothing.
        /// </summary>
        internal void RaiseRecordFilterChanging(RecordFilterChangingEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordFilterChangingEvent;
            args.Source = this;
            this.OnRecordFilterChanging(args);
        }

        #endregion // RecordFilterChanging

        #region RecordFilterDropDownItemInitializing

        /// <summary>
        /// Event fired when an item in the record filter dropdown is being initialized.
        /// </summary>
        /// <seealso cref="RecordFilterDropDownItemInitializingEventArgs"/>


        public event EventHandler<RecordFilterDropDownItemInitializingEventArgs> RecordFilterDropDownItemInitializing
        {
            add { this.AddHandler(DataPresenterBase.RecordFilterDropDownItemInitializingEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordFilterDropDownItemInitializingEvent, value); }
        }

        /// <summary>
        /// Called when a <see cref="DataPresenterBase.RecordFilterDropDownItemInitializing"/> event needs to be raised.
        /// </summary>
        /// <param name="args">Event parameters.</param>

        protected virtual void OnRecordFilterDropDownItemInitializing(RecordFilterDropDownItemInitializingEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        /// <summary>
        /// Raised once per drop-down item as it is initialized; like the other drop-down events it
        /// goes through the same Raise, On and RaiseEventHelper chain with no permission check.
        /// </summary>
        internal void RaiseRecordFilterDropDownItemInitializing(RecordFilterDropDownItemInitializingEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordFilterDropDownItemInitializingEvent;
            args.Source = this;
            this.OnRecordFilterDropDownItemInitializing(args);
        }
        #endregion //RecordFilterDropDownItemInitializing

        #region RecordFilterDropDownOpening

        /// <summary>
        /// Event fired when the record filter dropdown is about to be opened.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Applications can use this event to perform initialization of the record filter dropdown 
        /// prior to displaying it.
        /// </para>
        /// </remarks>
        /// <seealso cref="RecordFilterDropDownPopulating"/>
        /// <seealso cref="RecordFilterDropDownOpeningEventArgs"/>
 
        public event EventHandler<RecordFilterDropDownOpeningEventArgs> RecordFilterDropDownOpening
        {
            add { this.AddHandler(DataPresenterBase.RecordFilterDropDownOpeningEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordFilterDropDownOpeningEvent, value); }
        }

        /// <summary>
        /// Called when a <see cref="RecordFilterDropDownOpening"/> event needs to be raised.
        /// </summary>
        /// <param name="args">Event parameters.</param>
        /// <seealso cref="RecordFilterDropDownOpeningEventArgs"/>

        protected virtual void OnRecordFilterDropDownOpening(RecordFilterDropDownOpeningEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        /// <summary>
        /// Raised before the filter drop-down opens; the related populating and populated events
        /// are raised by their own Raise methods, and this file does not enforce any order between
        /// them.
        /// </summary>
        internal void RaiseRecordFilterDropDownOpening(RecordFilterDropDownOpeningEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordFilterDropDownOpeningEvent;
            args.Source = this;
            this.OnRecordFilterDropDownOpening(args);
        }
        #endregion //RecordFilterDropDownOpening

        #region RecordFilterDropDownPopulating

        /// <summary>
        /// Event fired when the record filter dropdown is about to be populated.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Applications can use this event to perform runtime initialization of the dropdown 
        /// contents prior to displaying it.</para>
        /// </remarks>
        /// <seealso cref="RecordFilterDropDownOpening"/>
        /// <seealso cref="RecordFilterDropDownPopulatingEventArgs"/>


        public event EventHandler<RecordFilterDropDownPopulatingEventArgs> RecordFilterDropDownPopulating
        {
            add { this.AddHandler(DataPresenterBase.RecordFilterDropDownPopulatingEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordFilterDropDownPopulatingEvent, value); }
        }

        /// <summary>
        /// Called when a <see cref="RecordFilterDropDownPopulating"/> event needs to be raised.
        /// </summary>
        /// <param name="args">Event parameters.</param>
        /// <seealso cref="RecordFilterDropDownPopulatingEventArgs"/>

        protected virtual void OnRecordFilterDropDownPopulating(RecordFilterDropDownPopulatingEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        internal void RaiseRecordFilterDropDownPopulating(RecordFilterDropDownPopulatingEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordFilterDropDownPopulatingEvent;
            args.Source = this;
            this.OnRecordFilterDropDownPopulating(args);
        }
        #endregion //RecordFilterDropDownPopulating

        #region RecordFilterDropDownPopulated

        /// <summary>
        /// Event fired when the record filter dropdown has been populated.
        /// </summary>
        /// <seealso cref="RecordFilterDropDownPopulatedEventArgs"/>

        public event EventHandler<RecordFilterDropDownPopulatedEventArgs> RecordFilterDropDownPopulated
        {
            add { this.AddHandler(DataPresenterBase.RecordFilterDropDownPopulatedEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordFilterDropDownPopulatedEvent, value); }
        }

        /// <summary>
        /// Called when a <see cref="RecordFilterDropDownPopulated"/> event needs to be raised.
        /// </summary>
        /// <param name="args">Event parameters.</param>
        /// <seealso cref="RecordFilterDropDownPopulatedEventArgs"/>

        protected virtual void OnRecordFilterDropDownPopulated(RecordFilterDropDownPopulatedEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        internal void RaiseRecordFilterDropDownPopulated(RecordFilterDropDownPopulatedEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordFilterDropDownPopulatedEvent;
            args.Source = this;
            this.OnRecordFilterDropDownPopulated(args);
        }
        #endregion //RecordFilterDropDownPopulated

        #region RecordsDeleted Event

        /// <summary>
        /// Event fired after records have been deleted.
        /// </summary>
        /// <seealso cref="RecordsDeletedEventArgs"/>

        public event EventHandler<RecordsDeletedEventArgs> RecordsDeleted
        {
            add { this.AddHandler(DataPresenterBase.RecordsDeletedEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordsDeletedEvent, value); }
        }

        /// <summary>
        /// Called when one or more records have been deleted.
        /// </summary>
        /// <param name="args">Event parameters.</param>

        protected virtual void OnRecordsDeleted(RecordsDeletedEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        /// <summary>
        /// Raised after deletion has happened; it carries no permission gate, in contrast to
        /// RaiseRecordsDeleting.
        /// </summary>
        internal void RaiseRecordsDeleted(RecordsDeletedEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordsDeletedEvent;
            args.Source = this;
            this.OnRecordsDeleted(args);
        }
        #endregion //RecordsDeleted

        #region RecordsDeleting Event

        /// <summary>
        /// Event fired before records are deleted.
        /// </summary>
        /// <remarks>
        /// <para class="body">You can cancel this event to prevent records from being deleted.</para>
        /// </remarks>
        /// <seealso cref="RecordsDeletingEventArgs"/>

        public event EventHandler<RecordsDeletingEventArgs> RecordsDeleting
        {
            add { this.AddHandler(DataPresenterBase.RecordsDeletingEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordsDeletingEvent, value); }
        }

        /// <summary>
        /// Called before records are deleted.
        /// </summary>
        /// <param name="args">Event parameters.</param>

        protected virtual void OnRecordsDeleting(RecordsDeletingEventArgs args)
        {
            // Deletion is one of the gated operations. If VerifyOperationIsAllowed returns false,
            // RecordsDeleting handlers are not invoked for this args instance.
            if (!this.VerifyOperationIsAllowed(args))
                return;

            this.RaiseEventHelper(args);
        }

        /// <summary>
        /// Called before records are removed; the caller reads the args after this returns to
        /// decide whether the deletion goes ahead.
        /// </summary>
        internal void RaiseRecordsDeleting(RecordsDeletingEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordsDeletingEvent;
            args.Source = this;
            this.OnRecordsDeleting(args);
        }

        #endregion //RecordsDeleting Event

        #region RecordExpanded Event

        /// <summary>
        /// Event fired after a record has expanded.
        /// </summary>
        /// <remarks>
        /// <para class="body">This event provides a simple single notification for a record expanding. See <see cref="RecordExpandedEventArgs.Record"/> for details on obtaining the record that just expanded.</para>
        /// </remarks>
        /// <seealso cref="RecordExpandedEventArgs"/>

        public event EventHandler<RecordExpandedEventArgs> RecordExpanded
        {
            add { this.AddHandler(DataPresenterBase.RecordExpandedEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordExpandedEvent, value); }
        }

        /// <summary>
        /// Called after a record has expanded.
        /// </summary>
        /// <param name="args">Event parameters.</param>
        /// <seealso cref="RecordExpanded"/>
        /// <seealso cref="RecordExpandedEventArgs"/>
        protected virtual void OnRecordExpanded(RecordExpandedEventArgs args)
        {
            // The "after" expansion notification is never gated, so it is raised for every
            // expansion the grid reports, whether or not the expanding event was raised or
            // verified.
            this.RaiseEventHelper(args);
        }

        internal void RaiseRecordExpanded(RecordExpandedEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordExpandedEvent;
            args.Source = this;
            this.OnRecordExpanded(args);
        }

        #endregion //RecordExpanded Event

        #region RecordExpanding Event

        /// <summary>
        /// Event fired when a record is about to expand.
        /// </summary>
        /// <remarks>
        /// <para class="body">This event provides an advanced level of notification for a record that is expanding. See <see cref="RecordExpandingEventArgs"/> for additional details.</para>
        /// </remarks>
        /// <seealso cref="RecordExpandingEventArgs"/>

        public event EventHandler<RecordExpandingEventArgs> RecordExpanding
        {
            add { this.AddHandler(DataPresenterBase.RecordExpandingEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordExpandingEvent, value); }
        }

        /// <summary>
        /// Called before the <see cref="RecordExpanding"/> event is raised.
        /// </summary>
        /// <param name="args">Event parameters.</param>
        /// <seealso cref="RecordExpanding"/>
        /// <seealso cref="RecordExpandingEventArgs"/>
        protected virtual void OnRecordExpanding(RecordExpandingEventArgs args)
        {
            // Expanding is gated by VerifyOperationIsAllowed, as is OnRecordCollapsing.
            // An operation refused by the verifier therefore produces no RecordExpanding
            // notification.
            if (!this.VerifyOperationIsAllowed(args))
                return;

            this.RaiseEventHelper(args);
        }

        internal void RaiseRecordExpanding(RecordExpandingEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordExpandingEvent;
            args.Source = this;
            this.OnRecordExpanding(args);
        }

        #endregion //RecordExpanding Event

        #region RecordFixedLocationChanged

        /// <summary>
        /// Event fired after the <see cref="Record"/>'s <see cref="FixedRecordLocation"/> has changed.
        /// </summary>
        /// <seealso cref="FixedRecordLocation"/>
        /// <seealso cref="RecordFixedLocationChangedEventArgs"/>
        
        public event EventHandler<RecordFixedLocationChangedEventArgs> RecordFixedLocationChanged
        {
            add { this.AddHandler(DataPresenterBase.RecordFixedLocationChangedEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordFixedLocationChangedEvent, value); }
        }

        /// <summary>
        /// Called after one or more records has been moved to a new fixed location.
        /// </summary>
        /// <param name="args">Event parameters.</param>

        protected virtual void OnRecordFixedLocationChanged(RecordFixedLocationChangedEventArgs args)
        {
            // Ungated "after" notification for fixed-location changes; raised once per call
            // regardless of how many records moved.
            this.RaiseEventHelper(args);
        }

        internal void RaiseRecordFixedLocationChanged(RecordFixedLocationChangedEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordFixedLocationChangedEvent;
            args.Source = this;
            this.OnRecordFixedLocationChanged(args);
        }
        #endregion //RecordFixedLocationChanged

        #region RecordFixedLocationChanging

        /// <summary>
        /// Event fired before the record's <see cref="FixedRecordLocation"/> value is changed.
        /// </summary>
        /// <seealso cref="FixedRecordLocation"/>
        /// <seealso cref="RecordFixedLocationChangingEventArgs"/>

        public event EventHandler<RecordFixedLocationChangingEventArgs> RecordFixedLocationChanging
        {
            add { this.AddHandler(DataPresenterBase.RecordFixedLocationChangingEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordFixedLocationChangingEvent, value); }
        }

        /// <summary>
        /// Called before one or more records is moved to a new fixed location.
        /// </summary>
        /// <param name="args">Event parameters.</param>
        protected virtual void OnRecordFixedLocationChanging(RecordFixedLocationChangingEventArgs args)
        {
            // Moving records to a fixed location is gated. When the verifier refuses, handlers
            // never see the args and the method returns quietly.
            if (!this.VerifyOperationIsAllowed(args))
                return;

            this.RaiseEventHelper(args);
        }

        internal void RaiseRecordFixedLocationChanging(RecordFixedLocationChangingEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordFixedLocationChangingEvent;
            args.Source = this;
            this.OnRecordFixedLocationChanging(args);
        }
        #endregion //RecordFixedLocationChanging

        #region RecordsInViewChanged

        /// <summary>
        /// Event fired when the visible records in view have changed.
        /// </summary>
        /// <remarks>
        /// <para class="body">
		/// This event is fired when the <see cref="Record"/>s in view have changed
		/// due to scrolling or the addition / removal of <see cref="Record"/>s via adding,
		/// deleting, expanding or collapsing.
		/// </para>
        /// </remarks>
        /// <seealso cref="RecordsInViewChangedEventArgs"/>

        public event EventHandler<RecordsInViewChangedEventArgs> RecordsInViewChanged
        {
            add { this.AddHandler(DataPresenterBase.RecordsInViewChangedEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordsInViewChangedEvent, value); }
        }

        /// <summary>
        /// Called when the visible records in view have changed.
        /// </summary>
        /// <param name="args">Event parameters.</param>
        protected virtual void OnRecordsInViewChanged(RecordsInViewChangedEventArgs args)
        {
            // Three steps in a fixed order. First the routed event reaches its handlers. Then
            // RecordsInViewChangedDirect subscribers receive the same args. Finally, only for an
            // async paging data source, the pending-data watcher is told that the visible records
            // changed.
            this.RaiseEventHelper(args);

            if (this.RecordsInViewChangedDirect != null)
                this.RecordsInViewChangedDirect(this, args);

            // The watcher is obtained through GetAsyncDataPendingWatcher at this point rather than
            // held in a field here, and it is touched only while IsDataSourceAsyncPaging is true.
            if (this.IsDataSourceAsyncPaging)
                this.GetAsyncDataPendingWatcher().RecordsInViewChanged();
        }

        /// <summary>
        /// Dispatcher callback for a deferred records-in-view notification; the object-in,
        /// object-out signature matches a posted operation, and the return value is always null.
        /// </summary>
        private object ProcessPostedRecordsInViewChanged(object param)
        {
            // The parameter carries the scroll version captured when the notification was posted;
            // a non-int parameter skips the version logic and still raises the event.
            if (param is int)
            {
                int scrollVersion = (int)param;

                // The version is bumped only if nothing changed it since posting. For example,
                // posted with 7 and ScrollVersion still 7 makes it 8. If ScrollVersion had already
                // moved to 8 in the meantime, it stays 8 and only the event is raised.
                if (scrollVersion == this.ScrollVersion)
                    this.ScrollVersion++;
            }

            // The pending-operation field is cleared before raising, so a handler that causes
            // another records-in-view change can post a fresh operation instead of finding the old
            // one still recorded.
            _postRecordsInViewChangedOperation = null;

            this.RaiseRecordsInViewChanged(new RecordsInViewChangedEventArgs());

            return null;
        }

        /// <summary>
        /// Synchronous path; ProcessPostedRecordsInViewChanged ends here as well, so the direct and
        /// async paging follow-ups in OnRecordsInViewChanged run for both the posted and immediate
        /// cases.
        /// </summary>
        internal void RaiseRecordsInViewChanged(RecordsInViewChangedEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordsInViewChangedEvent;
            args.Source = this;
            this.OnRecordsInViewChanged(args);
        }
        #endregion //RecordsInViewChanged

        #region RecordsInViewChangedDirect

        /// <summary>
        /// Event invoked directly after the <see cref="RecordsInViewChanged"/> routed event has been raised.
        /// </summary>
        /// <seealso cref="RecordsInViewChangedEventArgs"/>
        /// <seealso cref="RecordsInViewChanged"/>
        public event EventHandler<RecordsInViewChangedEventArgs> RecordsInViewChangedDirect;

        #endregion //RecordsInViewChangedDirect

        #region RecordUpdateCanceling

        /// <summary>
        /// Event fired when the updating of a record's cells is about to be canceled.
        /// </summary>
        /// <seealso cref="RecordUpdateCanceled"/>
        /// <seealso cref="RecordUpdateCancelingEventArgs"/>

        public event EventHandler<RecordUpdateCancelingEventArgs> RecordUpdateCanceling
        {
            add { this.AddHandler(DataPresenterBase.RecordUpdateCancelingEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordUpdateCancelingEvent, value); }
        }

        /// <summary>
        /// Called before updating of a record's cells is canceled.
        /// </summary>
        /// <param name="args">Event parameters.</param>

        protected virtual void OnRecordUpdateCanceling(RecordUpdateCancelingEventArgs args)
        {
            // Ungated, in contrast to the other "before" operations such as sorting and deleting:
            // canceling an update always reaches the handlers.
            this.RaiseEventHelper(args);
        }

        internal void RaiseRecordUpdateCanceling(RecordUpdateCancelingEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordUpdateCancelingEvent;
            args.Source = this;
            this.OnRecordUpdateCanceling(args);
        }

        #endregion //RecordUpdateCanceling

        #region RecordUpdateCanceled

        /// <summary>
        /// Event fired after updating of a record's cells has been canceled.
        /// </summary>
        /// <seealso cref="RecordUpdateCanceling"/>
        /// <seealso cref="RecordUpdateCanceledEventArgs"/>

        public event EventHandler<RecordUpdateCanceledEventArgs> RecordUpdateCanceled
        {
            add { this.AddHandler(DataPresenterBase.RecordUpdateCanceledEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordUpdateCanceledEvent, value); }
        }

        /// <summary>
        /// Called after updating of a record's cells has been canceled.
        /// </summary>
        /// <param name="args">Event parameters.</param>

        protected virtual void OnRecordUpdateCanceled(RecordUpdateCanceledEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        internal void RaiseRecordUpdateCanceled(RecordUpdateCanceledEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordUpdateCanceledEvent;
            args.Source = this;
            this.OnRecordUpdateCanceled(args);
        }

        #endregion //RecordUpdateCanceled

        #region RecordUpdating

        /// <summary>
        /// Event fired before a record's cells are updated.
        /// </summary>
        /// <seealso cref="RecordUpdated"/>
        /// <seealso cref="RecordUpdatingEventArgs"/>
        
        public event EventHandler<RecordUpdatingEventArgs> RecordUpdating
        {
            add { this.AddHandler(DataPresenterBase.RecordUpdatingEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordUpdatingEvent, value); }
        }

        /// <summary>
        /// Called when a record's cells are about to be updated.
        /// </summary>
        /// <param name="args">Event parameters.</param>

        protected virtual void OnRecordUpdating(RecordUpdatingEventArgs args)
        {
            // Record updating is not passed through VerifyOperationIsAllowed, so every
            // RaiseRecordUpdating call reaches RaiseEventHelper.
            this.RaiseEventHelper(args);
        }

        internal void RaiseRecordUpdating(RecordUpdatingEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordUpdatingEvent;
            args.Source = this;
            this.OnRecordUpdating(args);
        }

        #endregion //RecordUpdating

        #region RecordUpdated

        /// <summary>
        /// Event fired after a record's cells have been updated.
        /// </summary>
        /// <seealso cref="RecordUpdating"/>
        /// <seealso cref="RecordUpdatedEventArgs"/>

        public event EventHandler<RecordUpdatedEventArgs> RecordUpdated
        {
            add { this.AddHandler(DataPresenterBase.RecordUpdatedEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.RecordUpdatedEvent, value); }
        }

        /// <summary>
        /// Called when a record's cells has been updated.
        /// </summary>
        /// <param name="args">Event parameters.</param>

        protected virtual void OnRecordUpdated(RecordUpdatedEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        internal void RaiseRecordUpdated(RecordUpdatedEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.RecordUpdatedEvent;
            args.Source = this;
            this.OnRecordUpdated(args);
        }
        #endregion //RecordUpdated

        #region SelectedItemsChanged

        /// <summary>
        /// Event fired after the <see cref="DataPresenterBase.SelectedItems"/> collection has been changed.
        /// </summary>
        /// <remarks>
        /// <para class="body">The event indicates that the selected collection has been changed via user interaction or programmatically and provides information (via <see cref="SelectedItemsChangedEventArgs.Type"/>) that specifies what type of item has been changed.</para>
        /// </remarks>
        /// <seealso cref="SelectedItemsChangedEventArgs"/>
        /// <seealso cref="SelectedItemsChangedEventArgs.Type"/>
        /// <seealso cref="SelectedItemsChanging"/>

        public event EventHandler<SelectedItemsChangedEventArgs> SelectedItemsChanged
        {
            add { this.AddHandler(DataPresenterBase.SelectedItemsChangedEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.SelectedItemsChangedEvent, value); }
        }

        /// <summary>
        /// Called after the <see cref="DataPresenterBase.SelectedItems"/> collection has been changed.
        /// </summary>
        /// <param name="args">Event parameters.</param>

        protected virtual void OnSelectedItemsChanged(SelectedItemsChangedEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        /// <summary>
        /// Coalesces selection-change notifications into one deferred event. The first call records
        /// the item type and posts ProcessSelectedItemsChanged. Any later call before it runs is
        /// dropped, including one with a different type. For example, cells then records within one
        /// dispatcher turn yields a single event reporting cells.
        /// </summary>
        internal void RaiseSelectedItemsChangedAsync(Type type)
        {
            // A non-null pending type means a notification is already queued or not yet delivered;
            // returning here keeps the queue to at most one outstanding operation.
            if (_selectedItemsChangePending != null)
                return;

            _selectedItemsChangePending = type;

            // Posted at Normal priority, so the event fires after the current call stack unwinds
            // and after earlier Normal-priority work, not inline with the selection change.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new GridUtilities.MethodDelegate(this.ProcessSelectedItemsChanged));
        }

        /// <summary>
        /// Runs from the dispatcher. It also works as a flush: calling it directly delivers a
        /// pending notification immediately and leaves nothing for the queued call to do.
        /// </summary>
        internal void ProcessSelectedItemsChanged()
        {
            // Null means RaiseSelectedItemsChanged already ran, either synchronously or via an
            // earlier flush, and cleared the pending type, so the queued operation does nothing.
            if (_selectedItemsChangePending == null)
                return;

            this.RaiseSelectedItemsChanged(new SelectedItemsChangedEventArgs(_selectedItemsChangePending));
        }

        internal void RaiseSelectedItemsChanged(SelectedItemsChangedEventArgs args)
        {
            // Clearing first ensures a later queued ProcessSelectedItemsChanged finds nothing
            // pending, even when this method was entered synchronously rather than from the
            // dispatcher, and lets handlers queue a new notification.
            _selectedItemsChangePending = null;
            // SetSelectedDataItemsInternal runs before the event is routed, so handlers run only
            // after the data-item side of the selection has been refreshed.
            this.SetSelectedDataItemsInternal();

            args.RoutedEvent = DataPresenterBase.SelectedItemsChangedEvent;
            args.Source = this;
            this.OnSelectedItemsChanged(args);

            // After handlers run, the current panel is notified only if it implements IViewPanel;
            // with no panel, or one of another type, this step is skipped.
            IViewPanel panel = this.CurrentPanel as IViewPanel;

            if (null != panel)
            {
                panel.OnSelectedItemsChanged();
            }
        }

        #endregion //SelectedItemsChanged

        #region SelectedItemsChanging

        /// <summary>
        /// Event fired before the <see cref="DataPresenterBase.SelectedItems"/> collection is changed.
        /// </summary>
        /// <remarks>
        /// <para class="body">The event notifies user when the selected collection is about to be changed via user interaction or programmatically.</para>
        /// </remarks>
        /// <seealso cref="SelectedItemsChangingEventArgs"/>
        /// <seealso cref="SelectedItemsChanged"/>

        public event EventHandler<SelectedItemsChangingEventArgs> SelectedItemsChanging
        {
            add { this.AddHandler(DataPresenterBase.SelectedItemsChangingEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.SelectedItemsChangingEvent, value); }
        }

        /// <summary>
        /// Called before the <see cref="DataPresenterBase.SelectedItems"/> collection is changed.
        /// </summary>
        /// <param name="args">Event parameters.</param>

        protected virtual void OnSelectedItemsChanging(SelectedItemsChangingEventArgs args)
        {
            this.RaiseEventHelper(args);
        }

        internal void RaiseSelectedItemsChanging(SelectedItemsChangingEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.SelectedItemsChangingEvent;
            args.Source = this;
            this.OnSelectedItemsChanging(args);
        }

        #endregion //SelectedItemsChanging

        #region Sorting Event

        /// <summary>
        /// Event fired before sorting.
        /// </summary>
        /// <remarks>
        /// <para class="body">This event is fired before sorting, providing the opportunity to cancel the operation.</para>
        /// </remarks>
        /// <seealso cref="SortingEventArgs"/>

        public event EventHandler<SortingEventArgs> Sorting
        {
            add { this.AddHandler(DataPresenterBase.SortingEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.SortingEvent, value); }
        }

        /// <summary>
        /// Called before sorting.
        /// </summary>
        /// <param name="args">Event parameters.</param>

        protected virtual void OnSorting(SortingEventArgs args)
        {
            // Sorting is gated. A refused operation never reaches Sorting handlers, and the caller
            // sees the args exactly as it built them.
            if (!this.VerifyOperationIsAllowed(args))
                return;

            this.RaiseEventHelper(args);
        }

        internal void RaiseSorting(SortingEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.SortingEvent;
            args.Source = this;
            this.OnSorting(args);
        }

        #endregion //Sorting Event

        #region Sorted Event

        /// <summary>
        /// Event fired after sorting.
        /// </summary>
        /// <seealso cref="SortedEventArgs"/>

        public event EventHandler<SortedEventArgs> Sorted
        {
            add { this.AddHandler(DataPresenterBase.SortedEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.SortedEvent, value); }
        }

        /// <summary>
        /// Called after records have been sorted.
        /// </summary>
        /// <param name="args">Event parameters.</param>

        protected virtual void OnSorted(SortedEventArgs args)
        {
            // Ungated "after" notification for sorting, raised whenever RaiseSorted is called.
            this.RaiseEventHelper(args);
        }

        internal void RaiseSorted(SortedEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.SortedEvent;
            args.Source = this;
            this.OnSorted(args);
        }
        #endregion //Sorted

        #region SummaryResultChanged

        /// <summary>
        /// Event fired when a summary value has changed since the result was last calculated for the summary.
        /// </summary>
        /// <remarks>
        /// <para class="body">This event will be raised when data changes that affect summary values are made. </para>
        /// </remarks>
        /// <seealso cref="SummaryResultChangedEventArgs"/>
        
        public event EventHandler<SummaryResultChangedEventArgs> SummaryResultChanged
        {
            add { this.AddHandler(DataPresenterBase.SummaryResultChangedEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.SummaryResultChangedEvent, value); }
        }

        /// <summary>
        /// Called when a summary value has changed since the result was last calculated for the summary.
        /// </summary>
        /// <param name="args">Event parameters.</param>

        protected virtual void OnSummaryResultChanged(SummaryResultChangedEventArgs args)
        {
            // Raised whenever the grid reports a changed summary result; there is no gate and no
            // coalescing here, so each call produces one event.
            this.RaiseEventHelper(args);
        }

        internal void RaiseSummaryResultChanged(SummaryResultChangedEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.SummaryResultChangedEvent;
            args.Source = this;
            this.OnSummaryResultChanged(args);
        }
        #endregion //SummaryResultChanged

        #region SummarySelectionControlClosed

        /// <summary>
        /// Event fired after a Summary Selection control has closed.
        /// </summary>
        /// <remarks>
        /// <para class="body">This event will be raised after a SummarySelectionControl is closed. A SummarySelectionControl is the dropdown where users can choose which summaries to associate with a field.
        /// </para>
        /// </remarks>
        /// <seealso cref="SummarySelectionControlClosedEventArgs"/>

        public event EventHandler<SummarySelectionControlClosedEventArgs> SummarySelectionControlClosed
        {
            add { this.AddHandler(DataPresenterBase.SummarySelectionControlClosedEvent, value); } 
            remove { this.RemoveHandler(DataPresenterBase.SummarySelectionControlClosedEvent, value); }
        }

        /// <summary>
        /// Called after a SummarySelectionControl has closed.
        /// </summary>
        /// <param name="args">Event parameters.</param>

        protected virtual void OnSummarySelectionControlClosed(SummarySelectionControlClosedEventArgs args)
        {
            // Ungated notification raised after the summary selection control has closed.
            this.RaiseEventHelper(args);
        }

        internal void RaiseSummarySelectionControlClosed(SummarySelectionControlClosedEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.SummarySelectionControlClosedEvent;
            args.Source = this;
            this.OnSummarySelectionControlClosed(args);
        }
        #endregion //SummarySelectionControlClosed

        #region SummarySelectionControlOpening

        /// <summary>
        /// Event fired before a Summary Selection control opens.
        /// </summary>
        /// <remarks>
        /// <para class="body">This event will be raised before a SummarySelectionControl is opened. A SummarySelectionControl is the dropdown where users can choose which summaries to associate with a field.
        /// </para>
        /// </remarks>
        /// <seealso cref="SummarySelectionControlOpeningEventArgs"/>

        public event EventHandler<SummarySelectionControlOpeningEventArgs> SummarySelectionControlOpening
        {
            add { this.AddHandler(DataPresenterBase.SummarySelectionControlOpeningEvent, value); }
            remove { this.RemoveHandler(DataPresenterBase.SummarySelectionControlOpeningEvent, value); }
        }

        /// <summary>
        /// Called before a SummarySelectionControl opens.
        /// </summary>
        /// <param name="args">Event parameters.</param>

        protected virtual void OnSummarySelectionControlOpening(SummarySelectionControlOpeningEventArgs args)
        {
            // Opening the summary selection control is gated like the other cancelable operations;
            // a refused open produces no SummarySelectionControlOpening event.
            if (!this.VerifyOperationIsAllowed(args))
                return;

            this.RaiseEventHelper(args);
        }

        internal void RaiseSummarySelectionControlOpening(SummarySelectionControlOpeningEventArgs args)
        {
            args.RoutedEvent = DataPresenterBase.SummarySelectionControlOpeningEvent;
            args.Source = this;
            this.OnSummarySelectionControlOpening(args);
        }
        #endregion //SummarySelectionControlOpening

        #endregion //Events

        #region Methods

        #region Internal Methods

        #region CoerceActiveDataItem

        
        /// <summary>
        /// Coerce callback for ActiveDataItemProperty. The stored value is whatever
        /// SynchDataItemValue returns, so assigning an item that cannot be matched to a record can
        /// be replaced by the current active record's item.
        /// </summary>
        private static object CoerceActiveDataItem(DependencyObject target, object value)
        {
            DataPresenterBase grid = target as DataPresenterBase;

            return grid.SynchDataItemValue(value);
        }

        #endregion //CoerceActiveDataItem	

        #region OnActiveDataItemChanged

        
        /// <summary>
        /// Change callback that runs the synchronization again with the final value; its return
        /// value is ignored because the property has already been stored.
        /// </summary>
        private static void OnActiveDataItemChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            DataPresenterBase grid = (DataPresenterBase)dependencyObject;

            grid.SynchDataItemValue(e.NewValue);
        }
        #endregion //OnActiveDataItemChanged

        #region SynchDataItemValue

        /// <summary>
        /// Applies an item that was held back earlier because no data source or records were
        /// available; callers use it once the grid is ready, and it does nothing when nothing is
        /// pending.
        /// </summary>
        internal void SynchDataItemValue()
        {
            if (null != _pendingActiveDataItem)
            {
                // The field is cleared before the recursive call, because the call may find the
                // grid still not ready and store the item as pending again; clearing afterward
                // would lose that new pending value.
                object pendingDataItem = _pendingActiveDataItem;
                _pendingActiveDataItem = null;
                this.SynchDataItemValue(pendingDataItem);
            }
        }

        /// <summary>
        /// Resolves a requested data item to a record and makes that record active. The result is
        /// the item the active record actually holds, which is what the ActiveDataItem property
        /// ends up storing.
        /// </summary>
        private object SynchDataItemValue(object value)
        {
            // Without a data source no record can be found, so the item is parked in
            // _pendingActiveDataItem and returned unchanged, to be applied later by the
            // parameterless overload.
            if (null != value && this.DataSource == null)
            {
                _pendingActiveDataItem = value;
                return value;
            }

            DataRecord record = this.ActiveRecord as DataRecord;

            // A null request clears the active record only if it is a DataRecord with a data item;
            // otherwise null is returned at once with no change. After clearing, the result is
            // whatever record remains active afterward.
            if (null == value)
            {
                if (null != record && null != record.DataItem)
                    this.ActiveRecord = null;
                else
                    return value;
            }
            else 
            if (null != record && record.DataItemForComparison != null &&
                this.DataItemEqualityComparerResolved.Equals(
                record.DataItemForComparison, DataBindingUtilities.GetObjectForComparison(value)))
            {
                // The active record already holds an equal item, compared through
                // DataItemEqualityComparerResolved on the comparison forms of both objects. The
                // requested value is returned as is and ActiveRecord is not reassigned.
                return value;
            }
            else
            {
                // Looks up the record for the item through GetRecordFromDataItem with true as the
                // second argument; a null result is handled next depending on whether the record
                // manager is ready.
                record = this.GetRecordFromDataItem(value, true);
                if (null == record)
                {
                    // the view may not be ready yet so keep the item pending until it is
					if (this.RecordManager.DataSource == null || this.RecordManager.IsResetPending)
					{
						// Kept pending only when the record manager has no data source or a reset
						// is pending. If it is ready and still no record is found, nothing is
						// parked and the method falls through to return the current active
						// record's item.
						_pendingActiveDataItem = value;
						return value;
					}
                }
                // Activation happens only for a found record that is not already active, which
                // avoids a redundant ActiveRecord assignment and its change callbacks.
                if (null != record && record != this.ActiveRecord)
                {
                    // Ancestors are expanded before activation so that the newly active record is
                    // not left hidden under a collapsed parent.
                    record.EnsureAncestorsAreExpanded();
                    this.ActiveRecord = record;
                }
            }

            // we should always sync the activedataitem with the one from the record
            record = this.ActiveRecord as DataRecord;

            // Worked case: the active record holds item A, a request for item B finds no record,
            // and the manager is ready. ActiveRecord is unchanged and A is returned, so
            // ActiveDataItem keeps A. With no DataRecord active, the result is null.
            if (null != record)
                return record.DataItem;

            return null;
        }

        #endregion //SynchDataItemValue	

        #region ActiveDataItem

        /// <summary>
        /// Returns or sets the data item that is active in the grid.
        /// </summary>
        /// <seealso cref="ActiveRecord"/>
        /// <seealso cref="ActiveDataItemProperty"/>
        /// <seealso cref="SelectedDataItems"/>

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public object ActiveDataItem
        {
            // Reads the stored value, which the coerce callback has already reconciled with the
            // active record, rather than reading ActiveRecord directly.
            get { return this.GetValue(DataPresenterBase.ActiveDataItemProperty); }
            set { this.SetValue(DataPresenterBase.ActiveDataItemProperty, value); }
        }
        #endregion // ActiveDataItem

        #region OnActiveCellChangedCallback
        /// <summary>
        /// Change callback for ActiveCellProperty. It handles only the case where the property
        /// became null because its local value was removed, not because null was assigned.
        /// </summary>
        private static void OnActiveCellChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            DataPresenterBase grid = (DataPresenterBase)dependencyObject;
            // When the active cell is null, the grid will need to reset the active cell to the last active cell.
            Cell newActiveCell = (Cell)e.NewValue;
            // ReadLocalValue returning UnsetValue means no local value remains, for example after
            // ClearValue. A null assigned locally is not treated this way and is left to the
            // coerce callback.
            if (newActiveCell == null && grid.ReadLocalValue(ActiveCellProperty) == DependencyProperty.UnsetValue)
            {

                // Runs the coerce logic by hand with null so that _activeCell reflects what
                // SetActiveCell does for a null request before deciding what to restore.
                DataPresenterBase.OnCoerceActiveCell(grid, null);
                if (grid._activeCell != null)
                {
                    // Writing the surviving cell back gives the property a local value again, so
                    // after a ClearValue the property shows the cell the grid still considers
                    // active rather than staying null.
                    grid.ActiveCell = grid._activeCell;
                }
            }
        }
        #endregion // OnActiveCellChangedCallback

        #region OnCoerceActiveCell
        /// <summary>
        /// Coerce callback for ActiveCellProperty. The field _activeCell is the real state, and the
        /// returned value is whatever that field holds after SetActiveCell, so a request that
        /// SetActiveCell does not apply leaves the previous cell as the property value.
        /// </summary>
        private static object OnCoerceActiveCell(DependencyObject target, object value)
        {
            DataPresenterBase grid = target as DataPresenterBase;

            if (grid != null)
            {
                // If the value is null, and the grid is in the process of clearing the active cell
                // (e.g. after setting the _activeCell to null), then the _activeCell must be set to null
                // otherwise it will revert back to the previous active cell.
                if (value == null && grid._clearingActiveCell == true)
                {
                    // With _clearingActiveCell set, a null request empties the field directly and
                    // skips SetActiveCell, so the cell is not restored by the usual path.
                    grid._activeCell = null;
                    return null;
                }

                // Save the old active cell while the new one is being set.
                //
                grid._cachedLastActiveCell = grid._activeCell;

                // _cachedLastActiveCell holds the previous cell only for the duration of this call
                // and is cleared right after, so it is non-null only while SetActiveCell and
                // anything it triggers are running.
                grid.SetActiveCell(value as Cell);

                // Clear the cached last active cell since the SetActiveCell has finished now.
                //
                grid._cachedLastActiveCell = null;

                // Returning the field rather than value keeps the dependency property and
                // _activeCell equal after every coercion.
                return grid._activeCell;
            }

            return null;
        }
        #endregion // OnCoerceActiveCell

        #region ActiveCell
        /// <summary>
        /// Returns or sets the active cell. 
        /// </summary>
        /// <seealso cref="ActiveCellProperty"/>
        /// <seealso cref="ActiveRecord"/>
        /// <seealso cref="SelectedCells"/>

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Cell ActiveCell
        {
            get
            {
                // The getter runs VerifyActiveRecordNotDeleted and then returns the field, not
                // GetValue, so reading the property can trigger that verification on each access.
                this.VerifyActiveRecordNotDeleted();

                return this._activeCell;
            }
            // The setter goes through SetValue so coercion and change callbacks run; assigning
            // _activeCell directly would bypass them and leave the property out of step.
            set { this.SetValue(DataPresenterBase.ActiveCellProperty, value); }
        }

        #endregion // ActiveCell

        #region OnActiveRecordChangedCallback
        /// <summary>
        /// Change callback for ActiveRecordProperty. It restores the grid's record after a
        /// ClearValue, mirrors the record's data item into ActiveDataItem, and then clears any
        /// pending active record presenter.
        /// </summary>
        private static void OnActiveRecordChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            DataPresenterBase grid = (DataPresenterBase)dependencyObject;
            // When the active record is null, the grid will need to reset the active record to the last active record.
            Record newActiveRecord = (Record)e.NewValue;
            // Same rule as for the active cell: only a removed local value triggers the restore,
            // while an explicit null assignment is left to OnCoerceActiveRecord.
            if (newActiveRecord == null && grid.ReadLocalValue(ActiveRecordProperty) == DependencyProperty.UnsetValue)
            {
                DataPresenterBase.OnCoerceActiveRecord(grid, null);
                if (grid._activeRecord != null)
                {
                    grid.ActiveRecord = grid._activeRecord;
                }
            }

            // ActiveDataItem becomes null when the active record is not a DataRecord, and
            // otherwise takes its DataItem. The != test compares references, so the write happens
            // only when the stored object differs, and each write runs CoerceActiveDataItem.
            DataRecord dataRecord = grid.ActiveRecord as DataRecord;
            if (dataRecord == null)
                grid.ActiveDataItem = null;
            else if (grid.ActiveDataItem != dataRecord.DataItem)
                grid.ActiveDataItem = dataRecord.DataItem;
            
            // Runs on every active record change, including restores and null, after
            // ActiveDataItem has been updated.
            grid.ClearPendingActiveRecordPresenter();
        }

        #endregion // OnActiveRecordChangedCallback
        
        #region OnCoerceActiveRecord
        /// <summary>
        /// Coerce callback for ActiveRecordProperty. A value that is not a Record becomes null
        /// through the as cast, and the result is whatever _activeRecord holds after
        /// SetActiveRecord.
        /// </summary>
        private static object OnCoerceActiveRecord(DependencyObject target, object value)
        {
            DataPresenterBase grid = target as DataPresenterBase;

            if (grid != null)
            {
                // The true argument is passed on every coercion; the returned field, not the
                // requested value, becomes the property value, so a change that SetActiveRecord
                // does not apply keeps the old record.
                grid.SetActiveRecord(value as Record, true);

                return grid._activeRecord;
            }

            return null;
        }
        #endregion // OnCoerceActiveRecord

        #region ActiveRecord

        /// <summary>
        /// Returns or sets the active record. 
        /// </summary>
        /// <seealso cref="ActiveRecordProperty"/>
        /// <seealso cref="ActiveCell"/>
        /// <seealso cref="SelectedRecords"/>

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Record ActiveRecord
        {
            get
            {
                // Like ActiveCell, this getter runs VerifyActiveRecordNotDeleted before returning
                // the field, so every read of ActiveRecord may do that extra work.
                this.VerifyActiveRecordNotDeleted();

                return this._activeRecord;
            }
            set { this.SetValue(DataPresenterBase.ActiveRecordProperty, value); }
        }

        /// <summary>
        /// Returns _activeRecord without calling VerifyActiveRecordNotDeleted, for internal code
        /// that needs the raw field.
        /// </summary>
        internal Record ActiveRecordInternal
        {
            get
            {
                return this._activeRecord;
            }
        }

        #endregion // ActiveRecord

        #region OnAutoFitChanged

        
        /// <summary>
        /// Change callback for AutoFitProperty. It refreshes the cached value and the
        /// layout-related state that depends on it.
        /// </summary>
        private static void OnAutoFitChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            DataPresenterBase grid = target as DataPresenterBase;

            if (null != grid)
            {
                bool? newValue = (bool?)e.NewValue;
                // Null is a valid value meaning neither true nor false was chosen, and it is
                // cached as is; the getter relies on this field being updated here.
                grid._cachedAutoFit = newValue;
                // Scroll bar visibility is updated immediately, while the generated styles are
                // invalidated asynchronously with true passed to InvalidateGeneratedStylesAsync.
                grid.UpdateScrollBarVisibility();
                grid.InvalidateGeneratedStylesAsync(true);
            }
        }
        #endregion //OnAutoFitChanged	

        #region AutoFit
        /// <summary>
        /// Returns or sets a value that indicates whether autofit is on.
        /// </summary>
        /// <seealso cref="AutoFitProperty"/>
        [TypeConverter(typeof(Infragistics.Windows.Helpers.NullableConverter<bool>))]
        [Bindable(true)]
        public bool? AutoFit
        {
            // Reads _cachedAutoFit instead of calling GetValue. The field changes only in
            // OnAutoFitChanged, so the getter returns the last value that raised a property
            // change.
            get
            {
                return this._cachedAutoFit;
            }

            set
            {
                // Setting the same value again raises no change callback, so neither the scroll
                // bars nor the generated styles are refreshed in that case.
                this.SetValue(DataPresenterBase.AutoFitProperty, value);
            }
        }
        #endregion //AutoFit
        #endregion //Internal Methods

        #endregion //Methods
    }
}
