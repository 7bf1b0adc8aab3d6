using System;
using System.Globalization;
using Infragistics;


namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Base for the contexts in which the conditions of a record filter are evaluated. Its helpers give the culture and
	/// format a field's values are read with and the type quantitative comparisons convert them to.
	/// </summary>
	public abstract class FilterConditionEvaluationContextBase
	{
		#region FilterValueEntryBase

		/// <summary>
		/// Base for a value being filtered; it is read with the culture and format of its field.
		/// </summary>
		public abstract class FilterValueEntryBase
		{
			#region GetCulture
			/// <summary>
			/// Returns the field's converter culture, or the current culture when it has none.
			/// </summary>
			internal static CultureInfo GetCulture( Field field )
			{
				CultureInfo culture = null != field ? field.ConverterCultureResolved : null;

				return culture ?? CultureInfo.CurrentCulture;
			}
			#endregion //GetCulture

			#region GetFormat
			/// <summary>
			/// Returns the field's format, or null.
			/// </summary>
			internal static string GetFormat( Field field )
			{
				return null != field ? field.Format : null;
			}
			#endregion //GetFormat
		}

		#endregion //FilterValueEntryBase

		#region GetValueTypeForQuantitativeFilterComparison
		/// <summary>
		/// Returns the type that values are converted to before a quantitative (less/greater than) comparison: the
		/// field's edit-as type without Nullable, or its data type when the edit-as type is object.
		/// </summary>
		internal static Type GetValueTypeForQuantitativeFilterComparison( Field field )
		{
			Type type = CoreUtilities.GetUnderlyingType( field.EditAsTypeResolved );

			if ( null == type || typeof( object ) == type )
			{
				Type dataType = field.DataType;

				if ( null != dataType )
					type = CoreUtilities.GetUnderlyingType( dataType );
			}

			return type ?? typeof( object );
		}
		#endregion //GetValueTypeForQuantitativeFilterComparison
	}
}
