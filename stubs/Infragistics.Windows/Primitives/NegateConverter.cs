// Stand-in for the vendor's shared WPF library, namespace Infragistics.Windows.Primitives (outside code): only the members part 005 calls.
using System;
using System.Globalization;
using System.Windows.Data;

namespace Infragistics.Windows.Primitives
{
	/// <summary>
	/// Converts a number to its negation (both ways).
	/// </summary>
	public class NegateConverter : IValueConverter
	{
		/// <summary>The shared instance.</summary>
		public static readonly NegateConverter Instance = new NegateConverter();

		/// <summary>
		/// Returns the negated value, as a double; values that are not numbers pass through unchanged.
		/// </summary>
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			if ( value == null || !Utilities.IsNumericType( value.GetType() ) )
				return value;

			return -System.Convert.ToDouble( value, culture );
		}

		/// <summary>
		/// Negates the value back.
		/// </summary>
		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
		{
			return this.Convert( value, targetType, parameter, culture );
		}
	}
}
