/*
 * Registers "TemplateCellUpdatingEventArgs" with a context as a description factory and a property
 * map that stays empty, because FillMetadata adds nothing. Besides direct calls, this Register
 * runs the first time TemplateColumnDescriptionMetadata builds its own map.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	public class TemplateCellUpdatingEventArgsDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// The static map is created once; a second context gets the same instance without a
			// refill.
			if(_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				TemplateCellUpdatingEventArgsDescriptionMetadata.FillMetadata(context, _metadata);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
		
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TemplateCellUpdatingEventArgs", () => { return new TemplateCellUpdatingEventArgsDescription(); });
			context.Register("TemplateCellUpdatingEventArgs", _metadata);
		}
	}
}
