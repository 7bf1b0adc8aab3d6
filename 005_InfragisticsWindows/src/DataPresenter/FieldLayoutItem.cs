/*
 * The field-level layout item of a field's label or cell. Its sizes come from the field's resolved
 * settings (shared between label and cell where the field synchronizes them), and a new preferred
 * size is kept in the field's explicit resize info. As a grid bag constraint it places the label
 * and the value within a cell presenter: one above the other or side by side according to the
 * field's cell content alignment, the value taking any extra space.
 */
using System.Windows;
using Infragistics.Controls.Layouts.Primitives;

namespace Infragistics.Windows.DataPresenter
{
	#region FieldLayoutItem

	/// <summary>
	/// The layout item of a field's label or cell.
	/// </summary>
	internal class FieldLayoutItem : FieldLayoutItemBase, IGridBagConstraint
	{
		#region Constructor

		internal FieldLayoutItem( FieldItem field, bool isLabel )
			: base( field, isLabel )
		{
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region Clone

		internal override FieldLayoutItemBase Clone( FieldItem newField )
		{
			return new FieldLayoutItem( newField, this.IsLabel );
		}

		#endregion //Clone

		#region GetSize

		/// <summary>
		/// Returns the field's resolved size of the label or cell; a size the field synchronizes between them is shared.
		/// </summary>
		public override double GetSize( LayoutItemSize size )
		{
			double value;

			if ( ShouldSynchronize( size, this.Field ) )
				value = GetSynchronizedSize( size, this.Field );
			else if ( this.IsLabel )
				value = GetDefaultLabelSize( size, this.Field );
			else
				value = GetDefaultCellSize( size, this.Field );

			return Sanitize( size, value );
		}

		#endregion //GetSize

		#region GetVisibility

		protected override Visibility GetVisibility()
		{
			FieldItem field = this.Field;

			if ( !field.IsInLayout || !field.IsVisibleInCellArea )
				return Visibility.Collapsed;

			FieldLayout fl = field.Owner;

			// within a cell presenter only the element the alignment names is shown
			if ( fl != null && fl.UseCellPresenters )
			{
				CellContentAlignment alignment = field.CellContentAlignmentResolved;

				if ( ( this.IsLabel && alignment == CellContentAlignment.ValueOnly ) ||
					( !this.IsLabel && alignment == CellContentAlignment.LabelOnly ) )
					return Visibility.Collapsed;
			}

			return Visibility.Visible;
		}

		#endregion //GetVisibility

		#region RecordSizingMode

		public override DataRecordSizingMode RecordSizingMode
		{
			get
			{
				FieldLayout fl = this.Field.Owner;

				return fl != null ? fl.DataRecordSizingModeResolved : DataRecordSizingMode.Default;
			}
		}

		#endregion //RecordSizingMode

		#region SetPreferredWidth / SetPreferredHeight

		/// <summary>
		/// Keeps the width in the field's explicit resize info (for the cell too when the field synchronizes the widths).
		/// </summary>
		public override void SetPreferredWidth( double value, ItemSizeType type )
		{
			this.SetPreferredSize( true, value, type );
		}

		/// <summary>
		/// Keeps the height in the field's explicit resize info (for the cell too when the field synchronizes the heights).
		/// </summary>
		public override void SetPreferredHeight( double value, ItemSizeType type )
		{
			this.SetPreferredSize( false, value, type );
		}

		private void SetPreferredSize( bool width, double value, ItemSizeType type )
		{
			Field.FieldResizeInfo resizeInfo = this.Field.ExplicitResizeInfo;
			FieldSize size = new FieldSize( value, type );

			resizeInfo.SetSize( this.IsLabel, width, size );

			if ( ShouldSynchronize( width ? LayoutItemSize.PreferredWidth : LayoutItemSize.PreferredHeight, this.Field ) )
				resizeInfo.SetSize( !this.IsLabel, width, size );
		}

		#endregion //SetPreferredWidth / SetPreferredHeight

		#endregion //Base Class Overrides

		#region Methods

		#region Sanitize

		/// <summary>
		/// Replaces an unresolved (NaN) size: no minimum, no maximum, and the minimum as preferred size.
		/// </summary>
		internal static double Sanitize( LayoutItemSize size, double value )
		{
			if ( !double.IsNaN( value ) )
				return value;

			switch ( size )
			{
				case LayoutItemSize.MaxWidth:
				case LayoutItemSize.MaxHeight:
					return double.PositiveInfinity;
				default:
					return 0;
			}
		}

		#endregion //Sanitize

		#endregion //Methods

		#region IGridBagConstraint Members

		private CellContentAlignment Alignment
		{
			get { return this.Field.CellContentAlignmentResolved; }
		}

		int IGridBagConstraint.Column
		{
			get
			{
				// the label is left of the value (column 0) or right of it (column 1)
				switch ( this.Alignment )
				{
					case CellContentAlignment.LabelLeftOfValueAlignTop:
					case CellContentAlignment.LabelLeftOfValueAlignMiddle:
					case CellContentAlignment.LabelLeftOfValueAlignBottom:
					case CellContentAlignment.LabelLeftOfValueStretch:
						return this.IsLabel ? 0 : 1;
					case CellContentAlignment.LabelRightOfValueAlignTop:
					case CellContentAlignment.LabelRightOfValueAlignMiddle:
					case CellContentAlignment.LabelRightOfValueAlignBottom:
					case CellContentAlignment.LabelRightOfValueStretch:
						return this.IsLabel ? 1 : 0;
				}

				return 0;
			}
		}

		int IGridBagConstraint.Row
		{
			get
			{
				// the label is above the value (row 0) or below it (row 1)
				switch ( this.Alignment )
				{
					case CellContentAlignment.LabelAboveValueAlignLeft:
					case CellContentAlignment.LabelAboveValueAlignCenter:
					case CellContentAlignment.LabelAboveValueAlignRight:
					case CellContentAlignment.LabelAboveValueStretch:
						return this.IsLabel ? 0 : 1;
					case CellContentAlignment.LabelBelowValueAlignLeft:
					case CellContentAlignment.LabelBelowValueAlignCenter:
					case CellContentAlignment.LabelBelowValueAlignRight:
					case CellContentAlignment.LabelBelowValueStretch:
						return this.IsLabel ? 1 : 0;
				}

				return 0;
			}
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
			get { return this.IsLabel ? 0f : 1f; }
		}

		float IGridBagConstraint.RowWeight
		{
			get { return this.IsLabel ? 0f : 1f; }
		}

		HorizontalAlignment IGridBagConstraint.HorizontalAlignment
		{
			get
			{
				if ( !this.IsLabel )
					return HorizontalAlignment.Stretch;

				switch ( this.Alignment )
				{
					case CellContentAlignment.LabelAboveValueAlignLeft:
					case CellContentAlignment.LabelBelowValueAlignLeft:
						return HorizontalAlignment.Left;
					case CellContentAlignment.LabelAboveValueAlignCenter:
					case CellContentAlignment.LabelBelowValueAlignCenter:
						return HorizontalAlignment.Center;
					case CellContentAlignment.LabelAboveValueAlignRight:
					case CellContentAlignment.LabelBelowValueAlignRight:
						return HorizontalAlignment.Right;
				}

				return HorizontalAlignment.Stretch;
			}
		}

		VerticalAlignment IGridBagConstraint.VerticalAlignment
		{
			get
			{
				if ( !this.IsLabel )
					return VerticalAlignment.Stretch;

				switch ( this.Alignment )
				{
					case CellContentAlignment.LabelLeftOfValueAlignTop:
					case CellContentAlignment.LabelRightOfValueAlignTop:
						return VerticalAlignment.Top;
					case CellContentAlignment.LabelLeftOfValueAlignMiddle:
					case CellContentAlignment.LabelRightOfValueAlignMiddle:
						return VerticalAlignment.Center;
					case CellContentAlignment.LabelLeftOfValueAlignBottom:
					case CellContentAlignment.LabelRightOfValueAlignBottom:
						return VerticalAlignment.Bottom;
				}

				return VerticalAlignment.Stretch;
			}
		}

		Thickness IGridBagConstraint.Margin
		{
			get { return new Thickness(); }
		}

		#endregion //IGridBagConstraint Members
	}

	#endregion //FieldLayoutItem
}
