/*
 * Registers "TimeAxisBreak" with a TimeAxisBreakDescription factory and a map of its three own
 * properties. FillMetadata chains to no parent map, so Start, End and Interval are the only keys.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	public class TimeAxisBreakDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// Built on first use and then shared by every later Register call.
			if(_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				TimeAxisBreakDescriptionMetadata.FillMetadata(context, _metadata);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
			metadata["Start"] = "Date" ;
			metadata["End"] = "Date" ;
			metadata["Interval"] = "TimeSpan" ;
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TimeAxisBreak", () => { return new TimeAxisBreakDescription(); });
			context.Register("TimeAxisBreak", _metadata);
		}
	}
}
