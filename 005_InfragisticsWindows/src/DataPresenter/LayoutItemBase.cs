/*
 * Sizing items for field labels and cells, used by a layout engine. Every size query goes through
 * one GetSize keyed by LayoutItemSize, and the interface properties build minimum, preferred and
 * maximum sizes from it. The field-level base ties each item to a field, tells a label from a
 * cell, and reports size changes by bumping the field's layout item version. Static helpers read
 * default sizes from the field's resolved settings, merge label and cell sizes for a cell
 * presenter according to its content alignment, and compute one shared size when the label and
 * cell are synchronized.
 */
using System;
using System.Diagnostics;
using System.Windows;
using Infragistics.Controls.Layouts.Primitives;

namespace Infragistics.Windows.DataPresenter
{
    internal abstract class LayoutItem : Infragistics.Controls.Layouts.Primitives.ILayoutItem, Infragistics.Controls.Layouts.Primitives.IAutoSizeLayoutItem
    {
        /// <summary>
        /// Relies on every width member of LayoutItemSize sorting below MinHeight. The helpers
        /// below also subtract 3 to map a height member onto its width counterpart, so the three
        /// height members must follow the three width members in the same order.
        /// </summary>
        internal static bool IsWidth(LayoutItemSize size)
        {
            return size < LayoutItemSize.MinHeight;
        }

        /// <summary>
        /// The only source of every size the item reports; the properties below just repackage its
        /// answers.
        /// </summary>
        public abstract double GetSize(LayoutItemSize size);
        protected abstract Visibility GetVisibility();

        protected LayoutItem() { }

        public virtual double PreferredWidth
        {
            get { return this.GetSize(LayoutItemSize.PreferredWidth); }
        }

        public virtual double PreferredHeight
        {
            get { return this.GetSize(LayoutItemSize.PreferredHeight); }
        }

        /// <summary>
        /// Explicit by default, so an item counts as not auto-sized in either dimension unless a
        /// subclass overrides these.
        /// </summary>
        public virtual ItemSizeType SizeTypeHeight
        {
            get { return ItemSizeType.Explicit; }
        }

        public virtual ItemSizeType SizeTypeWidth
        {
            get { return ItemSizeType.Explicit; }
        }

        /// <summary>
        /// No-ops here; FieldLayoutItemBase redeclares both as abstract, so field items must
        /// implement them.
        /// </summary>
        public virtual void SetPreferredWidth(double value, ItemSizeType type) { }
        public virtual void SetPreferredHeight(double value, ItemSizeType type) { }

        Size ILayoutItem.MaximumSize
        {
            get { return new Size(this.GetSize(LayoutItemSize.MaxWidth), this.GetSize(LayoutItemSize.MaxHeight)); }
        }

        Size ILayoutItem.MinimumSize
        {
            get { return new Size(this.GetSize(LayoutItemSize.MinWidth), this.GetSize(LayoutItemSize.MinHeight)); }
        }

        Size ILayoutItem.PreferredSize
        {
            get { return new Size(this.GetSize(LayoutItemSize.PreferredWidth), this.GetSize(LayoutItemSize.PreferredHeight)); }
        }

        Visibility ILayoutItem.Visibility
        {
            get { return this.GetVisibility(); }
        }

        /// <summary>
        /// Any size type other than Explicit counts as auto-sized.
        /// </summary>
        bool IAutoSizeLayoutItem.IsHeightAutoSized
        {
            get { return this.SizeTypeHeight != ItemSizeType.Explicit; }
        }

        bool IAutoSizeLayoutItem.IsWidthAutoSized
        {
            get { return this.SizeTypeWidth != ItemSizeType.Explicit; }
        }
    }

	#region FieldLayoutItemBase
	internal abstract class FieldLayoutItemBase : LayoutItem
	{
		public readonly FieldItem Field;

        // Equal to Field unless the item was created from another layout item, in which case
        // it is the field of that source item.
        public readonly FieldItem FieldForPositioning;

		/// <summary>
		/// True for a label item and false for a cell item; an item built with the second
		/// constructor takes this value from its source.
		/// </summary>
		public readonly bool IsLabel;

		protected FieldLayoutItemBase( FieldItem field, bool isLabel )
		{
			GridUtilities.ValidateNotNull( field );
			this.Field = field;
			this.IsLabel = isLabel;

            this.FieldForPositioning = field;
		}

        // Sets the FieldForPositioning to the source's Field.
        protected FieldLayoutItemBase( FieldItem field, FieldLayoutItemBase source )
        {
            GridUtilities.ValidateNotNull( field );

            this.Field = field;
            this.IsLabel = source.IsLabel;
            // Takes the source's Field, not its FieldForPositioning, so a copy of a copy points at
            // its immediate source's field.
            this.FieldForPositioning = source.Field;
        }

        public override string ToString()
        {
            // Diagnostic text listing the item's field, its kind, its fixed location and both size
            // types.
            return string.Format( "Field={0}, IsLabel={1}, Fixed={2}, SizeTypeW={3}, SizeTypeH={4}",
                this.Field,
                this.IsLabel,
                this.FixedLocation,
                this.SizeTypeWidth,
                this.SizeTypeHeight );
        }

        #region Moved From FieldLayoutItem

        /// <summary>
        /// Defaults to the field's own fixed location unless a subclass overrides it.
        /// </summary>
        public virtual FixedFieldLocation FixedLocation
        {
            get { return this.Field.FixedLocation; }
        }

        #endregion Moved From FieldLayoutItem
		/// <summary>
		/// Makes a copy of this item bound to newField.
		/// </summary>
		internal abstract FieldLayoutItemBase Clone( FieldItem newField );

		public abstract DataRecordSizingMode RecordSizingMode { get; }

		public abstract override void SetPreferredWidth( double value, ItemSizeType type );
		public abstract override void SetPreferredHeight( double value, ItemSizeType type );

		#region OnSizeChanged Methods

		/// <summary>
		/// Width and height changes both bump the same counter on Field, and never the counter on
		/// FieldForPositioning.
		/// </summary>
		protected void OnWidthChanged()
		{
			this.Field.BumpLayoutItemVersion();

		}

		protected void OnHeightChanged()
		{
			this.Field.BumpLayoutItemVersion();
		}

		#endregion OnSizeChanged Methods

		#region ShouldSynchronize / CombineValues

		/// <summary>
		/// Picks the field's width or height sync flag, depending on which dimension size names;
		/// for example, MinHeight checks only SyncCellLabelHeight.
		/// </summary>
		internal static bool ShouldSynchronize( LayoutItemSize size, FieldItem field )
		{
			bool widthSync = LayoutItem.IsWidth( size );
			return ( widthSync && field.SyncCellLabelWidth )
				|| ( !widthSync && field.SyncCellLabelHeight );
		}

		/// <summary>
		/// Merges label and cell sizes for one presenter. sameColumn means the label sits above or
		/// below the value. When sameColumn differs from isWidth, the two items are stacked in the
		/// queried dimension, so their sizes add: for example, the heights of a label above its
		/// value, or the widths of a label beside it. Otherwise they overlap, and the larger
		/// minimum or the smaller maximum wins.
		/// </summary>
		internal static double CombineValues( bool sameColumn, FieldLayoutItemBase labelLayoutItem, FieldLayoutItemBase cellLayoutItem, LayoutItemSize size )
		{
			double labelSize = labelLayoutItem.GetSize( size );
			double cellSize = cellLayoutItem.GetSize( size );

			bool isWidth = false;

			// Height keys are shifted down by 3 so the switch needs only width cases, while
			// isWidth remembers which dimension was asked for.
			if ( LayoutItem.IsWidth( size ) )
				isWidth = true;
			else
				size = size - 3;

			switch ( size )
			{
				case LayoutItemSize.MinWidth:
				// Any value not matched by the other cases is treated as a minimum.
				default:

					/*
					 * When the 2 layout items are laid out one after the other in this dimension, the min
					 * of the label (raised to the smaller of its preferred and max size) is added to the
					 * min of the value layout item. Otherwise the larger of the 2 mins is used.
					 */
					if ( sameColumn != isWidth )
					{
						LayoutItemSize labelMaxKey = isWidth ? LayoutItemSize.MaxWidth : LayoutItemSize.MaxHeight;
						LayoutItemSize labelPreferredKey = isWidth ? LayoutItemSize.PreferredWidth : LayoutItemSize.PreferredHeight;
						double labelMaxSize = labelLayoutItem.GetSize( labelMaxKey );
						double labelPreferredSize = labelLayoutItem.GetSize( labelPreferredKey );
						// Example: a label with min 20, preferred 50 and max 40 and a cell with
						// min 30 give max(20, min(40, 50)) = 40, and then 40 + 30 = 70. If the
						// items overlapped instead, the result would be max(20, 30) = 30.
						labelSize = System.Math.Max( labelSize, System.Math.Min( labelMaxSize, labelPreferredSize ) );

						return labelSize + cellSize;
					}
					else
						return System.Math.Max( labelSize, cellSize );

				case LayoutItemSize.PreferredWidth:
					if ( sameColumn != isWidth )
						return labelSize + cellSize;

					// In this case we take the larger preferred size, limited by the smaller max of the 2
					LayoutItemSize newSize = isWidth ? LayoutItemSize.MaxWidth : LayoutItemSize.MaxHeight;
					// Example: label preferred 80, cell preferred 60, label max 100 and cell max
					// 70 give min(70, min(100, max(80, 60))) = 70.
					double maxSize = System.Math.Min( cellLayoutItem.GetSize( newSize )
						, System.Math.Min( labelLayoutItem.GetSize( newSize ), System.Math.Max( labelSize, cellSize ) ) );

					return maxSize;

				case LayoutItemSize.MaxWidth:
					// Either the 2 of them or the smaller of their maxs
					if ( sameColumn != isWidth )
					{
						// If either of the items has an infinite max, the combined max is infinite too.
						if (double.IsPositiveInfinity(labelSize) || double.IsPositiveInfinity(cellSize))
						{
							return double.PositiveInfinity;
						}
						else
						{
							return labelSize + cellSize;
						}
					}
					else
						return System.Math.Min( labelSize, cellSize );
			}
		}

		#endregion //ShouldSynchronize / CombineValues		
        
		#region Default Sizing Methods

		#region GetDefault[Cell | Label]Size

		// returns the size shared by the label and the cell of the field
		internal static double GetSynchronizedSize( LayoutItemSize size, FieldItem field )
		{
			// Min and max are computed for the dimension of size, and the shifted newSize lets the
			// switch answer MinHeight and MaxHeight through the width cases.
			LayoutItemSize newSize = size;
			bool isWidth = false;

			if ( LayoutItem.IsWidth( size ) )
				isWidth = true;
			else
				newSize -= 3;

			LayoutItemSize minSize = isWidth ? LayoutItemSize.MinWidth : LayoutItemSize.MinHeight;
			// Example: a label min of 4 and a cell min of 3 give 4, which the floor below raises
			// to 6; if the smaller of the two maxima were 5, the result would drop to 5.
			double min = System.Math.Max( GetDefaultLabelSize( minSize, field ), GetDefaultCellSize( minSize, field ) );

			LayoutItemSize maxSize = isWidth ? LayoutItemSize.MaxWidth : LayoutItemSize.MaxHeight;
			double max = System.Math.Min( GetDefaultLabelSize( maxSize, field ), GetDefaultCellSize( maxSize, field ) );
			// min is at least 6 but not more than max
			min = System.Math.Min( max, System.Math.Max( 6, min ) );

			/* Prioritize as follows:
			 * Min = Max ( label min, cell min ) 
			 * Max = Min( label max, cell max )
			 *		but not less than min.
			 * Preferred = Declared for respective element or max ( label.pref, cell.pref)
			 *		but not less than min but not more than max.
			 */
			switch ( newSize )
			{
				case LayoutItemSize.MinWidth: return min;
				case LayoutItemSize.MaxWidth: return System.Math.Max( max, min );
			}

			// Preferred sizes use the original size key, not newSize, so height queries read the
			// preferred label and cell heights.
			double cellSize = GetDefaultCellSize( size, field );
			double labelSize = GetDefaultLabelSize( size, field );

			double width;
			// When one side is NaN, the other side's value is used instead of letting Math.Max
			// return NaN. Example: a NaN label, a cell of 120, max 100 and min 6 return 100.
			if ( double.IsNaN( cellSize ) )
				width = labelSize;
			else if ( double.IsNaN( labelSize ) )
				width = cellSize;
			else
				width = System.Math.Max( labelSize, cellSize );

			return System.Math.Max( System.Math.Min( width, max ), min );
		}

		/// <summary>
		/// Maps each of the six size keys to the field's resolved cell setting, with preferred
		/// sizes coming from the resolved-size helpers called with true; any other key yields NaN.
		/// </summary>
		internal static double GetDefaultCellSize( LayoutItemSize size, FieldItem field )
		{
			switch ( size )
			{
				case LayoutItemSize.MaxHeight: return field.CellMaxHeightResolved_Internal;
				case LayoutItemSize.MinHeight: return field.CellMinHeightResolved_Internal;
				case LayoutItemSize.PreferredHeight: return field.GetCellHeightResolvedHelper( true );
				case LayoutItemSize.MaxWidth: return field.CellMaxWidthResolved_Internal;
				case LayoutItemSize.MinWidth: return field.CellMinWidthResolved_Internal;
				case LayoutItemSize.PreferredWidth: return field.GetCellWidthResolvedHelper( true );
				default: return double.NaN;
			}
		}

		/// <summary>
		/// Returns the default 'logical' size of the element.
		/// </summary>
		internal static double GetDefaultCellPresenterSize( LayoutItemSize size, Field field )
		{
			// Without an owning field layout there is nothing to combine, and NaN is returned.
			FieldLayout fl = field.Owner;
			if ( fl != null )
			{
				FieldLayoutItem labelLayoutItem = field.LabelLayoutItem;
				FieldLayoutItem cellLayoutItem = field.CellLayoutItem;
				// Label-only and value-only presenters take the matching item's size. Above and
				// below alignments pass sameColumn true to CombineValues, left and right
				// alignments pass false, and any alignment not listed falls through to NaN.
				switch ( field.CellContentAlignmentResolved )
				{
					case CellContentAlignment.LabelOnly:
						return labelLayoutItem.GetSize( size );
					case CellContentAlignment.ValueOnly:
						return cellLayoutItem.GetSize( size );
					case CellContentAlignment.LabelAboveValueAlignLeft:
					case CellContentAlignment.LabelAboveValueAlignCenter:
					case CellContentAlignment.LabelAboveValueAlignRight:
					case CellContentAlignment.LabelAboveValueStretch:
					case CellContentAlignment.LabelBelowValueAlignLeft:
					case CellContentAlignment.LabelBelowValueAlignCenter:
					case CellContentAlignment.LabelBelowValueAlignRight:
					case CellContentAlignment.LabelBelowValueStretch:
						return CombineValues( true, labelLayoutItem, cellLayoutItem, size );
					case CellContentAlignment.LabelLeftOfValueAlignTop:
					case CellContentAlignment.LabelLeftOfValueAlignMiddle:
					case CellContentAlignment.LabelLeftOfValueAlignBottom:
					case CellContentAlignment.LabelLeftOfValueStretch:
					case CellContentAlignment.LabelRightOfValueAlignTop:
					case CellContentAlignment.LabelRightOfValueAlignMiddle:
					case CellContentAlignment.LabelRightOfValueAlignBottom:
					case CellContentAlignment.LabelRightOfValueStretch:
						return CombineValues( false, labelLayoutItem, cellLayoutItem, size );
				}
			}
			return double.NaN;
		}
		#endregion //GetDefault[Cell | Label]Size

		/// <summary>
		/// Uses the same mapping as GetDefaultCellSize, but reads the label settings, and its
		/// preferred-size helpers take two true arguments.
		/// </summary>
		internal static double GetDefaultLabelSize( LayoutItemSize size, FieldItem field )
		{
			switch ( size )
			{
				case LayoutItemSize.MaxHeight: return field.LabelMaxHeightResolved;
				case LayoutItemSize.MinHeight: return field.LabelMinHeightResolved;

				case LayoutItemSize.PreferredHeight:
					return field.GetLabelHeightResolvedHelper( true, true );
				case LayoutItemSize.MaxWidth:  return field.LabelMaxWidthResolved;
				case LayoutItemSize.MinWidth:  return field.LabelMinWidthResolved;
				case LayoutItemSize.PreferredWidth:
					return field.GetLabelWidthResolvedHelper( true, true );
				default: return double.NaN;
			}
		}

		#endregion Default Sizing Methods

		#region Debug-related members

		#region DebugSizeInfo

		/// <summary>
		/// The Conditional attribute drops calls to these empty helpers unless the named symbol is
		/// defined.
		/// </summary>
		[Conditional( "DEBUG" )]
		internal static void DebugSizeInfo( object value, string category )
		{
		}

		[Conditional( "DEBUG" )]
		protected static void DebugItemSizeInfo( object value, string category )
		{
		}

		[Conditional( "DEBUG_SIZECHANGES" )]
		static void DebugSizeInfoImpl( object value, string category )
		{
		}

		#endregion //DebugSizeInfo

		#endregion //Debug-related members

	} 
	#endregion //FieldLayoutItemBase
}
