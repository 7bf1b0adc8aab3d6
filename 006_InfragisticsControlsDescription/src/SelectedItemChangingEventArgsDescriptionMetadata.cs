/*
 * Builds the SelectedItemChangingEventArgs table once. It first calls the changed-event
 * FillMetadata, which contributes no entries, then adds Cancel as a Boolean. Register records a
 * constructor for SelectedItemChangingEventArgsDescription and the table under the same name.
 */
using System.Collections.Generic;
using System;

namespace Infragistics.Controls.Description
{
   public class SelectedItemChangingEventArgsDescriptionMetadata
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
         // Chaining to the base means any entry added there later also appears here.
         SelectedItemChangedEventArgsDescriptionMetadata.FillMetadata(context, metadata);
           metadata["Cancel"] = "Boolean";
      }

      public static void Register(TypeDescriptionContext context)
      {
         EnsureMetadata(context);

         context.RegisterDescriptionConstructor("SelectedItemChangingEventArgs", () => { return new SelectedItemChangingEventArgsDescription(); });
         context.Register("SelectedItemChangingEventArgs", _metadata);
      }
   }
}
