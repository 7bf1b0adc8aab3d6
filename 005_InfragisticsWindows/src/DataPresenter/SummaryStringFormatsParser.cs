using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;


namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Reads the value of <see cref="Field.SummaryStringFormats"/>: entries separated by ';', each a calculator
	/// <see cref="SummaryCalculator.Name"/>, a ':' and a composite format in which {0} is the value and {1} the
	/// calculator's display name, e.g. "Sum: Total {0:N2}; Minimum: {1} {0}". A ';' or ':' inside braces belongs to the format.
	/// </summary>
	internal static class SummaryStringFormatsParser
	{
		#region IsValid
		/// <summary>
		/// Returns true when the text parses; otherwise false with the reason in <paramref name="error"/>.
		/// </summary>
		internal static bool IsValid( string summaryStringFormats, out string error )
		{
			return null != Parse( summaryStringFormats, out error );
		}
		#endregion //IsValid

		#region Parse
		/// <summary>
		/// Returns the formats keyed by calculator name (case-insensitive), or null with the reason in <paramref name="error"/>.
		/// </summary>
		internal static Dictionary<string, string> Parse( string summaryStringFormats, out string error )
		{
			error = null;
			Dictionary<string, string> formats = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );

			if ( string.IsNullOrEmpty( summaryStringFormats ) )
				return formats;

			foreach ( string entry in Split( summaryStringFormats, ';' ) )
			{
				if ( entry.Trim( ).Length == 0 )
					continue;

				List<string> parts = Split( entry, ':' );
				int separator = parts[0].Length;
				string name = parts[0].Trim( );

				if ( parts.Count < 2 || name.Length == 0 )
				{
					error = DataPresenterBase.GetString( "LE_InvalidSummaryStringFormat", entry.Trim( ) );
					return null;
				}

				string format = entry.Substring( separator + 1 ).Trim( );

				try
				{
					string.Format( CultureInfo.InvariantCulture, format, 0m, name );
				}
				catch ( FormatException )
				{
					error = DataPresenterBase.GetString( "LE_InvalidSummaryStringFormat", entry.Trim( ) );
					return null;
				}

				formats[name] = format;
			}

			return formats;
		}
		#endregion //Parse

		#region Split
		// splits at the separators that are not inside braces
		private static List<string> Split( string text, char separator )
		{
			List<string> parts = new List<string>( );
			StringBuilder current = new StringBuilder( );
			int depth = 0;

			foreach ( char c in text )
			{
				if ( c == '{' )
					depth++;
				else if ( c == '}' && depth > 0 )
					depth--;

				if ( c == separator && depth == 0 )
				{
					parts.Add( current.ToString( ) );
					current.Length = 0;
				}
				else
					current.Append( c );
			}

			parts.Add( current.ToString( ) );
			return parts;
		}
		#endregion //Split
	}
}
