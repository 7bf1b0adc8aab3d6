/*
 * Registers "TimeAxisInterval" with a factory for TimeAxisIntervalDescription and a map of its
 * three properties. The map is filled once into a static dictionary and takes no entries from a
 * parent.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	public class TimeAxisIntervalDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if(_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				TimeAxisIntervalDescriptionMetadata.FillMetadata(context, _metadata);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
			metadata["Range"] = "TimeSpan" ;
			metadata["Interval"] = "Number:double" ;
			// Unlike the plain "Number:double" for Interval, IntervalType uses the three-part
			// descriptor form that also appears for SortIndicatorStyle on text header cells.
			metadata["IntervalType"] = "ExportedType:string:TimeAxisIntervalType" ;
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TimeAxisInterval", () => { return new TimeAxisIntervalDescription(); });
			context.Register("TimeAxisInterval", _metadata);
		}
	}
}
