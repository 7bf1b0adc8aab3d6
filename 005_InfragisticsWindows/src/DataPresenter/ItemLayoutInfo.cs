/*
 * The explicit position of one field item in its parent's grid (origin and span), with the fixed
 * location and visibility it had when recorded and a time stamp of the last explicit placement,
 * so that overlaps can be resolved in favour of the item placed last.
 */
using System.Threading;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	#region ItemLayoutInfo

	/// <summary>
	/// Position information of a field item kept in a <see cref="LayoutInfo"/>.
	/// </summary>
	internal class ItemLayoutInfo
	{
		#region Member Variables

		private static long s_timeStamp;

		internal FixedFieldLocation _fixedLocation;
		internal Visibility _visibility;
		internal long _explicitSetPositionTimeStamp;

		#endregion //Member Variables

		#region Properties

		/// <summary>First column.</summary>
		internal int Column { get; set; }

		/// <summary>First row.</summary>
		internal int Row { get; set; }

		/// <summary>Number of columns, at least 1.</summary>
		internal int ColumnSpan { get; set; }

		/// <summary>Number of rows, at least 1.</summary>
		internal int RowSpan { get; set; }

		#endregion //Properties

		#region Methods

		#region Clone

		/// <summary>
		/// Returns a copy of this info.
		/// </summary>
		internal ItemLayoutInfo Clone()
		{
			return (ItemLayoutInfo)this.MemberwiseClone();
		}

		#endregion //Clone

		#region Create

		/// <summary>
		/// Creates the info of the field item at the position, with its current fixed location and visibility.
		/// </summary>
		internal static ItemLayoutInfo Create( FieldItem fieldItem, FieldPosition position )
		{
			ItemLayoutInfo info = new ItemLayoutInfo();
			info.SetPosition( position );
			info._fixedLocation = fieldItem.FixedLocation;
			info._visibility = fieldItem.Visibility;

			return info;
		}

		#endregion //Create

		#region HasSamePosition

		/// <summary>
		/// Returns true when both infos have the same origin and span.
		/// </summary>
		internal static bool HasSamePosition( ItemLayoutInfo x, ItemLayoutInfo y )
		{
			return x.Column == y.Column && x.Row == y.Row
				&& x.ColumnSpan == y.ColumnSpan && x.RowSpan == y.RowSpan;
		}

		#endregion //HasSamePosition

		#region Intersects

		/// <summary>
		/// Returns true when the two infos share at least one grid cell.
		/// </summary>
		internal bool Intersects( ItemLayoutInfo other )
		{
			return LayoutInfo.Intersects( this.Column, this.ColumnSpan, other.Column, other.ColumnSpan )
				&& LayoutInfo.Intersects( this.Row, this.RowSpan, other.Row, other.RowSpan );
		}

		#endregion //Intersects

		#region SetPosition

		/// <summary>
		/// Takes the origin and span of the position; spans below 1 become 1.
		/// </summary>
		internal void SetPosition( FieldPosition position )
		{
			this.Column = position.Column;
			this.Row = position.Row;
			this.ColumnSpan = System.Math.Max( 1, position.ColumnSpan );
			this.RowSpan = System.Math.Max( 1, position.RowSpan );
		}

		#endregion //SetPosition

		#region UpdateExplicitSetPositionTimeStamp

		/// <summary>
		/// Marks the info as the one placed most recently.
		/// </summary>
		internal void UpdateExplicitSetPositionTimeStamp()
		{
			_explicitSetPositionTimeStamp = Interlocked.Increment( ref s_timeStamp );
		}

		#endregion //UpdateExplicitSetPositionTimeStamp

		#endregion //Methods
	}

	#endregion //ItemLayoutInfo
}
