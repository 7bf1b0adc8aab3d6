using System;
using System.Globalization;
using System.Windows.Data;

namespace Infragistics.Windows.DataPresenter
{
	#region FixedFarConverter

	/// <summary>
	/// Converts the scroll offset, the viewport extent and the extent (in that order, see <see cref="FixedFieldInfo"/>)
	/// into the translation that keeps far-fixed elements at the far edge of the viewport.
	/// </summary>
	internal class FixedFarConverter : IMultiValueConverter
	{
		/// <summary>
		/// The one instance the fixed field bindings share.
		/// </summary>
		internal static readonly FixedFarConverter Instance = new FixedFarConverter();

		private FixedFarConverter()
		{
		}

		/// <summary>
		/// Returns offset + viewport extent - extent, never more than 0 (when everything fits nothing moves).
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			double offset = values[0] is double ? (double)values[0] : 0;
			double viewportExtent = values[1] is double ? (double)values[1] : 0;
			double extent = values[2] is double ? (double)values[2] : 0;

			return Math.Min(0d, offset + viewportExtent - extent);
		}

		/// <summary>
		/// Not supported: the binding is one way.
		/// </summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	#endregion //FixedFarConverter
}
