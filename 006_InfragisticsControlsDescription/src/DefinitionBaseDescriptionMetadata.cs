/*
 * Supplies the property-type table that describes DefinitionBaseDescription to a
 * TypeDescriptionContext. Register builds a single static dictionary on first use via
 * EnsureMetadata, fills it with FillMetadata, and hands it to the context under the
 * "DefinitionBase" key. The first build also registers the metadata of two event-args description
 * types. FillMetadata is internal and static, so other metadata classes in the assembly can call
 * it.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace Infragistics.Controls.Description
{
    public class DefinitionBaseDescriptionMetadata
    {
        /// <summary>
        /// Null until the first Register call, then built once and reused by every later call.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(context, _metadata);
                // These two registrations sit inside the null check, so they run only with the
                // first context passed in; a later Register call with another context registers
                // DefinitionBase there but skips them.
                DataBindingEventArgsDescriptionMetadata.Register( context );
                CellStyleRequestedEventArgsDescriptionMetadata.Register( context );
            }
        }
        
        internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
        {   
            // Values are type descriptors keyed by the exact names DefinitionBaseDescription
            // passes to MarkDirty; indexer assignment overwrites, so a repeated key keeps its last
            // value.
            metadata["Background"] = "Brush";
            metadata["Border"] = "Brush";
            metadata["ActivationBorder"] = "Brush";
            metadata["ActualBorder"] = "Brush";
            metadata["BorderLeftWidth"] = "Number:int";
            metadata["BorderTopWidth"] = "Number:int";
            metadata["BorderRightWidth"] = "Number:int";
            metadata["BorderBottomWidth"] = "Number:int";
            metadata["ActivationBorderLeftWidth"] = "Number:int";
            metadata["ActivationBorderTopWidth"] = "Number:int";
            metadata["ActivationBorderRightWidth"] = "Number:int";
            metadata["ActivationBorderBottomWidth"] = "Number:int";
            metadata["ActualBackground"] = "Brush";
            metadata["ActualActivationBorder"] = "Brush";
            metadata["StickyRowBackground"] = "Brush";
            metadata["ActualStickyRowBackground"] = "Brush";
            metadata["PinnedRowBackground"] = "Brush";
            metadata["ActualPinnedRowBackground"] = "Brush";
            metadata["LastStickyRowBackground"] = "Brush";
            metadata["ActualLastStickyRowBackground"] = "Brush";
            metadata["ContentOpacity"] = "Number:double";
            metadata["HorizontalAlignment"] = "ExportedType:string:CellContentHorizontalAlignment";
            metadata["VerticalAlignment"] = "ExportedType:string:CellContentVerticalAlignment";
            metadata["LineBreakMode"] = "ExportedType:string:TextCellLineBreakMode";
            metadata["ActualLineBreakMode"] = "ExportedType:string:TextCellLineBreakMode";
            metadata["TextColor"] = "Brush";
            metadata["ActualTextColor"] = "Brush";
            metadata["PinnedRowOpacity"] = "Number:double";
            metadata["ActualPinnedRowOpacity"] = "Number:double";
            // The four font entries differ from the rest: each begins with a parenthesized,
            // comma-separated list of tag:name items, some with a /transform suffix, before the
            // base type.
            metadata["FontFamily"] = "(w:FontFamily/FontFamilyTransform,wf:FontFamily,web:textStyle/FontFamilyTransform)String";
            metadata["FontSize"] = "(w:FontSize,wf:FontSize,web:textStyle/FontSizeTransform)Number:double";
            metadata["FontStyle"] = "(w:FontStyle/FontStyleTransform,wf:FontFamily/FontStyleTransform,web:textStyle/FontStyleTransform)String";
            metadata["FontWeight"] = "(w:FontWeight/FontWeightTransform,wf:FontFamily/FontWeightTransform,web:textStyle/FontWeightTransform)String";
            // Event references use the EventRef:: form with the camel-cased event name after the
            // double colon.
            metadata["DataBindingRef"] = "EventRef::dataBinding";
            metadata["DataBoundRef"] = "EventRef::dataBound";
            metadata["CellStyleKeyRequestedRef"] = "EventRef::cellStyleKeyRequested";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // No description constructor is registered here, unlike in
            // DetrendedPriceOscillatorIndicatorDescriptionMetadata, which fits
            // DefinitionBaseDescription being abstract.
            context.Register("DefinitionBase", _metadata);
        }
    }
}
