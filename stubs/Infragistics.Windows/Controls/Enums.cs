// Stand-in for the vendor's shared WPF library, namespace Infragistics.Windows.Controls (outside code): only the members part 005 calls.
namespace Infragistics.Windows.Controls
{
	/// <summary>How an items control generates its item containers.</summary>
	public enum ItemContainerGenerationMode
	{
		/// <summary>Containers scrolled out of view are reused.</summary>
		Recycle,
	}

	/// <summary>How several conditions combine.</summary>
	public enum LogicalOperator
	{
		/// <summary>All conditions must hold.</summary>
		And,
	}

	/// <summary>The arrangement of a panel's items, as navigation sees it.</summary>
	public enum PanelLayoutStyle
	{
		/// <summary>The panel decides.</summary>
		Custom,
		/// <summary>Records are laid out left to right.</summary>
		GridViewHorizontal,
		/// <summary>Records are laid out top to bottom.</summary>
		GridViewVertical,
	}

	/// <summary>A page-wise scroll of a panel.</summary>
	public enum PanelNavigationScrollType
	{
		/// <summary>One page up.</summary>
		PageAbove,
		/// <summary>One page down.</summary>
		PageBelow,
		/// <summary>One page left.</summary>
		PageLeft,
		/// <summary>One page right.</summary>
		PageRight,
	}

	/// <summary>When a resized item takes its new size.</summary>
	public enum ResizingMode
	{
		/// <summary>Not set: the owner's setting applies.</summary>
		Default,
		/// <summary>When the drag ends.</summary>
		Deferred,
		/// <summary>While dragging.</summary>
		Immediate,
	}

	/// <summary>The direction of an automatic scroll.</summary>
	public enum ScrollDirection
	{
		/// <summary>Towards the start.</summary>
		Decrement,
		/// <summary>Towards the end.</summary>
		Increment,
	}

	/// <summary>The speed of an automatic scroll, slowest first.</summary>
	public enum ScrollSpeed
	{
		/// <summary>Slowest.</summary>
		Slowest,
		/// <summary>Slower.</summary>
		Slower,
		/// <summary>Slow.</summary>
		Slow,
		/// <summary>Medium.</summary>
		Medium,
		/// <summary>Fast.</summary>
		Fast,
		/// <summary>Faster.</summary>
		Faster,
		/// <summary>Fastest.</summary>
		Fastest,
	}

	/// <summary>How items are selected.</summary>
	public enum SelectionType
	{
		/// <summary>Not set: the owner's setting applies.</summary>
		Default,
		/// <summary>Nothing is selected.</summary>
		None,
		/// <summary>One item at a time.</summary>
		Single,
		/// <summary>Several items, with shift and ctrl.</summary>
		Extended,
	}

	/// <summary>The sort state of a field.</summary>
	public enum SortStatus
	{
		/// <summary>Not sorted.</summary>
		NotSorted,
		/// <summary>Sorted ascending.</summary>
		Ascending,
		/// <summary>Sorted descending.</summary>
		Descending,
		/// <summary>The sort was removed.</summary>
		Unsorted,
	}

	/// <summary>Where a tool window first appears.</summary>
	public enum ToolWindowStartupLocation
	{
		/// <summary>Centered over its owner.</summary>
		CenterOwner,
	}
}
