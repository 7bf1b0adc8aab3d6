/*
 * Supplies the layout defaults for grid-style views from a single stored orientation. From it the
 * generator derives the default cell arrangement, the label placement and, when cell navigation
 * runs off the edge of a record, the direction in which the neighbouring record lies. The
 * orientation is set at construction and can be changed later through Orientation, which
 * invalidates the generated templates so that the new defaults apply. The headered subclass keeps
 * all of this and only turns on per-column label headers.
 */
using System.Windows;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	#region GridViewFieldLayoutTemplateGenerator Class

	/// <summary>
    /// Class that is used when the <see cref="DefaultViewStyle"/> is set to <b>GridView</b> or <b>HeaderedGridView</b>.
	/// </summary>
	public class GridViewFieldLayoutTemplateGenerator : FieldLayoutTemplateGenerator
	{
		#region Private Members

		/// <summary>
		/// The single source for LogicalOrientation, DefaultAutoArrangeCells and
		/// DefaultCellContentAlignment, so changing it changes all three together.
		/// </summary>
		private System.Windows.Controls.Orientation _orientation;
		#endregion //Private Members	
        
		#region Constructor

		/// <summary>
		/// Initializes a new GridViewFieldLayoutTemplateGenerator
		/// </summary>
		public GridViewFieldLayoutTemplateGenerator( FieldLayout fieldLayout, System.Windows.Controls.Orientation orientation ) : base( fieldLayout )
		{
			this._orientation = orientation;
		}
		#endregion //Constructor	
        
		#region Hook Property Change Methods

		/// <summary>
		/// Determines the direction in which cell elements in grid view records will be arranged.
		/// </summary>
		public System.Windows.Controls.Orientation Orientation
		{
			get
			{
				return _orientation; 
			}
			set
			{
				// Only a real change invalidates the generated templates, so assigning the current
				// value again does no work.
				if ( value != _orientation)
				{
					_orientation = value;
					this.InvalidateGeneratedTemplates();
					return; 
				}
			}
		}

		#endregion // Hook Property Change Methods

		#region Base Class Overrides

		#region AutoArrangeCells
		/// <summary>
		/// Gets the default setting for the <see cref="DataRecordPresenter.AutoArrangeCells"/> property.
		/// </summary>
		public override AutoArrangeCells DefaultAutoArrangeCells
		{
			get 
			{
				// Cells are auto-arranged along the axis opposite to the orientation: Horizontal
				// gives TopToBottom and Vertical gives LeftToRight.
				if ( this._orientation == System.Windows.Controls.Orientation.Horizontal )
					return AutoArrangeCells.TopToBottom;

				return AutoArrangeCells.LeftToRight; 
			}
		}
		#endregion //AutoArrangeCells

		#region AutoArrangePrimaryFieldReservation

		/// <summary>
		/// Gets the default value that indicates if cell(s) will be reserved for the <see cref="FieldLayout.PrimaryField"/> in the column(s) and row(s) in which the elements for the records are first arranged.
		/// </summary>
		/// <seealso cref="DataRecordPresenter.AutoArrangePrimaryFieldReservation"/>
		/// <seealso cref="DataRecordPresenter.AutoArrangeCells"/>
		/// <seealso cref="DataRecordPresenter.AutoFit"/>
		protected override AutoArrangePrimaryFieldReservation DefaultAutoArrangePrimaryFieldReservation
		{
			get { return AutoArrangePrimaryFieldReservation.ReserveFirstCell; }
		}
		
		#endregion //AutoArrangePrimaryFieldReservation

		#region DefaultCellContentAlignment

		/// <summary>
		/// Returns the default alignment for the content of the cells in this layout.
		/// </summary>
		public override CellContentAlignment DefaultCellContentAlignment
		{
			get
			{
				// Labels sit beside the value when the orientation is horizontal and above the
				// value when it is vertical, and the value stretches in both cases.
				if (_orientation == System.Windows.Controls.Orientation.Horizontal)
				{
					return CellContentAlignment.LabelLeftOfValueStretch;
				}
				else
				{
					return CellContentAlignment.LabelAboveValueStretch ;
				}
			}
		}

		#endregion //DefaultCellContentAlignment	
    
		#region CellPresentation
		/// <summary>
		/// Returns the cell presentation that the generator creates.
		/// </summary>
		public override CellPresentation CellPresentation
		{
			get { return CellPresentation.GridView; }
		} 
		#endregion //CellPresentation

		#region FieldLayoutGetRecordNavigationDirectionFromCellNavigationDirection

		/// <summary>
        /// Gets the record navigation direction based on the given cell navigation direction.
		/// </summary>
		/// <param name="cellNavigationDirection">The original cell navigation direction</param>
		/// <returns>The <see cref="PanelNavigationDirection"/> of the next record.</returns>
        public override PanelNavigationDirection GetRecordNavigationDirectionFromCellNavigationDirection(PanelNavigationDirection cellNavigationDirection)
        {
            // The current orientation decides which record lies in the direction of travel. With
            // Vertical, Next and Right become Below, and Previous and Left become Above. With
            // Horizontal, Next and Below become Right, and Previous and Above become Left. Arrows
            // that already run along the orientation axis, for example Above when Vertical, fall
            // through unchanged.
            switch (cellNavigationDirection)
            {
                case PanelNavigationDirection.Next:
                    if (this.LogicalOrientation == System.Windows.Controls.Orientation.Vertical)
                        return PanelNavigationDirection.Below;
                    return PanelNavigationDirection.Right;
                case PanelNavigationDirection.Previous:
                    if (this.LogicalOrientation == System.Windows.Controls.Orientation.Vertical)
                        return PanelNavigationDirection.Above;
                    return PanelNavigationDirection.Left;
                case PanelNavigationDirection.Left:
                    if (this.LogicalOrientation == System.Windows.Controls.Orientation.Vertical)
                        return PanelNavigationDirection.Above;
                    break;
                case PanelNavigationDirection.Right:
                    if (this.LogicalOrientation == System.Windows.Controls.Orientation.Vertical)
                        return PanelNavigationDirection.Below;
                    break;
                case PanelNavigationDirection.Above:
                    if (this.LogicalOrientation == System.Windows.Controls.Orientation.Horizontal)
                        return PanelNavigationDirection.Left;
                    break;
                case PanelNavigationDirection.Below:
                    if (this.LogicalOrientation == System.Windows.Controls.Orientation.Horizontal)
                        return PanelNavigationDirection.Right;
                    break;
            }

            // Reached for the arrows that run along the orientation axis and for any direction the
            // switch does not handle; the cell direction is used as the record direction.
            return cellNavigationDirection;
        }

        #endregion //FieldLayoutGetRecordNavigationDirectionFromCellNavigationDirection	
        
        #region LogicalOrientationHelpers

		/// <summary>
		/// Returns the logical orientation of cells in the layout.
		/// </summary>
		public override System.Windows.Controls.Orientation LogicalOrientation
		{
			get { return this._orientation; }
		}

		/// <summary>
		/// Returns true (since GridView has cells).
		/// </summary>
		/// <seealso cref="DataPresenterBase.GetNavigationTargetRecord"/>
		public override bool HasLogicalOrientation
		{
			// This is always true here, so GridFieldMap.GetNavigationTargetCell uses
			// GetRecordNavigationDirectionFromCellNavigationDirection instead of its own
			// Next/Previous fallback.
			get { return true; }
		}

		#endregion // LogicalOrientationHelpers	
		#endregion // Base Class Overrides		
	} 

	#endregion //GridViewFieldLayoutTemplateGenerator Class

	#region HeaderedGridViewFieldLayoutTemplateGenerator Class

	/// <summary>
    /// Class that is used when the <see cref="DefaultViewStyle"/> is set to <b>HeaderedGridView</b>.
	/// </summary>
	public class HeaderedGridViewFieldLayoutTemplateGenerator : GridViewFieldLayoutTemplateGenerator
	{
		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="HeaderedGridViewFieldLayoutTemplateGenerator"/>
		/// </summary>
		/// <param name="fieldLayout"></param>
		/// <param name="orientation"></param>
        public HeaderedGridViewFieldLayoutTemplateGenerator(FieldLayout fieldLayout, System.Windows.Controls.Orientation orientation)
			: base( fieldLayout, orientation )
		{
		}


		#endregion // Constructors	
		#region Base class overrides


		#region SupportsLabelHeaders

		/// <summary>
		/// Determines if per-column label headers are supported. If false the singe HeaderPresenter will be used.
		/// </summary>
		public override bool SupportsLabelHeaders
		{
			// This is always true, so the headered view shows a label header per column instead of
			// the single header presenter.
			get{ return true;}
		}

		#endregion //SupportsLabelHeaders	
    
		#endregion //Base class overrides
	} 
	#endregion //HeaderedGridViewFieldLayoutTemplateGenerator Class
}
