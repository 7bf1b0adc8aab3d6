// Stand-in for the vendor's Infragistics.Windows.Resizing library (outside code): only the members part 005 calls.
using System.Windows;
using System.Windows.Input;
using Infragistics.Windows.Controls;

namespace Infragistics.Windows.Resizing
{
	#region IResizeHost

	/// <summary>
	/// A control whose items the user can resize with the mouse.
	/// </summary>
	public interface IResizeHost
	{
		/// <summary>The controller doing the resizing.</summary>
		ResizeController Controller { get; }

		/// <summary>The element resizing happens in.</summary>
		FrameworkElement RootElement { get; }

		/// <summary>Shows the bar that follows the mouse while resizing.</summary>
		void AddResizerBar(FrameworkElement resizerBar);

		/// <summary>True when the item can be resized along the axis.</summary>
		bool CanResize(FrameworkElement resizableItem, bool resizeInXAxis);

		/// <summary>Returns the element whose edges resize the item.</summary>
		FrameworkElement GetResizeAreaForItem(FrameworkElement resizableItem);

		/// <summary>Returns the cursor shown over the resize edge.</summary>
		Cursor GetResizeCursor(FrameworkElement resizableItem, bool resizeInXAxis, Cursor cursor);

		/// <summary>Fills in the limits of a resize.</summary>
		void InitializeResizeConstraints(FrameworkElement resizeArea, FrameworkElement resizableItem, ResizeConstraints constraints);

		/// <summary>Removes the resizer bar.</summary>
		void RemoveResizerBar(FrameworkElement resizerBar);

		/// <summary>Resizes the item by delta along the axis.</summary>
		void Resize(FrameworkElement resizableItem, bool resizeInXAxis, double delta);
	}

	#endregion //IResizeHost

	#region IAutoResizeHost

	/// <summary>
	/// A control that sizes an item to its content (double click on the resize edge).
	/// </summary>
	public interface IAutoResizeHost
	{
		/// <summary>Sizes the item to its content; false when nothing was done.</summary>
		bool PerformAutoSize(FrameworkElement resizableItem, bool resizeInXAxis);
	}

	#endregion //IAutoResizeHost

	#region IResizableElement

	/// <summary>
	/// An element that can be resized; its context tells the host what it stands for.
	/// </summary>
	public interface IResizableElement
	{
		/// <summary>The object the element stands for.</summary>
		object ResizeContext { get; }
	}

	#endregion //IResizableElement
}
