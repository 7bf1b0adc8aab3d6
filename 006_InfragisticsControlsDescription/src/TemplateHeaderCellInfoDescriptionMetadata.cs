/*
 * Builds the "TemplateHeaderCellInfo" property map by chaining to
 * TemplateCellInfoDescriptionMetadata.FillMetadata, which in turn pulls in the CellInfo entries.
 * It then adds IsFilterUIVisible as "Boolean"; Register adds the factory and the finished map.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	public class TemplateHeaderCellInfoDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if(_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				TemplateHeaderCellInfoDescriptionMetadata.FillMetadata(context, _metadata);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
			// Entries are written in chain order, CellInfo first, then ValueRef, then this type's
			// flag, so each level can overwrite a key set by the one before.
			TemplateCellInfoDescriptionMetadata.FillMetadata(context, metadata);
			metadata["IsFilterUIVisible"] = "Boolean" ;
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TemplateHeaderCellInfo", () => { return new TemplateHeaderCellInfoDescription(); });
			context.Register("TemplateHeaderCellInfo", _metadata);
		}
	}
}
