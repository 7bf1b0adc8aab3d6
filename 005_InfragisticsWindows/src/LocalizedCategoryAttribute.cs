/*
 * A category attribute whose display text comes from the resource tables. CategoryAttribute passes
 * the stored category key to GetLocalizedString, which looks up that key without asking the
 * customizer.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Infragistics.Shared;

/// <summary>
/// Wrapper for CategoryAttribute to provide resource based localization of its value
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
internal sealed class LocalizedCategoryAttribute : CategoryAttribute
{
	/// <summary>
	/// Initializes a new instance of the <see cref="LocalizedCategoryAttribute"/> class.
	/// </summary>
	/// <param name="category">Category name to display</param>
	public LocalizedCategoryAttribute(string category)
		: base( category )
	{}

	/// <summary>
	/// Gets the localized string.
	/// </summary>
	/// <param name="value">Value to localize</param>
	/// <returns>Localized value</returns>
	protected override string GetLocalizedString(string value)
	{
		// An unknown key gives an empty string, not null, so the key text itself is not kept.
		return SR.GetUncustomizedString(null, value);
	}
}
