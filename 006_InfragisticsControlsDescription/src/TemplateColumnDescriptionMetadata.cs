/*
 * Builds the "TemplateColumn" property map from the Column entries plus CellUpdatingRef, then
 * registers the map together with a factory. Building the map for the first time also registers
 * the TemplateCellUpdatingEventArgs description, so one Register call sets up both types.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	public class TemplateColumnDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if(_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				TemplateColumnDescriptionMetadata.FillMetadata(context, _metadata);
				// Because this call sits inside the null check, the event-args type is registered
				// only with the first context that reaches this point.
				TemplateCellUpdatingEventArgsDescriptionMetadata.Register(context);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
			ColumnDescriptionMetadata.FillMetadata(context, metadata);
			metadata["CellUpdatingRef"] = "EventRef::cellUpdating" ;
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TemplateColumn", () => { return new TemplateColumnDescription(); });
			context.Register("TemplateColumn", _metadata);
		}
	}
}
