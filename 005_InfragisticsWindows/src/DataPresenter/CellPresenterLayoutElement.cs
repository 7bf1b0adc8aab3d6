/*
 * Builds, reuses and releases the label and value presenters for one field inside a record's cell,
 * choosing filter-aware or group-aware presenter types. Each Create method takes the previously
 * shown element and returns it when it still fits, otherwise a new presenter; the Release methods
 * hand presenters back to the field only when recycling is requested. The field and record used
 * for caching come from the nearest CellPresenter ancestor, which is looked up once and stored,
 * and from the DataContext.
 */
using Infragistics;
using Infragistics.Shared;
using System.Windows;



namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Represents a tile where a field is displayed in a <see cref="RecordPresenter"/>.
	/// </summary>
	public sealed class CellPresenterLayoutElement : CellPresenterLayoutElementBase
	{
		#region Private Members

		/// <summary>
		/// Set by the first successful ancestor lookup and kept for the element's lifetime; stays
		/// null while no CellPresenter ancestor is found.
		/// </summary>
		private CellPresenter _cachedParentCellPresenter = null;

		#endregion //Private Members	
    
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="CellPresenterLayoutElement"/>
		/// </summary>
		public CellPresenterLayoutElement()
		{
		}

		#endregion //Constructor	
    
        #region Properties

        #region CellValuePresenter

        internal CellValuePresenter CellValuePresenter
        {
            get { return base.CellValuePresenter as CellValuePresenter; }
        }

        #endregion //CellValuePresenter

        #region LabelPresenter

        internal LabelPresenter LabelPresenter
        {
            get { return base.LabelPresenter as LabelPresenter; }
        }

        #endregion //LabelPresenter

        #endregion //Properties	
    
        #region Methods

        #region CreateCellValuePresenter

        internal override FrameworkElement CreateCellValuePresenter(FrameworkElement oldElem)
        {
            CellValuePresenter cvp = oldElem as CellValuePresenter;

            // If we're in a filter record then create a filter cell 
            // value presenter.
            bool isFilterRecord = this.Record is FilterRecord;

            // An old presenter of the wrong kind is dropped here: a plain one cannot serve a filter
            // record and a FilterCellValuePresenter cannot serve a data record, so the right type
            // is created below.
            if (isFilterRecord != (cvp is FilterCellValuePresenter))
            {
                cvp = null;
            }

            FieldItem field = this.Field;

            // see if the old elem is usable
            if (null == cvp || cvp.Field != field)
            {
                // now try to get one for the specified field
                if (cvp == null)
                {
                    if (isFilterRecord)
                        cvp = new FilterCellValuePresenter();
                    else
                        cvp = new CellValuePresenter();
                }
            }

            return cvp;
        }

        #endregion //CreateCellValuePresenter

        #region CreateLabelPresenter

        /// <summary>
        /// static helper since it is needed by the TC as well.
        /// </summary>
        internal static FrameworkElement CreateLabelPresenter(FrameworkElement oldElem, FieldItem field)
        {
            // Groups are checked first because their label presenter is built around the
            // FieldGroup itself rather than assigned a Field.
            if (field is FieldGroup)
            {
                FieldGroupLabelPresenter flp = oldElem as FieldGroupLabelPresenter;
                if (null == flp ||
                    flp.FieldGroup != field)
                {
                    flp = new FieldGroupLabelPresenter((FieldGroup)field);
                }

                return flp;
            }
            else
            {
                LabelPresenter lp = oldElem as LabelPresenter;

                // A new LabelPresenter is made when the old one is missing or shows another field;
                // if the item is neither a FieldGroup nor a Field, the `as` cast leaves its Field
                // null.
                if (null == lp || lp.Field != field)
                {
                    lp = new LabelPresenter();
                    lp.Field = field as Field;
                }

                return lp;
            }
        }

        internal override FrameworkElement CreateLabelPresenter(FrameworkElement oldElem)
        {
            return CreateLabelPresenter(oldElem, this.Field);
        }

        #endregion //CreateLabelPresenter	
    
        #region GetFieldAndRecordForCaching

        internal override void GetFieldAndRecordForCaching(out FieldItem field, out Record record)
        {
            // The lookup runs again on each call until it succeeds; once a CellPresenter is found
            // it is never re-resolved, even if the element is reparented.
            if (null == this._cachedParentCellPresenter)
                this._cachedParentCellPresenter = Utilities.GetAncestorFromType(this, typeof(CellPresenter), false, null, typeof(RecordListControl)) as CellPresenter;

            field = _cachedParentCellPresenter != null ? this._cachedParentCellPresenter.FieldItem : null;

            // Null when the DataContext is not a Record.
            record = this.DataContext as Record;
        }

        #endregion //GetFieldAndRecordForCaching

        #region InitializeCellValuePresenter

        /// <summary>
        /// The direct cast throws if a non-CellValuePresenter element is passed in.
        /// </summary>
        internal override void InitializeCellValuePresenter(FrameworkElement cvp)
        {
            ((CellValuePresenter)cvp).Field = this.Field as Field;
        }

        #endregion //InitializeCellValuePresenter	
    
        #region ReleaseCellValuePresenter

        internal override void ReleaseCellValuePresenter(FrameworkElement cellValuePresenter, bool recycle)
		{
			// Without recycling nothing is returned to the field.
			if (recycle)
			{
					CellValuePresenter cvp = cellValuePresenter as CellValuePresenter;
					Field field = this.Field as Field;

				// Both must be present: a FieldItem that is not a Field, or an element of another
				// type, is silently skipped.
				if (null != field && null != cvp)
					field.ReleaseCellValuePresenter(cvp);
			}
		}

        #endregion //ReleaseCellValuePresenter

        #region ReleaseLabelPresenter

        /// <summary>
        /// Shared with the summary element; tries a LabelPresenter first, then a
        /// FieldGroupLabelPresenter, and ignores a null field or any other element type.
        /// </summary>
        internal static void ReleaseLabelPresenter(FrameworkElement labelPresenter, FieldItem field)
        {
            if (null != field)
            {
                LabelPresenter lp = labelPresenter as LabelPresenter;

                if (null != lp)
                {
                    field.ReleaseLabelPresenter(lp);
                    return;
                }
                else
                {
                    FieldGroupLabelPresenter flp = labelPresenter as FieldGroupLabelPresenter;

                    if (null != flp)
                    {
                        field.ReleaseLabelPresenter(flp);
                        return;
                    }
                }
            }
        }

        internal override void ReleaseLabelPresenter(FrameworkElement labelPresenter, bool recycle)
        {
            if (recycle)
            {
                ReleaseLabelPresenter(labelPresenter, this.Field);
            }
        }

        #endregion //ReleaseLabelPresenter	
    
        #endregion //Methods
	}
}
