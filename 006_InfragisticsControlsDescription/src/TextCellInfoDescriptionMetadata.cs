/*
 * Builds the "TextCellInfo" property map from the CellInfo entries plus TextValue, then registers
 * it with a TextCellInfoDescription factory. TextHeaderCellInfoDescriptionMetadata chains to this
 * FillMetadata.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.ComponentModel;
namespace Infragistics.Controls.Description
{
	public class TextCellInfoDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if(_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				TextCellInfoDescriptionMetadata.FillMetadata(context, _metadata);
			}
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
			// Parent keys are written first, so TextValue would overwrite a same-named parent
			// entry.
			CellInfoDescriptionMetadata.FillMetadata(context, metadata);
			metadata["TextValue"] = "String" ;
		}
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TextCellInfo", () => { return new TextCellInfoDescription(); });
			context.Register("TextCellInfo", _metadata);
		}
	}
}
