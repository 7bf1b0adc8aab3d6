/*
 * Finds the smallest value of a column one value at a time. BeginCalculation clears the running
 * value and the first-value flag. Aggregate is called once per cell and passes both fields by
 * reference to the shared static helper. EndCalculation returns whatever the helper left behind.
 * Calls must come in that order for each calculation, because the two fields carry state from one
 * Aggregate call to the next. The helper's flag lets the same walk keep either the smaller or the
 * larger value, and it compares values after converting them to the field's edit type.
 */
using System;
using Infragistics;


namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Minimum Summary
	/// </summary>
	public class MinimumSummaryCalculator : SummaryCalculator
	{
		#region Private Variables

		/// <summary>
		/// True until the first non-null converted value has been stored; while it is true the
		/// helper stores the value without comparing.
		/// </summary>
		private bool _firstTime;
		/// <summary>
		/// Running result, shared by reference with the helper; it stays null if nothing was
		/// stored, so EndCalculation then returns null.
		/// </summary>
		private object _min;

		internal static readonly string NAME = "Minimum";

		// Resource entries
		internal static readonly string SR_DISPLAY_NAME = "SummaryCalculator_Minimum_Name";
		internal static readonly string SR_DESCRIPTION	= "SummaryCalculator_Minimum_Description";
		internal static readonly string RES_IMAGE		= "SummaryCalculator_Minimum_Image";

		#endregion // Private Variables

		#region Constructor
		
		/// <summary>
		/// Creates a new instance
		/// </summary>
		public MinimumSummaryCalculator()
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
			get{ return DataPresenterBase.GetString( MinimumSummaryCalculator.SR_DESCRIPTION ); }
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
			get { return DataPresenterBase.GetString( MinimumSummaryCalculator.SR_DISPLAY_NAME ); }
		}
		#endregion //DisplayName

		#region Name
		/// <summary>
		/// Returns the name of this calculator.
		/// </summary>
		public override string Name
		{
			get { return MinimumSummaryCalculator.NAME; }
		}
		#endregion //Name

		#region Aggregate
		/// <summary>
		/// Computes Min value
		/// </summary>
		/// <param name="dataValue"></param>
		/// <param name="summaryResult"></param>
		/// <param name="record"></param>
		public override void Aggregate( object dataValue, SummaryResult summaryResult, Record record )
		{
			MinimumSummaryCalculator.AggregateMinMaxHelper( dataValue, summaryResult, record, true, ref _min, ref _firstTime );
		}
		#endregion //Aggregate

		#region BeginCalculation
		/// <summary>
		///  Called at the beginning of a calculation. Allows Calculator to initialize the state for each calculation.
		/// </summary>
		/// <param name="summaryResult"></param>
		public override void BeginCalculation( SummaryResult summaryResult )
		{
			// Both fields must be reset here, or a previous calculation's result and flag would
			// carry into the next one.
			_min = null;
			_firstTime = true;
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
			Type underlying = CoreUtilities.GetUnderlyingType( dataType );

			// Only types whose underlying type implements IComparable are accepted, so CompareTo
			// can order their values.
			if ( typeof( IComparable ).IsAssignableFrom( underlying ) )
				return true;

			return false;
		}
		#endregion //CanProcessDataType
		
		#region EndCalculation
		/// <summary>
		/// Finalize the state for a single calculation.
		/// </summary>
		/// <param name="summaryResult"></param>
		/// <returns></returns>
		public override object EndCalculation( SummaryResult summaryResult )
		{
			return _min;
		}
		#endregion //EndCalculation

		#endregion //Base class overrides

		#region Methods
		
		#region Internal

		#region AggregateMinHelper
		internal static void AggregateMinMaxHelper(object dataValue,
			SummaryResult summaryResult,
			Record record,
			bool calcMin,
			ref object currMinOrMax,
			ref bool firstTime)
		{
			// Blank values never reach the comparison. When computing a minimum and nothing is
			// held yet, the blank value itself is stored, and firstTime is left as it was.
			if (GridUtilities.IsNullOrEmpty(dataValue))
			{
				// For a summary using this calculator, the intent is to consider DBNull (i.e. blank) 
				// cells and column fillers as a value lower than any real entry. This would make the 
				// min value the first null/dbnull/colfiller value.
				if (calcMin && null == currMinOrMax)
					currMinOrMax = dataValue;

				return;
			}

			object converted = ConvertToFieldEditAsType(dataValue, summaryResult, record);
			CellTextConverterInfo cti;

			// When the field's cached text converter says to compare by text, the value is
			// replaced by its converted cell value, so ordering follows that converted form. A
			// converter failure is swallowed and the edit-type value is kept.
			if (false == (converted is string))
			{
				cti = CellTextConverterInfo.GetCachedConverter(summaryResult.SourceField);
				if (null != cti && cti.CompareByText)
				{
					// Put this in a try/catch since the conversion back should be the string 
					// version of whatever the edit as type is. If it can't be converted then
					// we should fallback
					try
					{
						converted = cti.ConvertCellValue(converted);
					}
					catch (Exception)
					{
					}
				}
			}

			// Some obscure TextConverterTypes tranforms could return null, so skip those values
			if (converted == null)
			{
				return;
			}

			// If this is the first comparison then just use the field 
			// value regardless of whether it identifies as an IComparable. 
			// This is ok since the first comparison will never be the parameter 
			// to the IComparable.CompareTo - it would only be the entry on which 
			// the CompareTo method would be invoked.
			if ( firstTime )
			{
				currMinOrMax = converted;
				firstTime = false;
				return;
			}

			int result;

			if ( converted is IComparable )
			{
				// CompareTo is called on the new value with the held one as argument. For a
				// minimum over 5, 3, 7: 5 is stored on the first call, 3.CompareTo(5) is negative
				// so 3 replaces it, and 7.CompareTo(3) is positive so 3 stays.
				result = ((IComparable)converted).CompareTo(currMinOrMax);
			}
			else
			{
				// A value that is not IComparable is ordered by turning both values into strings
				// and comparing them case-sensitively under the current culture.
				string oldValAsString = (string)ConvertDataValue(currMinOrMax, typeof(string), summaryResult, record);
				string valAsString = (string)ConvertDataValue(converted, typeof(string), summaryResult, record);

				// Allow non-IComparable to be used in comparing by converting the values to string
				result = String.Compare(valAsString, oldValAsString, false, System.Globalization.CultureInfo.CurrentCulture);
			}


			// Only a strict difference replaces the held value, so on ties the earlier value is
			// kept.
			if (calcMin)
			{
				if (result < 0)
				{
					currMinOrMax = converted;
				}
			}
			else
			{
				if (result > 0)
				{
					currMinOrMax = converted;
				}
			}
		}
		#endregion //AggregateMinHelper

		#endregion //Internal

		#endregion //Methods
	}
}
