using System;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A special record whose cells (<see cref="FilterCell"/>s) let the user enter the record filters of the fields.
	/// </summary>
	/// <seealso cref="HasActiveFilters"/>
	/// <seealso cref="ClearActiveFilters"/>
	public class FilterRecord : DataRecord
	{
		#region Constructor

		/// <summary>
		/// Creates the filter record of the records of a collection.
		/// </summary>
		internal FilterRecord( FieldLayout layout, RecordCollectionBase parentCollection )
			: base( layout, parentCollection, null )
		{
			// the filter record itself is never filtered out
			this._cachedFilterState = FilterState.NeverFilter;
		}

		#endregion //Constructor

		#region Base class overrides

		internal override bool CanDelete
		{
			get { return false; }
		}

		internal override RecordCollectionBase ChildRecordsInternal
		{
			get { return null; }
		}

		internal override RecordCollectionBase ChildRecordsIfNeeded
		{
			get { return null; }
		}

		internal override CellClickAction GetCellClickActionResolved( Field field )
		{
			return CellClickAction.EnterEditModeIfAllowed;
		}

		internal override bool GetIsEditingAllowed( Field field )
		{
			return null != field && field.AllowRecordFilteringResolved && this.IsEnabledResolved;
		}

		internal override bool HasChildrenInternal
		{
			get { return false; }
		}

		internal override bool IsCellTabStop( Field field, Cell cell )
		{
			return null != field && field.VisibilityResolved == Visibility.Visible
				&& field.AllowRecordFilteringResolved && this.IsEnabledResolved;
		}

		/// <summary>
		/// Filter records can't be selected.
		/// </summary>
		protected internal override bool IsSelectable
		{
			get { return false; }
		}

		/// <summary>
		/// Returns true.
		/// </summary>
		public override bool IsSpecialRecord
		{
			get { return true; }
		}

		#endregion //Base class overrides

		#region Properties

		#region Cells

		/// <summary>
		/// Returns the filter cells of the record.
		/// </summary>
		public new FilterCellCollection Cells
		{
			get { return (FilterCellCollection)base.Cells; }
		}

		internal override CellCollection CreateCellCollection( )
		{
			return new FilterCellCollection( this );
		}

		#endregion //Cells

		#region HasActiveFilters

		/// <summary>
		/// Returns true if the filter cell of any field has active filters.
		/// </summary>
		public bool HasActiveFilters
		{
			get
			{
				foreach ( Field fld in this.FieldLayout.Fields )
				{
					if ( fld.AllowRecordFilteringResolved && this.Cells[fld].HasActiveFilters )
						return true;
				}

				return false;
			}
		}

		#endregion //HasActiveFilters

		#endregion //Properties

		#region Methods

		#region ClearActiveFilters

		/// <summary>
		/// Clears the active filters of every filter cell of the record.
		/// </summary>
		/// <param name="raiseEvents">True to raise the presenter's RecordFilterChanging and RecordFilterChanged events for each cleared filter.</param>
		public void ClearActiveFilters( bool raiseEvents )
		{
			foreach ( Field field in this.FieldLayout.Fields )
			{
				if ( !field.AllowRecordFilteringResolved )
					continue;

				FilterCell cell = this.Cells[field];

				if ( cell.HasActiveFilters )
					cell.ClearActiveFilters( raiseEvents );
			}

			this.RaisePropertyChangedEvent( "HasActiveFilters" );
		}

		#endregion //ClearActiveFilters

		#endregion //Methods
	}
}
