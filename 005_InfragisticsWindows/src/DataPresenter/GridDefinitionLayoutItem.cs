/*
 * A layout item standing for a column or row definition of the field layout's template grid: it
 * occupies that one column (or row) so the definition's pixel length, minimum and maximum bound
 * the track, and a star length gives the track its share of extra space. Where cell presenters
 * size the cells, the pixel length is only a lower bound.
 */
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Layouts.Primitives;

namespace Infragistics.Windows.DataPresenter
{
	#region GridDefinitionLayoutItem

	/// <summary>
	/// Applies a template grid's column or row definition to a <see cref="FieldGridBagLayoutManager"/>.
	/// </summary>
	internal class GridDefinitionLayoutItem : ILayoutItem, IGridBagConstraint
	{
		#region Member Variables

		private readonly bool _isColumn;
		private readonly int _index;
		private readonly GridLength _length;
		private readonly double _min;
		private readonly double _max;
		private readonly bool _useCellPresenters;

		#endregion //Member Variables

		#region Constructors

		internal GridDefinitionLayoutItem( ColumnDefinition definition, int index, bool useCellPresenters )
			: this( true, index, definition.Width, definition.MinWidth, definition.MaxWidth, useCellPresenters )
		{
		}

		internal GridDefinitionLayoutItem( RowDefinition definition, int index, bool useCellPresenters )
			: this( false, index, definition.Height, definition.MinHeight, definition.MaxHeight, useCellPresenters )
		{
		}

		private GridDefinitionLayoutItem( bool isColumn, int index, GridLength length, double min, double max, bool useCellPresenters )
		{
			_isColumn = isColumn;
			_index = index;
			_length = length;
			_min = min;
			_max = max;
			_useCellPresenters = useCellPresenters;
		}

		#endregion //Constructors

		#region IsItemNeeded

		/// <summary>
		/// Returns true when the column definition constrains its column: a pixel or star length, a minimum or a maximum.
		/// </summary>
		internal static bool IsItemNeeded( ColumnDefinition definition )
		{
			return IsItemNeeded( definition.Width, definition.MinWidth, definition.MaxWidth );
		}

		/// <summary>
		/// Returns true when the row definition constrains its row: a pixel or star length, a minimum or a maximum.
		/// </summary>
		internal static bool IsItemNeeded( RowDefinition definition )
		{
			return IsItemNeeded( definition.Height, definition.MinHeight, definition.MaxHeight );
		}

		private static bool IsItemNeeded( GridLength length, double min, double max )
		{
			return !length.IsAuto || min > 0 || !double.IsPositiveInfinity( max );
		}

		#endregion //IsItemNeeded

		#region ILayoutItem Members

		private double PreferredExtent
		{
			get
			{
				if ( _length.IsAbsolute && !_useCellPresenters )
					return System.Math.Min( _max, System.Math.Max( _min, _length.Value ) );

				return _min;
			}
		}

		Size ILayoutItem.MaximumSize
		{
			get { return _isColumn ? new Size( _max, double.PositiveInfinity ) : new Size( double.PositiveInfinity, _max ); }
		}

		Size ILayoutItem.MinimumSize
		{
			get
			{
				double min = _length.IsAbsolute && _useCellPresenters ? System.Math.Max( _min, _length.Value ) : _min;

				return _isColumn ? new Size( min, 0 ) : new Size( 0, min );
			}
		}

		Size ILayoutItem.PreferredSize
		{
			get { return _isColumn ? new Size( this.PreferredExtent, 0 ) : new Size( 0, this.PreferredExtent ); }
		}

		Visibility ILayoutItem.Visibility
		{
			get { return Visibility.Visible; }
		}

		#endregion //ILayoutItem Members

		#region IGridBagConstraint Members

		int IGridBagConstraint.Column
		{
			get { return _isColumn ? _index : 0; }
		}

		int IGridBagConstraint.Row
		{
			get { return _isColumn ? 0 : _index; }
		}

		int IGridBagConstraint.ColumnSpan
		{
			get { return 1; }
		}

		int IGridBagConstraint.RowSpan
		{
			get { return 1; }
		}

		float IGridBagConstraint.ColumnWeight
		{
			get { return _isColumn && _length.IsStar ? (float)_length.Value : 0f; }
		}

		float IGridBagConstraint.RowWeight
		{
			get { return !_isColumn && _length.IsStar ? (float)_length.Value : 0f; }
		}

		HorizontalAlignment IGridBagConstraint.HorizontalAlignment
		{
			get { return HorizontalAlignment.Stretch; }
		}

		VerticalAlignment IGridBagConstraint.VerticalAlignment
		{
			get { return VerticalAlignment.Stretch; }
		}

		Thickness IGridBagConstraint.Margin
		{
			get { return new Thickness(); }
		}

		#endregion //IGridBagConstraint Members
	}

	#endregion //GridDefinitionLayoutItem
}
