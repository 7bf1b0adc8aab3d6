using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Converts the values of a field's cells to their text and text back to values, with the field's value-to-text
	/// converters, format and culture. One instance is cached per field until one of those settings changes.
	/// </summary>
	internal class CellTextConverterInfo
	{
		#region Member Vars

		private Field _field;
		private IValueConverter _valueToTextConverter;
		private IValueConverter _valueToDisplayTextConverter;
		private string _format;
		private IFormatProvider _formatProvider;

		#endregion //Member Vars

		#region Constructor

		private CellTextConverterInfo(Field field)
		{
			TextFieldBase textField = field as TextFieldBase;

			this._field = field;
			this._valueToTextConverter = field.ValueToTextConverter;
			this._valueToDisplayTextConverter = null != textField ? textField.ValueToDisplayTextConverter : null;
			this._format = field.Format;
			this._formatProvider = field.FormatProvider ?? FilterConditionEvaluationContextBase.FilterValueEntryBase.GetCulture(field);
		}

		#endregion //Constructor

		#region Properties

		#region CompareByText

		/// <summary>
		/// Returns true if a converter makes the text of the values, so they are ordered by the text shown rather than by value.
		/// </summary>
		internal bool CompareByText
		{
			get { return null != this._valueToDisplayTextConverter || null != this._valueToTextConverter; }
		}

		#endregion //CompareByText

		#region Culture

		private CultureInfo Culture
		{
			get { return this._formatProvider as CultureInfo ?? FilterConditionEvaluationContextBase.FilterValueEntryBase.GetCulture(this._field); }
		}

		#endregion //Culture

		#endregion //Properties

		#region Methods

		#region ConvertCellValue

		/// <summary>
		/// Returns the text shown for the value: through the field's display text (or text) converter if it has one, else
		/// formatted with the field's format; null and DBNull give an empty string.
		/// </summary>
		internal string ConvertCellValue(object value)
		{
			if (null == value || value is DBNull)
				return string.Empty;

			IValueConverter converter = this._valueToDisplayTextConverter ?? this._valueToTextConverter;

			if (null != converter)
				value = converter.Convert(value, typeof(string), null, this.Culture);

			IFormattable formattable = value as IFormattable;

			if (null != formattable && !string.IsNullOrEmpty(this._format))
				return formattable.ToString(this._format, this._formatProvider);

			return Convert.ToString(value, this._formatProvider) ?? string.Empty;
		}

		#endregion //ConvertCellValue

		#region ConvertDisplayText

		/// <summary>
		/// Returns the value of the field's edit-as type that the text stands for; an empty text gives null. When the text
		/// can't be converted, null is returned and the error is set.
		/// </summary>
		internal object ConvertDisplayText(string text, out Exception error)
		{
			error = null;

			Type type = this._field.EditAsTypeResolved ?? typeof(string);
			Type underlyingType = CoreUtilities.GetUnderlyingType(type);
			IValueConverter converter = this._valueToTextConverter ?? this._valueToDisplayTextConverter;

			try
			{
				if (null != converter)
					return converter.ConvertBack(text, type, null, this.Culture);

				if (typeof(string) == underlyingType || typeof(object) == underlyingType)
					return text;

				if (string.IsNullOrEmpty(text))
					return null;

				if (typeof(DateTime) == underlyingType && !string.IsNullOrEmpty(this._format))
				{
					DateTime date;

					if (DateTime.TryParseExact(text, this._format, this._formatProvider, DateTimeStyles.AllowWhiteSpaces, out date))
						return date;
				}

				if (Utilities.IsNumericType(underlyingType))
				{
					decimal number = decimal.Parse(text, NumberStyles.Any, this._formatProvider);

					return Convert.ChangeType(number, underlyingType, this._formatProvider);
				}

				TypeConverter typeConverter = TypeDescriptor.GetConverter(underlyingType);

				if (typeConverter.CanConvertFrom(typeof(string)))
					return typeConverter.ConvertFromString(null, this.Culture, text);

				return Convert.ChangeType(text, underlyingType, this._formatProvider);
			}
			catch (Exception e)
			{
				error = e;
				return null;
			}
		}

		#endregion //ConvertDisplayText

		#region GetCachedConverter

		/// <summary>
		/// Returns the field's converter info, creating it if the field has none cached; null for a null field.
		/// </summary>
		internal static CellTextConverterInfo GetCachedConverter(Field field)
		{
			if (null == field)
				return null;

			if (null == field._cachedCellTextConverterInfo)
				field._cachedCellTextConverterInfo = new CellTextConverterInfo(field);

			return field._cachedCellTextConverterInfo;
		}

		#endregion //GetCachedConverter

		#endregion //Methods
	}
}
