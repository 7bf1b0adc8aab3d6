using System;
using System.ComponentModel;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Displays a <see cref="FilterCell"/> of a <see cref="FilterRecord"/>: the operand entered to filter the records by
	/// the field, and a drop-down of the comparison operators.
	/// </summary>
	[DesignTimeVisible(false)]
	public class FilterCellValuePresenter : CellValuePresenter
	{
		#region Dependency Properties

		#region IsOperatorDropDownOpen

		/// <summary>
		/// Identifies the <see cref="IsOperatorDropDownOpen"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsOperatorDropDownOpenProperty = DependencyProperty.Register("IsOperatorDropDownOpen",
			typeof(bool), typeof(FilterCellValuePresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		#endregion //IsOperatorDropDownOpen

		#endregion //Dependency Properties

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="FilterCellValuePresenter"/>
		/// </summary>
		public FilterCellValuePresenter()
		{
		}

		#endregion //Constructor

		#region Properties

		#region IsOperatorDropDownOpen

		/// <summary>
		/// Returns or sets whether the drop-down of the comparison operators is open.
		/// </summary>
		public bool IsOperatorDropDownOpen
		{
			get { return (bool)this.GetValue(IsOperatorDropDownOpenProperty); }
			set { this.SetValue(IsOperatorDropDownOpenProperty, KnownBoxes.FromValue(value)); }
		}

		#endregion //IsOperatorDropDownOpen

		#endregion //Properties

		#region Methods

		#region GetDisplayText

		/// <summary>
		/// Returns the operand entered in the filter cell.
		/// </summary>
		internal override string GetDisplayText()
		{
			Cell cell = this.Cell;

			return null != cell ? Convert.ToString(cell.Value) : string.Empty;
		}

		#endregion //GetDisplayText

		#region OnDataSourceChanging

		/// <summary>
		/// Called before the data source of the data presenter changes: the operand being edited is committed, so the
		/// filter applies to the new records.
		/// </summary>
		internal void OnDataSourceChanging()
		{
			this.IsOperatorDropDownOpen = false;

			Cell cell = this.Cell;

			if (null != cell && cell.IsInEditMode)
				cell.EndEditMode(true, true);
		}

		#endregion //OnDataSourceChanging

		#endregion //Methods
	}
}
