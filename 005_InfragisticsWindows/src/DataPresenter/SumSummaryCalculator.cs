/*
 * Adds up the numeric values of a column in a decimal accumulator. BeginCalculation sets the total
 * to zero. Aggregate is called once per value and adds the value when ToDecimal reports success.
 * EndCalculation returns the total boxed as a decimal. Because the total lives in a field, calls
 * must go Begin, then Aggregate for each value, then End, and a calculation with no values returns
 * 0.
 */
using System;
using Infragistics;


namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Sum Summary
	/// </summary>
	public class SumSummaryCalculator : SummaryCalculator
	{
		#region Private Variables

		/// <summary>
		/// Decimal keeps decimal fractions exact in the total; for example, 0.1m added three times
		/// gives exactly 0.3. Decimal addition throws OverflowException if the total leaves
		/// decimal's range.
		/// </summary>
		private decimal _sum;

		internal static readonly string NAME = "Sum";

		// Resource entries
		internal static readonly string SR_DISPLAY_NAME	= "SummaryCalculator_Sum_Name";
		internal static readonly string SR_DESCRIPTION	= "SummaryCalculator_Sum_Description";
		internal static readonly string RES_IMAGE		= "SummaryCalculator_Sum_Image";

		#endregion // Private Variables

		#region Constructor
		
		/// <summary>
		/// Creates a new instance
		/// </summary>
		public SumSummaryCalculator()
		{
		}

		#endregion // Constructor
		
		#region Base class overrides

	        #region Description
		/// <summary>
		/// Gets the string that describes this calculator's functionality
		/// </summary>
		/// <remarks>
		/// <p class="body">This property can be used, for example, to display a tooltip that explains the calculator's
		/// behavior to the end-user. Use the <see cref="SummaryCalculator.DisplayName"/> property to provide a friendly
		/// name for this calculator.
		/// </p>
		/// </remarks>
		/// <seealso cref="SummaryCalculator.DisplayName"/>
		/// <seealso cref="SummaryCalculator.CanProcessDataType"/>
		public override string Description
		{
			get{ return DataPresenterBase.GetString( SumSummaryCalculator.SR_DESCRIPTION ); }
		}
		#endregion //Description

		#region DisplayName
		/// <summary>
		/// Friendly name for this <see cref="SummaryCalculator"/>. This name does not have to match the class
		/// name and will be displayed in the user interface. For example, a summary displaying the total 
		/// of numeric column might use the DisplayName 'Sum' and a <see cref="Description"/> of 'Sum of the values in the column'
		/// </summary>
		public override string DisplayName
		{
			get { return DataPresenterBase.GetString( SumSummaryCalculator.SR_DISPLAY_NAME ); }
		}
		#endregion //DisplayName

		#region Name
		/// <summary>
		/// Returns the name of this calculator.
		/// </summary>
		public override string Name
		{
			get { return SumSummaryCalculator.NAME; }
		}
		#endregion //Name

		#region Aggregate
		/// <summary>
		/// Computes Sum Value
		/// </summary>
		/// <param name="dataValue"></param>
		/// <param name="summaryResult"></param>
		/// <param name="record"></param>
		public override void Aggregate( object dataValue, SummaryResult summaryResult, Record record )
		{
			decimal valueAsDecimal;

			// Values that ToDecimal rejects are skipped. For 1.5, a rejected value and 2, the
			// total is 3.5.
			if ( ToDecimal( dataValue, out valueAsDecimal, summaryResult, record ) )
				_sum += valueAsDecimal;
		}
		#endregion //Aggregate

		#region BeginCalculation
		/// <summary>
		///  Called at the beginning of a calculation. Allows Calculator to initialize the state for each calculation.
		/// </summary>
		/// <param name="summaryResult"></param>
		public override void BeginCalculation( SummaryResult summaryResult )
		{
			// Resetting here keeps each calculation independent; without it, totals would
			// accumulate across calculations.
			_sum = 0;
		}
		#endregion //BeginCalculation

		#region CanProcessDataType
		/// <summary>
		/// Checks whether this calculator can process the specified data type. 
		/// </summary>
		/// <param name="dataType"></param>
		/// <returns></returns>
		public override bool CanProcessDataType( Type dataType )
		{
			// The check runs on the type returned by GetUnderlyingType, and only types that
			// Utilities.IsNumericType accepts may use this calculator.
			Type underlying = CoreUtilities.GetUnderlyingType( dataType );

			// require a non-string numeric type
			return Utilities.IsNumericType( underlying );

		}
		#endregion //CanProcessDataType
		
		#region EndCalculation
		/// <summary>
		/// Finalize the state for a single calculation.  This can be optionally overriden by a calculator that needs to finalize calculations.
		/// </summary>
		/// <param name="summaryResult"></param>
		/// <returns></returns>
		public override object EndCalculation( SummaryResult summaryResult )
		{
			// Returns the decimal total even when every value was skipped, in which case it is 0.
			return this._sum;
		}
		#endregion //EndCalculation

		#endregion //Base class overrides
	}
}
