/*
 * Loads localized strings and objects from the assembly's embedded resource tables, and lets a
 * shared customizer override strings first. SR is a singleton that is built lazily and holds one
 * ResourceManager per non-empty base name. Its static GetString overloads all go through
 * GetStringHelper, which asks the customizer, then falls back to the resource managers in order,
 * then formats with any arguments. GetDynamicResourceString caches one
 * InternalDynamicResourceString per culture, name and argument set. That object reads its text
 * back through SR.GetString, so customized strings apply to it too.
 */
using System;
using System.Globalization;
using Infragistics.Shared;


/// <summary>
/// A dynamic string tied to the shared customizer, whose text is resolved through the customizable
/// SR lookup.
/// </summary>
internal sealed class InternalDynamicResourceString : DynamicResourceString
{
    internal InternalDynamicResourceString(ResourceCustomizer customizer, CultureInfo cultureInfo, string resourceName, object[] args)
        : base(customizer, cultureInfo, resourceName, args)
    {
    }

    protected override string GetStringFromResource(string resourceName, CultureInfo culture)
    {
        // Passes no arguments, so no formatting happens at this step, and a customized value for
        // the name takes precedence over the resource table.
        return SR.GetString(culture, resourceName);
    }
}

internal static class ResourceCustomizerLocator
{
    /// <summary>
    /// One customizer instance shared by SR's customizable lookups and by every dynamic string
    /// created in GetDynamicResourceString.
    /// </summary>
    internal static readonly ResourceCustomizer Customizer = new ResourceCustomizer();
}

internal sealed class SR
{
    /// <summary>
    /// Created by GetLoader on first use and then reused for every later lookup.
    /// </summary>
    static SR loader = null;

 	private System.Resources.ResourceManager[] resources;
	
	private SR()
	{
    	// A semicolon-separated list of base names; with the single name here the split yields one
    	// entry, so exactly one ResourceManager is created.
    	string assemblyNames = "Infragistics.Windows.strings";
    	string[] names = assemblyNames.Split(';');
		
		// The first pass counts non-empty names so the array is sized exactly. Empty entries, such
		// as one left by a trailing semicolon, are skipped in both passes, which keeps idx in step
		// with that count.
		int resourceCount = 0;
		foreach (string s in names)
		{
			if (s != null && s.Length > 0)
				resourceCount++;
		}

        this.resources = new System.Resources.ResourceManager[resourceCount];

		// Resources are looked up in the assembly that defines SR.
		System.Reflection.Assembly thisAssembly = this.GetType().Assembly;
		int idx = 0;
		foreach(string s in names)
		{
			if (s != null && s.Length > 0)
				this.resources[idx++] = new System.Resources.ResourceManager(s, thisAssembly);
		}
	}

    /// <summary>
    /// Per-thread cache: each thread starts with a null dictionary, so the same name, culture and
    /// arguments give back the same instance only within one thread.
    /// </summary>
    [ThreadStatic]
    private static System.Collections.Generic.Dictionary<DynamicResourceString.ID, DynamicResourceString> _dynamicResourceStrings;

    public static DynamicResourceString GetDynamicResourceString(string name, object[] args, System.Globalization.CultureInfo culture)
    {
        lock (typeof(SR))
        {
            DynamicResourceString.ID id = new DynamicResourceString.ID(culture, name, args);

            DynamicResourceString dynamicResourceString = null;

            // On a thread's first call the dictionary is created and the lookup is skipped, since
            // the new dictionary is empty.
            if (_dynamicResourceStrings == null)
                _dynamicResourceStrings = new System.Collections.Generic.Dictionary<DynamicResourceString.ID, DynamicResourceString>();
            else
                _dynamicResourceStrings.TryGetValue(id, out dynamicResourceString);

            // On a cache miss, a new dynamic string is built and stored under the id, so later
            // calls with an equal id return this instance.
            if (dynamicResourceString == null)
            {
                dynamicResourceString = new InternalDynamicResourceString(ResourceCustomizerLocator.Customizer, culture, name, args);
                _dynamicResourceStrings.Add(id, dynamicResourceString);
            }
            return dynamicResourceString;
        }
    }

	private static SR GetLoader()
	{
		// Checked again inside the lock so that two threads passing the first test together still
		// create only one loader.
		if (SR.loader == null)
		{
			System.Type type = typeof(SR);
			System.Threading.Monitor.Enter(type);
			try
			{
				if (SR.loader == null)
				{
			  		SR.loader = new SR();
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(type);
			}
		}
		return SR.loader;
	}
	
	public static string GetString(string name)
	{
		return GetString(null, name);
	}
	
	public static string GetString(string name, params object[] args)
	{
		return GetString((System.Globalization.CultureInfo)null, name, args);
	}

	public static string GetString(System.Globalization.CultureInfo culture, string name)
	{
		return GetString(culture, name, null);
	}

	public static string GetString(System.Globalization.CultureInfo culture, string name, params object[] args)
	{
		return GetStringHelper(true, culture, name, args);
	}

	/// <summary>
	/// allowCustomizedStrings decides whether the customizer is asked first; the uncustomized
	/// overloads pass false, so they always read the resource tables.
	/// </summary>
	private static string GetStringHelper(bool allowCustomizedStrings, System.Globalization.CultureInfo culture, string name, params object[] args)
	{
        string s = null;

        if (allowCustomizedStrings)
        {
            s = ResourceCustomizerLocator.Customizer.GetCustomizedString(name);
        }

        // only load the resource strings if not found in the customizer
        if (s == null)
        {
			SR sys = SR.GetLoader();
			if (sys == null)
				return String.Empty;

			// A null culture makes each ResourceManager use the current UI culture.
			s = sys.GetString(name, culture);

			// A missing name gives an empty string rather than null, which also keeps the Length
			// test below from failing.
			if (s == null)
				s = String.Empty;
        }

        // Formatting runs only when arguments were given and the text has more than two
        // characters, the smallest size a placeholder such as "{0}" needs; for example, "Row {0}"
        // with args {5} becomes "Row 5".
        if (args != null && args.Length != 0 && s.Length > 2)
        {
            try
            {
                // A null provider formats with the current culture. A malformed pattern or too few
                // arguments throws FormatException, which is caught, so the unformatted text is
                // returned.
                s = string.Format(null, s, args);
            }
            catch (Exception) { }
        }

		return s;
	}

	/// <summary>
	/// Asks each ResourceManager in array order and returns the first non-null result, so earlier
	/// base names take precedence.
	/// </summary>
	private string GetString(string name, System.Globalization.CultureInfo culture)
	{
		foreach(System.Resources.ResourceManager rm in this.resources)
		{
			string rc = rm.GetString(name, culture);
			if (rc != null)
				return rc;
		}
		return null;
	}

	public static string GetUncustomizedString(string name)
	{
		return GetUncustomizedString(null, name);
	}

	public static string GetUncustomizedString(string name, params object[] args)
	{
		return GetUncustomizedString((System.Globalization.CultureInfo)null, name, args);
	}

	public static string GetUncustomizedString(System.Globalization.CultureInfo culture, string name)
	{
		return GetUncustomizedString(culture, name, null);
	}

	public static string GetUncustomizedString(System.Globalization.CultureInfo culture, string name, params object[] args)
	{
		return GetStringHelper(false, culture, name, args);
	}

	public static object GetObject(string name)
	{
		return GetObject(null, name);
	}

	/// <summary>
	/// Objects skip the customizer entirely and come only from the resource tables; an unknown name
	/// gives null.
	/// </summary>
	public static object GetObject(System.Globalization.CultureInfo culture, string name)
	{
		SR sys = SR.GetLoader();
		if (sys == null)
			return null;
			
		return sys.GetObject(name, culture);
	}

	private object GetObject(string name, System.Globalization.CultureInfo culture)
	{
		foreach(System.Resources.ResourceManager rm in this.resources)
		{
            object rc = rm.GetObject(name, culture);
            if (rc != null)
				return rc;
		}
		return null;
	}
}
