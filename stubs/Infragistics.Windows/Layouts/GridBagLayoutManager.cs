// Stand-in for the vendor's Infragistics.Controls.Layouts library (outside code): only the members part 005 calls.
// A small grid bag layout: columns and rows take the largest preferred extent of their items (spanning items spread
// what they lack evenly), extra space goes to the tracks by weight when ExpandToFit is set (evenly to the tracks
// a visible item spans when no weight is set), missing space shrinks all tracks proportionally.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Infragistics.Controls.Layouts
{
	/// <summary>
	/// The column and row edges a grid bag layout calculated for a container.
	/// </summary>
	public class GridBagLayoutItemDimensionsCollection
	{
		/// <summary>
		/// Creates the collection from the column and row edges.
		/// </summary>
		public GridBagLayoutItemDimensionsCollection( double[] columnDims, double[] rowDims )
		{
			this.ColumnDims = columnDims;
			this.RowDims = rowDims;
		}

		/// <summary>
		/// Column edges: column i spans from ColumnDims[i] to ColumnDims[i + 1].
		/// </summary>
		public double[] ColumnDims { get; private set; }

		/// <summary>
		/// Row edges: row i spans from RowDims[i] to RowDims[i + 1].
		/// </summary>
		public double[] RowDims { get; private set; }
	}
}

namespace Infragistics.Controls.Layouts.Primitives
{
	/// <summary>
	/// Arranges its <see cref="LayoutItems"/> in a grid of columns and rows according to their <see cref="IGridBagConstraint"/>.
	/// </summary>
	public class GridBagLayoutManager
	{
		#region Member Variables

		private readonly LayoutItemsCollection _layoutItems;

		// preferred extents and weights, cached until InvalidateLayout
		private double[] _columnWidths;
		private double[] _rowHeights;
		private double[] _columnWeights;
		private double[] _rowWeights;
		private bool[] _columnsSpanned;
		private bool[] _rowsSpanned;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates an empty layout manager.
		/// </summary>
		public GridBagLayoutManager()
		{
			_layoutItems = new LayoutItemsCollection( this );
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Returns the items and their constraints.
		/// </summary>
		public LayoutItemsCollection LayoutItems
		{
			get { return _layoutItems; }
		}

		/// <summary>
		/// Gets or sets whether extra width of the container is given to the columns.
		/// </summary>
		public bool ExpandToFitWidth { get; set; }

		/// <summary>
		/// Gets or sets whether extra height of the container is given to the rows.
		/// </summary>
		public bool ExpandToFitHeight { get; set; }

		#endregion //Properties

		#region Methods

		#region CalculatePreferredSize

		/// <summary>
		/// Returns the size the items need at their preferred sizes.
		/// </summary>
		public Size CalculatePreferredSize( ILayoutContainer container, object containerContext )
		{
			this.VerifyPreferredExtents();
			return new Size( _columnWidths.Sum(), _rowHeights.Sum() );
		}

		#endregion //CalculatePreferredSize

		#region GetLayoutItemDimensions

		/// <summary>
		/// Returns the column and row edges the layout has within the container's bounds.
		/// </summary>
		public GridBagLayoutItemDimensionsCollection GetLayoutItemDimensions( ILayoutContainer container, object containerContext )
		{
			Rect bounds = container.GetBounds( containerContext );
			double[] columnEdges, rowEdges;
			this.CalculateEdges( bounds, out columnEdges, out rowEdges );
			return new GridBagLayoutItemDimensionsCollection( columnEdges, rowEdges );
		}

		#endregion //GetLayoutItemDimensions

		#region InvalidateLayout

		/// <summary>
		/// Discards the cached extents; they are calculated again on the next request.
		/// </summary>
		public virtual void InvalidateLayout()
		{
			_columnWidths = _rowHeights = _columnWeights = _rowWeights = null;
		}

		#endregion //InvalidateLayout

		#region LayoutContainer

		/// <summary>
		/// Calculates the rectangle of each visible item within the container's bounds and hands it to the container.
		/// </summary>
		public void LayoutContainer( ILayoutContainer container, object containerContext )
		{
			Rect bounds = container.GetBounds( containerContext );
			double[] columnEdges, rowEdges;
			this.CalculateEdges( bounds, out columnEdges, out rowEdges );

			foreach ( KeyValuePair<ILayoutItem, IGridBagConstraint> entry in this.GetVisibleItems() )
			{
				ILayoutItem item = entry.Key;
				IGridBagConstraint gc = entry.Value;
				int column = Math.Max( gc.Column, 0 ), row = Math.Max( gc.Row, 0 );

				Rect cell = new Rect(
					columnEdges[column], rowEdges[row],
					columnEdges[column + Math.Max( gc.ColumnSpan, 1 )] - columnEdges[column],
					rowEdges[row + Math.Max( gc.RowSpan, 1 )] - rowEdges[row] );

				Thickness m = gc.Margin;
				cell = new Rect( cell.X + m.Left, cell.Y + m.Top,
					Math.Max( 0, cell.Width - m.Left - m.Right ), Math.Max( 0, cell.Height - m.Top - m.Bottom ) );

				Size preferred = GetPreferredSize( item );
				Size max = item.MaximumSize;

				double width = gc.HorizontalAlignment == HorizontalAlignment.Stretch ? Math.Min( cell.Width, max.Width ) : Math.Min( cell.Width, preferred.Width );
				double height = gc.VerticalAlignment == VerticalAlignment.Stretch ? Math.Min( cell.Height, max.Height ) : Math.Min( cell.Height, preferred.Height );

				double x = cell.X;
				if ( gc.HorizontalAlignment == HorizontalAlignment.Center )
					x += ( cell.Width - width ) / 2;
				else if ( gc.HorizontalAlignment == HorizontalAlignment.Right )
					x += cell.Width - width;

				double y = cell.Y;
				if ( gc.VerticalAlignment == VerticalAlignment.Center )
					y += ( cell.Height - height ) / 2;
				else if ( gc.VerticalAlignment == VerticalAlignment.Bottom )
					y += cell.Height - height;

				container.PositionItem( item, new Rect( x, y, width, height ), containerContext );
			}
		}

		#endregion //LayoutContainer

		#region Private Methods

		private void CalculateEdges( Rect bounds, out double[] columnEdges, out double[] rowEdges )
		{
			this.VerifyPreferredExtents();
			columnEdges = ToEdges( bounds.X, Fit( _columnWidths, _columnWeights, _columnsSpanned, bounds.Width, this.ExpandToFitWidth ) );
			rowEdges = ToEdges( bounds.Y, Fit( _rowHeights, _rowWeights, _rowsSpanned, bounds.Height, this.ExpandToFitHeight ) );
		}

		// Distributes the difference between the available and the preferred total over the tracks; a track no visible
		// item spans takes none.
		private static double[] Fit( double[] extents, double[] weights, bool[] spanned, double available, bool expandToFit )
		{
			double[] result = (double[])extents.Clone();
			double total = extents.Sum();

			if ( double.IsNaN( available ) || double.IsInfinity( available ) || result.Length == 0 )
				return result;

			double delta = available - total;

			if ( delta > 0 && expandToFit )
			{
				double totalWeight = weights.Sum();
				int spannedCount = spanned.Count( s => s );

				for ( int i = 0; i < result.Length; i++ )
				{
					if ( spanned[i] )
						result[i] += totalWeight > 0 ? delta * weights[i] / totalWeight : delta / spannedCount;
				}
			}
			else if ( delta < 0 && total > 0 )
			{
				double factor = Math.Max( available, 0 ) / total;

				for ( int i = 0; i < result.Length; i++ )
					result[i] *= factor;
			}

			return result;
		}

		private static Size GetPreferredSize( ILayoutItem item )
		{
			Size preferred = item.PreferredSize, min = item.MinimumSize, max = item.MaximumSize;

			return new Size(
				Math.Max( min.Width, Math.Min( max.Width, preferred.Width ) ),
				Math.Max( min.Height, Math.Min( max.Height, preferred.Height ) ) );
		}

		private List<KeyValuePair<ILayoutItem, IGridBagConstraint>> GetVisibleItems()
		{
			var list = new List<KeyValuePair<ILayoutItem, IGridBagConstraint>>();

			foreach ( ILayoutItem item in _layoutItems )
			{
				IGridBagConstraint gc = _layoutItems.GetConstraint( item ) as IGridBagConstraint ?? item as IGridBagConstraint;

				if ( gc != null && item.Visibility != Visibility.Collapsed )
					list.Add( new KeyValuePair<ILayoutItem, IGridBagConstraint>( item, gc ) );
			}

			return list;
		}

		private static double[] ToEdges( double origin, double[] extents )
		{
			double[] edges = new double[extents.Length + 1];
			edges[0] = origin;

			for ( int i = 0; i < extents.Length; i++ )
				edges[i + 1] = edges[i] + extents[i];

			return edges;
		}

		private void VerifyPreferredExtents()
		{
			if ( _columnWidths != null )
				return;

			var items = this.GetVisibleItems();
			int columns = 0, rows = 0;

			foreach ( var entry in items )
			{
				columns = Math.Max( columns, Math.Max( entry.Value.Column, 0 ) + Math.Max( entry.Value.ColumnSpan, 1 ) );
				rows = Math.Max( rows, Math.Max( entry.Value.Row, 0 ) + Math.Max( entry.Value.RowSpan, 1 ) );
			}

			_columnWidths = new double[columns];
			_rowHeights = new double[rows];
			_columnWeights = new double[columns];
			_rowWeights = new double[rows];
			_columnsSpanned = new bool[columns];
			_rowsSpanned = new bool[rows];

			// single-span items first so spanning items only add what the tracks still lack
			foreach ( var entry in items.OrderBy( e => Math.Max( e.Value.ColumnSpan, e.Value.RowSpan ) ) )
			{
				IGridBagConstraint gc = entry.Value;
				Size preferred = GetPreferredSize( entry.Key );
				Thickness m = gc.Margin;

				Accumulate( _columnWidths, _columnWeights, _columnsSpanned, Math.Max( gc.Column, 0 ), Math.Max( gc.ColumnSpan, 1 ), preferred.Width + m.Left + m.Right, gc.ColumnWeight );
				Accumulate( _rowHeights, _rowWeights, _rowsSpanned, Math.Max( gc.Row, 0 ), Math.Max( gc.RowSpan, 1 ), preferred.Height + m.Top + m.Bottom, gc.RowWeight );
			}
		}

		private static void Accumulate( double[] extents, double[] weights, bool[] spanned, int start, int span, double needed, float weight )
		{
			double have = 0;

			for ( int i = start; i < start + span; i++ )
			{
				have += extents[i];
				spanned[i] = true;
				weights[i] = Math.Max( weights[i], weight / span );
			}

			if ( needed > have && !double.IsInfinity( needed ) )
			{
				for ( int i = start; i < start + span; i++ )
					extents[i] += ( needed - have ) / span;
			}
		}

		#endregion //Private Methods

		#endregion //Methods
	}
}
