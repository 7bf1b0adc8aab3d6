/*
 * Builds the map for "ChaikinOscillatorIndicator" by first copying in the base indicator's entries
 * and then adding the two period keys. It registers that map together with a constructor for the
 * description.
 */
using Infragistics.Controls.Description;
using System.Collections.Generic;

namespace Infragistics.Controls.Description
{
	public class ChaikinOscillatorIndicatorDescriptionMetadata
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
			
			// Called first so the two entries below are written last. Because the indexer
			// overwrites, any same-named key from the base fill is replaced by the value below.
			StrategyBasedIndicatorDescriptionMetadata.FillMetadata(context, metadata);
			metadata["ShortPeriod"] = "Number:int";
			metadata["LongPeriod"] = "Number:int";
		}

		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ChaikinOscillatorIndicator", () =>
			{
				return new ChaikinOscillatorIndicatorDescription();
			});
			context.Register("ChaikinOscillatorIndicator", _metadata);
		}
	}
}
