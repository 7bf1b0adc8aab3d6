/*
 * Builds the SectionHeader property table once from the DefinitionBaseDescription entries, plus
 * one entry for each property SectionHeaderDescription declares. It registers the table with a
 * constructor that returns a new SectionHeaderDescription. Each key string must equal the name the
 * matching setter passes to MarkDirty.
 */
using System.Collections.Generic;
using System;

namespace Infragistics.Controls.Description
{
   public class SectionHeaderDescriptionMetadata
   {
      private static Dictionary<string, string> _metadata;

      private static void EnsureMetadata(TypeDescriptionContext context)
      {
         if (_metadata == null)
         {
            _metadata = new Dictionary<string, string>();
            FillMetadata(context, _metadata);
         }

      }

      internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
      {
         DefinitionBaseDescriptionMetadata.FillMetadata(context, metadata);
           metadata["SelectedBackground"] = "Brush";
           metadata["ActualSelectedBackground"] = "Brush";
           // The four paddings share the Number:int descriptor, matching their int fields.
           metadata["PaddingLeft"] = "Number:int";
           metadata["PaddingTop"] = "Number:int";
           metadata["PaddingRight"] = "Number:int";
           metadata["PaddingBottom"] = "Number:int";
           metadata["IsCollapsable"] = "Boolean";
           metadata["SummaryDisplayMode"] = "ExportedType:string:GroupSummaryDisplayMode";
      }

      public static void Register(TypeDescriptionContext context)
      {
         EnsureMetadata(context);

         // The constructor and the table are registered under the same name, SectionHeader.
         context.RegisterDescriptionConstructor("SectionHeader", () => { return new SectionHeaderDescription(); });
         context.Register("SectionHeader", _metadata);
      }
   }
}
