// Stand-in for the vendor's shared WPF library, namespace Infragistics.Windows.Tiles (outside code): only the members part 005 calls.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Infragistics.Windows.Tiles
{
	/// <summary>
	/// Base class of the panels that arrange tiles.
	/// </summary>
	public abstract class TilesPanelBase : Panel
	{
		/// <summary>
		/// Returns the part of the child's arranged slot that lies within the panel, in the child's coordinates (animations
		/// are not considered); empty when the child is out of view.
		/// </summary>
		public Rect GetInViewRect( UIElement child )
		{
			Rect slot = LayoutInformation.GetLayoutSlot( (FrameworkElement)child );
			Rect inView = Rect.Intersect( slot, new Rect( this.RenderSize ) );

			if ( inView.IsEmpty || inView.Width <= 0 || inView.Height <= 0 )
				return Rect.Empty;

			inView.Offset( -slot.X, -slot.Y );
			return inView;
		}
	}
}
