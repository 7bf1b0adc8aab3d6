using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Helpers;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	#region MaskedTextField

	/// <summary>
	/// Specifies that a field's <see cref="MaskedTextField"/> is displayed in a TextBox-like editor. Users can type text directly in the cell.
	/// </summary>
	/// <seealso cref="Field"/>
	/// <seealso cref="Field.Editor"/>
	/// <seealso cref="UnboundField"/>
	/// <seealso cref="TemplateField"/>
	/// <seealso cref="CheckBoxField"/>
	/// <seealso cref="TextField"/>
	/// <seealso cref="DateTimeField"/>
	/// <seealso cref="NumericField"/>
    [StyleTypedPropertyAttribute(Property = "SpinButtonStyle", StyleTargetType = typeof(System.Windows.Controls.Primitives.RepeatButton))]
    public class MaskedTextField : TextFieldBase
	{
        #region Base Class Overrides

        #region DefaultEditorType

        /// <summary>
        /// The type of <see cref="Editor"/> editor associated with this <see cref="Field"/>.
        /// </summary>
        protected override Type DefaultEditorType
        {
            get { return typeof(Infragistics.Windows.Editors.XamMaskedEditor); }
        }
        #endregion //DefaultEditorType

        #endregion //Base Class Overrides

        #region Properties

        #region Public Properties

        #region AllowShiftingAcrossSections

        /// <summary>
        /// Identifies the <see cref="AllowShiftingAcrossSections"/> dependency property
        /// </summary>
        /// <seealso cref="AllowShiftingAcrossSections"/>
        public static readonly DependencyProperty AllowShiftingAcrossSectionsProperty = DependencyProperty.Register("AllowShiftingAcrossSections",
            typeof(bool?), typeof(MaskedTextField), new FrameworkPropertyMetadata(null, OnAllowShiftingAcrossSectionsChanged));

        private static void OnAllowShiftingAcrossSectionsChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.AllowShiftingAcrossSections, e.NewValue);
        }

        /// <summary>
        /// Returns or sets a value which indicats whether a user can change the position of the caret by typing into another section of the masked edit control.
        /// </summary>
        /// <seealso cref="AllowShiftingAcrossSectionsProperty"/>
        [TypeConverter(typeof(NullableBoolConverter))]
        public bool? AllowShiftingAcrossSections
        {
            get { return (bool?)GetValue(MaskedTextField.AllowShiftingAcrossSectionsProperty); }
            set { this.SetValue(MaskedTextField.AllowShiftingAcrossSectionsProperty, value); }
        }
        #endregion //AllowShiftingAcrossSections

        #region AutoFillDate

        /// <summary>
        /// Identifies the <see cref="AutoFillDate"/> dependency property
        /// </summary>
        /// <seealso cref="AutoFillDate"/>
        /// <seealso cref="TabNavigation"/>
        /// <seealso cref="AllowShiftingAcrossSections"/>
        public static readonly DependencyProperty AutoFillDateProperty = DependencyProperty.Register("AutoFillDate",
            typeof(AutoFillDate?), typeof(MaskedTextField), new FrameworkPropertyMetadata(null, OnAutoFillDateChanged));

        private static void OnAutoFillDateChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.AutoFillDate, e.NewValue);
        }

        /// <summary>
        /// Returns or sets whether to fill in date sections from the current date.
        /// </summary>
        /// <seealso cref="AutoFillDateProperty"/>
        [Bindable(true)]
        [TypeConverter(typeof(Infragistics.Windows.Helpers.NullableConverter<Editors.AutoFillDate>))]
        public AutoFillDate? AutoFillDate
        {
            get { return (AutoFillDate?)this.GetValue(MaskedTextField.AutoFillDateProperty); }
            set { SetValue(MaskedTextField.AutoFillDateProperty, value); }
        }
        #endregion //AutoFillDate

        #region ClipMode

        /// <summary>
        /// Identifies the <see cref="ClipMode"/> dependency property
        /// </summary>
        /// <seealso cref="ClipMode"/>
        /// <seealso cref="DataMode"/>
        /// <seealso cref="DisplayMode"/>
        /// <seealso cref="Mask"/>
        public static readonly DependencyProperty ClipModeProperty = DependencyProperty.Register("ClipMode",
            typeof(MaskMode?), typeof(MaskedTextField), new FrameworkPropertyMetadata(null, OnClipModeChanged));

        private static void OnClipModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.ClipMode, e.NewValue);
        }

        /// <summary>
        /// Returns or sets a value which indicates the whether literals will be included in the value of the <see cref="XamMaskedEditor"/>.
        /// </summary>
        /// <seealso cref="ClipModeProperty"/>
        [Bindable(true)]
        [TypeConverter(typeof(Infragistics.Windows.Helpers.NullableConverter<Editors.MaskMode>))]
        public MaskMode? ClipMode
        {
            get { return (MaskMode?)this.GetValue(MaskedTextField.ClipModeProperty); }
            set { SetValue(MaskedTextField.ClipModeProperty, value); }
        }
        #endregion //ClipMode

        #region DataMode
        /// <summary>
        /// Identifies the <see cref="DataMode"/> dependency property
        /// </summary>
        /// <seealso cref="ClipMode"/>
        /// <seealso cref="DataMode"/>
        /// <seealso cref="DisplayMode"/>
        /// <seealso cref="Mask"/>
        public static readonly DependencyProperty DataModeProperty = DependencyProperty.Register("DataMode",
            typeof(MaskMode?), typeof(MaskedTextField), new FrameworkPropertyMetadata(null, OnDataModeChanged));

        private static void OnDataModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.DataMode, e.NewValue);
        }

        /// <summary>
        /// Returns or sets a value which indicates the amount of information provided by the Value property
        /// </summary>
        /// <seealso cref="DataModeProperty"/>
        [Bindable(true)]
        [TypeConverter(typeof(Infragistics.Windows.Helpers.NullableConverter<Editors.MaskMode>))]
        public MaskMode? DataMode
        {
            get { return (MaskMode?)this.GetValue(MaskedTextField.DataModeProperty); }
            set { SetValue(MaskedTextField.DataModeProperty, value); }
        }
        #endregion //DataMode

        #region DisplayMode
        /// <summary>
        /// Identifies the <see cref="DisplayMode"/> dependency property
        /// </summary>
        /// <seealso cref="ClipMode"/>
        /// <seealso cref="DataMode"/>
        /// <seealso cref="DisplayMode"/>
        /// <seealso cref="Mask"/>
        public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register("DisplayMode",
            typeof(MaskMode?), typeof(MaskedTextField), new FrameworkPropertyMetadata(null, OnDisplayModeChanged));

        private static void OnDisplayModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.DisplayMode, e.NewValue);
        }

        /// <summary>
        /// Returns or sets a value which indicates the amount of information provided by the <see cref="XamMaskedEditor.DisplayText"/> property.
        /// </summary>
        /// <seealso cref="DisplayModeProperty"/>
        [TypeConverter(typeof(Infragistics.Windows.Helpers.NullableConverter<Editors.MaskMode>))]
        [Bindable(true)]
        public MaskMode? DisplayMode
        {
            get { return (MaskMode?)this.GetValue(MaskedTextField.DisplayModeProperty); }
            set { SetValue(MaskedTextField.DisplayModeProperty, value); }
        }
        #endregion //DisplayMode

        #region Mask
        /// <summary>
        /// Identifies the <see cref="Mask"/> dependency property
        /// </summary>
        /// <seealso cref="ClipMode"/>
        /// <seealso cref="DataMode"/>
        /// <seealso cref="DisplayMode"/>
        /// <seealso cref="Mask"/>
        public static readonly DependencyProperty MaskProperty =
            Editors.XamMaskedEditor.MaskProperty.AddOwner(typeof(MaskedTextField),
            new FrameworkPropertyMetadata(null, OnMaskChanged));

        private static void OnMaskChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.Mask, e.NewValue);
        }

        /// <summary>
        /// Returns or sets A string that defines the setting and display format for each element of the masked edit input.
        /// </summary>
        /// <seealso cref="MaskProperty"/>
        public string Mask
        {
            get { return (string)this.GetValue(MaskedTextField.MaskProperty); }
            set { SetValue(MaskedTextField.MaskProperty, value); }
        }
        #endregion //Mask

        #region PadChar
        /// <summary>
        /// Identifies the <see cref="PadChar"/> dependency property
        /// </summary>
        /// <seealso cref="PadChar"/>
        /// <seealso cref="PromptChar"/>
        public static readonly DependencyProperty PadCharProperty = DependencyProperty.Register("PadChar",
            typeof(Nullable<char>), typeof(MaskedTextField), new FrameworkPropertyMetadata(null, OnPadCharChanged));

        private static void OnPadCharChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.PadChar, e.NewValue);
        }

        /// <summary>
        /// Returns or sets the character used to represent optional edit sections when there is no user input.
        /// </summary>
        /// <seealso cref="PadCharProperty"/>
        [Bindable(true)]
        [TypeConverter(typeof(Infragistics.Windows.Helpers.NullableConverter<char>))]
        public char? PadChar
        {
            get { return (char?)this.GetValue(MaskedTextField.PadCharProperty); }
            set { SetValue(MaskedTextField.PadCharProperty, value); }
        }
        #endregion //PadChar

        #region PromptChar
        /// <summary>
        /// Identifies the <see cref="PromptChar"/> dependency property
        /// </summary>
        /// <seealso cref="PadChar"/>
        /// <seealso cref="PromptChar"/>
        public static readonly DependencyProperty PromptCharProperty = DependencyProperty.Register("PromptChar",
            typeof(Nullable<char>), typeof(MaskedTextField), new FrameworkPropertyMetadata(null, OnPromptCharChanged));

        private static void OnPromptCharChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.PromptChar, e.NewValue);
        }

        /// <summary>
        /// Returns or sets the character used to mask input.
        /// </summary>
        /// <seealso cref="PromptCharProperty"/>
        /// <seealso cref="PadChar"/>
        [Bindable(true)]
        [TypeConverter(typeof(Infragistics.Windows.Helpers.NullableConverter<char>))]
        public char? PromptChar
        {
            get { return (char?)this.GetValue(MaskedTextField.PromptCharProperty); }
            set { SetValue(MaskedTextField.PromptCharProperty, value); }
        }
        #endregion //PromptChar

        #region SelectAllBehavior
        /// <summary>
        /// Identifies the <see cref="SelectAllBehavior"/> dependency property
        /// </summary>
        /// <seealso cref="SelectAllBehavior"/>
        public static readonly DependencyProperty SelectAllBehaviorProperty = DependencyProperty.Register("SelectAllBehavior",
            typeof(MaskSelectAllBehavior?), typeof(MaskedTextField), new FrameworkPropertyMetadata(null, OnSelectAllBehaviorChanged));

        private static void OnSelectAllBehaviorChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.SelectAllBehavior, e.NewValue);
        }

        /// <summary>
        /// Returns or sets a value which indicates the behavior when the Text property is set or an empty InputMask is selected programmatically.
        /// </summary>
        /// <seealso cref="SelectAllBehaviorProperty"/>
        [TypeConverter(typeof(NullableConverter<MaskSelectAllBehavior>))]
        public MaskSelectAllBehavior? SelectAllBehavior
        {
            get { return (MaskSelectAllBehavior?)GetValue(MaskedTextField.SelectAllBehaviorProperty); }
            set { this.SetValue(MaskedTextField.SelectAllBehaviorProperty, value); }
        }
        #endregion //SelectAllBehavior

        #region SpinButtonDisplayMode

        /// <summary>
        /// Identifies the <see cref="SpinButtonDisplayMode"/> dependency property
        /// </summary>
        /// <seealso cref="SpinButtonDisplayMode"/>
        public static readonly DependencyProperty SpinButtonDisplayModeProperty = DependencyProperty.Register("SpinButtonDisplayMode",
            typeof(SpinButtonDisplayMode?), typeof(MaskedTextField), new FrameworkPropertyMetadata(null, OnSpinButtonDisplayModeChanged));

        private static void OnSpinButtonDisplayModeChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.SpinButtonDisplayMode, e.NewValue);
        }

        /// <summary>
        /// Indicates when to display spin buttons on the right side of the editor.
        /// </summary>
        /// <seealso cref="SpinButtonDisplayModeProperty"/>
        [TypeConverter(typeof(Infragistics.Windows.Helpers.NullableConverter<Editors.SpinButtonDisplayMode>))]
        [Bindable(true)]
        public SpinButtonDisplayMode? SpinButtonDisplayMode
        {
            get { return (SpinButtonDisplayMode?)this.GetValue(MaskedTextField.SpinButtonDisplayModeProperty); }
            set { SetValue(MaskedTextField.SpinButtonDisplayModeProperty, value); }
        }
        #endregion //SpinButtonDisplayMode

        #region SpinButtonStyle
        /// <summary>
        /// Identifies the <see cref="SpinButtonStyle"/> dependency property
        /// </summary>
        /// <seealso cref="SpinButtonStyle"/>
        public static readonly DependencyProperty SpinButtonStyleProperty =
            Editors.XamMaskedEditor.SpinButtonStyleProperty.AddOwner(typeof(MaskedTextField),
            new FrameworkPropertyMetadata(null, OnSpinButtonStyleChanged));

        private static void OnSpinButtonStyleChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.SpinButtonStyle, e.NewValue);
        }

        /// <summary>
        /// Returns or sets the Style that is applied to the both the up and down spin buttons.
        /// </summary>
        /// <seealso cref="SpinButtonStyleProperty"/>
        [Bindable(true)]
        public Style SpinButtonStyle
        {
            get { return (Style)this.GetValue(MaskedTextField.SpinButtonStyleProperty); }
            set { SetValue(MaskedTextField.SpinButtonStyleProperty, value); }
        }
        #endregion //SpinButtonStyle

        #region SpinIncrement
        /// <summary>
        /// Identifies the <see cref="SpinIncrement"/> dependency property
        /// </summary>
        /// <seealso cref="SpinIncrement"/>
        public static readonly DependencyProperty SpinIncrementProperty =
            Editors.XamMaskedEditor.SpinIncrementProperty.AddOwner(typeof(MaskedTextField),
            new FrameworkPropertyMetadata(null, OnSpinIncrementChanged));

        private static void OnSpinIncrementChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.SpinIncrement, e.NewValue);
        }

        /// <summary>
        /// Returns or sets a value which indicates how much to increment or decrement (depending on which spin button is pressed)
        /// the value when the a spin button is clicked within the editor.
        /// </summary>
        /// <seealso cref="SpinIncrementProperty"/>
        [Bindable(true)]
        public object SpinIncrement
        {
            get { return (object)this.GetValue(MaskedTextField.SpinIncrementProperty); }
            set { SetValue(MaskedTextField.SpinIncrementProperty, value); }
        }
        #endregion //SpinIncrement

        #region SpinWrap
        /// <summary>
        /// Identifies the <see cref="SpinWrap"/> dependency property
        /// </summary>
        /// <seealso cref="SpinWrapProperty"/>
        public static readonly DependencyProperty SpinWrapProperty = DependencyProperty.Register("SpinWrap",
            typeof(bool?), typeof(MaskedTextField), new FrameworkPropertyMetadata(null, OnSpinWrapChanged));

        private static void OnSpinWrapChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.SpinWrap, e.NewValue);
        }

        /// <summary>
        /// Returns or sets whether the value of a section will wrap to the opposite end when the spin buttons are clicked or the Up or Down arrow keys are pressed.
        /// </summary>
        /// <seealso cref="SpinWrapProperty"/>
        [TypeConverter(typeof(NullableBoolConverter))]
        public bool? SpinWrap
        {
            get { return (bool?)this.GetValue(MaskedTextField.SpinWrapProperty); }
            set { SetValue(MaskedTextField.SpinWrapProperty, value); }
        }
        #endregion //SpinWrap

        #region TabNavigation
        /// <summary>
        /// Identifies the <see cref="TabNavigation"/> dependency property
        /// </summary>
        /// <seealso cref="AutoFillDate"/>
        /// <seealso cref="TabNavigation"/>
        /// <seealso cref="AllowShiftingAcrossSections"/>
        public static readonly DependencyProperty TabNavigationProperty = DependencyProperty.Register("TabNavigation",
            typeof(MaskedEditTabNavigation?), typeof(MaskedTextField), new FrameworkPropertyMetadata(null, OnTabNavigationChanged));

        private static void OnTabNavigationChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.TabNavigation, e.NewValue);
        }

        /// <summary>
        /// Returns or sets a value that determines the behavior of the Tab key when the user is entering data into the masked edit control.
        /// </summary>
        /// <seealso cref="TabNavigationProperty"/>
        [TypeConverter(typeof(NullableConverter<MaskedEditTabNavigation>))]
        public MaskedEditTabNavigation? TabNavigation
        {
            get { return (MaskedEditTabNavigation?)this.GetValue(MaskedTextField.TabNavigationProperty); }
            set { SetValue(MaskedTextField.TabNavigationProperty, value); }
        }
        #endregion //TabNavigation

        #region TrimFractionalZeros
        /// <summary>
        /// Identifies the <see cref="TrimFractionalZeros"/> dependency property
        /// </summary>
        /// <seealso cref="TrimFractionalZeros"/>
        public static readonly DependencyProperty TrimFractionalZerosProperty = DependencyProperty.Register("TrimFractionalZeros",
            typeof(bool?), typeof(MaskedTextField), new FrameworkPropertyMetadata(null, OnTrimFractionalZerosChanged));

        private static void OnTrimFractionalZerosChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.TrimFractionalZeros, e.NewValue);
        }

        /// <summary>
        /// Returns or sets whether zeros are displayed by default for the remaining unspecified precision portion of the fractional seconds section.
        /// </summary>
        /// <seealso cref="TrimFractionalZerosProperty"/>
        [TypeConverter(typeof(NullableBoolConverter))]
        public bool? TrimFractionalZeros
        {
            get { return (bool?)this.GetValue(MaskedTextField.TrimFractionalZerosProperty); }
            set { SetValue(MaskedTextField.TrimFractionalZerosProperty, value); }
        }
        #endregion //TrimFractionalZeros

        #endregion //Public Properties

        #endregion //Properties
    }
	#endregion //MaskedTextField

	#region TextField

	/// <summary>
    /// Specifies that a <see cref="Field"/> is displayed in a TextBox-like editor. Users can type text directly in the cell.
	/// </summary>
	/// <seealso cref="Field"/>
	/// <seealso cref="Field.Editor"/>
	/// <seealso cref="UnboundField"/>
	/// <seealso cref="TemplateField"/>
	/// <seealso cref="CheckBoxField"/>
	/// <seealso cref="DateTimeField"/>
	/// <seealso cref="NumericField"/>
    /// <seealso cref="MaskedTextField"/>
	public class TextField : TextFieldBase
	{
        #region Base Class Overrides

        #region DefaultEditorType

        /// <summary>
        /// The type of <see cref="Editor"/> editor associated with this <see cref="Field"/>.
        /// </summary>
        protected override Type DefaultEditorType
        {
            get { return typeof(Infragistics.Windows.Editors.XamTextEditor); }
        }
        #endregion //DefaultEditorType

        #region DefaultEditAsType

        /// <summary>
        /// Returns the default data type that is handled by the <see cref="Editor"/>. 
        /// </summary>
        protected override Type DefaultEditAsType
        {
            get { return typeof(String); }
        }
        #endregion //DefaultEditAsType

        #endregion //Base Class Overrides

        #region Properties

        #region Public Properties

        #region AcceptsReturn
        /// <summary>
        /// Identifies the <see cref="AcceptsReturn"/> dependency property
        /// </summary>
        /// <seealso cref="AcceptsReturn"/>
        /// <seealso cref="AcceptsTab"/>
        /// <seealso cref="TextWrapping"/>
        /// <seealso cref="TextAlignment"/>
        /// <seealso cref="VerticalScrollBarVisibility"/>
        /// <seealso cref="HorizontalScrollBarVisibility"/>
        public static readonly DependencyProperty AcceptsReturnProperty = DependencyProperty.Register("AcceptsReturn",
            typeof(bool?), typeof(TextField), new FrameworkPropertyMetadata(null, OnAcceptsReturnChanged));

        private static void OnAcceptsReturnChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.AcceptsReturn, e.NewValue);
        }

        /// <summary>
        /// Returns or sets a value that determines whether to allow new lines (Return) in a multi-line editor.
        /// </summary>
        /// <seealso cref="AcceptsReturnProperty"/>
        [TypeConverter(typeof(NullableBoolConverter))]
        public bool? AcceptsReturn
        {
            get { return (bool?)this.GetValue(TextField.AcceptsReturnProperty); }
            set { SetValue(TextField.AcceptsReturnProperty, value); }
        }
        #endregion //AcceptsReturn

        #region AcceptsTab

        /// <summary>
        /// Identifies the <see cref="AcceptsTab"/> dependency property
        /// </summary>
        /// <seealso cref="AcceptsReturn"/>
        /// <seealso cref="AcceptsTab"/>
        public static readonly DependencyProperty AcceptsTabProperty = DependencyProperty.Register("AcceptsTab",
            typeof(bool?), typeof(TextField), new FrameworkPropertyMetadata(null, OnAcceptsTabChanged));

        private static void OnAcceptsTabChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.AcceptsTab, e.NewValue);
        }

        /// <summary>
        /// Returns or sets a value that determines whether to allow new tabs in a multi-line editor.
        /// </summary>
        /// <seealso cref="AcceptsReturn"/>
        /// <seealso cref="AcceptsTab"/>
        [TypeConverter(typeof(NullableBoolConverter))]
        public bool? AcceptsTab
        {
            get { return (bool?)this.GetValue(TextField.AcceptsTabProperty); }
            set { SetValue(TextField.AcceptsTabProperty, value); }
        }
        #endregion //AcceptsTab

        #region HorizontalScrollBarVisibility

        /// <summary>
        /// Identifies the <see cref="HorizontalScrollBarVisibility"/> dependency property
        /// </summary>
        /// <seealso cref="VerticalScrollBarVisibility"/>
        /// <seealso cref="HorizontalScrollBarVisibility"/>
        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = DependencyProperty.Register("HorizontalScrollBarVisibility",
            typeof(ScrollBarVisibility?), typeof(TextField), new FrameworkPropertyMetadata(null, OnHorizontalScrollBarVisibilityChanged));

        private static void OnHorizontalScrollBarVisibilityChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.HorizontalScrollbarVisibility, e.NewValue);
        }

		/// <summary>
		/// Returns or sets whether the field's editor displays a horizontal scroll bar.
		/// </summary>
		/// <seealso cref="HorizontalScrollBarVisibilityProperty"/>
		[Bindable(true)]
		[TypeConverter(typeof(Infragistics.Windows.Helpers.NullableConverter<ScrollBarVisibility>))]
		public ScrollBarVisibility? HorizontalScrollBarVisibility
		{
			get { return (ScrollBarVisibility?)this.GetValue(TextField.HorizontalScrollBarVisibilityProperty); }
			set { SetValue(TextField.HorizontalScrollBarVisibilityProperty, value); }
		}
		#endregion //HorizontalScrollBarVisibility

		#region TextAlignment
		/// <summary>
		/// Identifies the <see cref="TextAlignment"/> dependency property
		/// </summary>
		/// <seealso cref="AcceptsReturn"/>
		/// <seealso cref="TextWrapping"/>
		/// <seealso cref="TextAlignment"/>
		/// <seealso cref="VerticalScrollBarVisibility"/>
		/// <seealso cref="HorizontalScrollBarVisibility"/>
		public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment",
			typeof(TextAlignment?), typeof(TextField), new FrameworkPropertyMetadata(null, OnTextAlignmentyChanged));

		private static void OnTextAlignmentyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field.OnEditorPropChangedCallback(target as Field, EditorPropId.TextAlignment, e.NewValue);
		}

		/// <summary>
		/// Returns or sets how the text should be aligned in the field's editor.
		/// </summary>
		/// <seealso cref="TextAlignmentProperty"/>
		[Bindable(true)]
		[TypeConverter(typeof(Infragistics.Windows.Helpers.NullableConverter<TextAlignment>))]
		public TextAlignment? TextAlignment
		{
			get { return (TextAlignment?)this.GetValue(TextField.TextAlignmentProperty); }
			set { SetValue(TextField.TextAlignmentProperty, value); }
		}
		#endregion //TextAlignment

		#region TextWrapping
		/// <summary>
		/// Identifies the <see cref="TextWrapping"/> dependency property
		/// </summary>
		/// <seealso cref="TextField.AcceptsReturn"/>
		/// <seealso cref="TextWrapping"/>
		public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register("TextWrapping",
			typeof(TextWrapping?), typeof(TextField), new FrameworkPropertyMetadata(null, OnTextWrappingyChanged));

		private static void OnTextWrappingyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field.OnEditorPropChangedCallback(target as Field, EditorPropId.TextWrapping, e.NewValue);
		}

		/// <summary>
		/// Returns or sets how the text should be wrapped in the field's editor.
		/// </summary>
		/// <seealso cref="TextWrappingProperty"/>
		[TypeConverter(typeof(Infragistics.Windows.Helpers.NullableConverter<TextWrapping>))]
		[Bindable(true)]
		public TextWrapping? TextWrapping
		{
			get { return (TextWrapping?)this.GetValue(TextField.TextWrappingProperty); }
			set { SetValue(TextField.TextWrappingProperty, value); }
		}
		#endregion //TextWrapping

		#region VerticalScrollBarVisibility

		/// <summary>
		/// Identifies the <see cref="VerticalScrollBarVisibility"/> dependency property
		/// </summary>
		/// <seealso cref="VerticalScrollBarVisibility"/>
		/// <seealso cref="HorizontalScrollBarVisibility"/>
		public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty.Register("VerticalScrollBarVisibility",
			typeof(ScrollBarVisibility?), typeof(TextField), new FrameworkPropertyMetadata(null, OnVerticalScrollBarVisibilityChanged));

		private static void OnVerticalScrollBarVisibilityChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field.OnEditorPropChangedCallback(target as Field, EditorPropId.VerticalScrollbarVisibility, e.NewValue);
        }

		/// <summary>
		/// Returns or sets whether the field's editor displays a vertical scroll bar.
		/// </summary>
		/// <seealso cref="VerticalScrollBarVisibilityProperty"/>
		[Bindable(true)]
		[TypeConverter(typeof(Infragistics.Windows.Helpers.NullableConverter<ScrollBarVisibility>))]
		public ScrollBarVisibility? VerticalScrollBarVisibility
		{
			get { return (ScrollBarVisibility?)this.GetValue(TextField.VerticalScrollBarVisibilityProperty); }
			set { SetValue(TextField.VerticalScrollBarVisibilityProperty, value); }
		}
        #endregion //VerticalScrollBarVisibility

        #endregion //Public Properties

        #endregion //Properties
    }
	#endregion //TextField

	#region TemplateField

	/// <summary>
	/// Specifies that a <see cref="Field"/> is displayed using a Template. Users can not modify the value directly in the cell, but must do so through a dialog.
	/// </summary>
	/// <seealso cref="Field"/>
	/// <seealso cref="Field.Editor"/>
	/// <seealso cref="UnboundField"/>
	/// <seealso cref="CheckBoxField"/>
	/// <seealso cref="TextField"/>
	/// <seealso cref="DateTimeField"/>
	/// <seealso cref="NumericField"/>
	/// <seealso cref="MaskedTextField"/>
	public class TemplateField : Field
	{
        #region Base Class Overrides

        #region DefaultEditAsType

        /// <summary>
        /// Returns the default data type that is handled by the <see cref="Field.Editor"/>. 
        /// </summary>
        protected override Type DefaultEditAsType
        {
            get { return typeof(object); }
        }
        #endregion //DefaultEditAsType

        #region DefaultEditorType

        /// <summary>
        /// The type of <see cref="Editor"/> editor associated with this field.
        /// </summary>
        protected override Type DefaultEditorType
        {
            get { return typeof(Infragistics.Windows.Editors.TemplateEditor); }
        }
        #endregion //DefaultEditorType

        #region ExpandEnumerablesByDefault

        /// <summary>
        /// Returns false.
        /// </summary>
        protected override bool ExpandEnumerablesByDefault
        {
            get { return false; }
        }
        #endregion //ExpandEnumerablesByDefault

        #endregion //Base Class Overrides

        #region Properties

        #region Public Properties

        #region DisplayTemplateSelector

        private static void OnDisplayTemplateSelectorChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field.OnEditorPropChangedCallback(target as Field, EditorPropId.DisplayTemplateSelector, e.NewValue);
		}

		/// <summary>
		/// Identifies the <see cref="DisplayTemplateSelector"/> dependency propert
		/// </summary>
		public static new readonly DependencyProperty DisplayTemplateSelectorProperty = DependencyProperty.Register("DisplayTemplateSelector",
			typeof(DataTemplateSelector), typeof(TemplateField),
			new FrameworkPropertyMetadata(
				new PropertyChangedCallback(OnDisplayTemplateSelectorChanged)));

		/// <summary>
		/// Returns or sets an object that provides custom logic for choosing the <see cref="DisplayTemplate"/> to use.
		/// </summary>
		/// <seealso cref="DisplayTemplateSelectorProperty"/>
		[Bindable(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new DataTemplateSelector DisplayTemplateSelector
		{
			get { return (DataTemplateSelector)this.GetValue(TemplateField.DisplayTemplateSelectorProperty); }
			set { this.SetValue(TemplateField.DisplayTemplateSelectorProperty, value); }
        }
        #endregion //DisplayTemplateSelector

        #region DisplayTemplate

        private static void OnDisplayTemplateChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field.OnEditorPropChangedCallback(target as Field, EditorPropId.DisplayTemplate, e.NewValue);
		}

		/// <summary>
		/// Identifies the <see cref="DisplayTemplate"/> dependency property
		/// </summary>
		/// <seealso cref="DisplayTemplateProperty"/>
		/// <seealso cref="DataTemplate"           />
		/// <seealso cref="DataTemplateSelector"   />
		/// <seealso cref="EditTemplateProperty"/>
		/// <seealso cref="EditTemplateSelectorProperty"/>
		public static readonly DependencyProperty DisplayTemplateProperty = DependencyProperty.Register("DisplayTemplate",
			typeof(DataTemplate), typeof(TemplateField), new FrameworkPropertyMetadata(null, OnDisplayTemplateChanged));

		/// <summary>
		/// Returns or sets a DataTemplate used to display the value in the grid.
		/// </summary>
		/// <seealso cref="DisplayTemplateProperty"/>
		/// <seealso cref="DataTemplate"           />
		/// <seealso cref="DataTemplateSelector"   />
		/// <seealso cref="EditTemplateProperty"/>
		/// <seealso cref="EditTemplateSelectorProperty"/>
		[Bindable(true)]
		public DataTemplate DisplayTemplate
		{
			get { return (DataTemplate)this.GetValue(TemplateField.DisplayTemplateProperty); }
			set { this.SetValue(TemplateField.DisplayTemplateProperty, value); }
		}
		#endregion //DisplayTemplate

		#region EditTemplateSelector
		private static void OnEditTemplateSelectorChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field.OnEditorPropChangedCallback(target as Field, EditorPropId.EditTemplateSelector, e.NewValue);
		}

		/// <summary>
		/// Identifies the <see cref="EditTemplateSelector"/> dependency property
		/// </summary>
		/// <seealso cref="DisplayTemplateProperty"/>
		/// <seealso cref="DataTemplate"           />
		/// <seealso cref="DataTemplateSelector"   />
		/// <seealso cref="EditTemplateProperty"/>
		/// <seealso cref="EditTemplateSelectorProperty"/>
		public static readonly DependencyProperty EditTemplateSelectorProperty = DependencyProperty.Register("EditTemplateSelector",
			typeof(DataTemplateSelector), typeof(TemplateField), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnEditTemplateSelectorChanged)));

		/// <summary>
		/// Returns or sets an object that provides custom logic for choosing the <see cref="EditTemplate"/> to use.
		/// </summary>
		/// <seealso cref="DisplayTemplateProperty"/>
		/// <seealso cref="DataTemplate"           />
		/// <seealso cref="DataTemplateSelector"   />
		/// <seealso cref="EditTemplateProperty"/>
		/// <seealso cref="EditTemplateSelectorProperty"/>
		[Bindable(true)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataTemplateSelector EditTemplateSelector
		{
			get { return (DataTemplateSelector)this.GetValue(TemplateField.EditTemplateSelectorProperty); }
			set { this.SetValue(TemplateField.EditTemplateSelectorProperty, value); }
		}
		#endregion //EditTemplateSelector

		#region EditTemplate
		private static void OnEditTemplateChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			Field.OnEditorPropChangedCallback(target as Field, EditorPropId.EditTemplate, e.NewValue);
		}

		/// <summary>
		/// Identifies the <see cref="EditTemplate"/> dependency property
		/// </summary>
		/// <seealso cref="DisplayTemplateProperty"/>
		/// <seealso cref="DataTemplate"           />
		/// <seealso cref="DataTemplateSelector"   />
		/// <seealso cref="EditTemplateProperty"/>
		/// <seealso cref="EditTemplateSelectorProperty"/>
		public static readonly DependencyProperty EditTemplateProperty = DependencyProperty.Register("EditTemplate",
			typeof(DataTemplate), typeof(TemplateField), new FrameworkPropertyMetadata(null, OnEditTemplateChanged));

		/// <summary>
		/// Returns or sets a DataTemplate used to edit the value.
		/// </summary>
		/// <seealso cref="DisplayTemplateProperty"/>
		/// <seealso cref="DataTemplate"           />
		/// <seealso cref="DataTemplateSelector"   />
		/// <seealso cref="EditTemplateProperty"/>
		/// <seealso cref="EditTemplateSelectorProperty"/>
		[Bindable(true)]
		public DataTemplate EditTemplate
		{
			get { return (DataTemplate)this.GetValue(TemplateField.EditTemplateProperty); }
			set { this.SetValue(TemplateField.EditTemplateProperty, value); }
        }
        #endregion //EditTemplate

        #endregion //Public Properties

        #endregion //Properties
    }
	#endregion //TemplateField

	#region NumericField

	/// <summary>
    /// Specifies that a <see cref="Field"/> is displayed in a spreadsheet-like editor. Users can type numeric text directly in the cell.
	/// </summary>
	/// <seealso cref="Field"/>
	/// <seealso cref="Field.Editor"/>
	/// <seealso cref="UnboundField"/>
	/// <seealso cref="CheckBoxField"/>
	/// <seealso cref="TemplateField"/>
	/// <seealso cref="TextField"/>
	/// <seealso cref="DateTimeField"/>
	/// <seealso cref="MaskedTextField"/>
	public class NumericField : MaskedTextField
	{
		#region Base Class Overrides

		#region DefaultEditorType

		/// <summary>
		/// The type of <see cref="Editor"/> editor associated with this <see cref="Field"/>.
		/// </summary>
		protected override Type DefaultEditorType
		{
			get { return typeof(Infragistics.Windows.Editors.XamNumericEditor); }
		}

		#endregion //DefaultEditorType

		#region DefaultEditAsType
		/// <summary>
		/// Returns the default data type that is handled by the <see cref="Field.Editor"/>. 
		/// </summary>
		protected override Type DefaultEditAsType
		{
			get
			{
				Type t = this.DataType;

				if (typeof(double) == t ||
					typeof(float) == t ||
					typeof(short) == t ||
					typeof(int) == t ||
					typeof(long) == t ||
					typeof(sbyte) == t ||
					typeof(byte) == t ||
					typeof(decimal) == t ||
					typeof(ushort) == t ||
					typeof(uint) == t ||
					typeof(ulong) == t)
					return t;

				return typeof(double);
			}
		}

		#endregion //DefaultEditAsType

		#region ExpandEnumerablesByDefault

		/// <summary>
		/// Returns false.
		/// </summary>
		protected override bool ExpandEnumerablesByDefault
		{
			get { return false; }
		}

		#endregion //ExpandEnumerablesByDefault

		#endregion //Base Class Overrides
	}
	#endregion //NumericField

	#region TextFieldBase
	/// <summary>
	/// Sets the base editor for <see cref="TextField"/>.
	/// </summary>
	public abstract class TextFieldBase : Field
	{
        #region Base Class Overrides

        #region ExpandEnumerablesByDefault

        /// <summary>
        /// Returns false.
        /// </summary>
        protected override bool ExpandEnumerablesByDefault
        {
            get { return false; }
        }
        #endregion //ExpandEnumerablesByDefault  

        #endregion //Base Class Overrides

        #region Properties

        #region Public Properties

        #region NullText
        private static void OnNullTextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.NullText, e.NewValue);
        }

        /// <summary>
        /// <para class="body">Identifies the <see cref="NullText"/> dependency property</para>
        /// </summary>
        /// <seealso cref="ValueToDisplayTextConverter"/>
        /// <seealso cref="NullText"/>
        public static readonly DependencyProperty NullTextProperty = Infragistics.Windows.Editors.TextEditorBase.NullTextProperty.AddOwner(
            typeof(TextFieldBase),
            new FrameworkPropertyMetadata(null, OnNullTextChanged)
        );

        /// <summary>
        /// <para class="body">Returns or sets a string which is displayed when the value is null or empty and no <see cref="ValueToDisplayTextConverter"/> is assigned.</para>
        /// </summary>
        /// <seealso cref="ValueToDisplayTextConverterProperty"/>
        /// <seealso cref="NullTextProperty"/>
        [Bindable(true)]
        public string NullText
        {
            get { return (string)this.GetValue(TextFieldBase.NullTextProperty); }
            set { SetValue(TextFieldBase.NullTextProperty, value); }
        }
        #endregion //NullText

        #region ValueToDisplayTextConverter

        private static void OnValueToDisplayTextConverteChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            Field.OnEditorPropChangedCallback(target as Field, EditorPropId.ValueToDisplayTextConverter, e.NewValue);
        }

        /// <summary>
        /// <para class="body">Identifies the <see cref="ValueToDisplayTextConverter"/> dependency property</para>
        /// </summary>
        /// <seealso cref="ValueToDisplayTextConverterProperty"/>
        /// <seealso cref="NullTextProperty"/>
        public static readonly DependencyProperty ValueToDisplayTextConverterProperty = Infragistics.Windows.Editors.TextEditorBase.ValueToDisplayTextConverterProperty.AddOwner(
            typeof(TextFieldBase),
            new FrameworkPropertyMetadata(null, OnValueToDisplayTextConverteChanged)
        );

        /// <summary>
        /// <para class="body">Returns or sets a converter which converts the value of the editor before its displayed as text within the editor's input element.</para>
        /// </summary>
        /// <seealso cref="NullTextProperty"/>
        /// <seealso cref="ValueToDisplayTextConverterProperty"/>
        public System.Windows.Data.IValueConverter ValueToDisplayTextConverter
        {
            get { return (System.Windows.Data.IValueConverter)this.GetValue(TextFieldBase.ValueToDisplayTextConverterProperty); }
            set { SetValue(TextFieldBase.ValueToDisplayTextConverterProperty, value); }
        }
        #endregion //ValueToDisplayTextConverter
        #endregion //Public Properties

        #endregion //Properties
    }
	#endregion //TextFieldBase
}
