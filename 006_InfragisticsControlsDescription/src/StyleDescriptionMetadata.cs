/*
 * Registers the "Style" type with a TypeDescriptionContext as a factory that builds a
 * StyleDescription and a property map. The map is built once into a static dictionary and stays
 * empty, because FillMetadata adds nothing.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	public class StyleDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// Only the first call creates and fills the dictionary; later calls, even with another
			// context, reuse it unchanged.
			if(_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				StyleDescriptionMetadata.FillMetadata(context, _metadata);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
		
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("Style", () => { return new StyleDescription(); });
			context.Register("Style", _metadata);
		}
	}
}
