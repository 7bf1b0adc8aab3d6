/*
 * Represents one combo box entry as an integer index and display text. Both values raise change
 * notifications through SetProperty, so bound controls refresh whenever either one is reassigned.
 */
using ValriNex.Extensions;
using Prism.Mvvm;
using System;

namespace ValriNex.Models
{
    /// <summary>
    /// コンボボックス用のアイテムです
    /// </summary>
    public class ComboBoxItem : ModelBase
    {
        private int index;
        public int Index
        {
            get => index;
            set => SetProperty(ref index, value);
        }

        private String displayText;
        public String DisplayText
        {
            get => displayText;
            set => SetProperty(ref displayText, value);
        }

        /// <summary>
        /// コンボボックス用のアイテムです
        /// </summary>
        public ComboBoxItem() { }

        /// <summary>
        /// コンボボックス用のアイテムです
        /// </summary>
        /// <param name="index"></param>
        /// <param name="text"></param>
        public ComboBoxItem(Enum index, String text) : this(index.ToInt(), text) { }
        /// <summary>
        /// コンボボックス用のアイテムです
        /// </summary>
        /// <param name="index"></param>
        /// <param name="text"></param>
        public ComboBoxItem(int index, String text)
        {
            // Both values go through the property setters, so construction itself raises
            // PropertyChanged. The enum constructor converts its value with ToInt and then
            // forwards here.
            Index = index;
            DisplayText = text;
        }
    }
}
