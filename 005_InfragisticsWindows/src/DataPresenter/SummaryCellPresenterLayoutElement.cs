/*
 * Supplies presenters for a field's tile in a summary row: a SummaryResultsPresenter for the value
 * and the shared label logic of CellPresenterLayoutElement for the label. The owning field comes
 * from the nearest SummaryCellPresenter ancestor, cached after the first successful lookup, and
 * the record from the DataContext. Value presenters are never handed back for recycling, while
 * labels are released through the shared static helper.
 */
using Infragistics;
using Infragistics.Shared;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Represents a tile where a field is displayed in a <see cref="RecordPresenter"/>.
	/// </summary>
	public sealed class SummaryCellPresenterLayoutElement : CellPresenterLayoutElementBase
	{
		#region Private Members

		/// <summary>
		/// Null until an ancestor lookup succeeds; after that the same SummaryCellPresenter is used
		/// for every call.
		/// </summary>
		private SummaryCellPresenter _cachedParentCellPresenter;

		#endregion //Private Members	
    
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="SummaryCellPresenterLayoutElement"/>
		/// </summary>
		public SummaryCellPresenterLayoutElement()
		{
		}

		#endregion //Constructor	
    
		

        #region Methods

        #region CreateCellValuePresenter

        internal override FrameworkElement CreateCellValuePresenter(FrameworkElement oldElem)
        {
            // Any SummaryResultsPresenter is reused regardless of which field it last showed,
            // because the field is assigned separately when it is initialized.
            SummaryResultsPresenter srp = oldElem as SummaryResultsPresenter;

            if (null == srp)
            {
                srp = new SummaryResultsPresenter();
            }

            return srp;
        }

        #endregion //CreateCellValuePresenter

        #region CreateLabelPresenter

        internal override FrameworkElement CreateLabelPresenter(FrameworkElement oldElem)
        {
            return CellPresenterLayoutElement.CreateLabelPresenter(oldElem, this.Field);
        }

        #endregion //CreateLabelPresenter	
    
		#region GetFieldAndRecordForCaching

		internal override void GetFieldAndRecordForCaching(out FieldItem field, out Record record)
		{
			if (null == this._cachedParentCellPresenter)
				this._cachedParentCellPresenter = Utilities.GetAncestorFromType(this, typeof(SummaryCellPresenter), false, null, typeof(RecordListControl)) as SummaryCellPresenter;

			// Takes the Field of the summary cell ancestor, or null when none was found.
			field = _cachedParentCellPresenter != null ? this._cachedParentCellPresenter.Field : null;

			record = this.DataContext as Record;
		}

		#endregion //GetFieldAndRecordForCaching

        #region InitializeCellValuePresenter

        internal override void InitializeCellValuePresenter(FrameworkElement cvp)
        {
            SummaryResultsPresenter srp = cvp as SummaryResultsPresenter;
            if (null != srp)
                srp.SetValue(DataItemPresenter.FieldProperty, this.Field);
            
        }

        #endregion //InitializeCellValuePresenter	
    
        #region ReleaseCellValuePresenter

        /// <summary>
        /// Intentionally empty: summary value presenters are never returned to the field, whatever
        /// the recycle flag says.
        /// </summary>
        internal override void ReleaseCellValuePresenter(FrameworkElement cellValuePresenter, bool recycle)
        {
        }

        #endregion //ReleaseCellValuePresenter

        #region ReleaseLabelPresenter

        internal override void ReleaseLabelPresenter(FrameworkElement labelPresenter, bool recycle)
        {
            // Only recycling releases the label; otherwise the presenter is left as it is.
            if (recycle)
            {
                CellPresenterLayoutElement.ReleaseLabelPresenter(labelPresenter, this.Field);
            }
        }

        #endregion //ReleaseLabelPresenter	
    
        #endregion //Methods	
    
    
	}
}
