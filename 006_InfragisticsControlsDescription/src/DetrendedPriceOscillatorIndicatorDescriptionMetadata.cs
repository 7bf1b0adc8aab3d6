/*
 * Registers DetrendedPriceOscillatorIndicatorDescription with a TypeDescriptionContext. The first
 * Register call builds a static table by copying in the StrategyBasedIndicatorDescription entries
 * and adding Period. Register then adds a factory that creates a fresh description on each call,
 * along with the table, under "DetrendedPriceOscillatorIndicator".
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace Infragistics.Controls.Description
{
    public class DetrendedPriceOscillatorIndicatorDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(context, _metadata);
            }
        }
        
        internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
        {   
            // Base entries go in first, so Period, added after, would replace a same-named base
            // entry.
            StrategyBasedIndicatorDescriptionMetadata.FillMetadata(context, metadata);
            metadata["Period"] = "Number:int";
        }

        public static void Register(TypeDescriptionContext context)
        {
			EnsureMetadata(context);
            context.RegisterDescriptionConstructor("DetrendedPriceOscillatorIndicator", new Func<object>(() => new DetrendedPriceOscillatorIndicatorDescription()));
            context.Register("DetrendedPriceOscillatorIndicator", _metadata);
        }
    }
}
