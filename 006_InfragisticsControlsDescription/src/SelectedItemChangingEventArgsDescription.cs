/*
 * Extends the changed-event description with one Cancel flag and overrides Type, so an instance
 * reports SelectedItemChangingEventArgs rather than the base name.
 */
using System;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class SelectedItemChangingEventArgsDescription : SelectedItemChangedEventArgsDescription
    {
        private bool _cancel;

        public override string Type
        {
            get { return "SelectedItemChangingEventArgs"; }
        }

        /// <summary>
        /// Starts false, and every assignment reports Cancel to MarkDirty, even one that repeats
        /// the current value.
        /// </summary>
        [ClientName("cancel")]
        public bool Cancel
        {
            get
            {
                return _cancel;
            }
            set
            {
                _cancel = value;
                MarkDirty("Cancel");
            }
        }
    }
}
