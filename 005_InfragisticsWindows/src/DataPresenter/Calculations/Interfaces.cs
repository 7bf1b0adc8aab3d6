namespace Infragistics.Windows.DataPresenter.Calculations
{
	#region IDataPresenterCalculationAdapter

	/// <summary>
	/// An object that manages the calculations of a <see cref="DataPresenterBase"/>.
	/// </summary>
	public interface IDataPresenterCalculationAdapter
	{
	}

	#endregion //IDataPresenterCalculationAdapter

	#region IDataPresenterCalculationAdapterInternal

	/// <summary>
	/// The part of a calculation adapter that the data presenter it is assigned to uses.
	/// </summary>
	public interface IDataPresenterCalculationAdapterInternal : IDataPresenterCalculationAdapter
	{
		/// <summary>
		/// The data presenter the adapter is assigned to, or null; an adapter serves one data presenter at a time.
		/// </summary>
		DataPresenterBase DataPresenter { get; set; }
	}

	#endregion //IDataPresenterCalculationAdapterInternal
}
