/*
 * Registers a constructor and a property map for "CellStyleRequestedEventArgs". The static
 * dictionary is filled only while it is null, and each Register call adds the factory lambda and
 * the shared map under that key.
 */
using Infragistics.Controls.Description;
using System.Collections.Generic;
using System;	

namespace Infragistics.Controls.Description
{
	public class CellStyleRequestedEventArgsDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata (TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(context, _metadata);
			}

		}

	    internal static void FillMetadata(TypeDescriptionContext context,  Dictionary<string, string> metadata)
		{
			
			metadata["StyleKey"] = "String";
			metadata["ResolvedValueRef"] = "(w:ResolvedValue,wf:ResolvedValue)DataRef";
			metadata["RowNumber"] = "Number:int";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			// The lambda returns a new, empty CellStyleRequestedEventArgsDescription every time
			// the context invokes it.
			context.RegisterDescriptionConstructor("CellStyleRequestedEventArgs", () =>
			{
				return new CellStyleRequestedEventArgsDescription();
			});
			context.Register("CellStyleRequestedEventArgs", _metadata);
		}
	}
}
