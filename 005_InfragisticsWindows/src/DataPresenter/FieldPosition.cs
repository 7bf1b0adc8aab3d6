using System;
using System.Windows;
using System.Text;

namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// Represents the position of a single field in a sparse grid arrangement (for use with FieldLayouts with NavigationStyle set to Cell)
    /// </summary>
	public struct FieldPosition : IEquatable<FieldPosition>
	{
		#region Member Variables

		private int	_column;
		private int	_row;
		private int	_columnSpan;
		private int	_rowSpan;

		#endregion // Member Variables

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="column">Column position for the field (leftmost position is column 0)</param>
		/// <param name="row">Row position for the field (top position is row 0)</param>
		/// <param name="columnSpan">Number grids the field will span horizontally</param>
		/// <param name="rowSpan">Number grids the field will span vertically</param>
		public FieldPosition(int column, int row, int columnSpan, int rowSpan )
		{
			this._column		= column;
			this._row			= row;
			this._columnSpan	= columnSpan	> 0 ? columnSpan	: 1;
			this._rowSpan		= rowSpan		> 0 ? rowSpan		: 1;
		}
		#endregion // Constructor

		#region Overrides

		/// <summary>
		/// Determines whether the specified instance is equal to the current FieldPosition.
		/// </summary>
		/// <param name="obj">Value to compare to the current FieldPosition.</param>
		public override bool Equals( object obj )
		{
			return obj is FieldPosition && Equals((FieldPosition)obj );
		}

		/// <summary>
		/// Calculates the hash code for the current FieldPosition.
		/// </summary>
		public override int GetHashCode()
		{
			return this._row.GetHashCode()
					^ this._column.GetHashCode()
						^ this._rowSpan.GetHashCode()
							^ this._columnSpan.GetHashCode();
		}

		/// <summary>
		/// Overridden. Returns a string representation of this object.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();

			builder.Append(_row);
			builder.Append(",");
			builder.Append(_column);
			builder.Append(",");
			builder.Append(_rowSpan);
			builder.Append(",");
			builder.Append(_columnSpan);

			return builder.ToString();
		}
		#endregion // Overrides

		#region Operators
		/// <summary>
		/// Overridden. Defines an equals operator for this type..
		/// </summary>
		/// <param name="pos1">position to compare</param>
		/// <param name="pos2">position to compare</param>
		/// <returns>true if the two positions are equal, false if they are not</returns>
		public static bool operator ==(FieldPosition pos1, FieldPosition pos2)
		{
			return pos1._row == pos2._row &&
				pos1._column == pos2._column &&
				pos1._rowSpan == pos2._rowSpan &&
				pos1._columnSpan.Equals(pos2._columnSpan);
		}

		/// <summary>
		/// Overridden. Defines a non equality operator for this type.
		/// </summary>
		/// <param name="length1">Position to compare</param>
		/// <param name="length2">Position to compare</param>
		/// <returns>true if the two positions are not equal, false if they are</returns>
		public static bool operator !=(FieldPosition length1, FieldPosition length2)
		{
			return !(length1 == length2);
		}
		#endregion // Operators

		#region Properties
		#region Row

		/// <summary>
		/// The row for this position.
		/// </summary>
		public int Row
		{
			get	{ return this._row; }
		}
		#endregion // Row

		#region Column

		/// <summary>
		/// The column for this position.
		/// </summary>
		public int Column
		{
			get	{ return this._column; }
		}
		#endregion // Column

		#region RowSpan

		/// <summary>
		/// The rowspan for this position.
		/// </summary>
		public int RowSpan
		{
			get	{ return this._rowSpan; }
		}
		#endregion // RowSpan

		#region ColumnSpan

		/// <summary>
		/// The columnspan for this position.
		/// </summary>
		public int ColumnSpan
		{
			get	{ return this._columnSpan; }
		}
		#endregion // ColumnSpan
		#endregion // Properties

		#region Methods
		#region IsPositionWithinPosition

		internal bool Contains(int row, int col)
		{
			return ((_columnSpan > 0) && (_rowSpan > 0)) && 
				(_row <= row && row < _row + _rowSpan &&
				_column <= col && col < _column + _columnSpan);
		}
		#endregion // IsPositionWithinPosition
		#region CreateHelper
		internal static FieldPosition CreateHelper(int col, int row, int colSpan, int rowSpan)
		{
			FieldPosition fp = new FieldPosition();
			fp._column = col;
			fp._row = row;
			fp._columnSpan = colSpan;
			fp._rowSpan = rowSpan;
			return fp;
		}
		#endregion // CreateHelper
		#region FlipRowColumn
		internal FieldPosition FlipRowColumn()
		{
			return new FieldPosition(Row, Column, RowSpan, ColumnSpan);
		}
		#endregion // FlipRowColumn
		#region WithColumnOffset
		internal FieldPosition WithColumnOffset(int offset)
		{
			return new FieldPosition(_column + offset, _row, _columnSpan, _rowSpan);
		}
		#endregion // WithColumnOffset
		#region WithColumnSpanAdjustment
		internal FieldPosition WithColumnSpanAdjustment(int adjustment)
		{
			return new FieldPosition(_column, _row, _columnSpan + adjustment, _rowSpan);
		}
		#endregion // WithColumnSpanAdjustment
		#region WithRowOffset
		internal FieldPosition WithRowOffset(int offset)
		{
			return new FieldPosition( _column, _row + offset, _columnSpan, _rowSpan);
		}
		#endregion // WithRowOffset
		#region WithRowSpanAdjustment
		internal FieldPosition WithRowSpanAdjustment(int adjustment)
		{
			return new FieldPosition(_column, _row, _columnSpan, _rowSpan + adjustment);
		}
		#endregion // WithRowSpanAdjustment


        #region IEquatable<FieldPosition> Members

        public bool Equals(FieldPosition other)
        {
			return this == other;
        }

        #endregion

        #endregion // Methods
    }
}
