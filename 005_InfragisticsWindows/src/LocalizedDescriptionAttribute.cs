/*
 * A description attribute that replaces its stored resource key with the resource text the first
 * time Description is read, skipping the customizer.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

/// <summary>
/// Wrapper for DescriptionAttribute to provide resource based localization of its value
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
{
	/// <summary>
	/// Set before the lookup, so the replacement happens at most once per attribute instance.
	/// </summary>
	private bool loaded = false;

	/// <summary>
	/// Initializes a new instance of the <see cref="LocalizedDescriptionAttribute"/> class.
	/// </summary>
	/// <param name="description"></param>
	public LocalizedDescriptionAttribute(string description)
		: base(description)
	{ }

	/// <summary>
	/// Returns the localized description value from the resource bundle
	/// </summary>
	public override string Description
	{
		get
		{
			if (!this.loaded)
			{

				this.loaded = true;

				// base.Description still holds the key at this point; writing DescriptionValue
				// replaces it, and a missing key leaves an empty description.
				this.DescriptionValue = SR.GetUncustomizedString(null, base.Description);
			}
			return base.Description;
		}
	}
}
