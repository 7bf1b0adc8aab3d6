/*
 * Registers "TemplateHeaderCellUpdatingEventArgs" with a factory and a property map that
 * FillMetadata leaves empty. The map is a static dictionary created on the first call.
 * TemplateHeaderDescriptionMetadata also triggers this registration.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	public class TemplateHeaderCellUpdatingEventArgsDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// Later calls skip creation, so every context registered after the first receives the
			// same empty instance.
			if(_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				TemplateHeaderCellUpdatingEventArgsDescriptionMetadata.FillMetadata(context, _metadata);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
		
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TemplateHeaderCellUpdatingEventArgs", () => { return new TemplateHeaderCellUpdatingEventArgsDescription(); });
			context.Register("TemplateHeaderCellUpdatingEventArgs", _metadata);
		}
	}
}
