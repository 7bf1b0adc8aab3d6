using System;
using System.Windows;
using System.ComponentModel;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Editors;

namespace Infragistics.Windows.DataPresenter
{
    #region DateTimeField Class

    /// <summary>
    /// The <see cref="DateTimeField"/> is used to edit both date and time values controlled to a specific mask.
    /// The field supports all of the properties of the <see cref="Editors.XamDateTimeEditor"/>.
    /// </summary>
    /// <remarks>
    /// <para class="note"><b>Note:</b> The characters specified via the <see cref="MaskedTextField.PromptChar"/> property cannot be used as literal characters in the mask.</para>
    /// </remarks>
    [StyleTypedProperty(Property="DropDownButtonStyle", StyleTargetType=typeof(System.Windows.Controls.Primitives.ToggleButton))]
    public class DateTimeField : MaskedTextField
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeField"/> class.
        /// </summary>
        public DateTimeField()
            : base()
        {
        }
        #endregion //Constructor

        #region Base class overrides

        #region DefaultEditorType

        /// <summary>
        /// Gets the default editor type 
        /// </summary>
        protected override Type DefaultEditorType
        {
            get { return typeof(Editors.XamDateTimeEditor); }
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

        #region AllowDropDown

        /// <summary>
        /// Identifies the <see cref="AllowDropDown"/> dependency property
        /// </summary>
        public static readonly DependencyProperty AllowDropDownProperty = DependencyProperty.Register("AllowDropDown",
            typeof(Nullable<bool>),
            typeof(DateTimeField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnAllowDropDownChanged)));

        private static void OnAllowDropDownChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.AllowDropDown, e.NewValue);
        }

        /// <summary>
        /// Gets/sets a value indicating whether the drop down button is available to show the Calendar UI for changing the date in the editor.
        /// </summary>
        [Bindable(true)]
        [TypeConverter(typeof(System.Windows.NullableBoolConverter))]
        public Nullable<bool> AllowDropDown
        {
            get
            {
                return (Nullable<bool>)this.GetValue(DateTimeField.AllowDropDownProperty);
            }
            set
            {
                this.SetValue(DateTimeField.AllowDropDownProperty, value);
            }
        }
        #endregion //AllowDropDown

        #region DropDownButtonDisplayMode

        /// <summary>
        /// Identifies the <see cref="DropDownButtonDisplayMode"/> dependency property
        /// </summary>
        public static readonly DependencyProperty DropDownButtonDisplayModeProperty = ComboBoxField.DropDownButtonDisplayModeProperty.AddOwner(
            typeof(DateTimeField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnDropDownButtonDisplayModeChanged)));

        private static void OnDropDownButtonDisplayModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.DropDownButtonDisplayMode, e.NewValue);
        }

        /// <summary>
        /// Determines when the drop down buttons are displayed in combo editors.
        /// </summary>
        [Bindable(true)]
        [TypeConverter(typeof(NullableConverter<DropDownButtonDisplayMode>))]        
        public Nullable<DropDownButtonDisplayMode> DropDownButtonDisplayMode
        {
            get
            {
                return (Nullable<DropDownButtonDisplayMode>)this.GetValue(DateTimeField.DropDownButtonDisplayModeProperty);
            }
            set
            {
                this.SetValue(DateTimeField.DropDownButtonDisplayModeProperty, value);
            }
        }
        #endregion //DropDownButtonDisplayMode
        
        #region DropDownButtonStyle

        /// <summary>
        /// Identifies the <see cref="DropDownButtonStyle"/> dependency property
        /// </summary>
        public static readonly DependencyProperty DropDownButtonStyleProperty = ComboBoxField.DropDownButtonStyleProperty.AddOwner(typeof(DateTimeField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnDropDownButtonStyleChanged)));

        private static void OnDropDownButtonStyleChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.DropDownButtonStyle, e.NewValue);
        }

        /// <summary>
        /// Style for the combo editor drop-down button.
        /// </summary>
        [Bindable(true)]
        public Style DropDownButtonStyle
        {
            get
            {
                return (Style)this.GetValue(DateTimeField.DropDownButtonStyleProperty);
            }
            set
            {
                this.SetValue(DateTimeField.DropDownButtonStyleProperty, value);
            }
        }
        #endregion //DropDownButtonStyle

        #region EraDisplayMode

        /// <summary>
        /// Identifies the <see cref="EraDisplayMode"/> dependency property
        /// </summary>
        public static readonly DependencyProperty EraDisplayModeProperty = DependencyProperty.Register("EraDisplayMode",
            typeof(Nullable<EraDisplayMode>),
            typeof(DateTimeField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnEraDisplayModeChanged)));

        private static void OnEraDisplayModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.EraDisplayMode, e.NewValue);
        }

        /// <summary>
        /// Controls if and how era info is displayed in the date-time editor.
        /// </summary>
        [Bindable(true)]
        [TypeConverter(typeof(NullableConverter<EraDisplayMode>))]
        public Nullable<EraDisplayMode> EraDisplayMode
        {
            get
            {
                return (Nullable<EraDisplayMode>)this.GetValue(DateTimeField.EraDisplayModeProperty);
            }
            set
            {
                this.SetValue(DateTimeField.EraDisplayModeProperty, value);
            }
        }
        #endregion //EraDisplayMode
        #endregion //Properties
    }
    #endregion // DateTimeField Class

}
