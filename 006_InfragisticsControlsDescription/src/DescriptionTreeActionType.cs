namespace Infragistics.Controls.Description
{
	/// <summary>
	/// The kinds of change that turn one description tree into another.
	/// </summary>
	internal enum DescriptionTreeActionType
	{
		InsertItem,
		RemoveItem,
		ReplaceItem,
		ClearItems,
		UpdateProperty,
		ResetProperty
	}
}
