// Stand-in for the vendor's Infragistics.Windows.Scrolling library (outside code): only the members part 005 calls.
using System;
using System.Collections.Generic;

namespace Infragistics.Windows.Scrolling
{
	#region IDeferredScrollPanel

	/// <summary>
	/// A panel that can show a scroll position only when the thumb is released.
	/// </summary>
	public interface IDeferredScrollPanel
	{
	}

	#endregion //IDeferredScrollPanel

	#region IDeferredScrollHost

	/// <summary>
	/// A control whose scrolling can be deferred.
	/// </summary>
	public interface IDeferredScrollHost
	{
		/// <summary>The panel that scrolls, or null.</summary>
		IDeferredScrollPanel ScrollPanel { get; }
	}

	#endregion //IDeferredScrollHost

	#region DeferredScrollService

	/// <summary>
	/// Keeps the control types that take part in deferred scrolling.
	/// </summary>
	public static class DeferredScrollService
	{
		private static readonly HashSet<Type> _hostTypes = new HashSet<Type>();

		/// <summary>
		/// Registers a type implementing IDeferredScrollHost.
		/// </summary>
		public static void RegisterDeferredScrollHost(Type hostType)
		{
			CoreUtilities.ValidateNotNull(hostType, "hostType");

			if (!typeof(IDeferredScrollHost).IsAssignableFrom(hostType))
				throw new ArgumentException("The type does not implement IDeferredScrollHost.", "hostType");

			lock (_hostTypes)
				_hostTypes.Add(hostType);
		}
	}

	#endregion //DeferredScrollService
}
