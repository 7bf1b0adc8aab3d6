using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Windows;
using System.ComponentModel;
using System.Windows.Markup;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
    #region ComboBoxField Class

    /// <summary>
    /// A type of <see cref="Field"/> that represents a user selection from a drop-down list.
    /// </summary>
    /// <remarks>
    /// <para class="body">
    /// The <see cref="ComboBoxField"/> is used to allow the user to select a single value
    /// from a drop-down list.
    /// </para>
    /// </remarks>
    [StyleTypedProperty(Property="ComboBoxStyle", StyleTargetType=typeof(System.Windows.Controls.ComboBox))]
    [StyleTypedProperty(Property="DropDownButtonStyle", StyleTargetType=typeof(System.Windows.Controls.Primitives.ToggleButton))]
    public class ComboBoxField : TextFieldBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ComboBoxField class.
        /// </summary>
        public ComboBoxField()
            : base() { }

        #endregion //Constructor

        #region Base class overrides

        #region DefaultEditorType

        /// <summary>
        /// Gets the default editor type 
        /// </summary>
        protected override Type DefaultEditorType
        {
            get { return typeof(Editors.XamComboEditor); }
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

        #region ComboBoxStyle

        /// <summary>
        /// Identifies the <see cref="ComboBoxStyle"/> dependency property
        /// </summary>
        public static readonly DependencyProperty ComboBoxStyleProperty = Infragistics.Windows.Editors.XamComboEditor.ComboBoxStyleProperty.AddOwner(typeof(ComboBoxField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnComboBoxStyleChanged)));

        private static void OnComboBoxStyleChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.ComboBoxStyle, e.NewValue);
        }

        /// <summary>
        /// Gets / sets the Style for comboBox used for rendering the cell in editing mode.
        /// </summary>
        [Bindable(true)]
        public Style ComboBoxStyle
        {
            get
            {
                return (System.Windows.Style)this.GetValue(ComboBoxField.ComboBoxStyleProperty);
            }
            set
            {
                this.SetValue(ComboBoxField.ComboBoxStyleProperty, value);
            }
        }
        #endregion //ComboBoxStyle

        #region DisplayMemberPath

        /// <summary>
        /// Identifies the <see cref="DisplayMemberPath"/> dependency property
        /// </summary>
        public static readonly DependencyProperty DisplayMemberPathProperty = Infragistics.Windows.Editors.ComboBoxItemsProvider.DisplayMemberPathProperty.AddOwner(typeof(ComboBoxField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnDisplayMemberPathChanged)));

        private static void OnDisplayMemberPathChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.DisplayMemberPath, e.NewValue);
        }

        /// <summary>
        /// Returns or sets the path to display the property value strings in the drop down list.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> You can use this property to have combo show text strings
        /// while enabling using any data objects as the values.</para>
        /// </remarks>
        /// <seealso cref="ValuePath"/>
        [Bindable(true)]
        public string DisplayMemberPath
        {
            get
            {
                return (string)this.GetValue(ComboBoxField.DisplayMemberPathProperty);
            }
            set
            {
                this.SetValue(ComboBoxField.DisplayMemberPathProperty, value);
            }
        }
        #endregion //DisplayMemberPath

        #region DisplayValueSource

        /// <summary>
        /// Identifies the <see cref="DisplayValueSource"/> dependency property
        /// </summary>
        public static readonly DependencyProperty DisplayValueSourceProperty = DependencyProperty.Register("DisplayValueSource",
            typeof(Nullable<DisplayValueSource>),
            typeof(ComboBoxField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnDisplayValueSourceChanged)));

        private static void OnDisplayValueSourceChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.DisplayValueSource, e.NewValue);
        }

        /// <summary>
        /// Returns or sets how the display values will be resolved.
        /// </summary>
        /// <seealso cref="DisplayMemberPath"/>
        /// <seealso cref="ValuePath"/>
        [Bindable(true)]
        [TypeConverter(typeof(NullableConverter<DisplayValueSource>))]
        public Nullable<DisplayValueSource> DisplayValueSource
        {
            get
            {
                return (Nullable<DisplayValueSource>)this.GetValue(ComboBoxField.DisplayValueSourceProperty);
            }
            set
            {
                this.SetValue(ComboBoxField.DisplayValueSourceProperty, value);
            }
        }
        #endregion //DisplayValueSource

        #region DropDownButtonDisplayMode

        /// <summary>
        /// Identifies the <see cref="DropDownButtonDisplayMode"/> dependency property
        /// </summary>
        public static readonly DependencyProperty DropDownButtonDisplayModeProperty = DependencyProperty.Register("DropDownButtonDisplayMode",
            typeof(Nullable<DropDownButtonDisplayMode>),
            typeof(ComboBoxField),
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
                return (Nullable<DropDownButtonDisplayMode>)this.GetValue(ComboBoxField.DropDownButtonDisplayModeProperty);
            }
            set
            {
                this.SetValue(ComboBoxField.DropDownButtonDisplayModeProperty, value);
            }
        }
        #endregion //DropDownButtonDisplayMode
        
        #region DropDownButtonStyle

        /// <summary>
        /// Identifies the <see cref="DropDownButtonStyle"/> dependency property
        /// </summary>
        public static readonly DependencyProperty DropDownButtonStyleProperty = Infragistics.Windows.Editors.XamComboEditor.DropDownButtonStyleProperty.AddOwner(typeof(ComboBoxField),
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
                return (Style)this.GetValue(ComboBoxField.DropDownButtonStyleProperty);
            }
            set
            {
                this.SetValue(ComboBoxField.DropDownButtonStyleProperty, value);
            }
        }
        #endregion //DropDownButtonStyle

        #region DropDownResizeMode

        /// <summary>
        /// Identifies the <see cref="DropDownResizeMode"/> dependency property
        /// </summary>
        public static readonly DependencyProperty DropDownResizeModeProperty = DependencyProperty.Register("DropDownResizeMode",
            typeof(Nullable<PopupResizeMode>),
            typeof(ComboBoxField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnDropDownResizeModeChanged)));

        private static void OnDropDownResizeModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.DropDownResizeMode, e.NewValue);
        }

        /// <summary>
        /// Resize grips to be used for the drop down area.
        /// </summary>
        [Bindable(true)]
        [TypeConverter(typeof(NullableConverter<PopupResizeMode>))]
        public Nullable<PopupResizeMode> DropDownResizeMode
        {
            get
            {
                return (Nullable<PopupResizeMode>)this.GetValue(ComboBoxField.DropDownResizeModeProperty);
            }
            set
            {
                this.SetValue(ComboBoxField.DropDownResizeModeProperty, value);
            }
        }
        #endregion //DropDownResizeMode

        #region IsEditable
        /// <summary>
        /// Identifies the <see cref="IsEditable"/> dependency property
        /// </summary>
        public static readonly DependencyProperty IsEditableProperty = DependencyProperty.Register("IsEditable",
            typeof(Nullable<bool>),
            typeof(ComboBoxField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnIsEditableChanged)));

        private static void OnIsEditableChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.IsEditable, e.NewValue);
        }

        /// <summary>
        /// Gets / sets a value indicating whether text in the combo-box editor can be modified.
        /// </summary>
        [TypeConverter(typeof(System.Windows.NullableBoolConverter))]
        public Nullable<bool> IsEditable
        {
            get
            {
                return (Nullable<bool>)this.GetValue(ComboBoxField.IsEditableProperty);
            }
            set
            {
                this.SetValue(ComboBoxField.IsEditableProperty, value);
            }
        }
        #endregion //IsEditable

        #region ItemsSource

        /// <summary>
        /// Identifies the <see cref="ItemsSource"/> dependency property
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = Infragistics.Windows.Editors.ComboBoxItemsProvider.ItemsSourceProperty.AddOwner(typeof(ComboBoxField),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(OnItemsSourceChanged)));

        private static void OnItemsSourceChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.ItemsSource, e.NewValue);
        }

        /// <summary>
        /// Gets/sets the collection object of the data items.
        /// </summary>
        /// <remarks>
        /// <para class="note"><b>Note:</b> You can use the ValuePath and DisplayMemberPath properties to enable showing text strings from a collection of arbitrary src objects.</para>
        /// </remarks>
        /// <seealso cref="ValuePath"/>
        /// <seealso cref="DisplayMemberPath"/>
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable ItemsSource
        {
            get
            {
                return (System.Collections.IEnumerable)this.GetValue(ComboBoxField.ItemsSourceProperty);
            }
            set
            {
                this.SetValue(ComboBoxField.ItemsSourceProperty, value);
            }
        }
        #endregion //ItemsSource

        #region LimitToList

        /// <summary>
        /// Identifies the <see cref="LimitToList"/> dependency property
        /// </summary>
        public static readonly DependencyProperty LimitToListProperty = DependencyProperty.Register("LimitToList",
            typeof(Nullable<bool>),
            typeof(ComboBoxField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnLimitToListChanged)));

        private static void OnLimitToListChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.LimitToList, e.NewValue);
        }

        /// <summary>
        /// Gets/sets a value indicating whether the 
        /// displayed text must match an item in the drop-down list.
        /// </summary>
        [TypeConverter(typeof(System.Windows.NullableBoolConverter))]
        public Nullable<bool> LimitToList
        {
            get
            {
                return (Nullable<bool>)this.GetValue(ComboBoxField.LimitToListProperty);
            }
            set
            {
                this.SetValue(ComboBoxField.LimitToListProperty, value);
            }
        }
        #endregion //LimitToList

        #region MaxDropDownHeight

        /// <summary>
        /// Identifies the <see cref="MaxDropDownHeight"/> dependency property
        /// </summary>
        public static readonly DependencyProperty MaxDropDownHeightProperty = DependencyProperty.Register("MaxDropDownHeight",
            typeof(Nullable<double>),
            typeof(ComboBoxField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnMinDropDownHeightChanged)),
            new ValidateValueCallback(ComboBoxField.ValidateMaxDropDownHeight));

        private static bool ValidateMaxDropDownHeight(object objVal)
        {
            Nullable<double> val = (Nullable<double>)objVal;
            if (false == val.HasValue)
                return true;

            if (val.Value < 0)
                return false;

            return true;
        }

        private static void OnMinDropDownHeightChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.MaxDropDownHeight, e.NewValue);
        }

        /// <summary>
        /// Gets or sets the maximum height of the drop down list.
        /// </summary>
        [Bindable(true)]
        [TypeConverter(typeof(NullableConverter<double>))]
        public Nullable<double> MaxDropDownHeight
        {
            get
            {
                return (Nullable<double>)this.GetValue(ComboBoxField.MaxDropDownHeightProperty);
            }
            set
            {
                this.SetValue(ComboBoxField.MaxDropDownHeightProperty, value);
            }
        }
        #endregion //MaxDropDownHeight

        #region MaxDropDownWidth

        /// <summary>
        /// Identifies the <see cref="MaxDropDownWidth"/> dependency property
        /// </summary>
        public static readonly DependencyProperty MaxDropDownWidthProperty = DependencyProperty.Register("MaxDropDownWidth",
            typeof(Nullable<double>),
            typeof(ComboBoxField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnMaxDropDownWidthChanged)),
            new ValidateValueCallback(ComboBoxField.ValidateMaxDropDownWidth));

        private static bool ValidateMaxDropDownWidth(object objVal)
        {
            Nullable<double> val = (Nullable<double>)objVal;
            if (false == val.HasValue)
                return true;

            if (val.Value < 0)
                return false;

            return true;
        }

        private static void OnMaxDropDownWidthChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.MaxDropDownWidth, e.NewValue);
        }

        /// <summary>
        /// Gets or sets the maximum width of the drop down list.
        /// </summary>
        [Bindable(true)]
        [TypeConverter(typeof(NullableConverter<double>))]
        public Nullable<double> MaxDropDownWidth
        {
            get
            {
                return (Nullable<double>)this.GetValue(ComboBoxField.MaxDropDownWidthProperty);
            }
            set
            {
                this.SetValue(ComboBoxField.MaxDropDownWidthProperty, value);
            }
        }
        #endregion //MaxDropDownWidth

        #region MinDropDownWidth

        /// <summary>
        /// Identifies the <see cref="MinDropDownWidth"/> dependency property
        /// </summary>
        public static readonly DependencyProperty MinDropDownWidthProperty = DependencyProperty.Register("MinDropDownWidth",
            typeof(Nullable<double>),
            typeof(ComboBoxField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnMinDropDownWidthChanged)));

        private static void OnMinDropDownWidthChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.MinDropDownWidth, e.NewValue);
        }

        /// <summary>
        /// Gets or sets the minimum width of the drop down list.
        /// </summary>
        [Bindable(true)]
        [TypeConverter(typeof(NullableConverter<double>))]
        public Nullable<double> MinDropDownWidth
        {
            get
            {
                return (Nullable<double>)this.GetValue(ComboBoxField.MinDropDownWidthProperty);
            }
            set
            {
                this.SetValue(ComboBoxField.MinDropDownWidthProperty, value);
            }
        }
        #endregion //MinDropDownWidth

        #region PreDropDownAreaTemplate

        /// <summary>
        /// Identifies the <see cref="PreDropDownAreaTemplate"/> dependency property
        /// </summary>
        public static readonly DependencyProperty PreDropDownAreaTemplateProperty = Infragistics.Windows.Editors.XamComboEditor.PreDropDownAreaTemplateProperty.AddOwner(typeof(ComboBoxField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnPreDropDownAreaTemplateChanged)));

        private static void OnPreDropDownAreaTemplateChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.PreDropDownAreaTemplate, e.NewValue);
        }

        /// <summary>
        /// Gets / sets the DataTemplate of the area before the main the widget in the drop-down UI.
        /// </summary>
        public System.Windows.DataTemplate PreDropDownAreaTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(ComboBoxField.PreDropDownAreaTemplateProperty);
            }
            set
            {
                this.SetValue(ComboBoxField.PreDropDownAreaTemplateProperty, value);
            }
        }
        #endregion PreDropDownAreaTemplate

        #region PostDropDownAreaTemplate

        /// <summary>
        /// Identifies the <see cref="PostDropDownAreaTemplate"/> dependency property
        /// </summary>
        public static readonly DependencyProperty PostDropDownAreaTemplateProperty = Infragistics.Windows.Editors.XamComboEditor.PostDropDownAreaTemplateProperty.AddOwner(typeof(ComboBoxField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnPostDropDownAreaTemplateChanged)));

        private static void OnPostDropDownAreaTemplateChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.PostDropDownAreaTemplate, e.NewValue);
        }

        /// <summary>
        /// Gets / sets the DataTemplate of the area after the main the widget in the drop-down UI.
        /// </summary>
        public System.Windows.DataTemplate PostDropDownAreaTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(ComboBoxField.PostDropDownAreaTemplateProperty);
            }
            set
            {
                this.SetValue(ComboBoxField.PostDropDownAreaTemplateProperty, value);
            }
        }
        #endregion PostDropDownAreaTemplate

        #region ValuePath

        /// <summary>
        /// Identifies the <see cref="ValuePath"/> dependency property
        /// </summary>
        public static readonly DependencyProperty ValuePathProperty = Infragistics.Windows.Editors.ComboBoxItemsProvider.ValuePathProperty.AddOwner(typeof(ComboBoxField),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnValuePathChanged)));

        private static void OnValuePathChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.ValuePath, e.NewValue);
        }

        /// <summary>
        /// Returns or sets the path for a property to fetch the value from the list elements that are objects (as opposed to simple values).
        /// </summary>
        [Bindable(true)]
        public string ValuePath
        {
            get
            {
                return (string)this.GetValue(ComboBoxField.ValuePathProperty);
            }
            set
            {
                this.SetValue(ComboBoxField.ValuePathProperty, value);
            }
        }
        #endregion //ValuePath 
        #endregion //Properties
    }
    #endregion // ComboBoxField Class

}
