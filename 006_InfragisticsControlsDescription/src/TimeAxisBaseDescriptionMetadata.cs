/*
 * Builds the "TimeAxisBase" property map from the CategoryAxisBase entries plus six time-axis
 * keys. It registers only the map, with no constructor, which fits TimeAxisBaseDescription being
 * abstract.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	public class TimeAxisBaseDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if(_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				TimeAxisBaseDescriptionMetadata.FillMetadata(context, _metadata);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
			// The parent keys go in first, so the six entries written below replace any parent
			// entries of the same name.
			CategoryAxisBaseDescriptionMetadata.FillMetadata(context, metadata);
			metadata["DateTimeMemberPath"] = "String" ;
			metadata["IsDataPreSorted"] = "Boolean" ;
			metadata["ActualMinimumValue"] = "Date" ;
			metadata["ActualMaximumValue"] = "Date" ;
			metadata["MinimumValue"] = "Date" ;
			metadata["MaximumValue"] = "Date" ;
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.Register("TimeAxisBase", _metadata);
		}
	}
}
