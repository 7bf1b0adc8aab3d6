// Stand-in for the vendor's shared WPF library, namespace Infragistics.Windows.Helpers (outside code): only the members part 005 calls.
using System.Windows;

namespace Infragistics.Windows.Helpers
{
	/// <summary>
	/// Applies the style a derived class selects (<see cref="Style"/>) to an element each time <see cref="InvalidateStyle"/> is called.
	/// </summary>
	public abstract class StyleSelectorHelperBase
	{
		private readonly FrameworkElement _element;
		private Style _appliedStyle;

		/// <summary>
		/// Creates the helper for the element.
		/// </summary>
		protected StyleSelectorHelperBase( FrameworkElement element )
		{
			_element = element;
		}

		/// <summary>
		/// Returns the style for the element, or null for none.
		/// </summary>
		public abstract Style Style { get; }

		/// <summary>
		/// Selects the style again and applies it; a style set by someone else on the element is left alone.
		/// </summary>
		public void InvalidateStyle()
		{
			if ( _element == null )
				return;

			object local = _element.ReadLocalValue( FrameworkElement.StyleProperty );
			if ( local != DependencyProperty.UnsetValue && local != _appliedStyle )
				return;

			Style style = this.Style;
			_appliedStyle = style;

			if ( style == null )
				_element.ClearValue( FrameworkElement.StyleProperty );
			else if ( style != local )
				_element.Style = style;
		}
	}
}
