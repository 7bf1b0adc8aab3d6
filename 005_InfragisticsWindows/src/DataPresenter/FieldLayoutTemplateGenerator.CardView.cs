/*
 * Supplies layout defaults for card views, where the orientation is optional. With no orientation,
 * the cards report no logical orientation and a navigation direction passes through as given. With
 * an orientation, Next and Previous are turned into moves toward the card above, below, left or
 * right. A constructor flag records whether the cards sit in a grid of rows and columns.
 * GridFieldMap reads that flag to keep the row and column when Left or Right enters another card,
 * and to turn off automatic wrapping inside a card.
 */
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using Infragistics.Windows.Helpers;
using System.Xml.Serialization;

namespace Infragistics.Windows.DataPresenter
{
	#region CardViewFieldLayoutTemplateGenerator Class

	/// <summary>
    /// Class that is used when the <see cref="DefaultViewStyle"/> is set to <b>CardView</b>.
	/// </summary>
	public class CardViewFieldLayoutTemplateGenerator : FieldLayoutTemplateGenerator
	{
		#region Private Members

		/// <summary>
		/// Null means that no orientation was given. HasLogicalOrientation tests for null, and
		/// LogicalOrientation then reports Vertical.
		/// </summary>
		private System.Windows.Controls.Orientation? _orientation;
		/// <summary>
		/// Exposed through AreRecordsArrangedInRowsAndCols. When it is true, GridFieldMap keeps the
		/// entry row and column for Left and Right and does not auto-wrap arrow keys within the
		/// card.
		/// </summary>
		private bool _recordsArrangedInRowsAndCols;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Initializes a new CardViewFieldLayoutTemplateGenerator
		/// </summary>
		public CardViewFieldLayoutTemplateGenerator( FieldLayout fieldLayout ) : this(fieldLayout, null, false)
		{
		}

		/// <summary>
		/// Initializes a new CardViewFieldLayoutTemplateGenerator
		/// </summary>
		public CardViewFieldLayoutTemplateGenerator(FieldLayout fieldLayout, System.Windows.Controls.Orientation? orientation, bool recordsArrangedInRowsAndCols)
			: base(fieldLayout)
		{
			// The single-argument constructor passes null and false here, so a card view created
			// that way has no logical orientation and is not treated as a row-and-column
			// arrangement.
			this._orientation = orientation;
            this._recordsArrangedInRowsAndCols = recordsArrangedInRowsAndCols;
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region AreRecordsArrangedInRowsAndCols

		internal override bool AreRecordsArrangedInRowsAndCols { get { return this._recordsArrangedInRowsAndCols; } }
		#endregion //AreRecordsArrangedInRowsAndCols

		#region AutoArrangeCells
		/// <summary>
		/// Gets the default setting for the <see cref="DataRecordPresenter.AutoArrangeCells"/> property.
		/// </summary>
		public override AutoArrangeCells DefaultAutoArrangeCells
		{
			// Cells inside a card stack top to bottom whatever the card orientation is.
			get { return AutoArrangeCells.TopToBottom; }
		}
		#endregion //AutoArrangeCells

		#region CellPresentation
		/// <summary>
		/// Returns the cell presentation that the generator creates.
		/// </summary>
		public override CellPresentation CellPresentation
		{
			get { return CellPresentation.CardView; }
		} 
		#endregion //CellPresentation

        #region FieldLayoutGetRecordNavigationDirectionFromCellNavigationDirection

        /// <summary>
        /// Gets the record navigation direction based on the given cell navigation direction.
        /// </summary>
        /// <param name="cellNavigationDirection">The original cell navigation direction</param>
        /// <returns>The <see cref="PanelNavigationDirection"/> of the next record.</returns>
        public override PanelNavigationDirection GetRecordNavigationDirectionFromCellNavigationDirection( PanelNavigationDirection cellNavigationDirection )
        {
            // Without an orientation, the cell direction is returned unchanged, so Next stays Next
            // and Left stays Left.
            if ( !this.HasLogicalOrientation )
                return cellNavigationDirection;

            switch ( cellNavigationDirection )
            {
                // Next and Previous follow the orientation. For example, Next gives Below when
                // Vertical and Right when Horizontal. The four arrow keys below map to themselves
                // whatever the orientation is.
                case PanelNavigationDirection.Next:
                    if ( this.LogicalOrientation == System.Windows.Controls.Orientation.Vertical )
                        return PanelNavigationDirection.Below;
                    return PanelNavigationDirection.Right;
                case PanelNavigationDirection.Previous:
                    if ( this.LogicalOrientation == System.Windows.Controls.Orientation.Vertical )
                        return PanelNavigationDirection.Above;
                    return PanelNavigationDirection.Left;
                case PanelNavigationDirection.Left:
                    return PanelNavigationDirection.Left;
                case PanelNavigationDirection.Right:
                    return PanelNavigationDirection.Right;
                case PanelNavigationDirection.Above:
                    return PanelNavigationDirection.Above;
                case PanelNavigationDirection.Below:
                    return PanelNavigationDirection.Below;
            }

            return cellNavigationDirection;
        }

        #endregion //FieldLayoutGetRecordNavigationDirectionFromCellNavigationDirection

        #region HasLogicalOrientation

		/// <summary>
		/// Returns true if an orientation was specified for the cards.
		/// </summary>
		/// <seealso cref="DataPresenterBase.GetNavigationTargetRecord"/>
		public override bool HasLogicalOrientation
		{
			// Being true makes GridFieldMap ask this generator for the record direction. Being
			// false makes it map forward keys to Next and backward keys to Previous.
			get { return this._orientation != null; }
		}

		#endregion // HasLogicalOrientation	
        
        #region LogicalOrientation

		/// <summary>
        /// Returns the specified orientation, or Vertical if none was specified.
		/// </summary>
		public override System.Windows.Controls.Orientation LogicalOrientation
		{
			get
			{
                // Callers that do not check HasLogicalOrientation still get a value. GridFieldMap
                // reads this unconditionally when choosing the entry cell of an adjacent record,
                // so a card view with no orientation is treated as Vertical there.
                if ( this._orientation == null )
                    return System.Windows.Controls.Orientation.Vertical;

                return this._orientation.Value;
			}
		}

		#endregion // LogicalOrientation

		#region PrimaryFieldDefaultCellContentAlignment
		/// <summary>
		/// Returns the default alignment for the content of the primary field's cell.
		/// </summary>
		public override CellContentAlignment PrimaryFieldDefaultCellContentAlignment
		{
			// The primary field's label sits above its value in every card.
			get { return CellContentAlignment.LabelAboveValueStretch; }
		}
		#endregion //PrimaryFieldDefaultCellContentAlignment

		#endregion //Base Class Overrides		
	} 

	#endregion // CardViewFieldLayoutTemplateGenerator Class	
}
