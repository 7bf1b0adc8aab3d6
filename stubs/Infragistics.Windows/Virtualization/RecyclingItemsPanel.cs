// Stand-in for the vendor's Infragistics.Windows.Virtualization library (outside code): only the members part 005 calls.
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.Virtualization
{
	/// <summary>
	/// Base of the items panels that keep the containers of items scrolled out of view, collapsed,
	/// to reuse them.
	/// </summary>
	public abstract class RecyclingItemsPanel : VirtualizingPanel
	{
		/// <summary>
		/// The panel's child elements, the collapsed (deactivated) containers included.
		/// </summary>
		public IList ChildElements
		{
			get { return this.InternalChildren; }
		}

		/// <summary>
		/// Removes the deactivated (collapsed) containers kept for reuse.
		/// </summary>
		public void RemoveAllDeactivatedContainers()
		{
			UIElementCollection children = this.InternalChildren;

			for (int i = children.Count - 1; i >= 0; i--)
			{
				UIElement child = children[i];

				if (child != null && child.Visibility == Visibility.Collapsed)
					this.RemoveInternalChildRange(i, 1);
			}
		}
	}
}
