/*
 * Mirrors changes from the nested field-item tree into the flat Fields collection. When an
 * alignment layout is set, it rebuilds this layout's sort descriptions, summary definitions and
 * filters so they point at this layout's own mapped fields. It also checks layout managers, the
 * active cell and root items, opens the custom filter dialog in a modal tool window, and
 * enumerates fields; in tree view that enumeration follows the alignment layout. The nested
 * LayoutPropertyDescriptorProvider lazily pairs each field with a data-source PropertyDescriptor,
 * rebuilding only when the Fields collection version changes, and records unbound fields whose
 * binding path names a source property. The _isSynchronizingFields flag is set around every edit
 * of Fields so that the edits do not re-enter the synchronization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using Infragistics;
using Infragistics.Collections;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Internal;




using System.Xml.Serialization;

namespace Infragistics.Windows.DataPresenter
{
	public partial class FieldLayout 
		: Infragistics.DependencyObjectNotifier
	{
		#region Methods

		#region SynchronizeFieldsFromFieldItems
		/// <summary>
		/// Returns false when it skipped the work and true otherwise. Add and Remove notifications
		/// that carry item lists are applied one item at a time. Every other action (Reset,
		/// Replace, Move), or an Add or Remove without item lists, falls through to a full rebuild
		/// that compares Fields against the whole item tree.
		/// </summary>
		private bool SynchronizeFieldsFromFieldItems( NotifyCollectionChangedEventArgs e )
		{
			// _isSynchronizingFields is true while this method edits Fields, so the collection
			// changes it causes do not loop back here. A layout being cloned by the export control
			// is skipped until its fields are initialized.
			if (this._isSynchronizingFields || (null != DataPresenterExportControlBase.FieldLayoutBeingCloned && !this._areFieldsInitialized))
				return false;

			// Don't synchonize the fields while we are still in the InitializeFieldInitialization step.
			if (_isInFieldInitialization && !_fieldLayoutInitializedEventRaised)
				return false;

			// Stays true for actions that are not handled incrementally, which selects the full
			// diff further down.
			bool syncFieldsList = true;

			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
				{
					if (null != e.NewItems)
					{
						syncFieldsList = false;

						this._isSynchronizingFields = true;

						// Cache the previous slot index.
						int lastOffset = -1;

						// Each ReslotFieldInFieldsCollection call receives the offset returned by
						// the previous one, starting from -1. This slots the fields of one batch
						// relative to each other instead of independently.
						foreach (object item in e.NewItems)
						{
							Field field = item as Field;

							if (null != field)
								lastOffset = this.ReslotFieldInFieldsCollection(lastOffset, field);
							else
							{
								// An added group contributes all of its descendant fields.
								// GetFieldItems is called with fields included and groups
								// excluded, matching the argument order used in GetAllFieldItems.
								FieldGroup group = item as FieldGroup;

								// add all child fields at a time
								foreach (FieldItem fieldItem in group.Children.GetFieldItems(true, false, true))
								{
									field = fieldItem as Field;

									if (null != field)
										lastOffset = this.ReslotFieldInFieldsCollection(lastOffset, field);
								}
							}
						}

						this._isSynchronizingFields = false;
					}

					break;
				}

				case NotifyCollectionChangedAction.Remove:
				{
					if (null != e.OldItems)
					{
						syncFieldsList = false;

						this._isSynchronizingFields = true;

						foreach (object item in e.OldItems)
						{
							Field field = item as Field;

							if (null != field)
							{
								// Index is the field's position in Fields. A negative value means
								// the field is not in the collection, so no removal is attempted.
								int index = field.Index;

								if ( index >= 0 )
									this.Fields.RemoveAt( index );
							}
							else
							{
								FieldGroup group = item as FieldGroup;

								// remove all child fields at a time
								foreach (FieldItem fieldItem in group.Children.GetFieldItems(true, false, true))
								{
									field = fieldItem as Field;

									if (null != field)
									{
										int index = field.Index;

										if (index >= 0)
											this.Fields.RemoveAt(index);
									}
								}	
							}
						}

						this._isSynchronizingFields = false;
					}

					break;
				}
			}		

			// Full rebuild runs in three steps: drop fields that no longer appear in the item
			// tree, insert missing ones, then reorder Fields to match the tree order.
			if (syncFieldsList)
			{
				this._isSynchronizingFields = true;

				// convert to lists
				List<Field> fields = new List<Field>(this.Fields);

				List<FieldItem> fieldItems = new List<FieldItem>(this._fieldItems.GetFieldItems(true, false, true));
							
				// convert fieldItems to a hash set since we will only be using the
				// Contains method and do not mind that there might be multiple
				// fields with the same name
				HashSet<FieldItem> fieldItemsSet = new HashSet<FieldItem>(fieldItems);

				// remove any fields that are not in the list
				for (int i = fields.Count - 1; i >= 0; i--)
				{
					// The loop walks the snapshot backward, so RemoveAt(i) never shifts the lower
					// positions still to be visited. The snapshot and Fields share indexes up to
					// that point.
					Field field = fields[i];

					if (!fieldItemsSet.Contains(field))
						this.Fields.RemoveAt(i);
				}
		
				HashSet<FieldItem> fieldsSet = new HashSet<FieldItem>(this.Fields);

				// Example: the tree holds 5 fields and Fields holds 3 after the removals, so the
				// loop inserts the 2 missing fields at their tree positions. When the counts are
				// equal, no insertion is done here and only the reorder below applies.
				int fieldItemIndex = fieldItems.Count;

				if (fieldItemIndex > this.Fields.Count)
				{
					// add any fields that are not in the list
					for (int i = 0; i < fieldItemIndex; i++)
					{
						Field field = fieldItems[i] as Field;

						if (null != field && false == fieldsSet.Contains(field))
							this.Fields.Insert(i, field);
					}
				}

				// ReplaceOrder with the actual field item order. otherwise we could have the wrong ordering here, 
				// for instance when we are notified that new fields have been added at the end of the list.
				this.Fields.SynchronizeOrder(fieldItems);

				this._isSynchronizingFields = false;
			}

			// Once the layout is initialized, every root item must have no parent group;
			// VerifyRootFieldItems throws InvalidOperationException otherwise.
			if ( this.IsInitialized )
				VerifyRootFieldItems();

			return true;
		}
		#endregion //SynchronizeFieldsFromFieldItems

		#region SynchronizeSortedFields

		/// <summary>
		/// Mirrors the alignment layout's sort descriptions. The current collection is kept when
		/// both have the same count and each pair agrees on direction, group-by flag and mapped
		/// field. Any difference clears the collection and rebuilds it. Example: the alignment has
		/// [A ascending, B descending group-by] and this layout has [A ascending], so the counts
		/// differ and the collection is rebuilt.
		/// </summary>
		private void SynchronizeSortedFields()
		{
			if (null == this._alignmentFieldLayout)
				return;

			FieldSortDescriptionCollection alignSortedFields = this._alignmentFieldLayout.SortedFields;

			// An empty or missing alignment collection clears this layout's sorts. The backing
			// field is tested so that nothing is done when no collection exists yet.
			if (null == alignSortedFields || 0 == alignSortedFields.Count)
			{
				if (null != this._sortedFields)
					this._sortedFields.Clear();

				return;
			}

			bool sortItemsAligned = alignSortedFields.Count == this.SortedFields.Count;

			if (sortItemsAligned)
			{
				for (int i = 0; i < alignSortedFields.Count; i++)
				{
					FieldSortDescription alignSortDesc = alignSortedFields[i];
					FieldSortDescription sortDesc = this._sortedFields[i];

					if (alignSortDesc.Direction != sortDesc.Direction ||
						alignSortDesc.IsGroupBy != sortDesc.IsGroupBy)
					{
						sortItemsAligned = false;
						break;
					}

					Field alignField = alignSortDesc.Field;

					// A description may carry only a field name, so the field is resolved by name
					// through GetFieldFromMappedField.
					if (null == alignField)
						alignField = this.GetFieldFromMappedField(alignSortDesc.FieldName);

					Field field = sortDesc.Field;

					if (null == field)
						field = this.GetFieldFromMappedField(sortDesc.FieldName);

					// The pair matches only when the local field's MappedTreeField is the
					// alignment field itself.
					if (null == field || null == alignField || alignField != field.MappedTreeField)
					{
						sortItemsAligned = false;
						break;
					}
				}

				// if all items are ok no need to re-create the items
				if (sortItemsAligned)
					return;
			}

			// need to re-create the sort items to be aligned with given field layout
			FieldSortDescriptionCollection newSortItems = this.SortedFields;

			// The Clear and the re-adds are made inside one BeginUpdate/EndUpdate bracket.
			newSortItems.BeginUpdate();

			newSortItems.Clear();

			// With a missing or empty field map, the collection is left empty after the Clear.
			if (null != this._fieldMap && this._fieldMap.Count > 0)
			{
				foreach (FieldSortDescription alignSortDesc in alignSortedFields)
				{
					// we need to create a new field sortitem only if
					// align field is in the field map. otherwise 
					// it means that it wasn't a valid field to sort&groupby
					// on this field layout so no need continuing
					FieldItem targetField;

					// _fieldMap maps an alignment field to this layout's counterpart. Descriptions
					// are recreated by the counterpart's name. Entries with no mapping, or whose
					// mapping is a group rather than a Field, are dropped.
					if (this._fieldMap.TryGetValue(alignSortDesc.Field, out targetField) &&
						targetField is Field)
						newSortItems.Add(new FieldSortDescription(targetField.Name,
							alignSortDesc.Direction, alignSortDesc.IsGroupBy));
				}
			}

			// finally end update
			newSortItems.EndUpdate();
		}

		#endregion //SynchronizeSortedFields

		#region SynchronizeSummaryDefinitions

		/// <summary>
		/// Mirrors the alignment layout's summary definitions in the same way as the sorts. Pairs
		/// must agree on Calculator, Key, resolved source field name and position field. A
		/// difference in IsVisible alone is copied in place without forcing a rebuild.
		/// </summary>
		private void SynchronizeSummaryDefinitions()
		{
			if (null == this._alignmentFieldLayout)
				return;

			SummaryDefinitionCollection alignSumDescCollection = 
				this._alignmentFieldLayout.SummaryDefinitionsIfAllocated;

			// SummaryDefinitionsIfAllocated and the _summaryDefinitions check avoid creating
			// collections only to clear them.
			if (null == alignSumDescCollection || 0 == alignSumDescCollection.Count)
			{
				if ( null != _summaryDefinitions )
					_summaryDefinitions.Clear();

				return;
			}

			SummaryDefinitionCollection clientSumDescCollection = this.SummaryDefinitions;

			bool sumDescItemsAligned = alignSumDescCollection.Count == clientSumDescCollection.Count;

			if (sumDescItemsAligned)
			{
				for (int i = 0; i < clientSumDescCollection.Count; i++)
				{
					SummaryDefinition alignSumDesc = alignSumDescCollection[i];
					SummaryDefinition sumDesc = clientSumDescCollection[i];

					if ( alignSumDesc.Calculator != sumDesc.Calculator
						 || alignSumDesc.Key != sumDesc.Key )
					{
						sumDescItemsAligned = false;
						break;
					}

					Field alignSumDescSourceField = 
						this.GetFieldFromMappedField(alignSumDesc.SourceFieldName);

					// The alignment's source name is resolved to a local field, whose Name must
					// equal this summary's SourceFieldName.
					if (null == alignSumDescSourceField || alignSumDescSourceField.Name != sumDesc.SourceFieldName)
					{
						sumDescItemsAligned = false;
						break;
					}

					string alignSumDescPositionFieldName = alignSumDesc.PositionFieldName;

					string sumDescPositionPositionField = sumDesc.PositionFieldName;

					// Equal position names, including both null, pass. One empty and one not
					// fails. Two different non-empty names are both resolved and must then agree
					// through MappedTreeField.
					if (alignSumDescPositionFieldName != sumDescPositionPositionField)
					{
						// if either of the positionfield names are empty and
						// the other one is not, into sumDescItemsAligned is false
						if (string.IsNullOrEmpty(alignSumDescPositionFieldName) || 
							string.IsNullOrEmpty(sumDescPositionPositionField))
						{
							sumDescItemsAligned = false;
							break;
						}

						Field alignSumDescPositionField = this.GetFieldFromMappedField(alignSumDescPositionFieldName);
						Field sumDescPositionField = this.GetFieldFromMappedField(sumDescPositionPositionField);

						if (null == alignSumDescPositionField || null == sumDescPositionField || 
							alignSumDescPositionField != sumDescPositionField.MappedTreeField)
						{
							sumDescItemsAligned = false;
							break;
						}
					}

					// Visibility is patched as the loop goes. If a later pair forces a rebuild,
					// the collection is recreated anyway.
					if (alignSumDesc.IsVisible != sumDesc.IsVisible)
						sumDesc.IsVisible = alignSumDesc.IsVisible;
				}

				// if all items are ok no need to re-create the items
				if (sumDescItemsAligned)
					return;
			}

			// need to re-create the summary definitions to be aligned with given field layout
			clientSumDescCollection.Clear();

			if (null != this._fieldMap && this._fieldMap.Count > 0)
			{
				foreach (SummaryDefinition alignSumDesc in alignSumDescCollection)
				{
					Field alignSumDescSourceField =
						this.GetFieldFromMappedField(alignSumDesc.SourceFieldName);

					// we need to create a new summary only if
					// align field is in the field map. otherwise 
					// it means that it wasn't a valid field to summarize
					// on this field layout so no need continuing
					if (null == alignSumDescSourceField)
						continue;

					// The clone of the alignment summary keeps its settings; only the field names
					// are rewritten to this layout's names.
					SummaryDefinition sumDesc = DataPresenterExportControlBase.CloneHelper(alignSumDesc, false) as SummaryDefinition;
					sumDesc.SourceFieldName = alignSumDescSourceField.Name;

					string alignSumDescPositionFieldName = alignSumDesc.PositionFieldName;

					if (!string.IsNullOrEmpty(alignSumDescPositionFieldName))
					{
						// When the position name equals the resolved source field's name, that
						// name is reused. Otherwise it is resolved separately, and if that fails
						// the clone keeps whatever position name it was copied with.
						if (alignSumDescPositionFieldName == 
							alignSumDescSourceField.Name)
						{
							sumDesc.PositionFieldName =
								alignSumDescSourceField.Name;
						}
						else
						{
							Field alignSumDescPositionField =
								this.GetFieldFromMappedField(alignSumDescPositionFieldName);

							if (null != alignSumDescPositionField)
								sumDesc.PositionFieldName = 
									alignSumDescPositionField.Name;
						}
					}

					clientSumDescCollection.Add(sumDesc);
				}
			}
		}

		#endregion //SynchronizeSummaryDefinitions

		#region VerifyActiveCell

		/// <summary>
		/// Clears the presenter's ActiveCell when the cell's Field reports IsValid false. Does
		/// nothing without a presenter or an active cell.
		/// </summary>
		private void VerifyActiveCell()
		{
			if (null != this._presenter)
			{
				Cell activeCell = this._presenter.ActiveCell;

				if (null != activeCell && false == activeCell.Field.IsValid)
					this._presenter.ActiveCell = null;
			}
		}

		#endregion // VerifyActiveCell
	
		#region VerifyFiltersAreSynchronized

		/// <summary>
		/// Runs only while _areFiltersSynchronized is false and an alignment layout exists. The
		/// flag is set before the work, so repeated or re-entrant calls return at once.
		/// </summary>
		private void VerifyFiltersAreSynchronized()
		{
			FieldLayout alignFieldLayout = this.AlignmentFieldLayout;
			if (this._areFiltersSynchronized || null == alignFieldLayout)
				return;

			this._areFiltersSynchronized = true;

			// synchronize filters
			this.RecordFilters.SynchronizeTreeFilters();

			// update cross-field filters
			CrossFieldRecordFilterGroup crossFieldFilters = alignFieldLayout.CrossFieldRecordFilters;
			// A null cross-field group on the alignment clears this layout's group. Otherwise this
			// layout receives Clone(true) of it.
			if (crossFieldFilters == null)
				this.CrossFieldRecordFilters = null;
			else
				this.CrossFieldRecordFilters = crossFieldFilters.Clone(true) as CrossFieldRecordFilterGroup;
		}
	
		#endregion // VerifyFiltersAreSynchronized

		#region VerifyLayoutManagers

		/// <summary>
		/// The managers are created lazily, and only checked for again when LayoutManagerVersion
		/// differs from the last verified version. VerifyLayout runs on every call, labels before
		/// cells.
		/// </summary>
		private void VerifyLayoutManagers()
		{
			if ( this._verifiedLayoutManagerVersion != this.LayoutManagerVersion )
			{
				this._verifiedLayoutManagerVersion = this.LayoutManagerVersion;

				if ( null == this._cellLayoutManager )
					this._cellLayoutManager = GridUtilities.CreateGridBagLayoutManager( this, LayoutManagerType.Record );

				if ( null == this._labelLayoutManager )
					this._labelLayoutManager = GridUtilities.CreateGridBagLayoutManager( this, LayoutManagerType.Header );
			}

			this._labelLayoutManager.VerifyLayout();

			this._cellLayoutManager.VerifyLayout();

		}

		#endregion // VerifyLayoutManagers

		#region VerifyRootFieldItems
		/// <summary>
		/// Root-level items must not belong to a group; the first one that does raises
		/// InvalidOperationException.
		/// </summary>
		private void VerifyRootFieldItems()
		{
			ObservableCollection<FieldItem> fieldItems = this.FieldItems;

			foreach ( FieldItem fieldItem in fieldItems )
			{
				if ( null != fieldItem.ParentFieldGroup )
					throw new System.InvalidOperationException( DataPresenterBase.GetString( "LE_InvalidOperationException_33", fieldItem ) );
			}
		}
		#endregion //VerifyRootFieldItems

		#region EnsureUniqueFieldPositions

		/// <summary>
		/// Ensures that field items in this FieldLayout are not occupying the same spots in the layout.
		/// This is useful for when auto-generating fields and when some of the fields may have same layout
		/// position. This ensures that all the fields have unique positions.
		/// </summary>
		public void EnsureUniqueFieldPositions( )
		{
            LayoutInfo layoutInfo = this.GetFieldLayoutInfo(false, false);

			if ( null != layoutInfo )
			{
				// EnsureItemsDontOverlap reports whether any item had to move. The layout info is
				// written back in both cases, but generated styles are invalidated,
				// asynchronously, only when something changed.
				bool changed = layoutInfo.EnsureItemsDontOverlap();
				this.SetFieldLayoutInfo(layoutInfo, true, false, null, null);

				if ( changed )
                    this.InvalidateGeneratedStylesAsnyc(false, false);
			}
		}

		#endregion // EnsureUniqueFieldPositions

		#region InvalidateSortCriteria
		/// <summary>
		/// Invalidates the sorting criteria causing any sorting operations to re-evaluate the sort comparer before sorting the records.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Call the InvalidateSortCriteria method whenever changes have been made to the <see cref="FieldSortDescription"/> collection, 
		/// in <see cref="SortedFields"/> property, that affect how the records should be sorted, or when changes have been
		/// made to one or more records' field values that affect how they should be sorted.
		/// </p>
		/// <p class="body">
		/// This method allows the <see cref="XamDataGrid"/>, 
		/// <see cref="XamDataPresenter"/> and <see cref="XamDataCarousel"/> sorting algorithms to minimize the sorting required when the sorting criteria 
		/// has not changed.
		/// </p>
		/// <p class="body">
		/// For example, in the case of data sources that support sort notification, this method must be called to allow the <see cref="XamDataGrid"/>, <see cref="XamDataPresenter"/>
		/// and <see cref="XamDataCarousel"/> to update the display when it has sorted the records. In the case of a data source supporting sort notification, 
		/// that sorting occurs in the underlying data source.
		/// </p>
		/// </remarks>
		/// <seealso cref="DataPresenterBase.InvalidateFieldSort()" />
		public void InvalidateSortCriteria()
		{
			this.BumpSortVersion();
		}
		#endregion //InvalidateSortCriteria

		#region ShowCustomFilterSelectionControl

		/// <summary>
		/// Opens a <see cref="CustomFilterSelectionControl"/> in a tool window to be used to edit a predicate in a <see cref="RecordFilter"/>.
		/// </summary>
		/// <param name="recordFilter">The <see cref="RecordFilter"/> for which to open the <see cref="CustomFilterSelectionControl"/>.</param>
		/// <param name="recordManager">The RecordManager for which to open the control.</param>
		public void ShowCustomFilterSelectionControl(RecordFilter recordFilter, RecordManager recordManager)
		{
			this.ShowCustomFilterSelectionControlImpl(recordFilter, recordManager);
		}

		/// <summary>
		/// Opens a <see cref="CustomFilterSelectionControl"/> in a tool window to be used to edit a filter of the specified <paramref name="recordManager">RecordManager's</paramref> <see cref="RecordManager.RecordFilters"/>.
		/// </summary>
		/// <param name="recordManager">The RecordManager for which to open the control.</param>
		public void ShowCustomFilterSelectionControl(RecordManager recordManager)
		{
			this.ShowCustomFilterSelectionControlImpl(null, recordManager);
		}

		/// <summary>
		/// Checks that the filter belongs to this layout, defaults the record manager to the
		/// presenter's, and builds the control for either one filter or the whole layout. It then
		/// raises the opening event, which handlers may cancel, and finally shows a modal
		/// ToolWindow owned by the presenter.
		/// </summary>
		private void ShowCustomFilterSelectionControlImpl(RecordFilter recordFilter, RecordManager recordManager)
		{
			// The filter's field must be in this layout's Fields, or ArgumentException is thrown.
			if (recordFilter != null && !this.Fields.Contains((Field)recordFilter.Field))
				throw new ArgumentException(DataPresenterBase.GetString("LE_MismatchedFieldLayoutInRecordFilter", recordFilter.Field.Name));

			if (recordManager == null)
				recordManager = this.DataPresenter.RecordManager;

			// Without a filter, the control is built from the layout itself, so the user picks the
			// field inside the dialog.
			CustomFilterSelectionControl filterSelectionControl =
				recordFilter == null
					? new CustomFilterSelectionControl(this, recordManager)
					: new CustomFilterSelectionControl(recordFilter, recordManager);


			// The control's FilterType is passed along so that handlers can inspect or replace the
			// setup before anything is shown.
			CustomFilterSelectionControlOpeningEventArgs args = new CustomFilterSelectionControlOpeningEventArgs(recordFilter, filterSelectionControl, filterSelectionControl.FilterType, this, recordManager);
			this.DataPresenter.RaiseCustomFilterSelectionControlOpening(args);
			if (args.Cancel)
				return;

			ToolWindow toolWindow = new ToolWindow();
			FrameworkElement owner = this.DataPresenter;
			toolWindow.Content = filterSelectionControl;
			toolWindow.ResizeMode = ResizeMode.CanResizeWithGrip;
			// Only the initial height is fixed; the width comes from the content until the Loaded
			// handler pins both.
			toolWindow.Height = 380;
			// The window title is bound one way to the control's TitleDescription, so it follows
			// changes made in the control.
			toolWindow.SetBinding(ToolWindow.TitleProperty, Utilities.CreateBindingObject(CustomFilterSelectionControl.TitleDescriptionProperty, System.Windows.Data.BindingMode.OneWay, filterSelectionControl));
			// The presenter's resources are shared so that resource lookups from inside the
			// separate window find the same entries.
			toolWindow.Resources = this.DataPresenter.Resources;
			toolWindow.WindowStartupLocation = ToolWindowStartupLocation.CenterOwner;
			toolWindow.Loaded += (sender, e) =>
				{
					DispatcherOperationCallback doCallback = param =>
					{
						((ToolWindow)param).MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
						return null;
					};

					// We could be loaded on a diff thread so beginInvoke the above callback on the 
					// toolwindow's dispatcher.
					//
					((ToolWindow)sender).Dispatcher.BeginInvoke(DispatcherPriority.Loaded, doCallback, sender);
					((ToolWindow)sender).Width = ((ToolWindow)sender).ActualWidth;
					((ToolWindow)sender).Height = ((ToolWindow)sender).ActualHeight;
				};
			toolWindow.Closing += (sender, e) =>
			{
				ToolWindow tw = (ToolWindow)sender;
				CustomFilterSelectionControl fsc = toolWindow.Content as CustomFilterSelectionControl;
				// Closing with no DialogResult while the control has unsaved edits asks a yes/no
				// question; answering No cancels the close.
				if (!tw.DialogResult.HasValue && fsc != null && fsc.IsDirty)
				{
					MessageBoxResult rslt = Utilities.ShowMessageBox(this, fsc.CancelMessageText, fsc.CancelMessageTitle, MessageBoxButton.YesNo, MessageBoxImage.Warning);
					if (rslt == MessageBoxResult.No)
						e.Cancel = true;
				}
			};

			// OnCustomFilterDialogClosed is handed to ShowDialog as the callback for when the
			// window closes.
			toolWindow.ShowDialog( owner, OnCustomFilterDialogClosed );
		}

		#endregion //ShowCustomFilterSelectionControl

		#endregion Methods

		#region Classes

		#region LayoutPropertyDescriptorProvider Class

		/// <summary>
		/// Caches one FieldDescriptor per field index for a layout and its data-source provider.
		/// The cache is rebuilt lazily whenever the Fields collection's Version differs from the
		/// version recorded at the last rebuild.
		/// </summary>
		internal class LayoutPropertyDescriptorProvider
		{
			private FieldLayout _fieldLayout;
			private PropertyDescriptorProvider _provider;
			private FieldLayout.FieldDescriptor[] _fieldDescriptors;
			/// <summary>
			/// Dirty decrements this value so it no longer equals Fields.Version. Example: both are
			/// 7, Dirty makes the cached value 6, and the next verify rebuilds everything.
			/// </summary>
			private int _fieldDescriptorVersion;
			/// <summary>
			/// Both members are indexed and keyed for unbound fields whose binding path names a
			/// source property. The array holds the property name at the field's index, and the map
			/// goes from that name back to the field. Both stay null when no such field exists.
			/// </summary>
			private String[] _unboundFieldsWithPropertyDescriptor;
			private Dictionary<String, Field> _unboundFieldsWithPropertyDescriptorMap;

			internal LayoutPropertyDescriptorProvider( FieldLayout fieldLayout, PropertyDescriptorProvider provider )
			{
				_fieldLayout = fieldLayout;
				_provider = provider;
			}

			internal FieldLayout FieldLayout
			{
				get
				{
					return _fieldLayout;
				}
			}

			internal PropertyDescriptorProvider Provider
			{
				get
				{
					return _provider;
				}
			}

			private FieldLayout.FieldDescriptor[] FieldDescriptors
			{
				get
				{
					VerifyFieldDescriptors();
					return _fieldDescriptors;
				}
			}

			internal void Dirty()
			{
				_fieldDescriptorVersion--;
			}

			#region GetFieldDescriptor

			/// <summary>
			/// Returns null for fields outside this layout. The FieldDescriptors getter verifies
			/// the cache first, and an entry may still be null when no property matched the field.
			/// </summary>
			internal FieldLayout.FieldDescriptor GetFieldDescriptor( Field field )
			{
				int index = field.Index;

				// A field that does not belong to this field layout has no field descriptor.
				// 
				if ( index < 0 || field.Owner != _fieldLayout )
					return null;

				return this.FieldDescriptors[ index ];
			}

			#endregion // GetFieldDescriptor

			#region HasPropertyDescriptorFor

			internal bool HasPropertyDescriptorFor( Field field )
			{
				this.VerifyFieldDescriptors( );
				int index = field.Index;
				// The index is bounds-checked because the array is sized from the field count at
				// the last rebuild.
				return null != _unboundFieldsWithPropertyDescriptor && index >= 0 && index < _unboundFieldsWithPropertyDescriptor.Length && null != _unboundFieldsWithPropertyDescriptor[index];
			}

			internal static bool HasPropertyDescriptorFor( UnboundCell cell )			
			{
				Field field = cell.Field;
				DataRecord record	= cell.Record;

				// A record without a provider has no descriptor for the cell, so the result is
				// false.
				FieldLayout.LayoutPropertyDescriptorProvider provider = record != null ? record.PropertyDescriptorProvider : null;

				return provider != null && provider.HasPropertyDescriptorFor( field );
			}

			#endregion // HasPropertyDescriptorFor

			#region GetUnboundFieldWithPropertyDescriptor

            /// <summary>
            /// Looks up which unbound field, if any, claimed the given property name through its
            /// binding path, after bringing the cache up to date.
            /// </summary>
            internal static Field GetUnboundFieldWithPropertyDescriptor( DataRecord record, string propertyDescriptorName )
			{
				LayoutPropertyDescriptorProvider provider = record.PropertyDescriptorProvider;

				if ( null != provider )
				{
					provider.VerifyFieldDescriptors( );
					Dictionary<String, Field> map = provider._unboundFieldsWithPropertyDescriptorMap;
					Field unboundField;
					if ( null != map && map.TryGetValue( propertyDescriptorName, out unboundField ) )
						return unboundField;
				}

				return null;
			}

			#endregion // GetUnboundFieldWithPropertyDescriptor

			#region HasUnboundFieldWithPropertyDescriptor

			internal static bool HasUnboundFieldWithPropertyDescriptor( DataRecord record )
			{
				LayoutPropertyDescriptorProvider provider = record.PropertyDescriptorProvider;

				if ( null != provider )
				{
					provider.VerifyFieldDescriptors( );
					Dictionary<String, Field> map = provider._unboundFieldsWithPropertyDescriptorMap;
					return null != map && map.Count > 0;
				}

				return false;
			}

			#endregion // HasUnboundFieldWithPropertyDescriptor
			
			#region HasComparablePropertyDescriptor

			/// <summary>
			/// Scans the provider's properties for the first one with exactly this name and reports
			/// whether its type is assignable to IComparable. Returns false with no provider or no
			/// match.
			/// </summary>
			internal bool HasComparablePropertyDescriptor( string name )
			{
				if ( null != _provider )
				{
					foreach ( PropertyDescriptor descriptor in _provider.GetProperties( ) )
					{
						if ( descriptor.Name == name )
							return typeof( System.IComparable ).IsAssignableFrom( descriptor.PropertyType );
					}
				}

				return false;
			}

			#endregion // HasComparablePropertyDescriptor

			#region VerifyFieldDescriptors

			/// <summary>
			/// Pairs each source property with at most one field and builds the descriptor array in
			/// field-index order. A second pass then records unbound fields whose binding path
			/// names a property. New DataItemProperty fields initialized here cause customizations
			/// to be reapplied.
			/// </summary>
			internal void VerifyFieldDescriptors( )
			{
				FieldCollection fields = _fieldLayout.Fields;

				if ( null != _fieldDescriptors && _fieldDescriptorVersion == fields.Version )
					return;

				_fieldDescriptorVersion = fields.Version;

				int fieldCount = fields.Count;
				Field[] unmappedFields = new Field[ fieldCount ];
				// Entries are nulled as fields are claimed, so each field pairs with at most one
				// property. What is left afterwards feeds the binding-path pass.
				fields.CopyTo( unmappedFields, 0 );

				// Store originals as we then need to compare the old ones agains the new ones
				//
				FieldLayout.FieldDescriptor[] originalFieldDescriptors = _fieldDescriptors;

				// Create the new field array. It's gonna be the same length as the fields array.
				//
				_fieldDescriptors = new FieldLayout.FieldDescriptor[ fieldCount ];

				bool atLeastOneNewPropertyDescriptorInitialized = false;

				PropertyDescriptorCollection properties = null;

				// If the provider throws, an empty collection is used, which leaves every field
				// without a descriptor.
				try
				{
					properties = _provider.GetProperties( );
				}
				catch ( Exception )
				{
					properties = new System.ComponentModel.PropertyDescriptorCollection( null );
				}

				// Do this for each property in properties from data source.
				//
				int propertyCount = properties.Count;
				for ( int i = 0; i < propertyCount; i++ )
				{
					PropertyDescriptor property = properties[ i ];

					FieldLayout.FieldDescriptor originalFieldDescriptor;

					if ( null != originalFieldDescriptors && originalFieldDescriptors.Length > i )
						originalFieldDescriptor = originalFieldDescriptors[ i ];
					else
						originalFieldDescriptor = null;

					FieldLayout.FieldDescriptor fieldDescriptor;
					Field field;

                    // The old descriptor at the same position is reused only when it wraps the
                    // same PropertyDescriptor instance and its field still has an index in Fields.
                    if (     originalFieldDescriptor != null &&
                        originalFieldDescriptor.PropertyDescriptor
							== property &&
                        originalFieldDescriptor.Field != null &&
                        originalFieldDescriptor.Field.Index >= 0)
                    {
                       	fieldDescriptor = originalFieldDescriptor;
						field = fieldDescriptor.Field;

						unmappedFields[ field.Index ] = null;
                    }
                    else
                    {
						fieldDescriptor = null;
						field = null;

						// Otherwise the first unclaimed field, in Fields order, whose
						// DoesPropertyMatch accepts the property is taken.
						for ( int j = 0; j < fieldCount; j++ )
						{
							Field tmpField = unmappedFields[ j ];

                            if (null != tmpField && tmpField.DoesPropertyMatch(property))
							{
								field = tmpField;
								unmappedFields[ j ] = null;
								break;
							}
						}
                    }

					if ( null == fieldDescriptor && null != field)
					{
						fieldDescriptor = new FieldLayout.FieldDescriptor( field, property, _provider );

						// only do this when we have "statically" initialized the field (via FieldLayoutInitializedEventArgs otherwise this
						// will result in an unintentional init of the fields"
						if ( 
							false == this._fieldLayout.AutoGenerateFieldsResolved && 
							_fieldLayout._fieldLayoutInitializedEventRaised && 
							field.BindingType == BindingType.UseNameBinding && 
							false == field.IsPropertyDescriptorInitialized )
						{
							//Initialize the field's data type
							field.DataType = property.PropertyType;
							field.InitializePropertyDescriptor( property, true );
							atLeastOneNewPropertyDescriptorInitialized = true;
						}

						// The default label is refreshed from the property every time a new
						// descriptor is built for a field.
						field.InitializeDefaultLabel( _fieldLayout.GetLabelFromPropertyDescriptor( property, Provider.Source ) );
					}

					// Stored at the field's index, not the property's, so the array lines up with
					// Fields; fields with no matching property keep a null entry.
					if ( null != fieldDescriptor )
						_fieldDescriptors[ field.Index ] = fieldDescriptor;
				}

				// At this point in unmappedFields array, whatever is left are Fields which were
				// not found among PropertyDescriptors from data source. For the ones that are not
				// DataItemProperty fields, map their binding paths to the matching property descriptors.
				//
				_unboundFieldsWithPropertyDescriptor = null;
				_unboundFieldsWithPropertyDescriptorMap = null;
				// A field qualifies when it is unclaimed, not a DataItemProperty field, and has a
				// BindingPath but no AlternateBinding. Its path must also name an existing
				// property that no earlier field claimed and that no field carries as its own
				// name. Example: an unbound field at index 3 with path "Price", a source property
				// "Price", and no field named "Price" gives [3] = "Price" and map["Price"] = that
				// field; a second field with the same path is ignored.
				for ( int i = 0; i < fieldCount; i++ )
				{
					Field field = unmappedFields[ i ];

					if ( null != field && field.BindingType != BindingType.UseNameBinding )
					{
						PropertyPath bindingPathOfUnboundField = 
							field.GetValue( UnboundField.BindingPathProperty ) as PropertyPath;

						if ( null != bindingPathOfUnboundField && null == field.AlternateBinding )
						{
							string propertyDescriptorName = bindingPathOfUnboundField.Path;

							// Try to find a matching property descriptor and if one is found,
							// keep the field. BindingPath of unbound fields are allowed not to
							// match field name.
							PropertyDescriptor pd = properties.Find( propertyDescriptorName, false );

							if ( null != pd )
							{
								if ( null == _unboundFieldsWithPropertyDescriptorMap 
									|| false == _unboundFieldsWithPropertyDescriptorMap.ContainsKey( propertyDescriptorName ) )
								{
									if ( fields.IndexOf( propertyDescriptorName ) < 0 )
									{
										if ( null == _unboundFieldsWithPropertyDescriptorMap )
										{
											// The array and the map are allocated together on the
											// first match.
											_unboundFieldsWithPropertyDescriptor = new String[ fieldCount ];
											_unboundFieldsWithPropertyDescriptorMap = new Dictionary<string, Field>( );
										}

										_unboundFieldsWithPropertyDescriptor[ i ] = propertyDescriptorName;
										_unboundFieldsWithPropertyDescriptorMap[ propertyDescriptorName ] = field;
									} 
								} 
							} // if ( null != pd )
						} // if ( null != bindingPathOfUnboundField )
					}
				} // for ( int i = 0; i < fieldCount; i++ )


				// If we just initialized a dynamically created propertydescriptor, 
				// make sure to reapply any customizations in the XAML and such.
				//
				if ( atLeastOneNewPropertyDescriptorInitialized )
				{
					// Reapplying customizations lets saved settings take effect on fields that
					// only just received their property descriptor.
					DataPresenterBase dp = null != _fieldLayout ? _fieldLayout.DataPresenter : null;
					if ( null != dp )
						dp.CustomizationsManager.ApplyCustomizations();
				}
			}

			#endregion // VerifyFieldDescriptors
		}

		#endregion // LayoutPropertyDescriptorProvider Class

		#region FieldDescriptor Class

		/// <summary>
		/// Holds a field, its matching PropertyDescriptor and, when one can be found, the
		/// DataColumn behind it. The column comes from a DataColumnPropertyDescriptor directly, or
		/// else by name from the table of a DataView provider. Otherwise it stays null.
		/// </summary>
		internal class FieldDescriptor
		{
			private Field _field;
			private PropertyDescriptor _propertyDescriptor;
			private DataColumn _column;

			internal FieldDescriptor( Field field, PropertyDescriptor propertyDescriptor,
				PropertyDescriptorProvider provider )
			{
				_field = field;
				_propertyDescriptor = propertyDescriptor;
				DataColumnPropertyDescriptor dataColumnPropertyDescriptor =
					_propertyDescriptor as DataColumnPropertyDescriptor;

				if ( dataColumnPropertyDescriptor != null )
					_column = dataColumnPropertyDescriptor.Column;
				else
				{
					DataViewPropertyDescriptorProvider dataViewPropertyDescriptorProvider =
						provider as DataViewPropertyDescriptorProvider;

					if ( dataViewPropertyDescriptorProvider != null &&
						dataViewPropertyDescriptorProvider.View != null &&
						dataViewPropertyDescriptorProvider.View.Table != null )
					{
						DataColumnCollection dataColumns = dataViewPropertyDescriptorProvider.View.Table.Columns;
						if ( dataColumns != null && dataColumns.Contains( propertyDescriptor.Name ) )
							_column = dataColumns[ propertyDescriptor.Name ];
					}
				}
			}

			internal DataColumn DataColumn
			{
				get
				{
					return _column;
				}
			}

			internal Field Field
			{
				get
				{
					return _field;
				}
			}

			internal PropertyDescriptor PropertyDescriptor
			{
				get
				{
					return _propertyDescriptor;
				}
			}
		}
		#endregion //FieldDescriptor

		#endregion //Classes
		
		#region LabelComparer class

		/// <summary>
		/// Equality used for labels: two strings are equal when a case-sensitive String.Compare
		/// returns 0. A string never equals a non-string, and other objects compare by reference.
		/// Hash codes come from the object's own GetHashCode.
		/// </summary>
		private class LabelComparer : IEqualityComparer<object>
		{
			#region IEqualityComparer<object> Members

			bool IEqualityComparer<object>.Equals( object x, object y )
			{
				string xstr = x as string;
				string ystr = y as string;
				if ( xstr != null )
				{
					if ( ystr == null )
						return false;
					return String.Compare( xstr, ystr, false ) == 0;
				}

				return x == y;
			}

			int IEqualityComparer<object>.GetHashCode( object obj )
			{
				return obj.GetHashCode( );
			}

			#endregion
		}
		#endregion

		#region Enumerables

		#region GetAllFieldItems

		/// <summary>
		/// Returns an enumerable containing all field items of the field layout.
		/// </summary>
		/// <param name="includeFieldsNotInLayout">Indicates if fields and groups that are not in layout should be included</param>
		/// <param name="includeGroups">
		/// Indicates if the returned enumerable should contain groups or not.
		/// </param>
		/// <param name="includeFields">
		/// Indicates if the returned enumerable should contain fields or not.
		/// </param>
		/// <returns>
		/// Enumerable to enumerate all field items this field layout contains
		/// </returns>
        public IEnumerable<FieldItem> GetAllFieldItems(
            bool includeFieldsNotInLayout, bool includeGroups, bool includeFields )
        {
            // Yields nothing until the Fields collection exists and the layout is initialized.
            if (null != _fields && this.IsInitialized)
            {
                bool isTreeView = this.IsTreeView;

                // In tree view, the mappings to the alignment layout are verified before anything
                // is enumerated.
                if ( isTreeView )
					this.VerifyTreeMappings( );

                int count = this.Fields.Count;

                // return all mapped fields
                if ( isTreeView && null != _alignmentFieldLayout )
                {
                    // With an alignment layout in tree view, enumeration follows that layout's
                    // items, filters and order. Each item is translated to this layout's
                    // counterpart, and items without one are skipped.
                    foreach ( FieldItem item in _alignmentFieldLayout.GetAllFieldItems( includeFieldsNotInLayout, includeGroups, includeFields ) )
                    {
                        FieldItem target = this.GetFieldFromMappedField( item );
                        if ( null != target )
                            yield return target;
                    }

                    // Checks in debug builds that resolving the mappings did not change the number
                    // of fields.
                    Debug.Assert(count == this.Fields.Count);
                    yield break;
                }

                // Otherwise the local item tree is walked, and items outside the layout are
                // included only when asked for.
                foreach ( FieldItem item in this.FieldItems.GetFieldItems( includeFields, includeGroups, true ) )
                {
                    if ( includeFieldsNotInLayout || item.IsInLayout )
                        yield return item;
                }
            }
        }
		#endregion //GetAllFieldItems

		#region GetAllFields

		/// <summary>
		/// Walks Fields by index using the count captured at the start, skipping fields not in the
		/// layout unless requested. In tree view it then appends every non-null Field from
		/// _placeholderFields; those are not filtered by IsInLayout.
		/// </summary>
		internal IEnumerable<Field> GetAllFields(bool includeFieldsNotInLayout)
		{
			if (null != this._fields && this.IsInitialized)
			{
				bool isTreeView = this.IsTreeView;

				if (isTreeView)
					this.VerifyTreeMappings( );

				int fieldCount = this.Fields.Count;

				for (int i = 0; i < fieldCount; i++)
				{
					Field field = this._fields[i];

					if (!includeFieldsNotInLayout && !field.IsInLayout)
						continue;

					yield return field;
				}

				if (isTreeView && null != _placeholderFields)
				{
					for (int i = 0; i < _placeholderFields.Length; i++)
					{
						Field field = _placeholderFields[i] as Field;

						if (null == field)
							continue;

						yield return field;
					}
				}
			}
		}
		#endregion //GetAllFields
		#endregion //Enumerables
	}
}
