namespace Infragistics.Controls.Description
{
	/// <summary>
	/// The platforms a description can be rendered on; the metadata names them w (WPF), wf (Windows Forms) and web.
	/// </summary>
	[DontObfuscate]
	public enum TypeDescriptionPlatform
	{
		WPF,
		WindowsForms,
		Web
	}
}
