namespace Infragistics.Controls.Description
{
	/// <summary>
	/// The kinds of value a described property can hold; the first part of a metadata string.
	/// </summary>
	[DontObfuscate]
	public enum TypeDescriptionWellKnownType
	{
		Unknown,
		Void,
		String,
		Boolean,
		Number,
		Date,
		TimeSpan,
		Brush,
		Color,
		BrushCollection,
		ColorCollection,
		Point,
		Size,
		Rect,
		Array,
		Collection,
		IList,
		ExportedType,
		DataRef,
		EventRef,
		MethodRef,
		DataTemplate
	}
}
