/*
 * Evaluates, stores and reports selection and data item state for the presenter. The range
 * evaluator is built from a pivot item and an end item (records, cells or fields). It reads their
 * overall record positions and grid positions once in Initialize, then answers per-item membership
 * queries; cell queries fall through to the record and field checks. The selected item holder
 * creates its record, field and cell collections on first use and exposes them as one flat
 * sequence (fields, then records, then cells) to its enumerator. The data items collection mirrors
 * every insert, replace and removal into the presenter's logical children, and the listener and
 * notifier pass root list and cells-in-view changes back to the presenter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;
using Infragistics.Windows.Helpers;
using System.ComponentModel;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Selection;
using System.Collections.Specialized;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Reporting;
using Infragistics.Windows.DataSources;


namespace Infragistics.Windows.DataPresenter
{
	public abstract partial class DataPresenterBase : IGControlBase,
		IResizeHost, ISelectionHost, ICommandHost, IDeferredScrollHost,
        IViewPanelInfo, IAutoResizeHost,
        IWeakEventListener, Infragistics.Controls.ISupportScrollHelper, IEmbeddedVisualPaginatorFactory, IAsyncPagingDataSourceConsumer, IComplexFocusableControl

	{
		#region NESTED CLASS: RangeSelectionEvaluator

		/// <summary>
		/// Decides whether records, cells or fields fall between a pivot item and an end-of-range
		/// item. Snaking ranges follow row-then-column order and wrap from one record or row into
		/// the next. Non-snaking ranges form a rectangle in the field grid.
		/// </summary>
		private class RangeSelectionEvaluator
		{
			#region Member Variables

			/// <summary>
			/// Cell ranges also fill in the pivot and end record and field from the two cells, so
			/// the record and field checks can be reused for them.
			/// </summary>
			private Record _pivotRecord;
			private Cell _pivotCell;
			private Field _pivotField;
			private Record _endOfRangeRecord;
			private Cell _endOfRangeCell;
			private Field _endOfRangeField;

			private bool _snaking;
			/// <summary>
			/// True when the pivot comes first. This is decided by overall record position when the
			/// two records differ, and otherwise by field grid row; it picks which bound is the
			/// lower one in every comparison below.
			/// </summary>
			private bool _isPivotLessThanEnd;
			private bool _isGridView;
			private Orientation _gridViewOrientation;

			/// <summary>
			/// Bound record positions are read once at construction, while tested records are read
			/// fresh on each query.
			/// </summary>
			private long _pivotRecordPosition;
			private long _endOfRangeRecordPosition;

			/// <summary>
			/// Grid positions of the pivot and end fields, replaced by positions from the field map
			/// when one is used. They stay at their default value in record-only ranges.
			/// </summary>
			private Field.FieldGridPosition _pivotFieldPosition;
			private Field.FieldGridPosition _endOfRangeFieldPosition;

			private DataPresenterBase _dataPresenter;
			/// <summary>
			/// Set only for tree views with cross-level selection; fields owned by other layouts
			/// are then checked against this layout's mapping.
			/// </summary>
			private FieldLayout _fieldLayoutToMapFieldsTo;
			private bool _useFieldPositions;
			/// <summary>
			/// Cell or label map used for position lookups. When set, every lookup goes through it,
			/// so the tested and bound positions all come from the same grid.
			/// </summary>
			private GridFieldMap _fieldMap;

			#endregion //Member Variables

			#region Constructors

			/// <summary>
			/// Record range: no fields are set, so only record membership can be evaluated. A null
			/// argument throws ArgumentNullException.
			/// </summary>
			internal RangeSelectionEvaluator(DataPresenterBase presenter, Record pivotRecord, Record record, bool snaking)
			{
				if (presenter == null)
					throw new ArgumentNullException("presenter", DataPresenterBase.GetString("LE_ArgumentNullException_2"));

				if (pivotRecord == null)
					throw new ArgumentNullException("pivotRecord", DataPresenterBase.GetString("LE_ArgumentNullException_2"));

				if (record == null)
					throw new ArgumentNullException("Record", DataPresenterBase.GetString("LE_ArgumentNullException_2"));

				_dataPresenter = presenter;
				_pivotRecord = pivotRecord;
				_endOfRangeRecord = record;
				_snaking = snaking;

				this.Initialize();
			}

			/// <summary>
			/// Cell range: pivot and end record and field are taken from the two cells before
			/// Initialize reads their positions.
			/// </summary>
			internal RangeSelectionEvaluator(DataPresenterBase presenter, Cell pivotCell, Cell cell, bool snaking)
			{
				if (presenter == null)
					throw new ArgumentNullException("presenter", DataPresenterBase.GetString("LE_ArgumentNullException_2"));

				if (pivotCell == null)
					throw new ArgumentNullException("pivotCell", DataPresenterBase.GetString("LE_ArgumentNullException_2"));

				if (cell == null)
					throw new ArgumentNullException("Cell", DataPresenterBase.GetString("LE_ArgumentNullException_2"));

				_dataPresenter = presenter;
				_pivotCell = pivotCell;
				_pivotRecord = pivotCell.Record;
				_pivotField = pivotCell.Field;

				_endOfRangeCell = cell;
				_endOfRangeRecord = cell.Record;
				_endOfRangeField = cell.Field;

				_snaking = snaking;

				this.Initialize();
			}

			/// <summary>
			/// Field range: no records are set, so Initialize takes the direction from field grid
			/// rows.
			/// </summary>
			internal RangeSelectionEvaluator(DataPresenterBase presenter, Field pivotField, Field field, bool snaking)
			{
				if (presenter == null)
					throw new ArgumentNullException("presenter", DataPresenterBase.GetString("LE_ArgumentNullException_2"));

				if (pivotField == null)
					throw new ArgumentNullException("pivotField", DataPresenterBase.GetString("LE_ArgumentNullException_2"));

				if (field == null)
					throw new ArgumentNullException("Field", DataPresenterBase.GetString("LE_ArgumentNullException_2"));

				_dataPresenter = presenter;
				_pivotField = pivotField;

				_endOfRangeField = field;

				_snaking = snaking;

				this.Initialize();
			} 
			#endregion //Constructors

			#region Properties

			internal Cell EndOfRangeCell
			{
				get { return _endOfRangeCell; }
			}

			internal Field EndOfRangeField
			{
				get { return _endOfRangeField; }
			}

			internal Record EndOfRangeRecord
			{
				get { return _endOfRangeRecord; }
			}

			/// <summary>
			/// A cell range also sets a pivot field and a pivot record, so IsRangeOfFields and
			/// IsRangeOfRecords exclude it explicitly.
			/// </summary>
			internal bool IsRangeOfCells
			{
				get { return null != _pivotCell; }
			}

			internal bool IsRangeOfFields
			{
				get { return null != _pivotField && false == this.IsRangeOfCells; }
			}

			internal bool IsRangeOfRecords
			{
				get { return null != _pivotRecord && false == this.IsRangeOfCells; }
			}

			internal Cell PivotCell
			{
				get { return _pivotCell; }
			}

			internal Field PivotField
			{
				get { return _pivotField; }
			}

			internal Record PivotRecord
			{
				get { return _pivotRecord; }
			}

			#endregion //Properties

			#region Methods

			#region CompareFieldPositions

			/// <summary>
			/// Orders two grid positions by row, then by column. Returns 1 when the first comes
			/// earlier, -1 when it comes later and 0 when they are equal. For example, row 1 column
			/// 3 against row 2 column 0 gives 1, because rows decide before columns.
			/// </summary>
			internal static int CompareFieldPositions(ref Field.FieldGridPosition position1, ref Field.FieldGridPosition position2)
			{
				if (position1.Row == position2.Row)
				{
					if (position1.Column == position2.Column)
						return 0;
					else if (position1.Column < position2.Column)
						return 1;
					else if (position1.Column > position2.Column)
						return -1;
				}
				// Reached only when the rows differ, since equal rows return above whatever the
				// columns.
				if (position1.Row < position2.Row)
					return 1;

				return -1;
			}

			/// <summary>
			/// Builds the bounding rectangle of the two corner positions, spans included, and tests
			/// whether the third position lies wholly inside it. For example, from row 0 span 1 and
			/// thru row 2 span 1 cover rows 0 up to 3. A field at row 1 with span 2 ends at 3 and
			/// fits; with span 3 it would not.
			/// </summary>
			internal static bool IsPositionInFieldRectangle(ref Field.FieldGridPosition fromPosition, ref Field.FieldGridPosition thruPosition, ref Field.FieldGridPosition testPosition)
			{
				int rowFrom = Math.Min(fromPosition.Row, thruPosition.Row);
				int rowTo = Math.Max(fromPosition.Row + fromPosition.RowSpan, thruPosition.Row + thruPosition.RowSpan);

				int colFrom = Math.Min(fromPosition.Column, thruPosition.Column);
				int colTo = Math.Max(fromPosition.Column + fromPosition.ColumnSpan, thruPosition.Column + thruPosition.ColumnSpan);

				return ( testPosition.Row >= rowFrom )
					&& ( testPosition.Row + testPosition.RowSpan <= rowTo )
					&& ( testPosition.Column >= colFrom )
					&& ( testPosition.Column + testPosition.ColumnSpan <= colTo );
			}

			#endregion // CompareFieldPositions

			/// <summary>
			/// Tests a field against a rectangular cell range across several grid view records.
			/// Along the cross axis (columns in vertical orientation, rows otherwise) the field
			/// must fit within the combined extent of the pivot and end fields. On the pivot and
			/// end records it must also lie on the correct side of that record's bound field along
			/// the other axis.
			/// </summary>
			internal bool IsPositionInRectangularCellSlice(Record record, Field field)
			{
				Field.FieldGridPosition fieldGridPosition = _fieldMap != null ? _fieldMap.GetPositionInMap( field ) : field.GridPosition;

				int testSpanStart;
				int testSpanLength;
				int pivotSpanStart;
				int pivotSpanLength;
				int endSpanStart;
				int endSpanLength;

				if (Orientation.Vertical == _gridViewOrientation)
				{
					testSpanStart = fieldGridPosition.Column;
					testSpanLength = fieldGridPosition.ColumnSpan;

					pivotSpanStart = _pivotFieldPosition.Column;
					pivotSpanLength = _pivotFieldPosition.ColumnSpan;

					endSpanStart = _endOfRangeFieldPosition.Column;
					endSpanLength = _endOfRangeFieldPosition.ColumnSpan;
				}
				else
				{
					testSpanStart = fieldGridPosition.Row;
					testSpanLength = fieldGridPosition.RowSpan;

					pivotSpanStart = _pivotFieldPosition.Row;
					pivotSpanLength = _pivotFieldPosition.RowSpan;

					endSpanStart = _endOfRangeFieldPosition.Row;
					endSpanLength = _endOfRangeFieldPosition.RowSpan;
				}

				int spanStart, spanEnd;
				// The slice runs from the lower start to the furthest end of the two bound fields.
				int maxSpanEnd = Math.Max(pivotSpanStart + pivotSpanLength, endSpanStart + endSpanLength);

				if (pivotSpanStart <= endSpanStart)
					spanStart = pivotSpanStart;
				else
					spanStart = endSpanStart;

				if (testSpanStart < spanStart || testSpanStart + testSpanLength > maxSpanEnd)
					return false;

				if ((record == _pivotRecord) || (record == _endOfRangeRecord))
				{
					if (Orientation.Vertical == _gridViewOrientation)
					{
						pivotSpanStart = _pivotFieldPosition.Row;
						pivotSpanLength = _pivotFieldPosition.RowSpan;

						endSpanStart = _endOfRangeFieldPosition.Row;
						endSpanLength = _endOfRangeFieldPosition.RowSpan;

						testSpanStart = fieldGridPosition.Row;
						testSpanLength = fieldGridPosition.RowSpan;
					}
					else
					{
						pivotSpanStart = _pivotFieldPosition.Column;
						pivotSpanLength = _pivotFieldPosition.ColumnSpan;

						endSpanStart = _endOfRangeFieldPosition.Column;
						endSpanLength = _endOfRangeFieldPosition.ColumnSpan;

						testSpanStart = fieldGridPosition.Column;
						testSpanLength = fieldGridPosition.ColumnSpan;
					}

					// For example, in vertical orientation with the pivot first and the pivot
					// field at row 2, a field at row 1 on the pivot record is excluded and one at
					// row 3 is included. On the end record the field must end no later than the
					// end field does.
					if (record == _pivotRecord)
					{
						if (_isPivotLessThanEnd)
							return (testSpanStart >= pivotSpanStart);
						else
							return (testSpanStart + testSpanLength <= pivotSpanStart + pivotSpanLength);
					}
					else if (record == _endOfRangeRecord)
					{
						if (_isPivotLessThanEnd)
							return (testSpanStart + testSpanLength <= endSpanStart + endSpanLength);
						else
							return (testSpanStart >= endSpanStart);
					}
				}

				// Records between the bound records, already confirmed in range by the caller,
				// take the whole slice.
				return true;
			}


			/// <summary>
			/// Maps the field first, so fields with no counterpart in the shared tree layout are
			/// never in range. The pivot and end cells answer from the exclude flags before the
			/// visibility test, so they count even when hidden.
			/// </summary>
			internal bool IsCellInRange(Record record, Field field, bool excludePivot, bool excludeEndRange)
			{
				field = GetMappedField(field);

				if (null == record || null == field || null == _pivotCell || null == _endOfRangeCell)
					return false;

				if (field == _pivotCell.Field && record == _pivotCell.Record)
					return !excludePivot;

				if (field == _endOfRangeCell.Field && record == _endOfRangeCell.Record)
					return !excludeEndRange;

				// Hidden, label-only and expandable fields are never part of a cell range here.
				if (field.VisibilityResolved != Visibility.Visible ||
					field.CellContentAlignmentResolved == CellContentAlignment.LabelOnly ||
					field.IsExpandableResolved)
				{
					return false;
				}

				// In snaking mode the bound records are excluded here, so only records strictly
				// between them count as whole. The pivot and end records are then checked field by
				// field below.
				bool recOk = this.IsRecordInRange(record, _snaking, _snaking);

				if (_snaking)
				{
					if (recOk)
						return true;

					// Single-record range: only the field order between the pivot and end fields
					// matters.
					if ( _pivotRecord == _endOfRangeRecord )
						return this.IsFieldInRange(field, false, false);

					if ( _pivotRecord != record && _endOfRangeRecord != record )
						return false;

					Field.FieldGridPosition fieldGridPosition = _fieldMap != null ? _fieldMap.GetPositionInMap( field ) : field.GridPosition;


					// Works out which side of the bound field is included. With the pivot first,
					// the factor starts at -1. On the pivot record it flips to 1, so fields at or
					// after the pivot field count (comparison >= 0). On the end record it stays
					// -1, so fields at or before the end field count (comparison <= 0). With the
					// end first, both sides reverse.
					int inversionFactor = _isPivotLessThanEnd ? -1 : 1;

					int comparisonResult;
					if (_pivotRecord == record)
					{
						inversionFactor *= -1;
						comparisonResult = CompareFieldPositions(ref _pivotFieldPosition, ref fieldGridPosition);
					}
					else
					{
						comparisonResult = CompareFieldPositions(ref _endOfRangeFieldPosition, ref fieldGridPosition);
					}

					if (inversionFactor >= 0)
						return comparisonResult >= 0;
					else
						return comparisonResult <= 0;
				}
				else
				{
					// Non-snaking: the record range is inclusive of its bounds, and the field must
					// also fall in range.
					if ( ! recOk )
						return false;

					// A single record, or any view other than grid view, uses the plain field
					// range. Grid view across several records uses the rectangular slice.
					if ( _pivotRecord == _endOfRangeRecord || !_isGridView )
						return this.IsFieldInRange( field, false, false );
					else 
						return this.IsPositionInRectangularCellSlice( record, field );
				}
			}

			/// <summary>
			/// Maps the field and rejects hidden and expandable ones; the pivot and end fields then
			/// answer from the exclude flags.
			/// </summary>
			internal bool IsFieldInRange(Field field, bool excludePivot, bool excludeEndRange)
			{
				field = GetMappedField(field);
				if (null == field)
					return false;

				if (field.VisibilityResolved != Visibility.Visible || field.IsExpandableResolved)
					return false;

				if (field == _pivotField)
					return !excludePivot;

				if (field == _endOfRangeField)
					return !excludeEndRange;

				Field.FieldGridPosition fieldGridPosition = _fieldMap != null ? _fieldMap.GetPositionInMap( field ) : field.GridPosition;


				// Snaking: the field must lie between pivot and end in row-then-column order. For
				// example, pivot row 0 column 2 and end row 1 column 1 give savedComparison 1. Row
				// 0 column 3 then passes both checks, while row 1 column 2 fails against the end.
				if (_snaking)
				{
					int savedComparison = CompareFieldPositions(ref _pivotFieldPosition, ref _endOfRangeFieldPosition);
					int pivotComparison = CompareFieldPositions(ref _pivotFieldPosition, ref fieldGridPosition);

					// Pivot and end share a position, so only that position matches.
					if (savedComparison == 0)
						return (pivotComparison == 0);

					else
					{
						int endPosComparison = CompareFieldPositions(ref _endOfRangeFieldPosition, ref fieldGridPosition);
						if (savedComparison > 0)
							return pivotComparison >= 0 && endPosComparison <= 0;
						else
							return pivotComparison <= 0 && endPosComparison >= 0;
					}
				}
				else
				{
					// Non-snaking: the field must fit inside the rectangle spanned by the pivot
					// and end fields.
					return IsPositionInFieldRectangle(ref _pivotFieldPosition, ref _endOfRangeFieldPosition, ref fieldGridPosition);
				}
			}

			/// <summary>
			/// True for records strictly between pivot and end by overall selection position,
			/// whichever of the two comes first; the bounds themselves answer from the exclude
			/// flags. For example, pivot 10 and end 4 put positions 5 through 9 in range.
			/// </summary>
			internal bool IsRecordInRange(Record record, bool excludePivot, bool excludeEndRange)
			{
				if (null == record)
					return false;

				if (record == _pivotRecord)
					return !excludePivot;

				if (record == _endOfRangeRecord)
					return !excludeEndRange;

				// Don't cache record positions.
				// 
				long recPos = record.OverallSelectionPosition;

				if (_isPivotLessThanEnd)
					return recPos > _pivotRecordPosition && recPos < _endOfRangeRecordPosition;
				else
					return recPos < _pivotRecordPosition && recPos > _endOfRangeRecordPosition;
			}

			/// <summary>
			/// When a mapping layout is in use and the field belongs to a different layout, returns
			/// its mapped tree field, or null when it has none. Otherwise the field is returned unchanged.
			/// </summary>
			private Field GetMappedField(Field field)
			{
				if (null != field && null != _fieldLayoutToMapFieldsTo &&
					field.Owner != _fieldLayoutToMapFieldsTo)
				{
					FieldItem mappedField = field.MappedTreeField;
					if (Field.UnMappedField == mappedField)
						return null;

					if (null != mappedField)
						return mappedField as Field;
				}

				return field;
			}

			#endregion //Methods

			#region Private

			/// <summary>
			/// Reads the bound positions, picks the layout, sets up tree view mapping, decides the
			/// direction and finally selects a field map. The direction is decided from the grid
			/// positions read at the start, before any field map replaces them.
			/// </summary>
			private void Initialize()
			{
				bool recordSameType = false;
				FieldLayout fieldLayout = null;


				if (_endOfRangeField != null)
				{
					_endOfRangeFieldPosition = _endOfRangeField.GridPosition;
				}

				if (_pivotField != null)
				{
					_pivotFieldPosition = _pivotField.GridPosition;
					fieldLayout = _pivotField.Owner;
				}

				if (_endOfRangeRecord != null)
				{
					_endOfRangeRecordPosition = _endOfRangeRecord.OverallSelectionPosition;
				}

				if ((_pivotRecord != null))
				{
					_pivotRecordPosition = _pivotRecord.OverallSelectionPosition;

					// When the two records differ, the direction comes from record positions. For
					// a single record or a field range, it comes from field rows below.
					recordSameType = (_pivotRecord != _endOfRangeRecord);

					fieldLayout = _pivotRecord.FieldLayout;
				}

				if (_dataPresenter.IsTreeView)
				{
					_useFieldPositions = true;
					// Bound fields owned by other layouts are swapped for their mapped tree
					// fields; the pivot field is swapped only when it is mapped.
					if (_dataPresenter.CurrentViewInternal.IsCrossLevelSelectionSupported)
					{
						//Need to work from the common layout so its grandchild fields don't show up for graphing
						fieldLayout = fieldLayout.DataPresenter.DefaultFieldLayout;
						_fieldLayoutToMapFieldsTo = fieldLayout;

						if (_endOfRangeField != null && _endOfRangeField.Owner != fieldLayout)
						{
							_endOfRangeField = _endOfRangeField.MappedTreeField as Field;
						}

						if (_pivotField != null && _pivotField.Owner != fieldLayout &&
							_pivotField.IsFieldMapped )
						{
							_pivotField = _pivotField.MappedTreeField as Field;
						}
					}
				}
				else
				{
					// Outside tree view, grid positions are used only when the view does not
					// support cross-level selection.
					_useFieldPositions = !_dataPresenter.CurrentViewInternal.IsCrossLevelSelectionSupported;
				}

				if (recordSameType)
				{
					// Equal positions also count as pivot first.
					if (_pivotRecordPosition <= _endOfRangeRecordPosition)
						_isPivotLessThanEnd = true;
				}
				else
				{
					if (_pivotFieldPosition != null && _endOfRangeFieldPosition != null &&
						_pivotFieldPosition.Row <= _endOfRangeFieldPosition.Row)
					{
						_isPivotLessThanEnd = true;
					}
				}

				if (fieldLayout != null)
				{
					FieldLayoutTemplateGenerator generator = fieldLayout.StyleGenerator;

					if (generator != null)
					{
						_gridViewOrientation = generator.LogicalOrientation;
						if (CellPresentation.GridView == generator.CellPresentation)
							_isGridView = true;

						// Only need the field map for grid view and in which case the fields don't directly
						// use cell elements. This is because we use Field.GridPosition.
						// 
						if ( _useFieldPositions && !fieldLayout.UseCellPresenters )
						{
							// Cell ranges use the cell map and field ranges use the label map;
							// record ranges get no map.
							if ( null != _pivotCell )
								_fieldMap = fieldLayout.TemplateDataRecordCache.CellFieldMap;
							else if ( null != _pivotField )
								_fieldMap = fieldLayout.TemplateDataRecordCache.LabelFieldMap;

							if ( null != _fieldMap )
							{
								// Map the grid positions of the fields. 
								if ( null != _endOfRangeField )
									_endOfRangeFieldPosition = _fieldMap.GetPositionInMap( _endOfRangeField );

								if ( null != _pivotField )
									_pivotFieldPosition = _fieldMap.GetPositionInMap( _pivotField );
							}
						}
					}
				}
			}

			#endregion //Private
		}

		#endregion //NESTED CLASS: RangeSelectionEvaluator


		#region CellsInViewChangedNotifier inner class

		/// <summary>
		/// Instances of this class are used to notify listeners that the cells in view of the containing DataPresenter have changed.
		/// </summary>		
		internal partial class CellsInViewChangedNotifier : PropertyChangeNotifier
		{
			/// <summary>
			/// Called when the cells in view have been changed.
			/// </summary>
			internal void OnCellsInViewChanged()
			{
				// Skips raising the notification when nobody listens. An empty property name is
				// passed instead of a specific one because the whole set of cells in view has
				// changed.
				if (this.HasListeners)
				{
					this.RaisePropertyChangedEvent(String.Empty);
				}
			}
		}

		#endregion // CellsInViewChangedNotifier inner class		
        
		#region DataItemsCollection inner class

		/// <summary>
		/// Collection used by the DataItems property.
		/// </summary>
		public class DataItemsCollection : ObservableCollection<object>
		{
			/// <summary>
			/// Owning presenter; its logical children mirror this collection's items.
			/// </summary>
			private DataPresenterBase _dp = null;

			internal DataItemsCollection(DataPresenterBase dp)
			{
				_dp = dp;
			}

			/// <summary>
			/// Detaches every item as a logical child while the items are still present, before the
			/// base clear empties the list.
			/// </summary>
			protected override void ClearItems()
			{
				foreach (object o in this)
				{
					_dp.InternalRemoveLogicalChild(o);
				}

				base.ClearItems();
			}

			protected override void InsertItem(int index, object item)
			{
				// Items can't be added explicitly to this collection while a DataSource is set.
				// 
				if ( null != _dp.DataSource )
					throw new InvalidOperationException( DataPresenterBase.GetString( "LE_InvalidOperationException_8" ) );

				base.InsertItem(index, item);

				// When the presenter's internal source is not yet this collection, the record
				// manager's source is reinitialized so the new item is picked up.
				if (_dp.DataSourceInternal != this)
					_dp.InitializeRecordManagerDataSource();

				_dp.InternalAddLogicalChild(item);
			}

			/// <summary>
			/// A move keeps the same items, so no logical child update is needed.
			/// </summary>
			protected override void MoveItem(int oldIndex, int newIndex)
			{
                base.MoveItem(oldIndex, newIndex);
            }

			protected override void RemoveItem(int index)
			{
				// The item is read before removal, because afterwards the index no longer refers
				// to it.
				object o = this[index];

				base.RemoveItem(index);

				_dp.InternalRemoveLogicalChild(o);
			}

			protected override void SetItem(int index, object item)
			{
				// Replacing an item swaps logical children: the old item is detached and the new
				// one attached.
				object oldItem = this[index];

				base.SetItem(index, item);

				_dp.InternalRemoveLogicalChild(oldItem);
				_dp.InternalAddLogicalChild(item);
			}
		} 

		#endregion // DataItemsCollection inner class

        #region DataSourceRootListChangeListener

        /// <summary>
        /// Separate weak listener that delivers root list change events to the presenter through
        /// the weak event managers. INotifyCollectionChanged and IBindingList notifications both
        /// end in OnRootCollectionChanged.
        /// </summary>
        private class DataSourceRootListChangeListener : IWeakEventListener
        {
            private DataPresenterBase _dataPresenter;

            internal DataSourceRootListChangeListener(DataPresenterBase dataPresenter)
            {
                _dataPresenter = dataPresenter;
            }

            #region IWeakEventListener Members

            bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                if(managerType == typeof(CollectionChangedEventManager)
                    && e is NotifyCollectionChangedEventArgs)
                {
                    this._dataPresenter.OnRootCollectionChanged();
                    return true;
                }
                else if(managerType == typeof(BindingListChangedEventManager)
                    && e is ListChangedEventArgs)
                {
                    this._dataPresenter.OnRootCollectionChanged();
                    return true;
                }

                // Other managers or argument types are reported as not handled.
                return false;
            }

            #endregion
        } 

        #endregion //DataSourceRootListChangeListener

        #region DrillDownStackItem

        private partial class DrillDownStackItem
        {
            /// <summary>
            /// Saved state for one drill-down step: the record list control and its offset, the
            /// expanded record, its presenter and the container element. Only the container and the
            /// expanded record are exposed from this part of the class.
            /// </summary>
            private RecordListControl _recordListControl;
            private Point _recordListControlOffset;
            private Record _expandedRecord;
            private RecordPresenter _recordPresenter;
            private FrameworkElement _container;

            internal DrillDownStackItem(RecordListControl recordListControl, Point recordListControlOffset, Record expandedRecord, RecordPresenter recordPresenter, FrameworkElement container)
            {
                _recordListControl = recordListControl;
                _recordListControlOffset = recordListControlOffset;
                _expandedRecord = expandedRecord;
                _recordPresenter = recordPresenter;
				_container = container;
            }

			internal FrameworkElement Container
			{
				get { return _container; }
			}

			internal Record ExpandedRecord
			{
				get { return _expandedRecord; }
            }
        }

        #endregion //DrillDownStackItem

    

		#region SelectedItemHolder inner class

		/// <summary>
		/// Provides a reference to the collections of selected items in the control.
		/// </summary>
		/// <seealso cref="DataPresenterBase.SelectedItems"/>
		/// <seealso cref="Records"/>
		/// <seealso cref="Fields"/>
		/// <seealso cref="Cells"/>
		public class SelectedItemHolder :
						PropertyChangeNotifier, System.Collections.Generic.IEnumerable<ISelectableItem>
		{
			#region Member Variables

			/// <summary>
			/// Presenter whose selection this holds; it is passed to each collection when that
			/// collection is created.
			/// </summary>
			private DataPresenterBase _dp = null;
			/// <summary>
			/// The three collections are created on first access through their properties. Internal
			/// counts and checks read these fields directly, so they never create a collection just
			/// to inspect it.
			/// </summary>
			private SelectedRecordCollection _records = null;
			private SelectedFieldCollection _fields = null;
			private SelectedCellCollection _cells = null;

			#endregion //Member Variables

			#region Constructor

			internal SelectedItemHolder(DataPresenterBase dp)
			{
				_dp = dp;
			}
			#endregion //Constructor

			#region Properties

			#region Public Properties

			#region DataPresenter

			/// <summary>
			/// Returns the <see cref="DataPresenterBase"/> object with which this SelectedItemHolder is associated.
			/// </summary>
			public DataPresenterBase DataPresenter
			{
				get { return _dp; }
			}

			#endregion //DataPresenter

			#region Cells

			/// <summary>
			/// Returns a collection of one or more <see cref="Cell"/>s that are currently selected in the control.
			/// </summary>
			/// <remarks>
			/// <para class="body">You can add or remove items from this collection through code to programmatically manage the selection.</para>
			/// </remarks>
			/// <value>Returns a <see cref="SelectedCellCollection"/> containing the currently selected cells in the grid.</value>
			public SelectedCellCollection Cells
			{
				get 
				{
					// Created and bound to this holder on first read.
					if (null == _cells)
					{
						_cells = new SelectedCellCollection(_dp);
						_cells.Initialize(this);
					}

					return _cells; 
				}
			} 
			#endregion //Cells

			#region Fields

			/// <summary>
			/// Returns a collection of one or more <see cref="Field"/>s that are currently selected in the control.
			/// </summary>
			/// <remarks>
			/// <para class="body">You can add or remove items from this collection through code to programmatically manage the selection.</para>
			/// </remarks>
			/// <value>Returns a <see cref="SelectedFieldCollection"/> containing the currently selected fields in the grid.</value>
			public SelectedFieldCollection Fields
			{
				get 
				{
					if(null == _fields)
					{
						_fields = new SelectedFieldCollection(_dp);
						_fields.Initialize(this);
					}
					
					return _fields; 
				}
			} 
			#endregion //Fields

			#region Records

			/// <summary>
			/// Returns a collection of one or more <see cref="Record"/>s that are currently selected in the control.
			/// </summary>
			/// <remarks>
			/// <para class="body">You can add or remove items from this collection through code to programmatically manage the selection.</para>
			/// </remarks>
			/// <value>Returns a <see cref="SelectedRecordCollection"/> containing the currently selected records in the grid.</value>
			public SelectedRecordCollection Records
			{
				get 
				{
					if (null == _records)
					{
						_records = new SelectedRecordCollection(_dp);
						_records.Initialize(this);
					}

					return _records; 
				}
			}
			#endregion //Records 

			#endregion //Public Properties

			#region Private/Internal Properties

			/// <summary>
			/// Sums only the collections that exist, matching the flat index order that GetItem
			/// uses.
			/// </summary>
			internal int Count
			{
				get
				{
					int count = 0;
					if ( null != _fields )
						count += _fields.Count;

					if ( null != _records )
						count += _records.Count;

					if ( null != _cells )
						count += _cells.Count;

					return count;
				}
			}

			internal bool HasCells
			{
				get { return null != _cells && _cells.Count > 0; }
			}

			internal bool HasFields
			{
				get { return null != _fields && _fields.Count > 0; }
			}

			/// <summary>
			/// True when two or more kinds of item are selected, for example cells plus records.
			/// </summary>
			internal bool HasMixedSelection
			{
				get
				{
					int count = 0;

					if ( this.HasCells )
						count++;

					if ( this.HasRecords )
						count++;

					if ( this.HasFields )
						count++;

					return count > 1;
				}
			}

			internal bool HasRecords
			{
				get { return null != _records && _records.Count > 0; }
			}

			internal bool HasSelection
			{
				get
				{
					return this.HasCells || this.HasFields || this.HasRecords;
				}
			}

			#endregion //Private/Internal Properties

			#endregion //Properties

			#region Methods

			/// <summary>
			/// Clears each existing collection through its public Clear. InternalClearSelection
			/// offers a per-kind variant with a reset flag.
			/// </summary>
			internal void ClearAllSelected()
			{
				if (null != _records)
					_records.Clear();

				if (null != _fields)
					_fields.Clear();

				if (null != _cells)
					_cells.Clear();
			}

			/// <summary>
			/// Clears the whole collection matching the kind of the given item; the item itself
			/// need not be selected.
			/// </summary>
			internal void ClearItemsOfType(ISelectableItem item)
			{
				if (item is Record)
				{
					if (this.HasRecords)
						this.Records.Clear();
				}
				else if (item is Cell)
				{
					if (this.HasCells)
						this.Cells.Clear();
				}
				else if (item is Field)
				{
					if (this.HasFields)
						this.Fields.Clear();
				}
			}

			/// <summary>
			/// True when both collections hold the same items regardless of order. The same
			/// instance or two empty collections match at once, and differing counts fail. A
			/// same-order pass then avoids hashing. Otherwise both are reduced to sets of distinct
			/// items and compared both ways, so [A, B] and [B, A] match.
			/// </summary>
			private bool CompareCollections(ICollection coll1, ICollection coll2)
			{
				if (coll1 == coll2)
					return true;

				int count1 = coll1 != null ? coll1.Count : 0;

				int count2 = coll2 != null ? coll2.Count : 0;

				if (count1 <= 0 && count2 <= 0)
					return true;

				if (count1 != count2)
					return false;

				bool sameOrder = true;

				IEnumerator lit2 = coll2.GetEnumerator();

				lit2.Reset();

				foreach (object o in coll1)
				{
					if (!lit2.MoveNext() || o != lit2.Current)
					{
						sameOrder = false;
						break;
					}
				}

				if (sameOrder)
					return true;

				// Only the keys matter; every key gets the same placeholder value.
				Hashtable ht1 = new Hashtable(coll1.Count);

				Hashtable ht2 = new Hashtable(coll2.Count);

				object temp = new object();

				foreach (object o in coll1)
					ht1[o] = temp;

				foreach (object o in coll2)
					ht2[o] = temp;

				// comparison by count isn't enough, collections may be of different types
				if (ht1.Count != ht2.Count)
					return false;

				// now perform comparison from left to right
				foreach (object o in ht1.Keys)
				{
					if (!ht2.ContainsKey(o))
						return false;
				}

				// and now from right to left
				foreach (object o in ht2.Keys)
				{
					if (!ht1.ContainsKey(o))
						return false;
				}

				return true;
			}

			/// <summary>
			/// Treats the three collections as one list: fields first, then records, then cells.
			/// For example, with 2 fields and 3 records, index 3 becomes 1 after the fields and
			/// returns records[1]. An index past all items returns null.
			/// </summary>
			internal ISelectableItem GetItem(int index)
			{
				int count;

				if (null != _fields)
				{
					count = _fields.Count;

					if (index < count)
						return _fields[index];

					index -= count;
				}

				if (null != _records)
				{
					count = _records.Count;

					if (index < count)
						return _records[index];

					index -= count;
				}

				if ( null != _cells )
				{
					count = _cells.Count;

					if ( index < count )
						return _cells[index];
				}

				return null;
			}

			/// <summary>
			/// Checks records, then fields, then cells, skipping collections not yet created, so a
			/// query never creates one.
			/// </summary>
			internal bool IsItemInCollection(ISelectableItem item)
			{
				if (item == null)
					return false;

				bool found = false;

				if (_records != null && this.Records.Contains(item))
					found = true;
				else
				{
					if (null != _fields && this.Fields.Contains(item))
						found = true;
					else if (null != _cells && this.Cells.Contains(item))
						found = true;
				}

				return found;
			}

			/// <summary>
			/// Picks the collection by assignability of the item type, so derived record, cell and
			/// field types are accepted. Any other type returns false.
			/// </summary>
			internal bool IsSelectionSameForItemType(System.Type itemType, SelectedItemHolder selectionToCompareTo)
			{
				if (typeof(Record).IsAssignableFrom(itemType))
					return this.CompareCollections(_records, selectionToCompareTo._records);

				if (typeof(Cell).IsAssignableFrom(itemType))
					return this.CompareCollections(_cells, selectionToCompareTo._cells);

				if (typeof(Field).IsAssignableFrom(itemType))
					return this.CompareCollections(_fields, selectionToCompareTo._fields);

				return false;
			}

			/// <summary>
			/// Clears only the requested kinds that hold items and reports whether anything was
			/// cleared, so the caller can tell whether the selection changed.
			/// </summary>
			internal bool InternalClearSelection(bool clearCells, bool clearRecords, bool clearFields, bool resetItemSelectionStates)
			{
				bool hadSelection = false;

				if (clearCells && this.HasCells)
				{
					this.Cells.InternalClear(resetItemSelectionStates);
					hadSelection = true;
				}

				if (clearRecords && this.HasRecords)
				{
					this.Records.InternalClear(resetItemSelectionStates);
					hadSelection = true;
				}

				if (clearFields && this.HasFields)
				{
					this.Fields.InternalClear(resetItemSelectionStates);
					hadSelection = true;
				}

				return hadSelection;
			}


			/// <summary>
			/// Compacts the list in place, keeping the first of each run of adjacent entries that
			/// are the same reference. Equal items must therefore sit next to each other, as after
			/// sorting. For example, [A, A, B, C, C] becomes [A, B, C]: i marks the next write slot
			/// and j skips to the last item of each run.
			/// </summary>
			internal static void RemoveDuplicateObjects(System.Collections.ArrayList list)
			{
				int i = 0, j = 0, count = list.Count;

				while (j < count)
				{
					while (j + 1 < count && list[j] == list[j + 1])
						j++;

					if (j >= count)
						break;

					list[i] = list[j];
					i++;
					j++;
				}

				// Drops the leftover tail beyond the kept items.
				if (i < count)
					list.RemoveRange(i, count - i);
			}

			internal void RemoveItemFromCollection(ISelectableItem item)
			{
				if (item is Record)
				{
					if (_records != null)
						_records.Remove((Record)item);
				}
				else if (item is Cell)
				{
					if (_cells != null)
						_cells.Remove((Cell)item);
				}
				else if (item is Field)
				{
					if (_fields != null)
						_fields.Remove((Field)item);
				}
			}

			/// <summary>
			/// Finds the layout the item belongs to: a record's layout, a cell's record layout or a
			/// field's owner. Any other item gives null.
			/// </summary>
			private static FieldLayout GetFieldLayoutFromItem(ISelectableItem item)
			{
				FieldLayout fl = null;

				if (item is Record)
					fl = ((Record)item).FieldLayout;
				else if (item is Cell)
					fl = ((Cell)item).Record.FieldLayout;
				else if (item is Field)
					fl = ((Field)item).Owner;

				return fl;
			}

			/// <summary>
			/// Removes an item from the selection of whichever presenter owns it, found through its
			/// field layout. Items with no layout or no presenter are ignored.
			/// </summary>
			internal static void RemoveItemFromCollectionHelper(ISelectableItem item)
			{
				FieldLayout fl = GetFieldLayoutFromItem(item);

				if (fl != null)
				{
					DataPresenterBase dp = fl.DataPresenter;

					if (dp != null)
					{
						DataPresenterBase.SelectedItemHolder select = dp.SelectedItems;
						select.RemoveItemFromCollection(item);
					}
				}
			}

			/// <summary>
			/// Replaces the cell collection and binds it to this holder if it has no owner yet;
			/// listeners are then told the Cells property changed.
			/// </summary>
			internal void SetCells(SelectedCellCollection newCells)
			{
				_cells = newCells;

				if (_cells != null && _cells.Owner == null)
					_cells.Initialize(this);

				this.RaisePropertyChangedEvent("Cells");
			}

			internal void SetFields(SelectedFieldCollection newFields)
			{
				_fields = newFields;

				if (_fields != null && _fields.Owner == null)
					_fields.Initialize(this);

				this.RaisePropertyChangedEvent("Fields");
			}

			internal void SetRecords(SelectedRecordCollection newRecords)
			{
				_records = newRecords;

				if (_records != null && _records.Owner == null)
					_records.Initialize(this);

				this.RaisePropertyChangedEvent("Records");
			}

			#region SelectableItemEnumerator nested class

			/// <summary>
			/// Index-based enumerator over the holder's flat item list. The count is read again on
			/// every MoveNext, so it follows the holder's current contents rather than a snapshot.
			/// </summary>
			private class SelectableItemEnumerator : IEnumerator<ISelectableItem>
			{
				/// <summary>
				/// Shared marker that tells an unpositioned enumerator apart from a position whose
				/// item is null.
				/// </summary>
				private static object UnsetObjectMarker = new object();

				private DataPresenterBase.SelectedItemHolder _selectedItemHolder;
				private int _currentPosition;

				// If unset, the _currentItem object will be set to this special marker object.
				//
				private object _currentItem;

				internal SelectableItemEnumerator(DataPresenterBase.SelectedItemHolder selectedItemHolder)
				{
					_selectedItemHolder = selectedItemHolder;

					_currentPosition = -1;
					_currentItem = UnsetObjectMarker;
				}

				#region IEnumerator<ISelectableItem> implementation

				/// <summary>
				/// Dispose only rewinds the enumerator.
				/// </summary>
				public void Dispose()
				{
					this.Reset();
				}

				public ISelectableItem Current
				{
					get
					{
						// Before the first MoveNext the position is -1 and one error is thrown;
						// past the end it equals the count and a different error is thrown.
						if (UnsetObjectMarker == _currentItem)
						{
							if (-1 == _currentPosition)
								throw new InvalidOperationException(DataPresenterBase.GetString("LE_InvalidOperationException_25"));

							throw new InvalidOperationException(DataPresenterBase.GetString("LE_InvalidOperationException_26"));
						}

						return _currentItem as ISelectableItem;
					}
				}

				#endregion //IEnumerator<ISelectableItem> implementation

				#region IEnumerator implementation

				public bool MoveNext()
				{
					int count = _selectedItemHolder.Count;

					if ((_currentPosition + 1) < count)
					{
						++_currentPosition;

						_currentItem = _selectedItemHolder.GetItem(_currentPosition);

						return true;
					}
					else
					{
						// Parks the position at the count so Current reports enumeration past the
						// end.
						_currentPosition = count;

						_currentItem = UnsetObjectMarker;

						return false;
					}
				}

				public void Reset()
				{
					_currentPosition = -1;
					_currentItem = UnsetObjectMarker;
				}

				/// <summary>
				/// Current
				/// </summary>
				object IEnumerator.Current { get { return this.Current; } }


				#endregion //IEnumerator implementation
			}

			#endregion //SelectableItemEnumerator nested class

			/// <summary>
			/// Both enumerator forms return a fresh enumerator positioned before the first item.
			/// </summary>
			System.Collections.Generic.IEnumerator<ISelectableItem> System.Collections.Generic.IEnumerable<ISelectableItem>.GetEnumerator()
			{
				return new SelectableItemEnumerator(this);
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return new SelectableItemEnumerator(this);
			}

			#region SelectionPositionSortComparer nested class

			/// <summary>
			/// Orders records, cells and fields by where they appear in the control, with null
			/// sorting last.
			/// </summary>
			internal class SelectionPositionSortComparer : IComparer
			{
				internal SelectionPositionSortComparer()
				{
				}

				/// <summary>
				/// Compares ancestors first, recursing to the top level, and falls back to the
				/// index within the parent only when the ancestors compare equal. For example, two
				/// children of the same parent at indexes 2 and 5 give a negative result.
				/// </summary>
				internal static int CompareRecord(Record recordX, Record recordY)
				{
					Record parentX = recordX.ParentRecord;

					Record parentY = recordY.ParentRecord;

					if (parentX != null)
					{
						int parentComp = CompareRecord(parentX, parentY);

						// If the records belogned to different levels, don't proceed with the comparison.
						//
						if ( 0 != parentComp )
							return parentComp;
					}

					return recordX.Index.CompareTo(recordY.Index);
				}

				#region IComparer implementation

				/// <summary>
				/// Records of the same layout compare by hierarchy, and records of different
				/// layouts by overall selection position. Cells compare by record first and then by
				/// field order; fields compare by field order alone. Mixing kinds throws
				/// ArgumentException.
				/// </summary>
				int IComparer.Compare(object x, object y)
				{
					if (x == y)
						return 0;
					else if (x == null)
						return 1;
					else if (y == null)
						return -1;
					else if (x is Record && y is Record)
					{
						Record recordX = (Record)x;

						Record recordY = (Record)y;
                        
                        if (recordX.FieldLayout == recordY.FieldLayout)
							return CompareRecord(recordX, recordY);
						else
							return recordX.OverallSelectionPosition.CompareTo(recordY.OverallSelectionPosition);
					}
					else if (x is Cell && y is Cell)
					{
						Cell cellX = (Cell)x;

						Cell cellY = (Cell)y;

						int recordresult = ((IComparer)this).Compare(cellX.Record, cellY.Record);

						if (0 == recordresult)
							return cellX.Field.IndexForCompare.CompareTo(cellY.Field.IndexForCompare);

						return recordresult;
					}
					else if (x is Field && y is Field)
					{
						Field fieldX = (Field)x;

						Field fieldY = (Field)y;

						return fieldX.IndexForCompare.CompareTo(fieldY.IndexForCompare);
					}
					else 
						throw new ArgumentException(DataPresenterBase.GetString("LE_ArgumentException_11"));
				}

				#endregion //IComparer implementation
			}

			#endregion //SelectionPositionSortComparer nested class

			#endregion //Methods
		} 
		#endregion //SelectedItemHolder inner class	
    }
}
