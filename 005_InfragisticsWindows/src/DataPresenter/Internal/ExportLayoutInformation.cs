/*
 * Builds a snapshot of a field layout's grid for export: the header or cell grid-bag layout
 * manager is built and verified, column widths and row heights are taken from it, and each visible
 * label and cell item is mapped to a FieldPosition. Tracks whose extent is zero are dropped from
 * the final width and height arrays. GetDeltas and AdjustOriginAndSpan shift each item's origin
 * and trim its span so positions index the filtered arrays. When star-sized fields are present and
 * the layout belongs to an export control with a source presenter, column widths are recomputed
 * from the source presenter's render size first.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Collections;
using Infragistics.Controls.Layouts;
using Infragistics.Controls.Layouts.Primitives;
using Infragistics.Windows.Editors;

namespace Infragistics.Windows.DataPresenter.Internal
{
	#region ExportLayoutInformation

	/// <summary>
	/// Object containing layout information for exporting a field layout.
	/// </summary>
	/// <seealso cref="DataRecordCellValueExportingEventArgs.LayoutInformation"/>
	public class ExportLayoutInformation
	{

		#region Member Variables

		private FieldLayout _fieldLayout;
		private Dictionary<FieldItem, FieldPosition> _labelPositions;
		private Dictionary<FieldItem, FieldPosition> _cellPositions;
		private double[] _columnWidths;
		private double[] _rowHeights;
		/// <summary>
		/// true when the snapshot was built with the header layout manager, false when it was built
		/// with the cell layout manager.
		/// </summary>
		internal readonly bool _header;

		#endregion // Member Variables

		#region Constructor

		public ExportLayoutInformation(FieldLayout fieldLayout, bool header)
		{
			GridUtilities.ValidateNotNull(fieldLayout, "fieldLayout");

			_header = header;
			_fieldLayout = fieldLayout;

			// The template record cache is verified before the layout manager is created and
			// measured.
			fieldLayout.TemplateDataRecordCache.Verify();

			LayoutManagerType managerType = header ? LayoutManagerType.Header : LayoutManagerType.Cell;
			FieldGridBagLayoutManager layoutManager = GridUtilities.CreateGridBagLayoutManager(fieldLayout, managerType);
			layoutManager.VerifyLayout();

			Size size = layoutManager.CalculatePreferredSize();
			// A manager that reports no widths or heights yields empty arrays, so the delta and
			// filtering steps below still run and every item then gets no position.
			_columnWidths = layoutManager.ColumnWidths ?? new double[0];
			_rowHeights = layoutManager.RowHeights ?? new double[0];

			_cellPositions = new Dictionary<FieldItem, FieldPosition>();
			_labelPositions = new Dictionary<FieldItem, FieldPosition>();

			// Deltas are computed from the unfiltered extents; column deltas are computed again if
			// the star adjustment below rewrites column widths.
			int[] columnDeltas = GetDeltas(_columnWidths);
			int[] rowDeltas = GetDeltas(_rowHeights);
			Dictionary<FieldLayoutItemBase, FieldPosition> flatContentItems = new Dictionary<FieldLayoutItemBase, FieldPosition>();

			// The layout manager calculations will not work correctly for star rows and columns when the fieldlayout do not act as
			// the rows and columns in the parent layout manager. In this case, excel cells will need star values in both the header
			// and row layout, but the layout manager will only be able to determine them in the row layout. In that case, we will
			// get the star values assigned to the rows and columns from the manager and determine the correct values for the header
			// star rows and columns from that.
			#region Modify Star Row/Column Sizes When in Inner FieldLayout

			if ( fieldLayout.HasStarFields( true ) )
			{
				DataPresenterExportControlBase exportControl = fieldLayout.DataPresenter as DataPresenterExportControlBase;

				if ( exportControl != null )
				{
					DataPresenterBase sourceDataPresenter = exportControl.SourceDataPresenter;

					if ( sourceDataPresenter != null )
					{
						FieldRectsLayoutContainer container = new FieldRectsLayoutContainer();
						GridBagLayoutItemDimensionsCollection dimensions = layoutManager.GetLayoutItemDimensionsCached( container, new Rect( sourceDataPresenter.RenderSize ) );
						double[] columnDims = dimensions.ColumnDims;

						// Calculate the new widths for the columns
						for ( int i = 1; i < columnDims.Length; i++ )
							_columnWidths[i - 1] = columnDims[i] - columnDims[i - 1];

						columnDeltas = GetDeltas(_columnWidths);
					}
				}
			}

			#endregion Modify Star Row/Column Sizes When in Inner FieldLayout

			foreach ( ILayoutItem layoutItem in layoutManager.LayoutItems )
			{
				FieldLayoutItemBase flatItem = layoutItem as FieldLayoutItemBase;
				if ( flatItem == null )
					continue;

				FieldItem field = flatItem.Field;

				var constraint = (IGridBagConstraint)layoutManager.LayoutItems.GetConstraint(layoutItem);
				// Collapsed items get no position; if several items map to the same field and
				// kind, the last one processed wins.
				if ( layoutItem.Visibility == Visibility.Collapsed )
					continue;

				FieldPosition? pos = GetPosition(constraint, ref _columnWidths, ref _rowHeights, ref columnDeltas, ref rowDeltas);
				if ( pos == null )
					continue;

				if ( flatItem.IsLabel )
					_labelPositions[field] = pos.Value;
				else
					_cellPositions[field] = pos.Value;
			}

			// Remove zero width columns and rows since they are placeholders for arrangement and not actual columns and rows.
			// Do this after we process the FieldLayout locations since those are cached and we can still look up the FieldLayout by
			// name after this.
			_columnWidths = RemoveZeroWidths( _columnWidths );
			_rowHeights = RemoveZeroWidths( _rowHeights );
		}

		#endregion // Constructor

		#region Methods

		#region GetColumnWidths

		/// <summary>
		/// Returns the widths of all of the columns in the layout.
		/// </summary>
		/// <seealso cref="FieldPosition"/>
		public double[] GetColumnWidths()
		{
			// Returns the stored array itself, already stripped of zero-width columns.
			return _columnWidths;
		}

		#endregion // GetColumnWidths

		#region GetRowHeights

		/// <summary>
		/// Returns the heights of all of the rows in the layout.
		/// </summary>
		/// <seealso cref="FieldPosition"/>
		public double[] GetRowHeights()
		{
			return _rowHeights;
		}

		#endregion // GetRowHeights

		#region GetFieldPosition
		/// <summary>
		/// Gets the position of a label or cell of a Field.
		/// </summary>
		/// <param name="field">The Field being queried</param>
		/// <param name="label">Specify true to get the position of the label and false to get the position of the cell.</param>
		/// <returns>The position of the cell or label</returns>
		/// <seealso cref="GetColumnWidths"/>
		/// <seealso cref="GetRowHeights"/>
		public FieldPosition? GetFieldPosition(FieldItem field, bool label)
		{
			FieldPosition pos;

			var dict = label ? _labelPositions : _cellPositions;
			// null when no visible item of that kind with a non-zero extent was found for the
			// field.
			if (!dict.TryGetValue(field, out pos))
				return null;

			return pos;
		}
		#endregion // GetFieldPosition

		#region Private Methods

		#region AdjustOriginAndSpan

		/// <summary>
		/// Skips zero-size tracks inside the span: each one shrinks the span, and a leading one
		/// also moves the origin forward. The origin is then shifted by its delta so it indexes the
		/// filtered array. Example: extents [10,0,5,0,7], origin 1, span 2 gives origin 2 and span
		/// 1, then delta -1 gives origin 1, the 5 in [10,5,7]. Returns false when only zero-size
		/// tracks remain.
		/// </summary>
		private static bool AdjustOriginAndSpan(ref int origin, ref int span, ref double[] extents, ref int[] deltas)
		{
			if (span <= 0)
				return false;

			int originEnd = Math.Min(extents.Length, origin + span);
			for (int i = origin; i < originEnd; ++i)
			{
				if (IsZero(extents[i]))
				{
					if (i == origin)
						origin += 1;

					span -= 1;

					if (span <= 0)
						return false;
				}
			}

			int originDelta = (origin >= 0 && origin < deltas.Length) ? deltas[origin] : 0;

			origin += originDelta;
			return true;
		}

		#endregion // AdjustOriginAndSpan

		#region GetDeltas

		/// <summary>
		/// Each entry is minus the number of zero extents up to and including that index; for
		/// [10,0,5,0,7] this gives [0,-1,-1,-2,-2].
		/// </summary>
		private static int[] GetDeltas(double[] extents)
		{
			int runningTotal = 0;
			int[] deltas = new int[extents.Length];

			for (int i = 0; i < extents.Length; ++i)
			{
				if (IsZero(extents[i]))
					--runningTotal;

				deltas[i] = runningTotal;
			}

			return deltas;
		}

		#endregion // GetDeltas

		#region GetPosition

		/// <summary>
		/// Returns null if either the column axis or the row axis leaves no non-zero track for the
		/// item.
		/// </summary>
		private static FieldPosition? GetPosition(IGridBagConstraint gc, ref double[] columns, ref double[] rows,
			ref int[] colDeltas, ref int[] rowDeltas)
		{
			int column = gc.Column;
			int row = gc.Row;
			int columnSpan = gc.ColumnSpan;
			int rowSpan = gc.RowSpan;

			if (!AdjustOriginAndSpan(ref column, ref columnSpan, ref columns, ref colDeltas))
				return null;

			if (!AdjustOriginAndSpan(ref row, ref rowSpan, ref rows, ref rowDeltas))
				return null;
			
			return new FieldPosition(column, row, columnSpan, rowSpan);
		}

		#endregion // GetPosition

		#region IsZero
		private static bool IsZero(double dbl)
		{
			// A tolerance comparison, so near-zero extents also count as empty tracks.
			return GridUtilities.AreClose(0, dbl);
		}
		#endregion // IsZero

		#region RemoveZeroWidths

		private double[] RemoveZeroWidths(double[] extents)
		{
			List<double> filtered = new List<double>();
			foreach (double extent in extents)
			{
				if (!IsZero(extent))
					filtered.Add(extent);
			}

			return filtered.ToArray();
		}
		#endregion // RemoveZeroWidths

		#endregion	// Private Methods

		#endregion // Methods

	}

	#endregion // ExportLayoutInformation
}
