// Stand-in for the vendor's Infragistics.Controls touch-scrolling library (outside code): only the members part 005 calls.
// The helper is a plain stand-in: it keeps its enabled state and does no panning itself.
using System.Windows;
using Infragistics.Windows.Helpers;

namespace Infragistics.Controls
{
	#region ISupportScrollHelper

	/// <summary>
	/// Implemented by an element whose content a <see cref="TouchScrollHelper"/> scrolls.
	/// </summary>
	public interface ISupportScrollHelper
	{
		/// <summary>Largest horizontal scroll value.</summary>
		double HorizontalMax { get; }

		/// <summary>How horizontal panning maps to scrolling.</summary>
		ScrollType HorizontalScrollType { get; }

		/// <summary>Current horizontal scroll value.</summary>
		double HorizontalValue { get; set; }

		/// <summary>Largest vertical scroll value.</summary>
		double VerticalMax { get; }

		/// <summary>How vertical panning maps to scrolling.</summary>
		ScrollType VerticalScrollType { get; }

		/// <summary>Current vertical scroll value.</summary>
		double VerticalValue { get; set; }

		/// <summary>Height of the first item, the unit of item-wise scrolling.</summary>
		double GetFirstItemHeight();

		/// <summary>Width of the first item, the unit of item-wise scrolling.</summary>
		double GetFirstItemWidth();

		/// <summary>Returns the directions a pan starting at the point may scroll.</summary>
		TouchScrollMode GetScrollModeFromPoint( Point point, UIElement elementDirectlyOver );

		/// <summary>Asks the element to update its scroll layout.</summary>
		void InvalidateScrollLayout();

		/// <summary>Called when a pan gesture ends.</summary>
		void OnPanComplete();

		/// <summary>Called when the touch state changes.</summary>
		void OnStateChanged( TouchState newState, TouchState oldState );
	}

	#endregion //ISupportScrollHelper

	#region TouchScrollHelper

	/// <summary>
	/// Connects touch panning on an element to the scroll values of an <see cref="ISupportScrollHelper"/>.
	/// </summary>
	public class TouchScrollHelper
	{
		/// <summary>
		/// Creates a helper for the element and its scroll source.
		/// </summary>
		public TouchScrollHelper( UIElement element, ISupportScrollHelper scrollInfo )
		{
			CoreUtilities.ValidateNotNull( element, "element" );
			CoreUtilities.ValidateNotNull( scrollInfo, "scrollInfo" );
		}

		/// <summary>
		/// Gets or sets whether touch panning scrolls the element.
		/// </summary>
		public bool IsEnabled { get; set; } = true;
	}

	#endregion //TouchScrollHelper
}
