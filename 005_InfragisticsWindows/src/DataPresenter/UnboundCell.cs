namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The cell of an unbound <see cref="Field"/> (<see cref="Field.BindingType"/> Unbound).
	/// </summary>
	/// <remarks>
	/// <p class="body">When a property of the data item backs the field (its name or binding path), the value is read and
	/// written through the record like that of any cell. Otherwise the cell holds the value: the record reads it from the
	/// cell and, when it is written, stores it in the cell.</p>
	/// </remarks>
	public class UnboundCell : Cell
	{
		#region Member Vars

		private object _value;
		private bool _isSettingValue;

		#endregion //Member Vars

		#region Constructor

		internal UnboundCell(DataRecord record, Field field)
			: base(record, field)
		{
		}

		#endregion //Constructor

		#region Value

		/// <summary>
		/// Gets or sets the value of the cell.
		/// </summary>
		public override object Value
		{
			get { return this.HoldsValue ? this._value : base.Value; }
			set
			{
				// the record stores a held value through this setter while it writes it
				if (this._isSettingValue)
				{
					this._value = value;
					return;
				}

				this._isSettingValue = this.HoldsValue;

				try
				{
					base.Value = value;
				}
				finally
				{
					this._isSettingValue = false;
				}
			}
		}

		#endregion //Value

		#region HoldsValue

		/// <summary>
		/// Returns true if no property of the data item backs the field, so the cell holds the value.
		/// </summary>
		internal bool HoldsValue
		{
			get { return null == this.Record.GetPropertyDescriptor(this.Field); }
		}

		#endregion //HoldsValue
	}
}
