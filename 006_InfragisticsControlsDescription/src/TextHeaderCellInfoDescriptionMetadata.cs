/*
 * Builds the "TextHeaderCellInfo" property map by chaining through TextCellInfo, and so through
 * CellInfo, then adds IsFilterUIVisible and SortIndicatorStyle. Register adds the factory and the
 * map.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	public class TextHeaderCellInfoDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if(_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				TextHeaderCellInfoDescriptionMetadata.FillMetadata(context, _metadata);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
			TextCellInfoDescriptionMetadata.FillMetadata(context, metadata);
			metadata["IsFilterUIVisible"] = "Boolean" ;
			// Uses the same three-part descriptor form as IntervalType on
			// TimeAxisIntervalDescription, here naming SortIndicatorStyle.
			metadata["SortIndicatorStyle"] = "ExportedType:string:SortIndicatorStyle" ;
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TextHeaderCellInfo", () => { return new TextHeaderCellInfoDescription(); });
			context.Register("TextHeaderCellInfo", _metadata);
		}
	}
}
