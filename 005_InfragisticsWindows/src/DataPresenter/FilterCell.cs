using System;
using Infragistics.Windows.DataPresenter.Events;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The cell of a <see cref="Field"/> in a <see cref="FilterRecord"/>, where the user enters the field's filter.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="Value"/> is the operand being entered and is held by the cell; the filter itself is the
	/// field's <see cref="RecordFilter"/> in the filters used for the record's record manager.</p>
	/// </remarks>
	/// <seealso cref="FilterRecord"/>
	/// <seealso cref="FieldLayout.RecordFilters"/>
	public class FilterCell : Cell
	{
		#region Member Vars

		private object _value;

		#endregion //Member Vars

		#region Constructor

		internal FilterCell(FilterRecord record, Field field)
			: base(record, field)
		{
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region EditAsTypeResolved

		/// <summary>
		/// Returns the type filter operands of the field are edited as.
		/// </summary>
		public override Type EditAsTypeResolved
		{
			get { return this.Field.FilterEditAsTypeResolved; }
		}

		#endregion //EditAsTypeResolved

		#region IsSelectable

		/// <summary>
		/// Returns false: filter cells are not selected.
		/// </summary>
		internal override bool IsSelectable
		{
			get { return false; }
		}

		#endregion //IsSelectable

		#region Value

		/// <summary>
		/// Gets or sets the filter operand entered in the cell.
		/// </summary>
		public override object Value
		{
			get { return this._value; }
			set
			{
				if (!object.Equals(this._value, value))
				{
					this._value = value;
					this.RaisePropertyChangedEvent("Value");
				}
			}
		}

		#endregion //Value

		#endregion //Base Class Overrides

		#region Properties

		#region HasActiveFilters

		/// <summary>
		/// Returns true if the field's filter has conditions.
		/// </summary>
		public bool HasActiveFilters
		{
			get
			{
				RecordFilter filter = this.GetRecordFilter();

				return null != filter && filter.HasConditions;
			}
		}

		#endregion //HasActiveFilters

		#endregion //Properties

		#region Methods

		#region ClearActiveFilters

		/// <summary>
		/// Removes the conditions of the field's filter and the operand entered in the cell.
		/// </summary>
		/// <param name="raiseEvents">True to raise <see cref="DataPresenterBase.RecordFilterChanging"/> (which can cancel)
		/// and <see cref="DataPresenterBase.RecordFilterChanged"/>.</param>
		public void ClearActiveFilters(bool raiseEvents)
		{
			if (!this.HasActiveFilters)
				return;

			DataPresenterBase dp = this.DataPresenter;

			if (raiseEvents && null != dp)
			{
				RecordFilterChangingEventArgs args = new RecordFilterChangingEventArgs();
				dp.RaiseRecordFilterChanging(args);

				if (args.Cancel)
					return;
			}

			this.GetRecordFilter().Clear();
			this.Value = null;

			if (raiseEvents && null != dp)
				dp.RaiseRecordFilterChanged(new RecordFilterChangedEventArgs());
		}

		#endregion //ClearActiveFilters

		#region GetRecordFilter

		private RecordFilter GetRecordFilter()
		{
			FieldLayout fieldLayout = this.Record.FieldLayout;
			RecordManager recordManager = this.Record.RecordManager;
			RecordFilterCollection filters = null != recordManager
				? recordManager.RecordFiltersResolved.GetRecordFilters(fieldLayout)
				: fieldLayout.RecordFilters;

			return filters.GetItem(this.Field, false);
		}

		#endregion //GetRecordFilter

		#endregion //Methods
	}
}
