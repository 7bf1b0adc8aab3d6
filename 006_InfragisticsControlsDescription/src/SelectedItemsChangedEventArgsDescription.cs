/*
 * Describes selected-items-changed event arguments and has no settings of its own; Type is virtual
 * so the changing variant can override it.
 */
using System;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class SelectedItemsChangedEventArgsDescription : Description
    {
        public virtual string Type
        {
            get { return "SelectedItemsChangedEventArgs"; }
        }
    }
}
