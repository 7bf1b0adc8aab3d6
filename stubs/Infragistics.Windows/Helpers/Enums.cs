// Stand-in for the vendor's Infragistics.Windows.Helpers library (outside code): the enumerations part 005 names.
namespace Infragistics.Windows.Helpers
{
	#region DataValueChangedScope

	/// <summary>
	/// Which records raise the data value changed notifications.
	/// </summary>
	public enum DataValueChangedScope
	{
		/// <summary>Resolved from the next level of settings.</summary>
		Default,

		/// <summary>Only the records in view.</summary>
		OnlyRecordsInView
	}

	#endregion //DataValueChangedScope

	#region NonSpecificNotificationBehavior

	/// <summary>
	/// What to do when a data item reports a change without naming the property.
	/// </summary>
	public enum NonSpecificNotificationBehavior
	{
		/// <summary>Resolved from the next level of settings.</summary>
		Default,

		/// <summary>Read the value again.</summary>
		RefreshValue
	}

	#endregion //NonSpecificNotificationBehavior

	#region ScrollType

	/// <summary>
	/// How a touch pan scrolls along an axis.
	/// </summary>
	public enum ScrollType
	{
		/// <summary>Scrolls by the panned distance.</summary>
		Normal,

		/// <summary>Scrolls by whole items, as the arrow keys do.</summary>
		MoveByArrow
	}

	#endregion //ScrollType

	#region TouchScrollMode

	/// <summary>
	/// The axes a touch pan may scroll.
	/// </summary>
	public enum TouchScrollMode
	{
		/// <summary>No panning.</summary>
		None,

		/// <summary>Horizontal panning.</summary>
		Horizontal,

		/// <summary>Vertical panning.</summary>
		Vertical,

		/// <summary>Panning both ways.</summary>
		Both
	}

	#endregion //TouchScrollMode

	#region TouchState

	/// <summary>
	/// State of a touch scroll helper (the callers name no member).
	/// </summary>
	public enum TouchState
	{
	}

	#endregion //TouchState
}
