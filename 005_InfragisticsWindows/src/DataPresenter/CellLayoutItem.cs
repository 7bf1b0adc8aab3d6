/*
 * The item a FieldGridBagLayoutManager arranges for a field's label or cell. It takes its sizes
 * from the field-level item, except that a cell shown in a cell presenter measures label and value
 * together. While its manager belongs to a record, a new preferred size is kept for that record
 * only; otherwise it is handed to the field-level item.
 */
using System.Windows;
using Infragistics.Controls.Layouts.Primitives;

namespace Infragistics.Windows.DataPresenter
{
	#region CellLayoutItem

	/// <summary>
	/// A label or cell item of a <see cref="FieldGridBagLayoutManager"/>.
	/// </summary>
	internal class CellLayoutItem : FieldLayoutItemBase
	{
		#region Member Variables

		private readonly FieldGridBagLayoutManager _owner;
		private readonly FieldLayoutItemBase _source;

		// sizes set for the owner's record; NaN when not set
		private double _preferredWidth = double.NaN;
		private double _preferredHeight = double.NaN;

		#endregion //Member Variables

		#region Constructor

		internal CellLayoutItem( FieldGridBagLayoutManager owner, FieldItem field, FieldLayoutItemBase source )
			: base( field, source )
		{
			_owner = owner;
			_source = source;
		}

		#endregion //Constructor

		#region Base Class Overrides

		internal override FieldLayoutItemBase Clone( FieldItem newField )
		{
			return new CellLayoutItem( _owner, newField, this.IsLabel ? newField.LabelLayoutItem : newField.CellLayoutItem );
		}

		/// <summary>
		/// Returns the size set for the record, else the field-level size (of label and value together for a cell presenter).
		/// </summary>
		public override double GetSize( LayoutItemSize size )
		{
			if ( size == LayoutItemSize.PreferredWidth && !double.IsNaN( _preferredWidth ) )
				return _preferredWidth;

			if ( size == LayoutItemSize.PreferredHeight && !double.IsNaN( _preferredHeight ) )
				return _preferredHeight;

			Field field = this.Field as Field;

			if ( !this.IsLabel && field != null && field.Owner != null && field.Owner.UseCellPresenters )
				return FieldLayoutItem.Sanitize( size, GetDefaultCellPresenterSize( size, field ) );

			return _source.GetSize( size );
		}

		protected override Visibility GetVisibility()
		{
			return ( (ILayoutItem)_source ).Visibility;
		}

		public override DataRecordSizingMode RecordSizingMode
		{
			get { return _source.RecordSizingMode; }
		}

		public override void SetPreferredWidth( double value, ItemSizeType type )
		{
			if ( _owner.Record != null )
			{
				_preferredWidth = value;
				this.OnWidthChanged();
			}
			else
				_source.SetPreferredWidth( value, type );
		}

		public override void SetPreferredHeight( double value, ItemSizeType type )
		{
			if ( _owner.Record != null )
			{
				_preferredHeight = value;
				this.OnHeightChanged();
			}
			else
				_source.SetPreferredHeight( value, type );
		}

		#endregion //Base Class Overrides

		#region Methods

		/// <summary>
		/// Takes the sizes another record set on its item.
		/// </summary>
		internal void InitializeFrom( CellLayoutItem item )
		{
			_preferredWidth = item._preferredWidth;
			_preferredHeight = item._preferredHeight;
		}

		#endregion //Methods
	}

	#endregion //CellLayoutItem
}
