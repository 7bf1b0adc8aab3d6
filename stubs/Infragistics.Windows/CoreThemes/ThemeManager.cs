// Stand-in for the vendor's Infragistics.Themes library (outside code): only the members part 005 calls.
using System;
using System.Collections.Generic;

namespace Infragistics.Themes
{
	/// <summary>
	/// Keeps the control types that take part in theming.
	/// </summary>
	public static class ThemeManager
	{
		private static readonly HashSet<Type> s_registeredControls = new HashSet<Type>();

		/// <summary>
		/// Registers the control type for theming; registering it again has no effect.
		/// </summary>
		public static void RegisterControl( Type controlType )
		{
			CoreUtilities.ValidateNotNull( controlType, "controlType" );

			lock ( s_registeredControls )
				s_registeredControls.Add( controlType );
		}
	}
}
