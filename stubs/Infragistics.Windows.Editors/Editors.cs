// Stand-in for the vendor's Infragistics.Windows.Editors library (outside code): only the members part 005 calls.
// The editors are plain controls carrying the dependency properties the grid copies its field settings to; the
// text, check and combo editors build a one-element template in code (a text box, check box or combo box bound
// to the editor's Text or Value), the image and template editors have none.
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Infragistics.Windows.Editors
{
	#region ValueConstraint

	/// <summary>
	/// Constraints a value must meet.
	/// </summary>
	public class ValueConstraint
	{
		/// <summary>
		/// True when the value can be taken as a value of the data type (read with the format
		/// provider and, for dates, the format); otherwise errorMessage says why.
		/// </summary>
		public bool Validate(object value, Type dataType, ValueConstraintFlags flags, IFormatProvider formatProvider, string format, ref string errorMessage)
		{
			object convertedValue;

			return TryConvert(value, dataType, formatProvider, format, out convertedValue, ref errorMessage);
		}

		/// <summary>
		/// Converts the value to the data type as <see cref="Validate"/> reads it; false (with
		/// errorMessage saying why) when it can't.
		/// </summary>
		internal static bool TryConvert(object value, Type dataType, IFormatProvider formatProvider, string format, out object convertedValue, ref string errorMessage)
		{
			convertedValue = value;

			if (value == null || value is DBNull || dataType == null)
				return true;

			Type type = CoreUtilities.GetUnderlyingType(dataType);

			if (type.IsInstanceOfType(value))
				return true;

			try
			{
				string text = value as string;

				if (text != null && type == typeof(DateTime) && !string.IsNullOrEmpty(format))
					convertedValue = DateTime.ParseExact(text, format, formatProvider);
				else if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type) && !type.IsEnum)
					convertedValue = Convert.ChangeType(value, type, formatProvider);
				else
					convertedValue = TypeDescriptor.GetConverter(type).ConvertFrom(null, formatProvider as System.Globalization.CultureInfo, value);

				return true;
			}
			catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException
				|| ex is NotSupportedException || ex is ArgumentException)
			{
				errorMessage = ex.Message;
				return false;
			}
		}
	}

	#endregion //ValueConstraint

	#region ValueEditor

	/// <summary>
	/// Base of the editors that show and edit a cell value.
	/// </summary>
	public abstract class ValueEditor : Control
	{
		/// <summary>Identifies the AcceptsArrowKeysInEditMode property (bool?).</summary>
		public static readonly DependencyProperty AcceptsArrowKeysInEditModeProperty = DependencyProperty.Register("AcceptsArrowKeysInEditMode",
			typeof(bool?), typeof(ValueEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the AlwaysValidate property (bool?).</summary>
		public static readonly DependencyProperty AlwaysValidateProperty = DependencyProperty.Register("AlwaysValidate",
			typeof(bool?), typeof(ValueEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the Format property (string).</summary>
		public static readonly DependencyProperty FormatProperty = DependencyProperty.Register("Format",
			typeof(string), typeof(ValueEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the FormatProvider property (IFormatProvider).</summary>
		public static readonly DependencyProperty FormatProviderProperty = DependencyProperty.Register("FormatProvider",
			typeof(IFormatProvider), typeof(ValueEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the InvalidValueBehavior property.</summary>
		public static readonly DependencyProperty InvalidValueBehaviorProperty = DependencyProperty.Register("InvalidValueBehavior",
			typeof(InvalidValueBehavior), typeof(ValueEditor), new FrameworkPropertyMetadata(default(InvalidValueBehavior)));

		/// <summary>Identifies the IsReadOnly property (bool).</summary>
		public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly",
			typeof(bool), typeof(ValueEditor), new FrameworkPropertyMetadata(false));

		/// <summary>Identifies the ValueConstraint property.</summary>
		public static readonly DependencyProperty ValueConstraintProperty = DependencyProperty.Register("ValueConstraint",
			typeof(ValueConstraint), typeof(ValueEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the ValueToTextConverter property (IValueConverter).</summary>
		public static readonly DependencyProperty ValueToTextConverterProperty = DependencyProperty.Register("ValueToTextConverter",
			typeof(IValueConverter), typeof(ValueEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the Text property (string): the value as the user reads and types it.</summary>
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text",
			typeof(string), typeof(ValueEditor), new FrameworkPropertyMetadata(string.Empty, OnTextChanged));

		/// <summary>Identifies the Value property (object), a value of the ValueType.</summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
			typeof(object), typeof(ValueEditor), new FrameworkPropertyMetadata(null, OnValueChanged));

		/// <summary>Identifies the ValueType property (Type): the type typed text is converted to.</summary>
		public static readonly DependencyProperty ValueTypeProperty = DependencyProperty.Register("ValueType",
			typeof(Type), typeof(ValueEditor), new FrameworkPropertyMetadata(typeof(object)));

		private static readonly System.Collections.Generic.Dictionary<Type, ControlTemplate> s_defaultTemplates = new System.Collections.Generic.Dictionary<Type, ControlTemplate>();

		private bool _isSynchronizingText;
		private string _invalidValueMessage;

		/// <summary>
		/// The element of the template that takes the keyboard focus and the input: the text box of
		/// a text editor, the check box, the combo box.
		/// </summary>
		protected const string FocusSitePartName = "PART_FocusSite";

		/// <summary>The value as text; setting it converts it to the <see cref="Value"/>.</summary>
		public string Text
		{
			get { return (string)this.GetValue(TextProperty); }
			set { this.SetValue(TextProperty, value); }
		}

		/// <summary>The edited value, of the <see cref="ValueType"/> (the last valid one while the text is invalid).</summary>
		public object Value
		{
			get { return this.GetValue(ValueProperty); }
			set { this.SetValue(ValueProperty, value); }
		}

		/// <summary>The type of the <see cref="Value"/>.</summary>
		public Type ValueType
		{
			get { return (Type)this.GetValue(ValueTypeProperty); }
			set { this.SetValue(ValueTypeProperty, value); }
		}

		/// <summary>True unless the <see cref="Text"/> typed can't be taken as a value (see <see cref="InvalidValueMessage"/>).</summary>
		public bool IsValueValid
		{
			get { return null == _invalidValueMessage; }
		}

		/// <summary>Why the <see cref="Text"/> can't be taken as a value, or null.</summary>
		public string InvalidValueMessage
		{
			get { return _invalidValueMessage; }
		}

		private static void OnValueChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			ValueEditor editor = (ValueEditor)target;

			if (editor._isSynchronizingText)
				return;

			editor._invalidValueMessage = null;
			editor._isSynchronizingText = true;

			try
			{
				IFormattable formattable = e.NewValue as IFormattable;
				IFormatProvider formatProvider = (IFormatProvider)editor.GetValue(FormatProviderProperty);
				string format = (string)editor.GetValue(FormatProperty);

				editor.Text = null != formattable && !string.IsNullOrEmpty(format)
					? formattable.ToString(format, formatProvider)
					: Convert.ToString(e.NewValue, formatProvider);
			}
			finally
			{
				editor._isSynchronizingText = false;
			}
		}

		// Converts the typed text to the value type (empty text is null where the type allows it)
		// and checks it with the value constraint; text that fails leaves the value as it is.
		private static void OnTextChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			ValueEditor editor = (ValueEditor)target;

			if (editor._isSynchronizingText)
				return;

			string text = (string)e.NewValue;
			Type valueType = editor.ValueType;
			IFormatProvider formatProvider = (IFormatProvider)editor.GetValue(FormatProviderProperty);
			string format = (string)editor.GetValue(FormatProperty);
			ValueConstraint constraint = (ValueConstraint)editor.GetValue(ValueConstraintProperty);
			string errorMessage = null;
			object value = null;
			bool isNullable = null != valueType && !valueType.IsAssignableFrom(typeof(string))
				&& (!valueType.IsValueType || null != Nullable.GetUnderlyingType(valueType));

			bool isValid = (string.IsNullOrEmpty(text) && isNullable)
				|| ValueConstraint.TryConvert(text, valueType, formatProvider, format, out value, ref errorMessage);

			if (isValid && null != constraint)
				isValid = constraint.Validate(value, valueType, ValueConstraintFlags.All, formatProvider, format, ref errorMessage);

			editor._invalidValueMessage = isValid ? null : errorMessage ?? string.Empty;

			if (!isValid)
				return;

			editor._isSynchronizingText = true;

			try
			{
				editor.Value = value;
			}
			finally
			{
				editor._isSynchronizingText = false;
			}
		}

		/// <summary>
		/// Passes the keyboard focus the editor gets on to the focus site of its template, with the
		/// text of a text box selected, so that typing replaces it.
		/// </summary>
		protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);

			UIElement focusSite = e.NewFocus == this ? this.GetTemplateChild(FocusSitePartName) as UIElement : null;

			if (null != focusSite && focusSite.Focus() && focusSite is TextBox)
				((TextBox)focusSite).SelectAll();
		}

		/// <summary>
		/// Gives the editor its built-in template (one per element type): the element as the focus site, its property bound
		/// two-way to the editor's property and each further pair of properties (the element's, the editor's) bound one-way.
		/// </summary>
		protected void SetDefaultTemplate(Type elementType, DependencyProperty elementProperty, DependencyProperty editorProperty, params DependencyProperty[] boundPropertyPairs)
		{
			ControlTemplate template;

			if (!s_defaultTemplates.TryGetValue(elementType, out template))
			{
				Binding binding = new Binding();
				binding.Path = new PropertyPath(editorProperty);
				binding.RelativeSource = RelativeSource.TemplatedParent;
				binding.Mode = BindingMode.TwoWay;
				binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

				FrameworkElementFactory focusSite = new FrameworkElementFactory(elementType, FocusSitePartName);
				focusSite.SetBinding(elementProperty, binding);

				for (int i = 0; i + 1 < boundPropertyPairs.Length; i += 2)
					focusSite.SetValue(boundPropertyPairs[i], new TemplateBindingExtension(boundPropertyPairs[i + 1]));

				template = new ControlTemplate(typeof(ValueEditor));
				template.VisualTree = focusSite;
				s_defaultTemplates[elementType] = template;
			}

			this.SetCurrentValue(TemplateProperty, template);
		}

		/// <summary>
		/// True when the editor's extent along the orientation depends on its value; false here.
		/// </summary>
		public virtual bool IsExtentBasedOnValue(Orientation orientation)
		{
			return false;
		}

		/// <summary>
		/// Returns the editor type for values of the type: a check editor for bool, a date editor
		/// for DateTime, a numeric editor for numbers, an image editor for images and a text
		/// editor otherwise (nullable types as their underlying type).
		/// </summary>
		public static Type GetDefaultEditorForType(Type type)
		{
			CoreUtilities.ValidateNotNull(type, "type");

			Type t = CoreUtilities.GetUnderlyingType(type);

			if (t == typeof(bool))
				return typeof(XamCheckEditor);

			if (t == typeof(DateTime))
				return typeof(XamDateTimeEditor);

			if (typeof(ImageSource).IsAssignableFrom(t))
				return typeof(ImageEditor);

			if (Utilities.IsNumericType(t))
				return typeof(XamNumericEditor);

			return typeof(XamTextEditor);
		}
	}

	#endregion //ValueEditor

	#region TextEditorBase

	/// <summary>
	/// Base of the editors that show their value as text.
	/// </summary>
	public abstract class TextEditorBase : ValueEditor
	{
		/// <summary>Identifies the NullText property (string).</summary>
		public static readonly DependencyProperty NullTextProperty = DependencyProperty.Register("NullText",
			typeof(string), typeof(TextEditorBase), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the ValueToDisplayTextConverter property (IValueConverter).</summary>
		public static readonly DependencyProperty ValueToDisplayTextConverterProperty = DependencyProperty.Register("ValueToDisplayTextConverter",
			typeof(IValueConverter), typeof(TextEditorBase), new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Creates the editor with its built-in template: a text box editing the <see cref="ValueEditor.Text"/>.
		/// </summary>
		protected TextEditorBase()
		{
			this.SetDefaultTemplate(typeof(TextBox), TextBox.TextProperty, TextProperty, TextBoxBase.IsReadOnlyProperty, IsReadOnlyProperty);
		}

		/// <summary>
		/// True: the text, and so the extent, follows the value.
		/// </summary>
		public override bool IsExtentBasedOnValue(Orientation orientation)
		{
			return true;
		}
	}

	#endregion //TextEditorBase

	#region XamTextEditor

	/// <summary>
	/// Edits a value as free text.
	/// </summary>
	public class XamTextEditor : TextEditorBase
	{
		/// <summary>Identifies the AcceptsReturn property (bool).</summary>
		public static readonly DependencyProperty AcceptsReturnProperty = DependencyProperty.Register("AcceptsReturn",
			typeof(bool), typeof(XamTextEditor), new FrameworkPropertyMetadata(false));

		/// <summary>Identifies the AcceptsTab property (bool).</summary>
		public static readonly DependencyProperty AcceptsTabProperty = DependencyProperty.Register("AcceptsTab",
			typeof(bool), typeof(XamTextEditor), new FrameworkPropertyMetadata(false));

		/// <summary>Identifies the HorizontalScrollBarVisibility property.</summary>
		public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = DependencyProperty.Register("HorizontalScrollBarVisibility",
			typeof(ScrollBarVisibility), typeof(XamTextEditor), new FrameworkPropertyMetadata(ScrollBarVisibility.Hidden));

		/// <summary>Identifies the TextAlignment property.</summary>
		public static readonly DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment",
			typeof(TextAlignment), typeof(XamTextEditor), new FrameworkPropertyMetadata(TextAlignment.Left));

		/// <summary>Identifies the TextWrapping property.</summary>
		public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register("TextWrapping",
			typeof(TextWrapping), typeof(XamTextEditor), new FrameworkPropertyMetadata(TextWrapping.NoWrap));

		/// <summary>Identifies the VerticalScrollBarVisibility property.</summary>
		public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty.Register("VerticalScrollBarVisibility",
			typeof(ScrollBarVisibility), typeof(XamTextEditor), new FrameworkPropertyMetadata(ScrollBarVisibility.Hidden));
	}

	#endregion //XamTextEditor

	#region XamMaskedEditor

	/// <summary>
	/// Edits a value through an input mask.
	/// </summary>
	public class XamMaskedEditor : TextEditorBase
	{
		/// <summary>Identifies the AllowShiftingAcrossSections property (bool).</summary>
		public static readonly DependencyProperty AllowShiftingAcrossSectionsProperty = DependencyProperty.Register("AllowShiftingAcrossSections",
			typeof(bool), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(false));

		/// <summary>Identifies the AutoFillDate property.</summary>
		public static readonly DependencyProperty AutoFillDateProperty = DependencyProperty.Register("AutoFillDate",
			typeof(AutoFillDate), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(default(AutoFillDate)));

		/// <summary>Identifies the ClipMode property.</summary>
		public static readonly DependencyProperty ClipModeProperty = DependencyProperty.Register("ClipMode",
			typeof(MaskMode), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(default(MaskMode)));

		/// <summary>Identifies the DataMode property.</summary>
		public static readonly DependencyProperty DataModeProperty = DependencyProperty.Register("DataMode",
			typeof(MaskMode), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(default(MaskMode)));

		/// <summary>Identifies the DisplayMode property.</summary>
		public static readonly DependencyProperty DisplayModeProperty = DependencyProperty.Register("DisplayMode",
			typeof(MaskMode), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(default(MaskMode)));

		/// <summary>Identifies the Mask property (string).</summary>
		public static readonly DependencyProperty MaskProperty = DependencyProperty.Register("Mask",
			typeof(string), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the PadChar property (char).</summary>
		public static readonly DependencyProperty PadCharProperty = DependencyProperty.Register("PadChar",
			typeof(char), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(' '));

		/// <summary>Identifies the PromptChar property (char).</summary>
		public static readonly DependencyProperty PromptCharProperty = DependencyProperty.Register("PromptChar",
			typeof(char), typeof(XamMaskedEditor), new FrameworkPropertyMetadata('_'));

		/// <summary>Identifies the SelectAllBehavior property.</summary>
		public static readonly DependencyProperty SelectAllBehaviorProperty = DependencyProperty.Register("SelectAllBehavior",
			typeof(MaskSelectAllBehavior), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(default(MaskSelectAllBehavior)));

		/// <summary>Identifies the SpinButtonDisplayMode property.</summary>
		public static readonly DependencyProperty SpinButtonDisplayModeProperty = DependencyProperty.Register("SpinButtonDisplayMode",
			typeof(SpinButtonDisplayMode), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(default(SpinButtonDisplayMode)));

		/// <summary>Identifies the SpinButtonStyle property (Style).</summary>
		public static readonly DependencyProperty SpinButtonStyleProperty = DependencyProperty.Register("SpinButtonStyle",
			typeof(Style), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the SpinIncrement property (object).</summary>
		public static readonly DependencyProperty SpinIncrementProperty = DependencyProperty.Register("SpinIncrement",
			typeof(object), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the SpinWrap property (bool).</summary>
		public static readonly DependencyProperty SpinWrapProperty = DependencyProperty.Register("SpinWrap",
			typeof(bool), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(false));

		/// <summary>Identifies the TabNavigation property.</summary>
		public static readonly DependencyProperty TabNavigationProperty = DependencyProperty.Register("TabNavigation",
			typeof(MaskedEditTabNavigation), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(default(MaskedEditTabNavigation)));

		/// <summary>Identifies the TrimFractionalZeros property (bool).</summary>
		public static readonly DependencyProperty TrimFractionalZerosProperty = DependencyProperty.Register("TrimFractionalZeros",
			typeof(bool), typeof(XamMaskedEditor), new FrameworkPropertyMetadata(false));
	}

	#endregion //XamMaskedEditor

	#region XamNumericEditor

	/// <summary>
	/// Edits a number through a numeric mask.
	/// </summary>
	public class XamNumericEditor : XamMaskedEditor
	{
	}

	#endregion //XamNumericEditor

	#region XamCurrencyEditor

	/// <summary>
	/// Edits an amount of money.
	/// </summary>
	public class XamCurrencyEditor : XamNumericEditor
	{
	}

	#endregion //XamCurrencyEditor

	#region XamDateTimeEditor

	/// <summary>
	/// Edits a date and time, with an optional drop-down calendar.
	/// </summary>
	public class XamDateTimeEditor : XamMaskedEditor
	{
		/// <summary>Identifies the AllowDropDown property (bool).</summary>
		public static readonly DependencyProperty AllowDropDownProperty = DependencyProperty.Register("AllowDropDown",
			typeof(bool), typeof(XamDateTimeEditor), new FrameworkPropertyMetadata(true));

		/// <summary>Identifies the EraDisplayMode property.</summary>
		public static readonly DependencyProperty EraDisplayModeProperty = DependencyProperty.Register("EraDisplayMode",
			typeof(EraDisplayMode), typeof(XamDateTimeEditor), new FrameworkPropertyMetadata(default(EraDisplayMode)));
	}

	#endregion //XamDateTimeEditor

	#region XamCheckEditor

	/// <summary>
	/// Edits a boolean with a check box.
	/// </summary>
	public class XamCheckEditor : ValueEditor
	{
		/// <summary>Identifies the IsThreeState property (bool).</summary>
		public static readonly DependencyProperty IsThreeStateProperty = DependencyProperty.Register("IsThreeState",
			typeof(bool), typeof(XamCheckEditor), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Creates the editor with its built-in template: a check box checked by the <see cref="ValueEditor.Value"/>.
		/// </summary>
		public XamCheckEditor()
		{
			this.SetDefaultTemplate(typeof(CheckBox), ToggleButton.IsCheckedProperty, ValueProperty, ToggleButton.IsThreeStateProperty, IsThreeStateProperty);
		}
	}

	#endregion //XamCheckEditor

	#region ComboBoxItemsProvider

	/// <summary>
	/// The list a combo editor picks from: its items and the paths of their shown text and value.
	/// </summary>
	public class ComboBoxItemsProvider : DependencyObject
	{
		/// <summary>Identifies the DisplayMemberPath property (string).</summary>
		public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register("DisplayMemberPath",
			typeof(string), typeof(ComboBoxItemsProvider), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the ItemsSource property (IEnumerable).</summary>
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
			typeof(IEnumerable), typeof(ComboBoxItemsProvider), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the ValuePath property (string).</summary>
		public static readonly DependencyProperty ValuePathProperty = DependencyProperty.Register("ValuePath",
			typeof(string), typeof(ComboBoxItemsProvider), new FrameworkPropertyMetadata(null));
	}

	#endregion //ComboBoxItemsProvider

	#region XamComboEditor

	/// <summary>
	/// Edits a value picked from a drop-down list.
	/// </summary>
	public class XamComboEditor : TextEditorBase
	{
		/// <summary>Identifies the ComboBoxStyle property (Style).</summary>
		public static readonly DependencyProperty ComboBoxStyleProperty = DependencyProperty.Register("ComboBoxStyle",
			typeof(Style), typeof(XamComboEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the DisplayMemberPath property (string).</summary>
		public static readonly DependencyProperty DisplayMemberPathProperty = ComboBoxItemsProvider.DisplayMemberPathProperty.AddOwner(typeof(XamComboEditor));

		/// <summary>Identifies the DisplayValueSource property.</summary>
		public static readonly DependencyProperty DisplayValueSourceProperty = DependencyProperty.Register("DisplayValueSource",
			typeof(DisplayValueSource), typeof(XamComboEditor), new FrameworkPropertyMetadata(default(DisplayValueSource)));

		/// <summary>Identifies the DropDownButtonDisplayMode property.</summary>
		public static readonly DependencyProperty DropDownButtonDisplayModeProperty = DependencyProperty.Register("DropDownButtonDisplayMode",
			typeof(DropDownButtonDisplayMode), typeof(XamComboEditor), new FrameworkPropertyMetadata(default(DropDownButtonDisplayMode)));

		/// <summary>Identifies the DropDownButtonStyle property (Style).</summary>
		public static readonly DependencyProperty DropDownButtonStyleProperty = DependencyProperty.Register("DropDownButtonStyle",
			typeof(Style), typeof(XamComboEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the DropDownResizeMode property.</summary>
		public static readonly DependencyProperty DropDownResizeModeProperty = DependencyProperty.Register("DropDownResizeMode",
			typeof(PopupResizeMode), typeof(XamComboEditor), new FrameworkPropertyMetadata(default(PopupResizeMode)));

		/// <summary>Identifies the IsEditable property (bool).</summary>
		public static readonly DependencyProperty IsEditableProperty = DependencyProperty.Register("IsEditable",
			typeof(bool), typeof(XamComboEditor), new FrameworkPropertyMetadata(false));

		/// <summary>Identifies the ItemsSource property (IEnumerable).</summary>
		public static readonly DependencyProperty ItemsSourceProperty = ComboBoxItemsProvider.ItemsSourceProperty.AddOwner(typeof(XamComboEditor));

		/// <summary>Identifies the LimitToList property (bool).</summary>
		public static readonly DependencyProperty LimitToListProperty = DependencyProperty.Register("LimitToList",
			typeof(bool), typeof(XamComboEditor), new FrameworkPropertyMetadata(false));

		/// <summary>Identifies the MaxDropDownHeight property (double).</summary>
		public static readonly DependencyProperty MaxDropDownHeightProperty = DependencyProperty.Register("MaxDropDownHeight",
			typeof(double), typeof(XamComboEditor), new FrameworkPropertyMetadata(double.PositiveInfinity));

		/// <summary>Identifies the MaxDropDownWidth property (double).</summary>
		public static readonly DependencyProperty MaxDropDownWidthProperty = DependencyProperty.Register("MaxDropDownWidth",
			typeof(double), typeof(XamComboEditor), new FrameworkPropertyMetadata(double.PositiveInfinity));

		/// <summary>Identifies the MinDropDownWidth property (double).</summary>
		public static readonly DependencyProperty MinDropDownWidthProperty = DependencyProperty.Register("MinDropDownWidth",
			typeof(double), typeof(XamComboEditor), new FrameworkPropertyMetadata(0.0));

		/// <summary>Identifies the PostDropDownAreaTemplate property (DataTemplate).</summary>
		public static readonly DependencyProperty PostDropDownAreaTemplateProperty = DependencyProperty.Register("PostDropDownAreaTemplate",
			typeof(DataTemplate), typeof(XamComboEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the PreDropDownAreaTemplate property (DataTemplate).</summary>
		public static readonly DependencyProperty PreDropDownAreaTemplateProperty = DependencyProperty.Register("PreDropDownAreaTemplate",
			typeof(DataTemplate), typeof(XamComboEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the ValuePath property (string).</summary>
		public static readonly DependencyProperty ValuePathProperty = ComboBoxItemsProvider.ValuePathProperty.AddOwner(typeof(XamComboEditor));

		/// <summary>
		/// Creates the editor with its built-in template: a combo box of the items whose selected value (at the
		/// ValuePath) is the <see cref="ValueEditor.Value"/>.
		/// </summary>
		public XamComboEditor()
		{
			this.SetDefaultTemplate(typeof(ComboBox), Selector.SelectedValueProperty, ValueProperty,
				ItemsControl.ItemsSourceProperty, ItemsSourceProperty, ItemsControl.DisplayMemberPathProperty, DisplayMemberPathProperty,
				Selector.SelectedValuePathProperty, ValuePathProperty, ComboBox.IsEditableProperty, IsEditableProperty);
		}

		/// <summary>True when text can be typed as well as picked from the list.</summary>
		public bool IsEditable
		{
			get { return (bool)this.GetValue(IsEditableProperty); }
			set { this.SetValue(IsEditableProperty, value); }
		}
	}

	#endregion //XamComboEditor

	#region TemplateEditor

	/// <summary>
	/// Shows and edits a value through data templates.
	/// </summary>
	public class TemplateEditor : ValueEditor
	{
		/// <summary>Identifies the DisplayDataTemplate property (DataTemplate).</summary>
		public static readonly DependencyProperty DisplayDataTemplateProperty = DependencyProperty.Register("DisplayDataTemplate",
			typeof(DataTemplate), typeof(TemplateEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the DisplayDataTemplateSelector property (DataTemplateSelector).</summary>
		public static readonly DependencyProperty DisplayDataTemplateSelectorProperty = DependencyProperty.Register("DisplayDataTemplateSelector",
			typeof(DataTemplateSelector), typeof(TemplateEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the EditDataTemplate property (DataTemplate).</summary>
		public static readonly DependencyProperty EditDataTemplateProperty = DependencyProperty.Register("EditDataTemplate",
			typeof(DataTemplate), typeof(TemplateEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the EditDataTemplateSelector property (DataTemplateSelector).</summary>
		public static readonly DependencyProperty EditDataTemplateSelectorProperty = DependencyProperty.Register("EditDataTemplateSelector",
			typeof(DataTemplateSelector), typeof(TemplateEditor), new FrameworkPropertyMetadata(null));
	}

	#endregion //TemplateEditor

	#region ImageEditor

	/// <summary>
	/// Shows an image value.
	/// </summary>
	public class ImageEditor : ValueEditor
	{
		/// <summary>Identifies the BaseUri property (Uri).</summary>
		public static readonly DependencyProperty BaseUriProperty = DependencyProperty.Register("BaseUri",
			typeof(Uri), typeof(ImageEditor), new FrameworkPropertyMetadata(null));

		/// <summary>Identifies the ImageHeight property (double).</summary>
		public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register("ImageHeight",
			typeof(double), typeof(ImageEditor), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>Identifies the ImageWidth property (double).</summary>
		public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register("ImageWidth",
			typeof(double), typeof(ImageEditor), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>Identifies the Stretch property.</summary>
		public static readonly DependencyProperty StretchProperty = DependencyProperty.Register("Stretch",
			typeof(Stretch), typeof(ImageEditor), new FrameworkPropertyMetadata(Stretch.Uniform));

		/// <summary>Identifies the StretchDirection property.</summary>
		public static readonly DependencyProperty StretchDirectionProperty = DependencyProperty.Register("StretchDirection",
			typeof(StretchDirection), typeof(ImageEditor), new FrameworkPropertyMetadata(StretchDirection.Both));

		/// <summary>
		/// Makes an image of a value: an ImageSource as it is, encoded bytes (or a stream) decoded,
		/// and a string or Uri loaded from that location, relative to baseUri. Null when the value
		/// is none of these or cannot be read.
		/// </summary>
		public static ImageSource ImageSourceFromRawData(object rawData, Uri baseUri)
		{
			if (rawData == null || rawData is ImageSource)
				return rawData as ImageSource;

			try
			{
				byte[] bytes = rawData as byte[];
				Stream stream = bytes != null ? new MemoryStream(bytes) : rawData as Stream;

				if (stream != null)
				{
					BitmapImage image = new BitmapImage();
					image.BeginInit();
					image.CacheOption = BitmapCacheOption.OnLoad;
					image.StreamSource = stream;
					image.EndInit();
					return image;
				}

				Uri uri = rawData as Uri;
				string text = rawData as string;

				if (uri == null && !string.IsNullOrEmpty(text))
					uri = new Uri(text, UriKind.RelativeOrAbsolute);

				if (uri == null)
					return null;

				if (!uri.IsAbsoluteUri && baseUri != null)
					uri = new Uri(baseUri, uri);

				return new BitmapImage(uri);
			}
			catch (Exception ex) when (ex is NotSupportedException || ex is UriFormatException || ex is IOException
				|| ex is ArgumentException || ex is InvalidOperationException)
			{
				return null;
			}
		}
	}

	#endregion //ImageEditor
}
