using System;
using System.ComponentModel;
using System.Globalization;
using Infragistics;


namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Abstract base class for the calculators a <see cref="SummaryDefinition"/> uses to compute a <see cref="SummaryResult"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">A calculation calls <see cref="BeginCalculation"/> once, <see cref="Aggregate"/> once for each value
	/// and <see cref="EndCalculation"/> once, which returns the result.</p>
	/// </remarks>
	public abstract class SummaryCalculator
	{
		#region Properties

		#region Description
		/// <summary>
		/// Gets the string that describes this calculator's functionality
		/// </summary>
		public abstract string Description { get; }
		#endregion //Description

		#region DisplayName
		/// <summary>
		/// Friendly name for this calculator, displayed in the user interface.
		/// </summary>
		public abstract string DisplayName { get; }
		#endregion //DisplayName

		#region Name
		/// <summary>
		/// Returns the name of this calculator; it is the key of the calculator's entry in <see cref="Field.SummaryStringFormats"/>.
		/// </summary>
		public abstract string Name { get; }
		#endregion //Name

		#endregion //Properties

		#region Methods

		#region Abstract/Virtual

		/// <summary>
		/// Processes one value of the calculation.
		/// </summary>
		/// <param name="dataValue">The value of the source field's cell.</param>
		/// <param name="summaryResult">The summary result being calculated.</param>
		/// <param name="record">The record the value comes from.</param>
		public abstract void Aggregate( object dataValue, SummaryResult summaryResult, Record record );

		/// <summary>
		/// Called at the beginning of a calculation. Allows the calculator to initialize its state for each calculation.
		/// </summary>
		/// <param name="summaryResult">The summary result being calculated.</param>
		public virtual void BeginCalculation( SummaryResult summaryResult )
		{
		}

		/// <summary>
		/// Checks whether this calculator can process the specified data type.
		/// </summary>
		/// <param name="dataType">The data type of the source field.</param>
		public abstract bool CanProcessDataType( Type dataType );

		/// <summary>
		/// Finalizes the state of a calculation and returns its result.
		/// </summary>
		/// <param name="summaryResult">The summary result being calculated.</param>
		public abstract object EndCalculation( SummaryResult summaryResult );

		#endregion //Abstract/Virtual

		#region ConvertDataValue
		/// <summary>
		/// Converts a value to the specified type using the culture of the summary's source field. Returns null when the
		/// value is null, DBNull or cannot be converted.
		/// </summary>
		/// <param name="dataValue">The value to convert.</param>
		/// <param name="convertToType">The type to convert to.</param>
		/// <param name="summaryResult">The summary result being calculated.</param>
		/// <param name="record">The record the value comes from.</param>
		protected static object ConvertDataValue( object dataValue, Type convertToType, SummaryResult summaryResult, Record record )
		{
			if ( null == dataValue || dataValue is DBNull || null == convertToType )
				return null;

			Type type = CoreUtilities.GetUnderlyingType( convertToType );

			if ( type.IsInstanceOfType( dataValue ) )
				return dataValue;

			Field field = null != summaryResult ? summaryResult.SourceField : null;
			CultureInfo culture = null != field ? field.ConverterCultureResolved : null;

			if ( null == culture )
				culture = CultureInfo.CurrentCulture;

			try
			{
				if ( typeof( string ) == type )
					return Convert.ToString( dataValue, culture );

				string text = dataValue as string;

				if ( null != text && text.Trim( ).Length == 0 )
					return null;

				if ( dataValue is IConvertible && typeof( IConvertible ).IsAssignableFrom( type ) && false == type.IsEnum )
					return Convert.ChangeType( dataValue, type, culture );

				TypeConverter converter = TypeDescriptor.GetConverter( type );

				if ( converter.CanConvertFrom( dataValue.GetType( ) ) )
					return converter.ConvertFrom( null, culture, dataValue );
			}
			catch ( Exception )
			{
				// a value that cannot be converted is treated as no value
			}

			return null;
		}
		#endregion //ConvertDataValue

		#region ConvertToFieldEditAsType
		/// <summary>
		/// Converts a value to the edit-as type of the summary's source field; see <see cref="ConvertDataValue"/>.
		/// </summary>
		/// <param name="dataValue">The value to convert.</param>
		/// <param name="summaryResult">The summary result being calculated.</param>
		/// <param name="record">The record the value comes from.</param>
		protected static object ConvertToFieldEditAsType( object dataValue, SummaryResult summaryResult, Record record )
		{
			Field field = null != summaryResult ? summaryResult.SourceField : null;

			if ( null == field )
				return dataValue;

			return ConvertDataValue( dataValue, field.EditAsTypeResolved, summaryResult, record );
		}
		#endregion //ConvertToFieldEditAsType

		#region ToDecimal
		/// <summary>
		/// Converts a value to a decimal. Returns false for null, DBNull, empty text and values that cannot be converted.
		/// </summary>
		/// <param name="dataValue">The value to convert.</param>
		/// <param name="result">The converted value, or 0.</param>
		/// <param name="summaryResult">The summary result being calculated.</param>
		/// <param name="record">The record the value comes from.</param>
		protected static bool ToDecimal( object dataValue, out decimal result, SummaryResult summaryResult, Record record )
		{
			object converted = ConvertDataValue( dataValue, typeof( decimal ), summaryResult, record );

			if ( converted is decimal )
			{
				result = (decimal)converted;
				return true;
			}

			result = 0;
			return false;
		}
		#endregion //ToDecimal

		#endregion //Methods
	}
}
