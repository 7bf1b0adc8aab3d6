// Stand-in for the vendor's shared WPF library, namespace Infragistics.Windows.Controls (outside code): only the members part 005 calls.
// The resize controller is a plain stand-in: it keeps the spacing and tracks no mouse itself.
using System.Windows;
using System.Windows.Input;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.Controls
{
	#region ResizeController

	/// <summary>
	/// Resizes the items of an <see cref="IResizeHost"/>.
	/// </summary>
	public class ResizeController
	{
		/// <summary>
		/// Creates the controller for the host.
		/// </summary>
		public ResizeController( IResizeHost host, bool attachToHost )
		{
			CoreUtilities.ValidateNotNull( host, "host" );
		}

		/// <summary>Horizontal space between items.</summary>
		public double InterItemSpacingX { get; set; }

		/// <summary>Vertical space between items.</summary>
		public double InterItemSpacingY { get; set; }
	}

	#endregion //ResizeController

	#region ResizeConstraints

	/// <summary>
	/// The limits of one resize operation, filled in by the host.
	/// </summary>
	public class ResizeConstraints
	{
		/// <summary>
		/// Creates the constraints for resizing within the area along one axis; the extent is unlimited until set.
		/// </summary>
		public ResizeConstraints( ResizeController controller, FrameworkElement resizeArea, bool resizeInXAxis )
		{
			this.ResizeInXAxis = resizeInXAxis;
			this.MaxExtent = double.PositiveInfinity;
		}

		/// <summary>True to resize the width, false the height.</summary>
		public bool ResizeInXAxis { get; private set; }

		/// <summary>Smallest extent the item may get.</summary>
		public double MinExtent { get; set; }

		/// <summary>Largest extent the item may get.</summary>
		public double MaxExtent { get; set; }

		/// <summary>Whether the item takes its size while dragging rather than when the drag ends.</summary>
		public bool ResizeWhileDragging { get; set; }
	}

	#endregion //ResizeConstraints

	#region AutoScrollInfo

	/// <summary>
	/// The directions an element can scroll while a selection is dragged past its edge.
	/// </summary>
	public class AutoScrollInfo
	{
		/// <summary>
		/// Lets the element choose the scroll direction and timer interval itself.
		/// </summary>
		public delegate void AdjustScrollInfoHandler( bool isHorizontal, MouseEventArgs mouseArgs, ISelectableItem item,
			ref ScrollDirection? scrollDirection, ref double timerInterval );

		/// <summary>
		/// Creates the information for the element.
		/// </summary>
		public AutoScrollInfo( UIElement element, bool canScrollDown, bool canScrollLeft, bool canScrollRight, bool canScrollUp )
		{
		}

		/// <summary>Optional callback that adjusts the direction and interval of each automatic scroll step.</summary>
		public AdjustScrollInfoHandler AdjustScrollInfoCallback { get; set; }
	}

	#endregion //AutoScrollInfo
}
