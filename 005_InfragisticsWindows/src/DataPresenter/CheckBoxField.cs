using System;
using System.Windows;
using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
    #region CheckBoxField Class

    /// <summary>
    /// A type of <see cref="Field"/> that represents a binary choice value (yes/no, true/false, on/off).
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// Three-state support for the checkbox, so that the values true, false and null can be displayed, 
    /// can be set via the <see cref="IsThreeState"/> property.
    /// </para>
    /// </remarks>
    /// <seealso cref="Infragistics.Windows.Editors.XamCheckEditor.IsThreeState"/>
    public class CheckBoxField : Field
    {
        #region Base class overrides

        #region DefaultEditorType

        /// <summary>
        /// Gets the default editor type 
        /// </summary>
        protected override Type DefaultEditorType
        {
            get { return typeof(Editors.XamCheckEditor); }
        }

        #endregion //DefaultEditorType

        #region ExpandEnumerablesByDefault

        /// <summary>
        /// Gets a flag indicating if this field supports expansion of enumerable collections within the underlying record.
        /// </summary>
        protected override bool ExpandEnumerablesByDefault
        {
            get { return false; }
        }
        #endregion //ExpandEnumerablesByDefault

        #endregion //Base class overrides

        #region Properties

        #region IsThreeState

        /// <summary>
        /// Identifies the <see cref="IsThreeState"/> dependency property
        /// </summary>
        public static readonly DependencyProperty IsThreeStateProperty = DependencyProperty.Register("IsThreeState",
            typeof(Nullable<bool>),
            typeof(CheckBoxField),
            new FrameworkPropertyMetadata(null, OnIsThreeStateChanged));

        private static void OnIsThreeStateChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.IsThreeState, e.NewValue);
        }

        /// <summary>
        /// Gets/sets whether the check editor supports three states. The default is null.
        /// </summary>
        [TypeConverter(typeof(System.Windows.NullableBoolConverter))]
        public Nullable<bool> IsThreeState
        {
            get
            {
                return (Nullable<bool>)this.GetValue(CheckBoxField.IsThreeStateProperty);
            }
            set
            {
                this.SetValue(CheckBoxField.IsThreeStateProperty, value);
            }
        }
        #endregion //IsThreeState
        #endregion Properties
    }
    #endregion // CheckBoxField Class

}
