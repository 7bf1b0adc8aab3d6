using System.Windows;

namespace Infragistics.Windows.DataPresenter.Calculations
{
	/// <summary>
	/// Base class of the settings used for running the calculations of a field or a summary.
	/// </summary>
	public abstract class DataPresenterCalculationSettingsBase : DependencyObject
	{
		#region Formula

		/// <summary>
		/// Identifies the <see cref="Formula"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FormulaProperty = DependencyProperty.Register("Formula",
			typeof(string), typeof(DataPresenterCalculationSettingsBase), new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Gets/sets the formula whose result is the value; null or empty for none.
		/// </summary>
		public string Formula
		{
			get { return (string)this.GetValue(FormulaProperty); }
			set { this.SetValue(FormulaProperty, value); }
		}

		#endregion //Formula

		#region HasFormula

		/// <summary>
		/// Returns true if a <see cref="Formula"/> is set.
		/// </summary>
		public bool HasFormula
		{
			get { return false == string.IsNullOrEmpty(this.Formula); }
		}

		#endregion //HasFormula
	}
}
