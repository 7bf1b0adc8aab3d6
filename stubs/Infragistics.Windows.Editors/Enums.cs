// Stand-in for the vendor's Infragistics.Windows.Editors library (outside code): the editor settings part 005 names.
// Members are only those the callers name; where they name none the enumeration is empty.
using System;

namespace Infragistics.Windows.Editors
{
	/// <summary>How a date editor completes a partly typed date.</summary>
	public enum AutoFillDate
	{
	}

	/// <summary>What a combo editor shows for its value.</summary>
	public enum DisplayValueSource
	{
	}

	/// <summary>When a drop-down editor shows its drop-down button.</summary>
	public enum DropDownButtonDisplayMode
	{
	}

	/// <summary>How a date editor shows eras.</summary>
	public enum EraDisplayMode
	{
	}

	/// <summary>What an editor does with a value it cannot accept when its edit mode ends.</summary>
	public enum InvalidValueBehavior
	{
		/// <summary>Not set: the editor keeps the value and stays in edit mode.</summary>
		Default,
		/// <summary>The editor goes back to the value it started with and leaves edit mode.</summary>
		RevertValue
	}

	/// <summary>Tab key behaviour between the sections of a masked editor.</summary>
	public enum MaskedEditTabNavigation
	{
	}

	/// <summary>Which characters of a mask (literals, prompts) a masked text includes.</summary>
	public enum MaskMode
	{
	}

	/// <summary>What select-all selects in a masked editor.</summary>
	public enum MaskSelectAllBehavior
	{
	}

	/// <summary>How the user may resize a drop-down.</summary>
	public enum PopupResizeMode
	{
	}

	/// <summary>When a masked editor shows its spin buttons.</summary>
	public enum SpinButtonDisplayMode
	{
	}

	/// <summary>Which checks a value constraint makes.</summary>
	[Flags]
	public enum ValueConstraintFlags
	{
		/// <summary>Every check.</summary>
		All = -1
	}
}
