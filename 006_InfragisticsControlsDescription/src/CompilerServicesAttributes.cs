global using System.Runtime.CompilerServices;

using System;

namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// Gives the name a member has on the client (script) side.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class ClientNameAttribute : Attribute
	{
		public ClientNameAttribute(string name)
		{
			this.Name = name;
		}

		public string Name { get; private set; }
	}

	/// <summary>
	/// Marks a member that maps straight onto a property of the native control.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class NativePropertyAttribute : Attribute
	{
	}

	/// <summary>
	/// Marks a member whose name must be kept as it is.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class DontObfuscateAttribute : Attribute
	{
	}

	/// <summary>
	/// Marks a member that must stay visible.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public class DontHideAttribute : Attribute
	{
	}

	/// <summary>
	/// Names the script module and the export a type comes from on the client side.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class TSImportModuleAttribute : Attribute
	{
		public TSImportModuleAttribute(string module, string name)
		{
			this.Module = module;
			this.Name = name;
		}

		public string Module { get; private set; }

		public string Name { get; private set; }
	}
}

// namespaces the sources name in using directives only
namespace Infragistics.Collections
{
}

namespace Infragistics.Controls.Charts
{
}

namespace Infragistics.Controls.Gauges
{
}

namespace Infragistics.Controls.Maps
{
}
