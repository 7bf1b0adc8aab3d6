/*
 * Builds the "TemplateSectionHeader" property map from the SectionHeader entries plus
 * CellUpdatingRef. It registers that map and a factory, and on the first build it also registers
 * the matching update event-args type.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	public class TemplateSectionHeaderDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if(_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				TemplateSectionHeaderDescriptionMetadata.FillMetadata(context, _metadata);
				// Inside the null check, so the event-args type is registered only once, with
				// whichever context is passed first.
				TemplateSectionHeaderCellUpdatingEventArgsDescriptionMetadata.Register(context);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
			SectionHeaderDescriptionMetadata.FillMetadata(context, metadata);
			metadata["CellUpdatingRef"] = "EventRef::cellUpdating" ;
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TemplateSectionHeader", () => { return new TemplateSectionHeaderDescription(); });
			context.Register("TemplateSectionHeader", _metadata);
		}
	}
}
