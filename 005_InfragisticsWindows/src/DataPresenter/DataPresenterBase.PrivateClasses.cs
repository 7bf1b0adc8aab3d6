/*
 * Holds private helpers for the data presenter. FixedAreaScrollHelper records where the selection
 * pivot (a record, field or cell) sits: fixed to the near edge, fixed to the far edge, or
 * scrollable. During mouse-drag selection it uses that location to pick an auto-scroll direction
 * and to decide whether the element under the mouse can be selected. OnPivotItemChanged has to run
 * whenever the pivot changes, so that AdjustScrollInfoCallback and VerifyNearestCompatibleItem
 * read current state. AsyncDataPendingWatcher keeps weak references to in-view data records whose
 * dynamic data is still pending. It listens for IsDynamicDataPending changes on them and mirrors
 * whether any such record remains into the presenter's IsAsyncDataPending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Infragistics.Controls;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataSources;
using Infragistics.Windows.Reporting;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	public abstract partial class DataPresenterBase : IGControlBase, IResizeHost, ISelectionHost, ICommandHost, IDeferredScrollHost, IViewPanelInfo, IAutoResizeHost, IWeakEventListener, ISupportScrollHelper, IEmbeddedVisualPaginatorFactory, IAsyncPagingDataSourceConsumer, IComplexFocusableControl
	{
		#region Private Classes

		#region RecordSelectionEnumerator Class

		private partial class RecordSelectionEnumerator : System.Collections.IEnumerator
		{
			#region AncestorLevel Class

			internal partial class AncestorLevel
			{
				/// <summary>
				/// Positions this level at the record itself: its siblings are the record's parent
				/// collection and the current index is the record's own index.
				/// </summary>
				internal AncestorLevel( Record record )
				{
					_siblings = record.ParentCollection;
					_currentIndex = record.Index;
				}

				/// <summary>
				/// Starts one slot outside the collection, so no sibling is current yet: -1 when
				/// moving forward, Count when moving backward. For 5 siblings, forward gives -1 and
				/// backward gives 5.
				/// </summary>
				internal AncestorLevel( RecordCollectionBase siblings, bool forward )
				{
					_siblings = siblings;
					_currentIndex = forward ? -1 : siblings.Count;
				}
			} 
			#endregion // AncestorLevel Class
		} 
		#endregion // RecordSelectionEnumerator Class

		#region FixedAreaScrollHelper Class

		private class FixedAreaScrollHelper
		{
			#region Private Members

			/// <summary>
			/// Fixed locations captured from the pivot when it is selected. The Cell-suffixed pair
			/// belongs to a cell pivot and the others to a record or field pivot. Null means there
			/// is no pivot of that kind, or that fixed areas of that kind are not supported.
			/// </summary>
			private FixedRecordLocation? _pivotFixedRecordLocation;
			private FixedFieldLocation? _pivotFixedFieldLocation;
			private FixedRecordLocation? _pivotFixedRecordLocationCell;
			private FixedFieldLocation? _pivotFixedFieldLocationCell;

            private DataPresenterBase _owner;

            /// <summary>
            /// Each flag is true while the matching pivot sits in a non-scrollable area and its
            /// first bring-into-view pass has not run yet. VerifyCompatibleItemForField clears the
            /// two field flags after that pass.
            /// </summary>
            private bool _isInitialCellFieldScrollPending;
            private bool _isInitialCellRecordScrollPending;
            private bool _isInitialRecordScrollPending;
            private bool _isInitialFieldScrollPending;

			#endregion Private Members	
    
			#region Constructor

            internal FixedAreaScrollHelper(DataPresenterBase owner)
			{
                _owner = owner;
			}

			#endregion Constructor	

			#region Internal Methods

           /// <summary>
           /// Leaves a direction chosen by an earlier callback unchanged. It acts only on Field and
           /// Cell items, and only when the layout's IsHorizontal differs from isHorizontal.
           /// Records and items without a field layout return without a direction.
           /// </summary>
           internal void AdjustScrollInfoCallback(bool isHorizontal, System.Windows.Input.MouseEventArgs mouseArgs, ISelectableItem item, ref ScrollDirection? scrollDirection, ref double timerInterval)
           {
               if (scrollDirection.HasValue)
               {
                   return;
               }

               FieldLayout fieldLayout = GridUtilities.GetFieldLayout(item);

               if (fieldLayout == null)
               {
                   return;
               }

               if (item is Field || item is Cell)
               {
                   if (fieldLayout.IsHorizontal != isHorizontal)
                   {
                       this.AdjustFieldScrollInfo(mouseArgs, item, ref scrollDirection, fieldLayout);
                   }

                   return;
               }
           }

			/// <summary>
			/// Stores the fixed location for the kind of the new pivot. The pending flag is set
			/// only when that location is not Scrollable. Example: a cell whose record is
			/// scrollable and whose field is FixedToNearEdge gives
			/// _isInitialCellRecordScrollPending false and _isInitialCellFieldScrollPending true.
			/// The cleanup branches run only when newValue is null and oldValue was of that kind.
			/// </summary>
			internal void OnPivotItemChanged(ISelectableItem oldValue, ISelectableItem newValue)
            {
                // If we selected a cell, we need to track the fixed settings of its record and field. We also need
                // to track it for when the cell becomes deselected so that we can clean up our tracked variables.
                if (oldValue is Cell && newValue == null)
                {
                    _pivotFixedFieldLocationCell = null;
                    _pivotFixedRecordLocationCell = null;
                    _isInitialCellRecordScrollPending = false;
                    _isInitialCellFieldScrollPending = false;
                }
                else if (newValue is Cell)
                {
                    Cell cell = newValue as Cell;
                    _pivotFixedRecordLocationCell = cell.Record.FixedLocation;
                    _pivotFixedFieldLocationCell = cell.Field.FixedLocation;

					this._isInitialCellRecordScrollPending = _pivotFixedRecordLocationCell != FixedRecordLocation.Scrollable;
					this._isInitialCellFieldScrollPending = _pivotFixedFieldLocationCell != FixedFieldLocation.Scrollable;
                }
                // If we selected a Record, we need to track its fixed setting. We also need to track it for when the record 
                // becomes deselected so that we can clean up our tracked variables.
                else if (oldValue is Record && newValue == null)
                {
                    _pivotFixedRecordLocation = null;
                    _isInitialRecordScrollPending = false;
                }
                else if (newValue is Record)
                {
                    Record record = newValue as Record;
                    _pivotFixedRecordLocation = record.FixedLocation;

					this._isInitialRecordScrollPending = _pivotFixedRecordLocation != FixedRecordLocation.Scrollable;
                }
                // If we selected a Field, we need to track its fixed setting. We also need to track it for when the field 
                // becomes deselected so that we can clean up our tracked variables.
                else if (oldValue is Field && newValue == null)
                {
                    _pivotFixedFieldLocation = null;
                    _isInitialFieldScrollPending = false;
                }
                else if (newValue is Field)
                {
                    Field field = newValue as Field;
                    _pivotFixedFieldLocation = field.FixedLocation;

					this._isInitialFieldScrollPending = _pivotFixedFieldLocation != FixedFieldLocation.Scrollable;
                }

                // Since the user can select items without the layout being fixed, we need to make sure that we don't use fixed settings if
                // the layout is not actually fixed.
                if (newValue != null)
                {
                    // This check runs after the branches, so it overrides whatever they stored. It
                    // is skipped when newValue is null because nothing new was recorded.
                    if (false == _owner.IsFixedFieldsSupportedResolved)
                    {
                        _pivotFixedFieldLocation = null;
                        _pivotFixedFieldLocationCell = null;
                        _isInitialFieldScrollPending = false;
                        _isInitialCellFieldScrollPending = false;
                    }

                    if (false == _owner.IsFixedRecordsSupportedResolved)
                    {
                        _pivotFixedRecordLocation = null;
                        _pivotFixedRecordLocationCell = null;
                        _isInitialCellRecordScrollPending = false;
                        _isInitialRecordScrollPending = false;
                    }
                }
			}

			/// <summary>
			/// Only DataItemPresenter elements are checked, against the field location tracked for
			/// the related item's kind: the field pivot for a Field, the cell pivot for a Cell.
			/// Records and untracked locations return the element unchanged. Otherwise the result
			/// is the element or null, as VerifyCompatibleItemForField decides.
			/// </summary>
			internal ISelectableElement VerifyNearestCompatibleItem(ISelectableElement selectableElement, ISelectableItem relatedItem, MouseEventArgs e)
			{
				DataItemPresenter dataItemPresenter = selectableElement as DataItemPresenter;

				if (dataItemPresenter != null)
				{
					FixedFieldLocation? fieldLocation = null;
					bool isInitialScrollPending = false;

					if (relatedItem is Field)
					{
						fieldLocation = _pivotFixedFieldLocation;
						isInitialScrollPending = _isInitialFieldScrollPending;
					}
                    else if (relatedItem is Cell)
					{
						fieldLocation = _pivotFixedFieldLocationCell;
						isInitialScrollPending = _isInitialCellFieldScrollPending;
					}

					if (fieldLocation.HasValue)
					{
						this.VerifyCompatibleItemForField(ref selectableElement, relatedItem, dataItemPresenter, fieldLocation.Value, isInitialScrollPending);
					}
				}

				return selectableElement;
			}

			#endregion Internal Methods	

			#region Private Methods

            /// <summary>
            /// Sets scrollDirection when the mouse is over a field in another fixed area, or when
            /// the nearest compatible unselected item lies in one. Without fixed-field support,
            /// fixed field info, or a tracked pivot location, it returns without a direction.
            /// </summary>
            private void AdjustFieldScrollInfo(
               MouseEventArgs mouseArgs,
               ISelectableItem item,
               ref ScrollDirection? scrollDirection,
               FieldLayout fieldLayout)
            {
                if (false == _owner.IsFixedFieldsSupportedResolved)
                {
                    return;
                }

               Internal.FixedFieldLayoutInfo fixedFieldLayoutInfo = fieldLayout.GetFixedFieldInfo(false);
                if (fixedFieldLayoutInfo == null || fixedFieldLayoutInfo.HasFixedFields == false)
                {
                    return;
                }

                // Cells use the cell pivot's field location and fields use the field pivot's
                // location, matching what OnPivotItemChanged stored.
                FixedFieldLocation? fixedFieldLocation = item is Cell ? _pivotFixedFieldLocationCell : _pivotFixedFieldLocation;

				if (fixedFieldLocation.HasValue)
				{
					// The hit element can be a descendant of the presenter, so the ancestor walk
					// below finds the DataItemPresenter that contains it.
					IInputElement hitObject =
						((UIElement)_owner).InputHitTest(mouseArgs.GetPosition(_owner));

					DataItemPresenter dataItemPresenter = null;

					if (hitObject is DependencyObject)
						dataItemPresenter = Utilities.GetAncestorFromType((DependencyObject)hitObject, typeof(DataItemPresenter), true, _owner) as DataItemPresenter;

                    // Stays true when the mouse is over no DataItemPresenter, so the nearest-item
                    // fallback below still runs.
                    bool checkNearestItem = true;

					if (dataItemPresenter != null)
					{
						Field field = dataItemPresenter.Field;
						FixedFieldLocation newFixedLocation = field.FixedLocation;

                        VirtualizingDataRecordCellPanel itemPanel = Utilities.GetAncestorFromType(dataItemPresenter, typeof(VirtualizingDataRecordCellPanel), true, null, typeof(RecordPresenter)) as VirtualizingDataRecordCellPanel;
						// With no cell panel between the presenter and its RecordPresenter there
						// is no edge state to read, so no direction is set.
						if (itemPanel == null)
							return;

                        // determine whether we have scrolled all the way to either edge
                        bool isAtNearEdge, isAtFarEdge;
                        itemPanel.GetFixedEdgeScrollState(out isAtNearEdge, out isAtFarEdge);

                        // If we are on the same scrollable area as the item don't bother scrolling
                        if (fixedFieldLocation == newFixedLocation && newFixedLocation == FixedFieldLocation.Scrollable)
                            return;

                        checkNearestItem = false;

                        // Example: a scrollable pivot and the mouse over a FixedToNearEdge field
                        // while the panel is not at its near edge gives Decrement. At that edge
                        // the location is not Scrollable, so the nearest-item fallback runs
                        // instead. The mouse over a Scrollable field while the pivot is fixed
                        // leaves checkNearestItem false, and no direction is set.
                        if (newFixedLocation == FixedFieldLocation.FixedToNearEdge && !isAtNearEdge)
                            scrollDirection = ScrollDirection.Decrement;
                        else if (newFixedLocation == FixedFieldLocation.FixedToFarEdge && !isAtFarEdge)
                            scrollDirection = ScrollDirection.Increment;
                        else
                            checkNearestItem = newFixedLocation != FixedFieldLocation.Scrollable;
					}

                    if (checkNearestItem)
                    {
                        // The fallback sets a direction only for a selectable, not yet selected
                        // item whose field is fixed: Increment for FixedToFarEdge and Decrement
                        // for FixedToNearEdge.
                        ISelectableItem nearestItem = ((ISelectionHost)_owner).GetNearestCompatibleItem(item, mouseArgs);

                        if (nearestItem != null && nearestItem.IsSelectable && !nearestItem.IsSelected)
                        {
                            Field nearestField = null;

                            if (nearestItem is Field)
                                nearestField = nearestItem as Field;
                            else if (nearestItem is Cell)
                                nearestField = ((Cell)nearestItem).Field;

                            if (nearestField != null && nearestField.FixedLocation != FixedFieldLocation.Scrollable)
                            {
                                if (nearestField.FixedLocation == FixedFieldLocation.FixedToFarEdge)
                                {
                                    scrollDirection = ScrollDirection.Increment;
                                    return;
                                }

                                scrollDirection = ScrollDirection.Decrement;
                            }
                        }
                    }
				}
			}

			// We can't just scroll the fixed items into view since this would cause records to scroll over the fixed area.
			private void VerifyCompatibleItemForField(ref ISelectableElement selectableElement, ISelectableItem relatedItem, DataItemPresenter dataItemPresenter, FixedFieldLocation fieldLocation, bool isInitialScrollPending)
            {
				// Rejects the element by setting selectableElement to null unless an early return
				// keeps it. Same location as the pivot: kept while the initial scroll is pending,
				// when the area is Scrollable, or when the panel is already at that fixed edge.
				// Different location: rejected after an initial scroll or a field bring-into-view,
				// or kept when the item's own fixed edge has been reached.
				if (dataItemPresenter.Field == null)
                    return;

                VirtualizingDataRecordCellPanel itemPanel = Utilities.GetAncestorFromType(dataItemPresenter, typeof(VirtualizingDataRecordCellPanel), true, null, typeof(RecordPresenter)) as VirtualizingDataRecordCellPanel;
                if (itemPanel == null)
                    return;

				FixedFieldLocation itemFixedLocation = dataItemPresenter.Field.FixedLocation;

				if (itemFixedLocation == fieldLocation)
				{
					if (isInitialScrollPending)
						return;

					if (fieldLocation == FixedFieldLocation.Scrollable)
						return;

					bool isAtNearEdge, isAtFarEdge;
					itemPanel.GetFixedEdgeScrollState(out isAtNearEdge, out isAtFarEdge);

					if (fieldLocation == FixedFieldLocation.FixedToNearEdge && isAtNearEdge)
						return;

					if (fieldLocation == FixedFieldLocation.FixedToFarEdge && isAtFarEdge)
						return;
				}
				else
				{
					// If the selected item is currently being scrolled into view, scroll the
					// VirtualizingDataRecordCellPanel as far in the direction of the selected item's fixed state as we can.
					// The user may not be able to fully scroll to the next fixed field, but we need to initially bring it into view.
					if (isInitialScrollPending)
					{
						Point? point = null;

						if (fieldLocation == FixedFieldLocation.FixedToNearEdge)
						{
							Vector offset = itemPanel.GetFixedAreaOffset(FixedFieldLocation.FixedToNearEdge, false);
							// Example: an offset of (120, 0) yields the point (-120, 0), and a
							// zero-size rectangle there is brought into view.
							point = new Point(-offset.X, -offset.Y);
						}
						else
						{
							// Any other pivot location targets the panel's far corner, its actual
							// width and height.
							point = new Point(itemPanel.ActualWidth, itemPanel.ActualHeight);
						}

						if (point.HasValue)
							itemPanel.BringIntoView(new Rect(point.Value, new Size(0, 0)));

						// Clearing the flag for this kind means the initial scroll happens only
						// once per pivot.
						if (relatedItem is Field)
							_isInitialFieldScrollPending = false;
						else if (relatedItem is Cell)
							_isInitialCellFieldScrollPending = false;

						// Forces a synchronous layout pass so the panel's edge state reflects the
						// bring-into-view before later checks read it.
						itemPanel.UpdateLayout();
					}
					else
					{
						bool isAtNearEdge, isAtFarEdge;
						itemPanel.GetFixedEdgeScrollState(out isAtNearEdge, out isAtFarEdge);

						if (itemFixedLocation == FixedFieldLocation.FixedToNearEdge && isAtNearEdge)
							return;

						if (itemFixedLocation == FixedFieldLocation.FixedToFarEdge && isAtFarEdge)
							return;

						// Acts only when both the related item and the pending item are Fields.
						// The pending item is cleared before BringFieldIntoView, so it is consumed
						// exactly once.
						if (relatedItem is Field && _owner._itemPendingScrollItemIntoView is Field)
						{
							Field itemField = _owner._itemPendingScrollItemIntoView as Field;
							_owner._itemPendingScrollItemIntoView = null;

							_owner.BringFieldIntoView(itemField);
						}
					}
				}

				// Reached whenever no early return fired, telling the caller there is no
				// compatible element under the mouse.
				selectableElement = null;
            }

			#endregion Private Methods	
		} 
		#endregion // FixedAreaScrollHelper Class

        #region DataSourceInternalChangeInfo Class

        /// <summary>
        /// Wraps the dependency-property change arguments. Only this class can set the property
        /// after construction.
        /// </summary>
        private class DataSourceInternalChangeInfo
        {
            #region Constructor

            internal DataSourceInternalChangeInfo(DependencyPropertyChangedEventArgs propertyChangedEventArgs)
            {
                this.PropertyChangedEventArgs = propertyChangedEventArgs;
            }

            #endregion //Constructor

            #region Properties

            internal DependencyPropertyChangedEventArgs PropertyChangedEventArgs { get; private set; }

            #endregion //Properties
        }

        #endregion // DataSourceInternalChangeInfo Class

        #region AsyncDataPendingWatcher Class

        /// <summary>
        /// Weak references let the watcher track records without keeping them alive. The list
        /// starts with a capacity of 30.
        /// </summary>
        private class AsyncDataPendingWatcher : IDisposable, IWeakEventListener
        {
            #region Private Members

            private DataPresenterBase _dataPresenter;
            private List<WeakReference> _recordsWithPendingData;

            #endregion //Private Members

            #region Constructor

            internal AsyncDataPendingWatcher(DataPresenterBase dataPresenter)
            {
                _dataPresenter = dataPresenter;
                _recordsWithPendingData = new List<WeakReference>(30);
            }

            #endregion //Constructor

            #region Internal Methods

            /// <summary>
            /// Rebuilds the watched list from the records in view. Example: A and B were watched,
            /// and the view now holds B (still pending) and C (pending). B's existing reference is
            /// reused without a second listener, C gets a new reference and a listener, and A's
            /// listener is removed.
            /// </summary>
            internal void RecordsInViewChanged()
            {
                List<WeakReference> newRecordsWithPendingData = new List<WeakReference>(30);
                Record[] recordsInView = _dataPresenter.GetRecordsInView(false);

                // Only DataRecords are considered, so other record kinds never affect
                // IsAsyncDataPending.
                foreach(DataRecord dataRecord in recordsInView.OfType<DataRecord>())
                {
                    // Linear search of the old list for each record in view. A reference whose
                    // target was collected never matches a live record.
                    WeakReference existingWeakReference = _recordsWithPendingData.Where(wr => CoreUtilities.GetWeakReferenceTargetSafe(wr) == dataRecord).FirstOrDefault();

                    if(dataRecord.IsDynamicDataPending)
                    {
                        if (existingWeakReference != null)
                        {
                            newRecordsWithPendingData.Add(existingWeakReference);
                        }
                        else
                        {
                            newRecordsWithPendingData.Add(new WeakReference(dataRecord));
                            // A listener is added only together with a new weak reference, so each
                            // record is subscribed once.
                            PropertyChangedEventManager.AddListener(dataRecord, this, "IsDynamicDataPending");
                        }
                    }
                }

                // Every watched record that is not kept, whether its data arrived or it left the
                // view, stops being listened to.
                foreach (WeakReference oldWeakReference in _recordsWithPendingData)
                {
                    // Contains compares references. Kept entries are the same instances taken from
                    // the old list, so they are skipped here.
                    if (newRecordsWithPendingData.Contains(oldWeakReference))
                        continue;

                    DataRecord staleRecord = CoreUtilities.GetWeakReferenceTargetSafe(oldWeakReference) as DataRecord;

                    if (staleRecord != null)
                        PropertyChangedEventManager.RemoveListener(staleRecord, this, "IsDynamicDataPending");
                }

                _recordsWithPendingData = newRecordsWithPendingData;

                // Only records in view are checked; the IsAsyncDataPending property is updated
                // each time the records in view are calculated
                this.UpdateDataPresenterIsAsyncDataPending();
            }
            
            /// <summary>
            /// Writes IsAsyncDataPending only when its value would change: true when any watched
            /// record remains, false when the list is empty.
            /// </summary>
            private void UpdateDataPresenterIsAsyncDataPending()
            {
                if (_recordsWithPendingData.Count > 0)
                {
                    if (!_dataPresenter.IsAsyncDataPending)
                    {
                        _dataPresenter.IsAsyncDataPending = true;
                    }
                }
                else
                {
                    if (_dataPresenter.IsAsyncDataPending)
                    {
                        _dataPresenter.IsAsyncDataPending = false;
                    }
                }
            }

            #endregion //Internal Methods

            #region IDisposable Members

            /// <summary>
            /// Removes the listener from every record still alive and empties the list. The
            /// presenter's IsAsyncDataPending is left as it was.
            /// </summary>
            void IDisposable.Dispose()
            {
                foreach (WeakReference weakReference in _recordsWithPendingData)
                {
                    DataRecord dataRecord = CoreUtilities.GetWeakReferenceTargetSafe(weakReference) as DataRecord;

                    if (dataRecord != null)
                    {
                        PropertyChangedEventManager.RemoveListener(dataRecord, this, "IsDynamicDataPending");
                    }
                }

                _recordsWithPendingData.Clear();
            }

            #endregion //IDisposable Members

            #region IWeakEventListener Members

            /// <summary>
            /// When a watched record's data arrives, drops it at once and refreshes the presenter
            /// flag without waiting for the next view change. Returns true for any DataRecord
            /// sender from PropertyChangedEventManager, even when nothing was removed, and false
            /// for every other event.
            /// </summary>
            bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                if (managerType == typeof(PropertyChangedEventManager))
                {
                    DataRecord dataRecord = sender as DataRecord;

                    if (dataRecord != null)
                    {
                        WeakReference existingWeakReference = _recordsWithPendingData.Where(wr => CoreUtilities.GetWeakReferenceTargetSafe(wr) == dataRecord).FirstOrDefault();

                        if (!dataRecord.IsDynamicDataPending && existingWeakReference != null)
                        {
                            _recordsWithPendingData.Remove(existingWeakReference);
                            PropertyChangedEventManager.RemoveListener(dataRecord, this, "IsDynamicDataPending");
                            this.UpdateDataPresenterIsAsyncDataPending();
                        }

                        return true;
                    }
                }

                return false;
            }

            #endregion //IWeakEventListener Members
        }

        #endregion // AsyncDataPendingWatcher Class

		#endregion //Private Classes

        #region Private Delegates

        /// <summary>
        /// RefocusActiveCellDelegate has the same (int?, int?) parameters as RefocusActiveCell, and
        /// ProcessSortCriteria takes the FieldLayout to process.
        /// </summary>
        private delegate void DataErrorMessageDelegate(string message, string title, MessageBoxButton buttons, MessageBoxImage image, bool processAsyncOnException);

        private delegate void ProcessSortCriteria(FieldLayout fieldLayout);

        private delegate void RefocusActiveCellDelegate(int? selectionStart, int? selectionLength);

        #endregion //Private Delegates
    }
}
