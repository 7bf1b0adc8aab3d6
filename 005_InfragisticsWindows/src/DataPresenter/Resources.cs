using Infragistics.Shared;

namespace Infragistics.Windows.DataPresenter
{
	#region Resources class
	/// <summary>
	/// The data presenter's access to this assembly's string table (Infragistics.Windows.strings) through SR.
	/// </summary>
	internal static class Resources
	{
		#region GetDynamicResourceString
		/// <summary>
		/// Returns the dynamic string for the named resource in the current UI culture; its Value follows
		/// any customized text for that name.
		/// </summary>
		/// <param name="name">The resource name.</param>
		internal static DynamicResourceString GetDynamicResourceString(string name)
		{
			return SR.GetDynamicResourceString(name, null, null);
		}
		#endregion //GetDynamicResourceString
	}
	#endregion //Resources class
}
