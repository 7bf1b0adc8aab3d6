/*
 * Registers the SelectedItemsChangedEventArgs name with a constructor and a property table.
 * FillMetadata adds no keys, so the registered table is empty.
 * SelectedItemsChangingEventArgsDescriptionMetadata calls this FillMetadata before adding its own
 * entry.
 */
using System.Collections.Generic;

namespace Infragistics.Controls.Description
{
   public class SelectedItemsChangedEventArgsDescriptionMetadata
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

      /// <summary>
      /// Adds nothing, matching a description class that declares no properties.
      /// </summary>
      internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
      {
      }

      public static void Register(TypeDescriptionContext context)
      {
         EnsureMetadata(context);

         context.RegisterDescriptionConstructor("SelectedItemsChangedEventArgs", () => { return new SelectedItemsChangedEventArgsDescription(); });
         context.Register("SelectedItemsChangedEventArgs", _metadata);
      }
   }
}
