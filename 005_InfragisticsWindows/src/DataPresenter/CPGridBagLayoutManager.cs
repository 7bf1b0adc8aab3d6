/*
 * Computes where one field's cell and label go, using a grid-bag layout over two proxy items.
 * Initialize binds a presenter and loads the label and cell proxies into LayoutItems. It then
 * measures a preferred size, swaps it in for any infinite available dimension, and lays out
 * against this instance; PositionItem stores the results into CellRect and LabelRect. Each proxy
 * takes its grid position, spans, weights, alignments, min/max size and visibility from the
 * field's label or cell layout item. Its preferred size comes from a supplied rect or from
 * measuring the live element.
 */
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Layouts.Primitives;

namespace Infragistics.Windows.DataPresenter
{
	#region CPGridBagLayoutManager

	internal class CPGridBagLayoutManager : GridBagLayoutManager, ILayoutContainer
	{
		#region CPLayoutItem

		/// <summary>
		/// Wraps either the label or the cell side of the owner's field, chosen by isLabel, so the
		/// grid-bag engine sees one item per side.
		/// </summary>
		private class CPLayoutItem : ILayoutItem, IGridBagConstraint
		{
			#region Member Variables

			private CPGridBagLayoutManager _owner;
			private bool _isLabel;
			private Rect _preferredRect;

			#endregion // Member Variables

			#region Constructor

			internal CPLayoutItem(CPGridBagLayoutManager owner, bool isLabel)
			{
				_owner = owner;
				_isLabel = isLabel;
			}
			#endregion //Constructor

			#region BaseConstraint

			/// <summary>
			/// Returns the same field object as BaseLayoutItem, typed for the constraint members.
			/// </summary>
			private IGridBagConstraint BaseConstraint
			{
				get
				{
					FieldItem field = _owner.Field;

					if (_isLabel == false)
						return field.CellLayoutItem;
					else
						return field.LabelLayoutItem;
				}
			}
			#endregion //BaseConstraint	
    
			#region BaseLayoutItem

			private ILayoutItem BaseLayoutItem
			{
				get
				{
					FieldItem field = _owner.Field;

					if (_isLabel == false)
						return field.CellLayoutItem;
					else
						return field.LabelLayoutItem;
				}
			}
			#endregion //BaseLayoutItem	

			#region Element

			private FrameworkElement Element
			{
				get
				{
					if (_owner._cp == null)
						return null;

					if (_isLabel)
						return _owner._cp.LabelPresenter;
					else
						return _owner._cp.CellValuePresenter;
				}
			} 
			#endregion //Element	

			#region PreferredRect

			internal Rect PreferredRect
			{
				get { return _preferredRect; }
				set { _preferredRect = value; }
			} 
			#endregion //PreferredRect	

			#region ILayoutItem Members

			Size ILayoutItem.MaximumSize
			{
				get { return this.BaseLayoutItem.MaximumSize; }
			}

			Size ILayoutItem.MinimumSize
			{
				get { return this.BaseLayoutItem.MinimumSize; }
			}

			/// <summary>
			/// A non-empty PreferredRect wins without any measuring; for example, a rect of 80x20
			/// yields 80x20. Rect.IsEmpty is true only for Rect.Empty, so a default new Rect()
			/// reports a zero size instead of measuring.
			/// </summary>
			Size ILayoutItem.PreferredSize
			{
				get
				{
					if (!_preferredRect.IsEmpty)
						return _preferredRect.Size;

					FrameworkElement e = this.Element;

					if (e == null)
						return new Size(0, 0);

					// base the measure on the constrained size
					Size constrainedSize = _owner.ConstrainedSize;

					// for the template datarecord we may have actually set a label width and should consider that
					if (_isLabel && _owner._cp.Record is TemplateDataRecord)
					{
						// NaN means no resolved label width, so the constrained width from the
						// owner is kept.
						double w = _owner._field.GetLabelWidthResolvedHelper( false, false );
						if (!double.IsNaN(w))
							constrainedSize.Width = w;
					}

					e.Measure(constrainedSize);
					return e.DesiredSize;
				}
			}

			Visibility ILayoutItem.Visibility
			{
				get { return this.BaseLayoutItem.Visibility; }
			} 
			#endregion // ILayoutItem Members

			#region IGridBagConstraint Members

			int IGridBagConstraint.Column
			{
				get { return this.BaseConstraint.Column; }
			}

			int IGridBagConstraint.ColumnSpan
			{
				get { return this.BaseConstraint.ColumnSpan; }
			}

			float IGridBagConstraint.ColumnWeight
			{
				get { return this.BaseConstraint.ColumnWeight; }
			}

			HorizontalAlignment IGridBagConstraint.HorizontalAlignment
			{
				get { return this.BaseConstraint.HorizontalAlignment; }
			}

			Thickness IGridBagConstraint.Margin
			{
				// Margin is always zero here, whatever the base constraint specifies.
				get { return new Thickness(); }
			}

			int IGridBagConstraint.Row
			{
				get { return this.BaseConstraint.Row; }
			}

			int IGridBagConstraint.RowSpan
			{
				get { return this.BaseConstraint.RowSpan; }
			}

			float IGridBagConstraint.RowWeight
			{
				get { return this.BaseConstraint.RowWeight; }
			}

			VerticalAlignment IGridBagConstraint.VerticalAlignment
			{
				get { return this.BaseConstraint.VerticalAlignment; }
			} 
			#endregion //IGridBagConstraint Members
		} 
		#endregion // CPLayoutItem

		#region Member Variables

		/// <summary>
		/// Null until Initialize gets a presenter; while null, Element is null and preferred sizes
		/// are 0x0.
		/// </summary>
		private CellPresenterLayoutElementBase	_cp;
		private Size						   _constrainedSize;

		private CPLayoutItem					_label;
		private CPLayoutItem					_cell;
		private Rect							_cellRect;
		private Rect							_labelRect;

		private FieldItem						_field;
		#endregion // Member Variables

		#region Constructor

		internal CPGridBagLayoutManager(FieldItem field, Size constrainedSize)
		{
			GridUtilities.ValidateNotNull(field);

			_field = field;
			_constrainedSize = constrainedSize;

			_label = new CPLayoutItem(this, true);
			_cell = new CPLayoutItem(this, false);
		} 
		#endregion //Constructor

		#region Properties

		#region Field	
	
		internal FieldItem Field
		{
			get { return _field; }
		}
		#endregion //Field	

		#region ConstrainedSize

		internal Size ConstrainedSize
		{
			get { return _constrainedSize; }
			set
			{
				// AreClose ignores floating-point noise, so layout is invalidated only when a
				// dimension really changes.
				if (GridUtilities.AreClose(_constrainedSize.Width, value.Width) == false ||
					GridUtilities.AreClose(_constrainedSize.Height, value.Height) == false)
				{
					_constrainedSize = value;
					this.InvalidateLayout();
				}
			}
		}
		#endregion //ConstrainedSize	
    
		#region CellRect

		internal Rect CellRect
		{
			get { return _cellRect; }
		}
		#endregion //CellRect	
    
		#region LabelRect

		internal Rect LabelRect
		{
			get { return _labelRect; }
		} 
		#endregion //LabelRect	
    
		#endregion // Properties

		#region Methods

		#region Initialize

		internal void Initialize( CellPresenterLayoutElementBase cp, Rect availableRect, Rect preferredCellRect, Rect preferredLabelRect )
		{
			_cp = cp;

			// Cleared first so repeated Initialize calls don't add the proxies twice. Each proxy
			// is added as both the item and its own constraint.
			this.LayoutItems.Clear();

			if (cp != null)
			{
				_label.PreferredRect = preferredLabelRect;
				_cell.PreferredRect = preferredCellRect;

				this.LayoutItems.Add(_label, _label);
				this.LayoutItems.Add(_cell, _cell);

				if (_field.Owner != null)
				{
					// We need to make sure that for cards view we lay them out as if they were one row if we can.
					_field.Owner.CellLayoutManager.VerifyLayout();
				}

				// Sizing pass only; CalcSizeLayoutContainer computes the size without positioning
				// into this manager's rects.
				Size preferredSize = this.CalculatePreferredSize(CalcSizeLayoutContainer.Instance, availableRect);

				// An unbounded dimension is replaced by the preferred one; for example, width
				// infinity with preferred width 120 lays out in 120.
				if (double.IsPositiveInfinity(availableRect.Width))
					availableRect.Width = preferredSize.Width;

				if (double.IsPositiveInfinity(availableRect.Height))
					availableRect.Height = preferredSize.Height;

				// The rect is passed as the container context, which GetBounds casts back and
				// PositionItem ignores.
				this.LayoutContainer(this, availableRect);
			}
			else
			{
				// With no presenter there is nothing to arrange, so both rects collapse to zero
				// size at the origin.
				_cellRect = _labelRect = new Rect();
			}
		}
		#endregion //Initialize	

		#endregion // Methods

		#region ILayoutContainer Members

		Rect ILayoutContainer.GetBounds(object containerContext)
		{
			// The context must be a boxed Rect, as Initialize supplies; anything else throws on
			// the cast.
			return (Rect)containerContext;
		}

		void ILayoutContainer.PositionItem(ILayoutItem item, Rect rect, object containerContext)
		{
			// Only the two proxies are ever added, so any item other than the cell proxy is
			// treated as the label.
			if (item == _cell)
				_cellRect = rect;
			else
				_labelRect = rect;
		} 

		#endregion // ILayoutContainer Members
	} 
	#endregion // CPGridBagLayoutManager
}
