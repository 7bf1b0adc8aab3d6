/*
 * Builds the SectionHeaderCellInfo property table once, starting from the CellInfoDescription
 * entries and adding one entry for each of the cell info's three properties. It then registers the
 * table together with a constructor for SectionHeaderCellInfoDescription.
 */
using System.Collections.Generic;
using System;

namespace Infragistics.Controls.Description
{
   public class SectionHeaderCellInfoDescriptionMetadata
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
         CellInfoDescriptionMetadata.FillMetadata(context, metadata);
           metadata["ResolvedText"] = "String";
           metadata["ResolvedSummaryText"] = "String";
           // SectionHeaderDescriptionMetadata uses this same descriptor for its SummaryDisplayMode
           // key, and both description classes store the value as a string.
           metadata["SummaryDisplayMode"] = "ExportedType:string:GroupSummaryDisplayMode";
      }

      public static void Register(TypeDescriptionContext context)
      {
         EnsureMetadata(context);

         context.RegisterDescriptionConstructor("SectionHeaderCellInfo", () => { return new SectionHeaderCellInfoDescription(); });
         context.Register("SectionHeaderCellInfo", _metadata);
      }
   }
}
