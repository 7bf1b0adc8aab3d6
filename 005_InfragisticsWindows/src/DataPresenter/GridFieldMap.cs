/*
 * Builds a row-by-column grid of fields for one field layout, where each slot holds the field
 * whose cell covers it, and uses that grid to choose the cell that arrow, Tab and Shift+Tab move
 * to. The grid is built lazily by VerifyInitialized on first use and cleared by ResetMap. It is
 * either taken from a supplied compressed map or filled from each visible field's grid position,
 * and building it also fixes the first and last fields and a row-major navigation order.
 * GetNavigationTargetCell first searches inside the current record through GetCell, which sends
 * Next and Previous through the navigation order and arrows through GetCellInDirection. Only if
 * that fails, and the sibling style lets navigation leave the parent, does it ask the panel for
 * neighbouring records and enter each one at the edge the key implies. Records that collapse empty
 * cells get a compressed copy of the grid for each arrow search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Infragistics.Windows.Selection;


namespace Infragistics.Windows.DataPresenter
{
	#region GridFieldMap Class

	/// <summary>
	/// Keeps track of the arrangement of cells in a record to aid arrow key navigation.
	/// </summary>
	internal class GridFieldMap
	{
		#region Member Variables

		/// <summary>
		/// Indexed as [row, column], and a spanned field fills every slot it covers. Null means the
		/// map is not built yet: VerifyInitialized checks for that and ResetMap returns to it.
		/// </summary>
		private Field[,] _map;

		/// <summary>
		/// When supplied, this becomes the map as is, and GetNavigationIndex then reads the
		/// compressed indexes cached on each field.
		/// </summary>
		private Field[,] _compressedFieldMap;

		/// <summary>
		/// When set, GetPositionInMap takes a field's position from this layout information's
		/// header before falling back to Field.GridPosition.
		/// </summary>
		private Infragistics.Windows.DataPresenter.Internal.ExportLayoutInformation _layoutInfo;

		private FieldLayoutTemplateGenerator _fieldLayoutTemplateGenerator;
		private FieldLayout _fieldLayout;

		/// <summary>
		/// The row-major offset (row * colCount + column) of the last occupied slot, which bounds
		/// the first-field and last-field searches. For example, in a 2x3 map whose last field is
		/// at [1,0], the value is 3.
		/// </summary>
		private int _maxSeqOffset;
		private Field _firstField;
		private Field _lastField;
		/// <summary>
		/// Every mapped field appears once, in the order Next and Previous walk them.
		/// GetNextPreviousCell reads this array directly.
		/// </summary>
		private Field[] _navigationFields;
		/// <summary>
		/// Chooses between the label and the cell compressed index in GetNavigationIndex; it
		/// matters only when a compressed map was supplied.
		/// </summary>
		private bool _isCompressedLabelMap;
		#endregion //Member Variables	
    
		#region Constructor

		/// <summary>
		/// No map is built here. The field layout is read from the generator at once, so the
		/// generator must not be null.
		/// </summary>
		internal GridFieldMap(FieldLayoutTemplateGenerator fieldLayoutTemplateGenerator, bool isCompessedLabelMap = false, Field[,] compressedFieldMap = null, Infragistics.Windows.DataPresenter.Internal.ExportLayoutInformation layoutInfo = null)
		{
			_fieldLayoutTemplateGenerator = fieldLayoutTemplateGenerator;
			_fieldLayout = fieldLayoutTemplateGenerator.FieldLayout;

			_compressedFieldMap = compressedFieldMap;
			_layoutInfo = layoutInfo;

			_isCompressedLabelMap = isCompessedLabelMap;
		} 
		#endregion //Constructor

        #region public Map
        public Field[,] Map
		{
			// Reading the map builds it on first access, so callers always get a populated array.
			get
			{
				this.VerifyInitialized();
				return this._map;
			}
		}
		#endregion //public Map

		#region Methods

		#region internal GetFirstField

		/// <summary>
		/// returns the first field based on sequence in the grid.
		/// </summary>
		internal Field GetFirstField()
		{
			this.VerifyInitialized();
			return this._firstField;
		}

		#endregion //GetFirstField

		#region internal GetLastField

		/// <summary>
		/// Returns the last field based on sequence in the grid
		/// </summary>
		internal Field GetLastField()
		{
			this.VerifyInitialized();
			return this._lastField;
		}

		#endregion //GetLastField

		#region GetNavigationIndex

		/// <summary>
		/// Returns the index cached on the field and does not consult _navigationFields or build
		/// the map. The cache that is read depends on whether a compressed map was supplied and
		/// whether this is the label map.
		/// </summary>
		internal int GetNavigationIndex(Field field)
		{
			// Use the cached indexes if there is a compressed field map
			//
			if (this._compressedFieldMap != null)
			{
                // Differentiate the label map from the cell map.
                if (this._isCompressedLabelMap)
                    return field.NavigationIndexCompressedLabel;

				return field.NavigationIndexCompressedCell;
			}

			return field.NavigationIndex;
		}
		#endregion //GetNavigationIndex

		#region GetNavigationIndex(Field field, int previousIndex)

		/// <summary>
		/// Returns the navigation index of the field. -1 if the field is not found.
		/// </summary>
		/// <param name="field">The field to look for; Cannot be null.</param>
		/// <param name="previousIndex">The previously determined location of the field.</param>
		/// <returns></returns>
		internal int GetNavigationIndex( Field field, int previousIndex )
		{
			// The previous index is reused only when it is in range and that slot holds this exact
			// field reference. For example, previousIndex 2 with _navigationFields[2] == field
			// returns 2 without a search. Otherwise a linear IndexOf runs and gives -1 if the
			// field is absent.
			this.VerifyInitialized();

			// Start by assuming that the index hasn't changed.
			int retValue = previousIndex;

			// If the new index doesn't appear where we thought it would use IndexOf to find it.
			if ( previousIndex < 0 || previousIndex >= this._navigationFields.Length || !Object.ReferenceEquals( this._navigationFields[previousIndex], field ) )
			{
				retValue = Array.IndexOf( this._navigationFields, field );
			}

			return retValue;
		} 
		#endregion //GetNavigationIndex(Field field, int previousIndex)

		#region GetNavigationOrderFields

		/// <summary>
		/// Returns an array of fields containing the fields in the order of their arrangement in the map.
		/// </summary>
		/// <returns>The array of fields representing the navigation order.</returns>
		internal Field[] GetNavigationOrderFields()
		{
			this.VerifyInitialized();

			// This returns the internal array itself, so changes a caller makes to it change the
			// navigation order until the map is rebuilt.
			return this._navigationFields;
		} 
		#endregion //GetNavigationOrderFields

		#region GetNavigationTargetCell

		internal Cell GetNavigationTargetCell(
			Cell currentCell, 
			PanelNavigationDirection navigationDirection, 
			IViewPanel panelNavigator, 
			ISelectionHost selectionHost, 
			bool shiftKeyDown, 
			bool ctlKeyDown,
			PanelSiblingNavigationStyle siblingNavigationStyle)
		{
			// The position comes from GetPositionInMap, so layout information, when present,
			// overrides the field's own grid position.
			Field field = currentCell.Field;

			Field.FieldGridPosition fieldPosition = this.GetPositionInMap(field);
			int currentRow = fieldPosition.Row;
			int currentCol = fieldPosition.Column;

			// includeCurrent is false here so that the current field itself is never returned as
			// the target.
			Cell targetCell = this.GetCell(currentCell.Record, currentRow, currentCol, navigationDirection, siblingNavigationStyle, false);

			// Return if we retrieved a cell
			if (targetCell != null)
				return targetCell;

			// If the SiblingNavigationStyle is one of the Stay ones then return null since we didn't find
			// a sibling record in the same parent.
			if (siblingNavigationStyle == PanelSiblingNavigationStyle.StayWithinParentAndWrap ||
				siblingNavigationStyle == PanelSiblingNavigationStyle.StayWithinParentNoWrap)
				return null;

			//	if we reached here, we're at the edge of the grid. Find the adjacent record.
			PanelNavigationDirection recordNavigationDirection = navigationDirection;

			// Despite its name, this variable holds an orientation. GetAdjacentRecordTargetCell
			// uses it to pick the entry row and column, and it is read even when the generator has
			// no logical orientation.
			System.Windows.Controls.Orientation cellNavigationDirection = this._fieldLayoutTemplateGenerator.LogicalOrientation;

			if ( this._fieldLayoutTemplateGenerator.HasLogicalOrientation )
			{
				recordNavigationDirection = this._fieldLayoutTemplateGenerator.GetRecordNavigationDirectionFromCellNavigationDirection( navigationDirection );
			}
			else
			{
                // Without a logical orientation, all forward keys become Next and all backward
                // keys become Previous. For example, Below asks the panel for the Next record.
                switch (navigationDirection)
                {
                    case PanelNavigationDirection.Next:
                    case PanelNavigationDirection.Right:
                    case PanelNavigationDirection.Below:
                        recordNavigationDirection = PanelNavigationDirection.Next;
                        break;
                    case PanelNavigationDirection.Previous:
                    case PanelNavigationDirection.Left:
                    case PanelNavigationDirection.Above:
                        recordNavigationDirection = PanelNavigationDirection.Previous;
                        break;
                }
			}

			DataRecord currentRecord = currentCell.Record;

			// Each pass starts from the record found on the previous pass. A disabled record, or
			// one with no reachable tab-stop cell, is therefore stepped over. The loop ends only
			// when the panel runs out of records or a header record is reached, which
			// GetAdjacentRecord turns into null.
			do
			{

				currentRecord = this.GetAdjacentRecord(currentRecord, navigationDirection, panelNavigator, selectionHost, shiftKeyDown, ctlKeyDown, siblingNavigationStyle, recordNavigationDirection);

				// Skip records that are disabled
				if ( currentRecord != null && currentRecord.IsEnabledResolved )
				{
					// The original row and column are carried over, so a vertical move keeps the
					// column. For example, Below from [2,3] enters the next record at [0,3].
					targetCell = this.GetAdjacentRecordTargetCell(currentRecord, currentRow, currentCol, navigationDirection, siblingNavigationStyle, cellNavigationDirection);

					// return the target cell
					if (targetCell != null)
						return targetCell;
				}

			} while (currentRecord != null);

			// If an appropriate record was not found, we can't navigate
			return null;
		}

		#endregion //GetNavigationTargetCell

		#region GetPostionInMap
		
		internal Field.FieldGridPosition GetPositionInMap(Field field)
		{
			// Falls back to Field.GridPosition when there is no layout information or the field is
			// not found in its header.
			if (null != this._layoutInfo)
			{
				FieldPosition? position = this._layoutInfo.GetFieldPosition(field, this._layoutInfo._header);

				if (position != null)
				{
					Field.FieldGridPosition gridPostion = new Field.FieldGridPosition();
					
					gridPostion.Column = position.Value.Column;
					gridPostion.ColumnSpan = position.Value.ColumnSpan;
					gridPostion.Row = position.Value.Row;
					gridPostion.RowSpan = position.Value.RowSpan;

					return gridPostion;
				}
			}

			return field.GridPosition;
		}

		#endregion //GetPostionInMap	

		#region Initialize



		private void Initialize()
		{
			// Ensure the templates have been verifed since they own the comrpessed field maps
			// if applicable.
			this._fieldLayout.VerifyStyleGeneratorTemplates();

			int rowCount;
			int colCount;

			// If we have a compressed field map then just use it as is.
			if (_compressedFieldMap != null)
			{
				this._map = this._compressedFieldMap;

				rowCount = this._map.GetLength(0);
				colCount = this._map.GetLength(1);

			}
			else
			{
				#region Refactored

				// The map is sized from the layout's generated totals, and slots not covered by a
				// mapped field stay null.
				rowCount = this._fieldLayout.TotalRowsGenerated;
				colCount = this._fieldLayout.TotalColumnsGenerated;

				this._map = new Field[rowCount, colCount];

				// A skipped field leaves its slots null. Navigation then passes over those slots
				// or finds a spanned neighbour there.
				foreach (Field field in this._fieldLayout.Fields)
				{
					// Skip adding LabelOnly cells, expandable ones and ones that are hidden
					if (field.CellContentAlignmentResolved == CellContentAlignment.LabelOnly ||
						field.VisibilityResolved != Visibility.Visible ||
						field.IsExpandableResolved)
						continue;


					Field.FieldGridPosition fieldPosition = field.GridPosition;

					for (int i = fieldPosition.Row; i < (fieldPosition.Row + fieldPosition.RowSpan); i++)
					{
						// Any part of a span that falls beyond the generated totals is clipped
						// instead of being written out of range.
						if (i >= rowCount)
							break;

						for (int j = fieldPosition.Column; j < (fieldPosition.Column + fieldPosition.ColumnSpan); j++)
						{
							if (j >= colCount)
								break;

							// Where spans overlap, the field that comes first in Fields keeps the
							// slot.
							if (null == this._map[i, j])
								this._map[i, j] = field;
						}
					}
				}
				#endregion //Refactored
			}

			// Scans back from the last slot to the last occupied one. The loop stops at offset 0
			// without testing it, so an all-null map leaves the offset at 0 and the searches below
			// then find no field. An empty map gives -1, which skips both searches.
			this._maxSeqOffset = (colCount * rowCount) - 1;
			while (this._maxSeqOffset > 0)
			{
				int tempRow = this._maxSeqOffset / colCount;
				int tempCol = this._maxSeqOffset % colCount;

				if (null != this._map[tempRow, tempCol])
					break;
				
				this._maxSeqOffset--;
			}

			// initialize the _firstField to null;
			this._firstField = null;

			// find the first field
			for (int i = 0; i <= this._maxSeqOffset; i++)
			{
				int tempRow = i / colCount;
				int tempCol = i % colCount;

				this._firstField = this._map[tempRow, tempCol];

				if (this._firstField != null)
					break;
			}

			// initialize the _lastField to null;
			this._lastField = null;

			// find the last field
			for (int i = this._maxSeqOffset; i >= 0; i--)
			{
				int tempRow = i / colCount;
				int tempCol = i % colCount;

				this._lastField = this._map[tempRow, tempCol];

				if (this._lastField != null)
					break;
			}

			this.InitializeNavigationOrderFields();
		} 
		#endregion //Initialize	
    
		#region InitializeNavigationOrderFields

		private void InitializeNavigationOrderFields()
		{
			// This is always true, so the outer loop walks rows and the inner loop walks columns,
			// which gives a row-major order.
			bool rowOriented = true;

			List<Field> fields = new List<Field>();

			// Tracks the fields already added, so a spanned field that covers many slots is added
			// once, at the first of its slots in reading order.
			HashSet<Field> trackedFields = new HashSet<Field>();

			int rows = this._map.GetLength(0);
			int cols = this._map.GetLength(1);

			int outer = rowOriented ?  rows : cols;
			int inner = rowOriented ? cols : rows;

			for (int i = 0; i < outer; i++)
			{
				for (int j = 0; j < inner; j++)
				{
					int r = rowOriented ? i : j;
					int c = rowOriented ? j : i;

					Field field = this._map[r, c];

					// For an empty slot, this looks down the same column, up to the row after the
					// previous field's span, for a field not yet added, and adds it early. For
					// example, in [A, null, C; A, B, null], with A spanning both rows, the order
					// becomes A, B, C instead of A, C, B. With no previous field, the whole column
					// below is searched.
					if (field == null)
					{
						Field previousField = fields.Count > 0 ? fields[fields.Count - 1] : null;

						FieldPosition? position = null != previousField ? previousField.OverallCellPosition : null;
						int nextBelowRowToExamine = null != position ? position.Value.Row + position.Value.RowSpan : outer;

						// If the null hole is dimension 1 + 1 or greater, check the next row to see
						// if theres a field there. If so, add that and continue.
						for (int k = i + 1; k < nextBelowRowToExamine; k++)
						{
							Field possibleField = this._map[k, c];

							if (null != possibleField &&
								possibleField != previousField &&
								false == trackedFields.Contains(possibleField))
							{
								fields.Add(possibleField);
								trackedFields.Add(possibleField);
								break;
							}
						}

						continue;
					}
					else if (false == trackedFields.Contains(field))
					{
						fields.Add(field);
						trackedFields.Add(field);
					}

				}
			}

			// Converted to an array so that GetNextPreviousCell can index it directly.
			this._navigationFields = fields.ToArray();
		} 
		#endregion //InitializeNavigationOrderFields	
    
		#region ResetMap

		internal void ResetMap()
		{
			// The next access rebuilds the map through VerifyInitialized. A supplied compressed
			// map is kept and reused by that rebuild.
			this._map = null;
			this._lastField = this._firstField = null;
		}

		#endregion //ResetMap	
    
		#region CompressFieldMap

		/// <summary>
		/// Removes the rows, and then the columns, in which every slot is a cell the record
		/// collapses. Each kept row is copied to the next free row and newTotalRows advances only
		/// when the row has a visible cell, so a dropped row is overwritten by the next one. For
		/// example, a 3x2 map whose middle row is all collapsed becomes rows 0 and 1.
		/// </summary>
		private static Field[,] CompressFieldMap(Field[,] fieldMap, Record record)
		{
			int totalRowsGenerated = fieldMap.GetLength(0);
			int totalColumnsGenerated = fieldMap.GetLength(1);
			Field[,] tempFieldMap = new Field[totalRowsGenerated, totalColumnsGenerated];

			// Track how many rows we populted
			int newTotalRows = 0;

			for (int i = 0; i < totalRowsGenerated; i++)
			{
				bool hasVisibleField = false;
				for (int k = 0; k < totalColumnsGenerated; k++)
				{
					tempFieldMap[newTotalRows, k] = fieldMap[i, k];

					if (!record.ShouldCollapseCell(fieldMap[i, k]))
						hasVisibleField = true;
				}

				if (hasVisibleField)
					newTotalRows++;
			}

			totalRowsGenerated = tempFieldMap.GetLength(0);
			totalColumnsGenerated = tempFieldMap.GetLength(1);

			Field[,] tempTransposeFieldMap = new Field[newTotalRows, totalColumnsGenerated];


			// Track how many columns we populted
			int newTotalColumns = 0;

			// Iterate columns
			for (int i = 0; i < totalColumnsGenerated; i++)
			{
				bool hasVisibleField = false;
				for (int k = 0; k < newTotalRows; k++)
				{
					tempTransposeFieldMap[k, newTotalColumns] = tempFieldMap[k, i];

					if (!record.ShouldCollapseCell(tempFieldMap[k, i]))
						hasVisibleField = true;
				}

				if (hasVisibleField)
					newTotalColumns++;
			}

			if (tempTransposeFieldMap.GetLength(1) == newTotalColumns)
				return tempTransposeFieldMap;

			// Copies the kept region into an array sized exactly newTotalRows by newTotalColumns.
			Field[,] tempFieldMap2 = new Field[newTotalRows, newTotalColumns];

			for (int i = 0; i < newTotalRows; i++)
			{
				for (int c = 0; c < newTotalColumns; c++)
					tempFieldMap2[i, c] = tempTransposeFieldMap[i, c];
			}

			return tempFieldMap2;
		}
		#endregion //CompressFieldMap

		#region GetAdjacentRecord
		
		private DataRecord GetAdjacentRecord(DataRecord record, PanelNavigationDirection navigationDirection, IViewPanel panelNavigator, ISelectionHost selectionHost, bool shiftKeyDown, bool ctlKeyDown, PanelSiblingNavigationStyle siblingNavigationStyle, PanelNavigationDirection recordNavigationDirection)
		{
			DataRecord adjacentRecord;
			// Shift-navigation outside a tree view forces StayWithinParentNoWrap, so that an
			// extended selection never crosses into another parent's records.
			if (shiftKeyDown && !record.DataPresenter.IsTreeView)
			{
				// if we are shift navigating don't navigate past records with the same parent
				adjacentRecord = panelNavigator.GetNavigationTargetRecord(record, recordNavigationDirection, selectionHost, shiftKeyDown, ctlKeyDown, PanelSiblingNavigationStyle.StayWithinParentNoWrap, typeof(DataRecord)) as DataRecord;
			}
			else
			{
				adjacentRecord = panelNavigator.GetNavigationTargetRecord(record, recordNavigationDirection, selectionHost, shiftKeyDown, ctlKeyDown, siblingNavigationStyle, typeof(DataRecord)) as DataRecord;
			}
			// A header record is turned into null, which ends the record loop in
			// GetNavigationTargetCell.
			if (adjacentRecord is HeaderRecord)
				return null;
			return adjacentRecord;
		}
		#endregion //GetAdjacentRecord

		#region GetAdjacentRecordTargetCell

		private Cell GetAdjacentRecordTargetCell(DataRecord adjacentRecord,
			int fromRow, int fromCol,
			PanelNavigationDirection navigationDirection,
			PanelSiblingNavigationStyle siblingNavigationStyle,
			System.Windows.Controls.Orientation logicalOrientation)
		{


			// get the AlignmentFieldlayout if any
			FieldLayout adjacentFieldLayout = adjacentRecord.FieldLayout;

			// When the layout aligns to another layout, the entry point is measured in the aligned
			// layout's grid.
			FieldLayout alignmentFieldLayout = adjacentFieldLayout.AlignmentFieldLayout;

			if (null != alignmentFieldLayout)
				adjacentFieldLayout = alignmentFieldLayout;

			FieldLayoutTemplateGenerator adjacentFieldLayoutGenerator = adjacentFieldLayout.StyleGenerator;

			// before we use the adjacent field layout generator's mapping properties we need to make sure
			// it has initialized itself
			if (null != adjacentFieldLayoutGenerator)
				adjacentFieldLayoutGenerator.GridFieldMap.VerifyInitialized();

			// Picks the entry slot from the side the key enters by. The row and column may exceed
			// the adjacent map, and GetCell clamps them. For example, Above with Vertical keeps
			// the column and uses the last row, so 3 generated rows give row 2. Next always starts
			// at [0,0] and Previous at the last row and column. For Left and Right in a
			// row-and-column arrangement, the original row and column are kept.
			switch (navigationDirection)
			{
				case PanelNavigationDirection.Above:
					if (logicalOrientation == System.Windows.Controls.Orientation.Vertical)
						// we coming up from another record so we want to get the cell in the last row
						fromRow = adjacentFieldLayout.TotalRowsGenerated - 1;
					else
					{
						fromRow = adjacentFieldLayout.TotalRowsGenerated - 1;
						// If we are arranged horizontally we we want go to the last cell
						fromCol = adjacentFieldLayout.TotalColumnsGenerated - 1;
					}
					break;
				case PanelNavigationDirection.Below:
					if (logicalOrientation == System.Windows.Controls.Orientation.Vertical)
					{
						fromRow = 0;
					}
					else
					{
						fromRow = 0;
						fromCol = 0;
					}
					break;
				case PanelNavigationDirection.Left:
					if (!adjacentFieldLayoutGenerator.AreRecordsArrangedInRowsAndCols)
					{
						if (logicalOrientation == System.Windows.Controls.Orientation.Vertical)
						{
							fromRow = adjacentFieldLayout.TotalRowsGenerated - 1;
							fromCol = adjacentFieldLayout.TotalColumnsGenerated - 1;
						}
						else
						{
							// if we are navigating into another record we we want to move to the last cell of the previous record
							fromCol = adjacentFieldLayout.TotalColumnsGenerated - 1;
						}
					}
					break;
				case PanelNavigationDirection.Right:
					if (!adjacentFieldLayoutGenerator.AreRecordsArrangedInRowsAndCols)
					{
						if (logicalOrientation == System.Windows.Controls.Orientation.Vertical)
						{
							fromRow = 0;
							fromCol = 0;

						}
						else
						{
							// if we are navigating into another record we we want to move to the first cell of the next record
							fromCol = 0;
						}
					}
					break;
				case PanelNavigationDirection.Previous:
					if (logicalOrientation == System.Windows.Controls.Orientation.Vertical)
					{
						fromRow = adjacentFieldLayout.TotalRowsGenerated - 1;
						// we want to go to the last cell in a record if the columns are going from right to left
						fromCol = adjacentFieldLayout.TotalColumnsGenerated - 1;
					}
					else
					{
						fromRow = adjacentFieldLayout.TotalRowsGenerated - 1;
						fromCol = adjacentFieldLayout.TotalColumnsGenerated - 1;
					}
					break;
				case PanelNavigationDirection.Next:
					if (logicalOrientation == System.Windows.Controls.Orientation.Vertical)
					{
						// if we are vertical we want to go to the first cell position after moving to the fisrt record
						fromRow = 0;
						fromCol = 0;
					}
					else
					{
						fromRow = 0;
						fromCol = 0;
					}
					break;
			}

			// includeCurrent is true, so the cell at the entry slot itself can be the target.
			return this.GetCell(adjacentRecord, fromRow, fromCol, navigationDirection, siblingNavigationStyle, true);
		}

		#endregion //GetAdjacentRecordTargetCell

		#region GetCellInDirection

		/// <summary>
		/// Walks a single row or column from the start slot in the given direction, skipping empty
		/// slots, collapsed cells and cells that are not tab stops. When wrap is set, it recurses
		/// onto the neighbouring column or row. The spans of the starting field widen the band of
		/// rows or columns that a found field may match.
		/// </summary>
		private Cell GetCellInDirection(Field[,] fields, 
			int row, int column, DataRecord record, Field startingField, 
			bool includeCurrent, PanelNavigationDirection direction, 
			bool wrap)
		{
			Field[,] tempMap = null;

			int totalRows;
			int totalColumns;

			// The compressed copy is rebuilt on every call, so the search always reflects which
			// cells the record currently collapses.
			if (record.ShouldCollapseEmptyCellsResolved)
			{
				tempMap = CompressFieldMap(fields, record);

				totalRows = tempMap.GetLength(0);
				totalColumns = tempMap.GetLength(1);

				int startingRow;
				int startingColumn;

				// The startingField could be hidden so we can't depend just on the
				// passed in row and column. Instead use the GetFieldRowColInMap
				// to get find the field in the compressed map.
				if (totalRows == fields.GetLength(0) && totalColumns == fields.GetLength(1))
				{
					// Nothing was removed, so the passed in row and column already match this map.
					startingRow = row;
					startingColumn = column;
				}
				else
					GetFieldRowColInMap(tempMap, startingField, out startingRow, out startingColumn);

				if (startingRow > -1 && startingColumn > -1)
				{
					row = startingRow;
					column = startingColumn;
				}
				else
				{
					// this should never happen since GetFieldRowColInMap should find the field,
					// but to be safe we'll clip the row/col to the bounds of the compressed map and
					// use that as the starting point.
					row = Math.Min(totalRows - 1, row);
					column = Math.Min(totalColumns - 1, column);

					startingField = tempMap[row, column];
				}
			}
			else
			{
				tempMap = fields;
				totalRows = fields.GetLength(0);
				totalColumns = fields.GetLength(1);
			}

			int deltaRow = 0;
			int deltaCol = 0;
			bool iterateRows = false;
			int iterations;

			// The iteration count includes the start slot and runs to the edge. For example, Above
			// from row 2 visits rows 2, 1 and 0, and Right from column 1 of 4 visits columns 1 to
			// 3. Next, Previous and any other direction return null.
			switch (direction)
			{
				case PanelNavigationDirection.Above:
					iterations = row + 1;
					deltaRow = -1;
					break;
				case PanelNavigationDirection.Below:
					iterations = totalRows - row;
					deltaRow = 1;
					break;
				case PanelNavigationDirection.Left:
					iterateRows = true;
					iterations = column + 1;
					deltaCol = -1;
					break;
				case PanelNavigationDirection.Right:
					iterateRows = true;
					iterations = (totalColumns - column);
					deltaCol = 1;
					break;
				default:
					return null;
			}

			Cell cell = null;

			// Track the start row/col since things can be hidden
			int startingIndex = iterateRows ? row : column;

			// The rowSpan or col span could cause us to jump to many rows/cols so track how
			// many rows/cols we are actually spanning.
			int skipDelta = 1;

			// For Left and Right, this counts how many rows the starting field covers downward in
			// its column. For Above and Below, it counts how many columns it covers to the right.
			// For example, a field filling rows 1 to 3 of its column gives skipDelta 3 for Right
			// from row 1.
			if (startingField != null)
			{
				int firstRowOrColumn = startingIndex + 1;
				int lastRowOrColumn = iterateRows ? totalRows : totalColumns;
				for (int i = firstRowOrColumn; i < lastRowOrColumn; i++)
				{
					Field field = tempMap[iterateRows ? i : row, iterateRows ? column : i];

					if (field != startingField)
						break;

					++skipDelta;
				}
			}
			else
			{
				// Without a starting field span the remaining rows or columns based on the view's orientation
				DataPresenterBase dataPresenter = _fieldLayout.DataPresenter;
				System.Windows.Controls.Orientation viewOrientation = dataPresenter != null && dataPresenter.CurrentViewInternal != null && dataPresenter.CurrentViewInternal.HasLogicalOrientation
					? dataPresenter.CurrentViewInternal.LogicalOrientation
					: System.Windows.Controls.Orientation.Vertical;

				// For example, in a vertical view, Left or Right from an empty slot at row 1 of 4
				// rows treats rows 1 to 3 as the band to match.
				if (viewOrientation == System.Windows.Controls.Orientation.Vertical)
					skipDelta = iterateRows ? Math.Max(totalRows - startingIndex, 1) : 1;
				else
					skipDelta = iterateRows ? 1 : Math.Max(totalColumns - startingIndex, 1);
			}

			for (int i = 0; i < iterations; i++)
			{
				int newRow = row + (deltaRow * i);
				int newCol = column + (deltaCol * i);

				// Slot i == 0 is the start slot itself, and GetNavigationCell decides through
				// includeCurrent whether it can be chosen.
				Field newField = tempMap[newRow, newCol];

				// If the newfield is null and the skipDelta is greater than 1 then iterate
				// the remaining rows/cols that we are checking so we can capture non-null
				// field stored in a spanned row
				//
				if (newField == null)
				{
					// When the start spans several rows or columns, the other lines of that span
					// are checked at the same step. A field stored only in a lower spanned row can
					// then be reached.
					if (skipDelta > 1)
					{
						int firstDelta = startingIndex + 1;
						int lastDelta = iterateRows
										? Math.Min(totalRows, startingIndex + skipDelta) - 1
										: Math.Min(totalColumns, startingIndex + skipDelta) - 1;

						for (int delta = firstDelta; delta <= lastDelta; delta++)
						{
							Field testField = iterateRows
								? tempMap[delta, newCol]
								: tempMap[newRow, delta];

							// make sure we haven't already looked at this one since GridView label maps
							// can have fields stored in multiple columns and we already looked at newCol
							//
							if (testField != null && testField != startingField)
							{
								newField = testField;
								break;
							}
						}
					}

					// If that didn't produce a field go to the next delta
					if (newField == null)
						continue;
					
				}

				// Make sure the newField is mapped to the right layout
				if (newField.Owner != record.FieldLayout)
				{
					// The map may belong to an alignment layout, so the field is translated to the
					// record's own layout. A field with no counterpart there is skipped.
					newField = record.FieldLayout.GetFieldFromMappedField(newField) as Field;

					if (newField == null)
						continue;
				}

				// Only process if the field isn't hidden
				if (record.ShouldCollapseCell(newField) == false)
				{
					// Skip this if we already compressed out the rows/cols above 
					// since then any fields we encounter are guaranteed to not
					// be hidden)
					if (!record.ShouldCollapseEmptyCellsResolved)
					{
						// Only in the uncompressed case, a field whose span lies wholly outside
						// the band startingIndex to startingIndex+skipDelta-1 is skipped. For
						// example, with the band at rows 1 and 2, a field at row 3 with span 1
						// does not qualify.
						Field.FieldGridPosition position = this.GetPositionInMap(newField);

						// Skip to the next row/col if this field doesn't intersect the cell we originally searched from
						if (iterateRows
							? !LayoutInfo.Intersects(position.Row, position.RowSpan, startingIndex, skipDelta)
							: !LayoutInfo.Intersects(position.Column, position.ColumnSpan, startingIndex, skipDelta))
							continue;
					}

					// get the navigation cell for this fields
					cell = GetNavigationCell(startingField, record, includeCurrent, newField);

					// if we got a cell we're done.
					if (cell != null)
						break;
				}
			}

			// Each retry moves one column or row, so the recursion ends at the map edge or when a
			// cell is found.
			if (cell == null && wrap)
			{
				// Will be used to determine if we should reissue wrap request.
				bool keepTrying = false;

				switch (direction)
				{
					// Above retries from the bottom row of the previous column, but only if some
					// field exists in earlier columns at or above the current row. For example,
					// from [2,3] it retries from [last row, 2].
					case PanelNavigationDirection.Above:
						if (startingIndex > 0)
						{
							// find out which is the last row we'll try
							bool encounteredField = false;
							for (int i = 0; i <= row; i++)
							{
								for (int c = 0; c < startingIndex; c++)
								{
									if (tempMap[i, c] != null)
									{
										encounteredField = true;
										break;
									}
								}
								if (encounteredField)
									break;
							}

							if (encounteredField)
							{
								keepTrying = true;
								// Set the row index back to the last one
								row = totalRows - 1;

								column--;
							}
						}
						break;
					// Below retries from row 0 of the next column.
					case PanelNavigationDirection.Below:
						if (startingIndex + skipDelta < totalColumns)
						{
							keepTrying = true;
							row = 0;

							column++;
						}
						break;
					// Left retries from the last column of the previous row, but only if some
					// field exists in earlier rows at or left of the current column.
					case PanelNavigationDirection.Left:
						if (row > 0)
						{
							// find out which is the last column we'll try
							bool encounteredField = false;
							for (int r = 0; r < row; r++)
							{
								for (int c = 0; c <= column; c++)
								{
									if (tempMap[r, c] != null)
									{
										encounteredField = true;
										break;
									}
								}
								if (encounteredField)
									break;
							}

							if (encounteredField)
							{
								keepTrying = true;
								// Set the column index back to the last one
								column = totalColumns - 1;
								row--;
							}
						}
						break;
					// Right retries from column 0 of the next row while the starting field's span
					// leaves rows below it.
					case PanelNavigationDirection.Right:
						if (startingIndex + skipDelta < totalRows)
						{
							keepTrying = true;
							column = 0;
							row++;
						}
						break;
				}

				if (keepTrying)
				{
					// recursively call this method to wrap to the next or previous row/column
					cell = GetCellInDirection(tempMap, row, column, record, startingField, includeCurrent, direction, wrap);
				}
			}
			return cell;
		} 
		#endregion //GetCellInDirection

		#region GetCell

		private Cell GetCell(DataRecord record, int row, int column, PanelNavigationDirection navigationDirection, PanelSiblingNavigationStyle siblingNavigationStyle, bool includeCurrent)
		{
			Cell cell;

			FieldLayout adjacentFieldLayout = record.FieldLayout;  

			// get the AlignmentFieldlayout if any
			FieldLayout alignmentFieldLayout = adjacentFieldLayout.AlignmentFieldLayout;

			if (null != alignmentFieldLayout)
				adjacentFieldLayout = alignmentFieldLayout;

			FieldLayoutTemplateGenerator adjacentFieldLayoutGenerator = adjacentFieldLayout.StyleGenerator;

			// Use the GridFieldMap that belongs to the cell presenters if applicable
			GridFieldMap map;
			// Chooses the map that matches how the record presents its cells: the generator's map
			// for cell presenters, or the template record cache's cell map otherwise.
			if (adjacentFieldLayout.UseCellPresenters)
			{
				map = adjacentFieldLayoutGenerator.GridFieldMap;
			}
			// Otherwise get it from the template data records
			else
			{
				map = adjacentFieldLayout.TemplateDataRecordCache.CellFieldMap;
			}

			map.VerifyInitialized();

			Field[,] fieldLayoutMap = map.Map;

			int totalRows = fieldLayoutMap.GetLength(0);
			int totalColumns = fieldLayoutMap.GetLength(1);

			// If there are no columns then just return null
			if (totalColumns == 0 || totalRows == 0)
				return null;

			// Out-of-range coordinates are clamped. For example, row 5 in a 3-row map becomes 2
			// and column -1 becomes 0. This is what lets GetAdjacentRecordTargetCell pass the
			// totals of another layout.
			column = Math.Max(0, Math.Min(totalColumns - 1, column));
			row = Math.Max(0, Math.Min(totalRows - 1, row));

			// Can be null when the slot is empty. Both searches handle a null starting field.
			Field startingField = fieldLayoutMap[row, column];

			switch (navigationDirection)
			{
				default:
					return null;

				case PanelNavigationDirection.Next:
				case PanelNavigationDirection.Previous:


					// Next and Previous wrap within the record only when StayWithinParentAndWrap
					// is requested.
					bool wrap = siblingNavigationStyle == PanelSiblingNavigationStyle.StayWithinParentAndWrap;

					return GetNextPreviousCell(map, row, column, record, startingField, includeCurrent, navigationDirection == PanelNavigationDirection.Next, wrap);
			
				case PanelNavigationDirection.Left:
				case PanelNavigationDirection.Right:
				case PanelNavigationDirection.Above:
				case PanelNavigationDirection.Below:
				
					wrap = siblingNavigationStyle == PanelSiblingNavigationStyle.StayWithinParentAndWrap;

					// if we don't have an explicit request then determine if we should wrap
					// based on the logical orientation
					if (!wrap)
					{
						// Without an explicit request, arrows wrap automatically when the layout
						// has a logical orientation, the key runs across it, and the records are
						// not in rows and columns. Left and Right wrap in a Vertical layout, and
						// Above and Below wrap in a Horizontal one. Here "increasing" is true for
						// Left and Right.
						bool hasLogicalOrientation = adjacentFieldLayoutGenerator.HasLogicalOrientation;
						System.Windows.Controls.Orientation logicalOrientation = adjacentFieldLayoutGenerator.LogicalOrientation;
						bool increasing = navigationDirection == PanelNavigationDirection.Left || navigationDirection == PanelNavigationDirection.Right;
						// We want to wrap if the navigation direction is the same as the logical orientation and the fields
						// are not arranged in rows and columns
						wrap = hasLogicalOrientation && increasing == (logicalOrientation == System.Windows.Controls.Orientation.Vertical) && adjacentFieldLayoutGenerator.AreRecordsArrangedInRowsAndCols == false;
					}

					return GetCellInDirection(map.Map, row, column, record, startingField, includeCurrent, navigationDirection, wrap);
			}
		}
		#endregion //GetCell

		#region GetFieldRowColInMap

		private static void GetFieldRowColInMap(Field[,] fieldMap, Field field, out int row, out int col)
		{
			int totalRows = fieldMap.GetLength(0);
			int totalColumns = fieldMap.GetLength(1);

			// Scans row-major and reports the first slot holding the field, which for a spanned
			// field is its top-left slot in reading order.
			for (int i = 0; i < totalRows; ++i)
			{
				for (int c = 0; c < totalColumns; ++c)
					if (fieldMap[i, c] == field)
					{
						row = i;
						col = c;
						return;
					}
			}

			// set the output to -1 to flag that we didn't find it
			row = -1;
			col = -1;
		}

		#endregion //GetFieldRowColInMap

		#region GetNavigationCell

		private static Cell GetNavigationCell(	Field startingField, 
												DataRecord record, 
												bool includeCurrent, 
												Field field)
		{
			if (field == null)
				return null;

			// Excluding the current field also excludes any field of another layout in the record
			// whose MappedTreeField is the starting field, so moving onto the same logical column
			// elsewhere does not count as moving.
			if (!includeCurrent)
			{
				if (field == startingField)
					return null;

				// Check for other field layouts in the record. If the starting field
				// is in one of those field layouts and the newField matches its MappedTreeField
				// then skip it
				if (startingField != null &&
					field.Owner != startingField.Owner &&
					field.MappedTreeField == startingField)
					return null;
			}

			// Force the field to get matched based on its mapped field if applicable
			if (field.Owner != record.FieldLayout)
                field = field.GetMappedFieldInTree( record.FieldLayout);


			// we only want to return the cell if its tab stop 
			if (!record.IsCellTabStop(field, (Cell)null))
				return null;

			// get the cell and return it (should never be null at this point!)
			return record.Cells[field];
		}

		#endregion //GetNavigationCell

		#region GetNextPreviousCell

		private static Cell GetNextPreviousCell(GridFieldMap map, 
			int row, int column, 
			DataRecord record, 
			Field startingField, 
			bool includeCurrent,
			bool next,
			bool wrap)
		{
			// Reads the other map's private fields directly. GetCell has already called
			// VerifyInitialized on it, so the arrays are populated.
			Field[,] fieldLayoutMap = map._map;
			Field[] navigationFields = map._navigationFields;
			int totalFields = navigationFields.Length;
			
			// Without a starting field, Next starts from the first field in the order and Previous
			// from the last, or returns null if the order is empty.
			if (startingField == null)
			{
				if (totalFields == 0)
					return null;

				if (next)
					startingField = navigationFields[0];
				else
					startingField = navigationFields[totalFields - 1];
			}

			// Use the GetNavigationIndex to get the navigation index of the field
			// that's based off of the compressed field map if applicable
			int index = map.GetNavigationIndex(startingField);

			// Searches from the index to the end of the order. For example, with 5 fields and
			// index 2, Next scans 2, 3 and 4, and Previous scans 2, 1 and 0.
			Cell cell = GetNextPreviousCellHelper( startingField, record, includeCurrent, 
												   navigationFields, next, index,
												   next ? totalFields - index : index + 1);

			// The wrap pass covers the part not yet searched, from the other end back to the
			// index. With 5 fields and index 2, Next scans 0, 1 and 2, and Previous scans 4, 3 and
			// 2. The start is revisited but is excluded unless includeCurrent is set.
			if (cell == null && wrap)
				cell = GetNextPreviousCellHelper( startingField, record, includeCurrent, 
													navigationFields, next, next ? 0 : totalFields - 1,
													next ? index + 1 : totalFields - index );

			return cell;
		}
		#endregion //GetNextPreviousCell

		#region GetNextPreviousCellHelper

		private static Cell GetNextPreviousCellHelper(Field startingField, 
												   DataRecord record, 
												   bool includeCurrent, 
												   Field[] navigationFields, 
												   bool next,
												   int start, int count)
		{
			// verify the starting item
			if (start < 0 || start >= navigationFields.Length )
				return null;

			for (int i = 0; i < count; i++)
			{
				// determine which index we should try
				int newIndex = start + (next ? i : -i);

				Field field = navigationFields[newIndex];

				Cell navigationCell = GetNavigationCell(startingField, record, includeCurrent, field);

				// A cell is returned only if it is a tab stop (checked in GetNavigationCell) and
				// the record does not collapse it.
				if (navigationCell != null && !record.ShouldCollapseCell(field))
					return navigationCell;

			}

			// if we get here there wasn't corresponding cell position so return null
			return null;
		} 
		#endregion //GetNextPreviousCellHelper
    
		#region VerifyInitialized

		private void VerifyInitialized()
		{
			// The map is built lazily on first use. GetNavigationIndex(Field) and
			// GetNextPreviousCell do not call this themselves.
			if (null == this._map)
				Initialize();
		}

		#endregion //VerifyInitialized	
    
		#endregion //Methods

	}
	#endregion //GridFieldMap Class
}
