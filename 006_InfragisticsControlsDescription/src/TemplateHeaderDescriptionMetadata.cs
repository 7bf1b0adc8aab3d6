/*
 * Builds the "TemplateHeader" property map from the Header entries plus CellUpdatingRef, then
 * registers a TemplateHeaderDescription factory and that map. The first build of the map also
 * registers TemplateHeaderCellUpdatingEventArgs, so callers do not need to register that type on
 * their own.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	public class TemplateHeaderDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if(_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				TemplateHeaderDescriptionMetadata.FillMetadata(context, _metadata);
				// Runs only when the map is first built; a later Register with another context
				// does not repeat it.
				TemplateHeaderCellUpdatingEventArgsDescriptionMetadata.Register(context);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
			HeaderDescriptionMetadata.FillMetadata(context, metadata);
			metadata["CellUpdatingRef"] = "EventRef::cellUpdating" ;
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TemplateHeader", () => { return new TemplateHeaderDescription(); });
			context.Register("TemplateHeader", _metadata);
		}
	}
}
