// Stand-in for the vendor's Infragistics core library (outside code): only the members part 005 calls.
using System.Windows;
using System.Windows.Controls;

namespace Infragistics
{
	/// <summary>
	/// Cached boxed values, so setting a dependency property to a bool or enum does not allocate a new box each time.
	/// </summary>
	public static class KnownBoxes
	{
		/// <summary>Boxed true.</summary>
		public static readonly object TrueBox = true;

		/// <summary>Boxed false.</summary>
		public static readonly object FalseBox = false;

		/// <summary>Boxed <see cref="Visibility.Visible"/>.</summary>
		public static readonly object VisibilityVisibleBox = Visibility.Visible;

		/// <summary>Boxed <see cref="Visibility.Collapsed"/>.</summary>
		public static readonly object VisibilityCollapsedBox = Visibility.Collapsed;

		private static readonly object[] s_scrollBarVisibilityBoxes =
		{
			ScrollBarVisibility.Disabled, ScrollBarVisibility.Auto, ScrollBarVisibility.Hidden, ScrollBarVisibility.Visible
		};

		/// <summary>
		/// Returns the cached box for the value.
		/// </summary>
		public static object FromValue( bool value )
		{
			return value ? TrueBox : FalseBox;
		}

		/// <summary>
		/// Returns the cached box for the value.
		/// </summary>
		public static object FromValue( ScrollBarVisibility value )
		{
			int index = (int)value;
			return index >= 0 && index < s_scrollBarVisibilityBoxes.Length ? s_scrollBarVisibilityBoxes[index] : value;
		}
	}
}
