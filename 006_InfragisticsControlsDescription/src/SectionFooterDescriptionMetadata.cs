/*
 * Registers SectionFooter with a TypeDescriptionContext as two things: a constructor that returns
 * a new SectionFooterDescription, and a property table. The table is built from the
 * DefinitionBaseDescription entries alone, because FillMetadata adds no keys of its own. The
 * static table is filled on the first Register call and reused after that.
 */
using System.Collections.Generic;

namespace Infragistics.Controls.Description
{
   public class SectionFooterDescriptionMetadata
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
      }

      public static void Register(TypeDescriptionContext context)
      {
         EnsureMetadata(context);

         context.RegisterDescriptionConstructor("SectionFooter", () => { return new SectionFooterDescription(); });
         context.Register("SectionFooter", _metadata);
      }
   }
}
