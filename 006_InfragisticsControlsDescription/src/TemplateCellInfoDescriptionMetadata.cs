/*
 * Builds the "TemplateCellInfo" property map by copying the CellInfo entries and adding ValueRef,
 * then registers a TemplateCellInfoDescription factory and that map with the context.
 * TemplateHeaderCellInfoDescriptionMetadata calls this FillMetadata to inherit these entries.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	public class TemplateCellInfoDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if(_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				TemplateCellInfoDescriptionMetadata.FillMetadata(context, _metadata);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
			// Parent entries go in first, so any key this type writes afterwards replaces a parent
			// value of the same name.
			CellInfoDescriptionMetadata.FillMetadata(context, metadata);
			metadata["ValueRef"] = "(w:Value,wf:Value)DataRef" ;
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TemplateCellInfo", () => { return new TemplateCellInfoDescription(); });
			context.Register("TemplateCellInfo", _metadata);
		}
	}
}
