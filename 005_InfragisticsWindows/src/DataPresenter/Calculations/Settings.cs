using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter.Calculations
{
	/// <summary>
	/// Specifies the settings to be used for running field calculations.
	/// </summary>
	public class FieldCalculationSettings : DataPresenterCalculationSettingsBase
	{
		/// <summary>
		/// Initializes a new <see cref="FieldCalculationSettings"/>
		/// </summary>
		public FieldCalculationSettings()
		{
		}
	}

	/// <summary>
	/// Specifies the settings to be used for running summary calculations.
	/// </summary>
	public class SummaryCalculationSettings : DataPresenterCalculationSettingsBase
	{
		/// <summary>
		/// Initializes a new <see cref="SummaryCalculationSettings"/>
		/// </summary>
		public SummaryCalculationSettings()
		{
		}
	}
}
