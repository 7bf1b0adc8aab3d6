using System;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The cell of a <see cref="Field"/> in a <see cref="FilterRecord"/>, where the user enters the field's filter.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <see cref="Value"/> is the operand being entered and is held by the cell with the <see cref="Operator"/>;
	/// the filter itself is the field's <see cref="RecordFilter"/> in the filters used for the record's record manager.
	/// Each change of either makes them the filter's condition.</p>
	/// </remarks>
	/// <seealso cref="FilterRecord"/>
	/// <seealso cref="FieldLayout.RecordFilters"/>
	public class FilterCell : Cell
	{
		#region Member Vars

		private object _value;
		private ComparisonOperator? _operator;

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
					this.ApplyFilter();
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
				RecordFilter filter = this.GetRecordFilter(false);

				return null != filter && filter.HasConditions;
			}
		}

		#endregion //HasActiveFilters

		#region Operator

		/// <summary>
		/// Gets or sets the operator the records' values are compared with the operand by; until it is set, the field's
		/// <see cref="Infragistics.Windows.DataPresenter.Field.FilterOperatorDefaultValueResolved"/>.
		/// </summary>
		public ComparisonOperator Operator
		{
			get { return this._operator ?? this.Field.FilterOperatorDefaultValueResolved; }
			set
			{
				if (value != this.Operator)
				{
					this._operator = value;
					this.RaisePropertyChangedEvent("Operator");
					this.ApplyFilter();
				}
			}
		}

		#endregion //Operator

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

			RecordFilter.ChangeFilters(this.DataPresenter, raiseEvents, delegate
			{
				this.GetRecordFilter(false).Clear();
				this._value = null;
				this.RaisePropertyChangedEvent("Value");
			});
		}

		#endregion //ClearActiveFilters

		#region ApplyFilter

		/// <summary>
		/// Makes the operator and the operand the condition of the field's filter (no operand: no condition), raising the
		/// presenter's RecordFilterChanging (which can cancel) and RecordFilterChanged. An operand the field doesn't accept
		/// for the operator (see Field.IsFilterCellEntryValid) changes nothing.
		/// </summary>
		private void ApplyFilter()
		{
			object operand = GridUtilities.IsNullOrEmpty(this._value) ? null : this._value;
			ComparisonOperator comparisonOperator = this.Operator;
			Exception error;

			if (!this.Field.IsFilterCellEntryValid(operand, comparisonOperator, out error))
				return;

			ConditionGroup conditions = new ConditionGroup();

			if (null != operand)
				conditions.Add(new ComparisonCondition(comparisonOperator, operand));

			RecordFilter.ChangeFilters(this.DataPresenter, true, delegate { this.GetRecordFilter(true).SetConditions(conditions); });
		}

		#endregion //ApplyFilter

		#region GetRecordFilter

		private RecordFilter GetRecordFilter(bool create)
		{
			FieldLayout fieldLayout = this.Record.FieldLayout;
			RecordManager recordManager = this.Record.RecordManager;
			RecordFilterCollection filters = null != recordManager
				? recordManager.RecordFiltersResolved.GetRecordFilters(fieldLayout)
				: fieldLayout.RecordFilters;

			return filters.GetItem(this.Field, create);
		}

		#endregion //GetRecordFilter

		#endregion //Methods
	}
}
