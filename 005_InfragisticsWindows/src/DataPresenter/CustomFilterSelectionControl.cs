/*
 * The dialog content that edits the conditions of a field's record filter (FieldLayout opens it in a
 * tool window). It works on a copy of the conditions: an operator and an operand entered above the
 * list are added as a new condition or replace the selected one (selecting a condition shows its
 * operator and operand there), the selected condition can be removed (the Delete key or the remove
 * button), OK writes the copy to the filter, raising the presenter's
 * RecordFilterChanging (cancelable) and RecordFilterChanged, and closes the window; Cancel closes it
 * and drops the edits. Opened for a field layout instead of a filter, it lets the user pick the
 * field first. The filters are those of the record manager, or of the field layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A control used to edit the conditions of a <see cref="RecordFilter"/>.
	/// </summary>
	/// <seealso cref="FieldLayout.ShowCustomFilterSelectionControl(RecordFilter, RecordManager)"/>
	[DesignTimeVisible(false)]
	public class CustomFilterSelectionControl : Control
	{
		#region Member Variables

		private static ControlTemplate s_DefaultTemplate;

		private readonly FieldLayout _fieldLayout;
		private readonly RecordManager _recordManager;
		private readonly bool _isFieldSelectable;

		#endregion //Member Variables

		#region Constructors

		static CustomFilterSelectionControl()
		{
			Control.TemplateProperty.OverrideMetadata(typeof(CustomFilterSelectionControl), new FrameworkPropertyMetadata(GetDefaultTemplate()));

			CommandManager.RegisterClassCommandBinding(typeof(CustomFilterSelectionControl),
				new CommandBinding(ApplicationCommands.Delete, OnDeleteExecuted, OnDeleteCanExecute));
		}

		/// <summary>
		/// Initializes a control that edits a filter of one of the field layout's fields, chosen by the user.
		/// </summary>
		/// <param name="fieldLayout">The field layout whose fields' filters can be edited.</param>
		/// <param name="recordManager">The record manager whose filters are edited.</param>
		public CustomFilterSelectionControl(FieldLayout fieldLayout, RecordManager recordManager)
		{
			GridUtilities.ValidateNotNull(fieldLayout, "fieldLayout");

			_fieldLayout = fieldLayout;
			_recordManager = recordManager;
			_isFieldSelectable = true;

			List<Field> fields = new List<Field>(fieldLayout.Fields);

			this.SetValue(FieldsPropertyKey, fields);
			this.Field = fields.Count > 0 ? fields[0] : null;
		}

		/// <summary>
		/// Initializes a control that edits the conditions of the filter.
		/// </summary>
		/// <param name="recordFilter">The filter to edit.</param>
		/// <param name="recordManager">The record manager the filter belongs to.</param>
		public CustomFilterSelectionControl(RecordFilter recordFilter, RecordManager recordManager)
		{
			GridUtilities.ValidateNotNull(recordFilter, "recordFilter");

			_fieldLayout = null != recordFilter.Field ? recordFilter.Field.Owner : null;
			_recordManager = recordManager;

			this.SetValue(FieldsPropertyKey, new Field[] { recordFilter.Field });
			this.Field = recordFilter.Field;
		}

		#endregion //Constructors

		#region Properties

		#region CancelMessageText

		/// <summary>
		/// Returns the question asked before edits are dropped when the window is closed without OK.
		/// </summary>
		public string CancelMessageText
		{
			get { return DataPresenterBase.GetString("CustomFilterSelectionControl_CancelMessageText"); }
		}

		#endregion //CancelMessageText

		#region CancelMessageTitle

		/// <summary>
		/// Returns the title of the message asking before edits are dropped.
		/// </summary>
		public string CancelMessageTitle
		{
			get { return DataPresenterBase.GetString("CustomFilterSelectionControl_CancelMessageTitle"); }
		}

		#endregion //CancelMessageTitle

		#region Conditions

		private static readonly DependencyPropertyKey ConditionsPropertyKey =
			DependencyProperty.RegisterReadOnly("Conditions", typeof(ConditionGroup), typeof(CustomFilterSelectionControl),
				new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="Conditions"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ConditionsProperty = ConditionsPropertyKey.DependencyProperty;

		/// <summary>
		/// Returns the copy of the filter's conditions being edited.
		/// </summary>
		public ConditionGroup Conditions
		{
			get { return (ConditionGroup)this.GetValue(ConditionsProperty); }
		}

		#endregion //Conditions

		#region Field

		/// <summary>
		/// Identifies the <see cref="Field"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FieldProperty = DependencyProperty.Register("Field",
			typeof(Field), typeof(CustomFilterSelectionControl), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnFieldChanged)));

		private static void OnFieldChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			CustomFilterSelectionControl control = (CustomFilterSelectionControl)target;
			Field field = e.NewValue as Field;
			RecordFilter filter = control.GetRecordFilter(field, false);

			control.SetValue(ConditionsPropertyKey, null != filter && filter.HasConditions ? RecordFilter.CloneConditions(filter.Conditions) : new ConditionGroup());
			control.SetValue(IsDirtyPropertyKey, KnownBoxes.FalseBox);
			control.SetValue(OperatorsPropertyKey, null != field ? ComparisonCondition.GetComparisonOperators(field.FilterOperatorDropDownItemsResolved) : null);
			control.SetValue(OperatorProperty, null != field ? field.FilterOperatorDefaultValueResolved : ComparisonOperator.Equal);
			control.ClearValue(OperandProperty);
			control.SetValue(TitleDescriptionPropertyKey, null != field ? DataPresenterBase.GetString("CustomFilterSelectionControl_Title", field.Label ?? field.Name) : null);
		}

		/// <summary>
		/// Gets/sets the field whose filter is edited.
		/// </summary>
		public Field Field
		{
			get { return (Field)this.GetValue(FieldProperty); }
			set { this.SetValue(FieldProperty, value); }
		}

		#endregion //Field

		#region Fields

		private static readonly DependencyPropertyKey FieldsPropertyKey =
			DependencyProperty.RegisterReadOnly("Fields", typeof(IList<Field>), typeof(CustomFilterSelectionControl),
				new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="Fields"/> dependency property
		/// </summary>
		public static readonly DependencyProperty FieldsProperty = FieldsPropertyKey.DependencyProperty;

		/// <summary>
		/// Returns the fields the user can choose from.
		/// </summary>
		public IList<Field> Fields
		{
			get { return (IList<Field>)this.GetValue(FieldsProperty); }
		}

		#endregion //Fields

		#region FilterType

		/// <summary>
		/// Returns the type of the values the filter's conditions are compared with, or null when no field is chosen.
		/// </summary>
		public Type FilterType
		{
			get
			{
				Field filterField = this.Field;

				return null != filterField ? filterField.EditAsTypeResolved : null;
			}
		}

		#endregion //FilterType

		#region FieldSelectorVisibility

		/// <summary>
		/// Returns Visible when the user chooses the field (the control was opened for a field layout).
		/// </summary>
		public Visibility FieldSelectorVisibility
		{
			get { return _isFieldSelectable ? Visibility.Visible : Visibility.Collapsed; }
		}

		#endregion //FieldSelectorVisibility

		#region IsDirty

		private static readonly DependencyPropertyKey IsDirtyPropertyKey =
			DependencyProperty.RegisterReadOnly("IsDirty", typeof(bool), typeof(CustomFilterSelectionControl),
				new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Identifies the <see cref="IsDirty"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsDirtyProperty = IsDirtyPropertyKey.DependencyProperty;

		/// <summary>
		/// Returns true when the conditions were edited and not yet written to the filter.
		/// </summary>
		public bool IsDirty
		{
			get { return (bool)this.GetValue(IsDirtyProperty); }
		}

		#endregion //IsDirty

		#region Operand

		/// <summary>
		/// Identifies the <see cref="Operand"/> dependency property
		/// </summary>
		public static readonly DependencyProperty OperandProperty = DependencyProperty.Register("Operand",
			typeof(string), typeof(CustomFilterSelectionControl), new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Gets/sets the operand of the condition being entered (see <see cref="Operator"/>).
		/// </summary>
		public string Operand
		{
			get { return (string)this.GetValue(OperandProperty); }
			set { this.SetValue(OperandProperty, value); }
		}

		#endregion //Operand

		#region Operator

		/// <summary>
		/// Identifies the <see cref="Operator"/> dependency property
		/// </summary>
		public static readonly DependencyProperty OperatorProperty = DependencyProperty.Register("Operator",
			typeof(ComparisonOperator), typeof(CustomFilterSelectionControl), new FrameworkPropertyMetadata(ComparisonOperator.Equal));

		/// <summary>
		/// Gets/sets the operator of the condition being entered, which is added to the conditions or replaces the selected one.
		/// </summary>
		public ComparisonOperator Operator
		{
			get { return (ComparisonOperator)this.GetValue(OperatorProperty); }
			set { this.SetValue(OperatorProperty, value); }
		}

		#endregion //Operator

		#region Operators

		private static readonly DependencyPropertyKey OperatorsPropertyKey =
			DependencyProperty.RegisterReadOnly("Operators", typeof(IList<ComparisonOperator>), typeof(CustomFilterSelectionControl),
				new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="Operators"/> dependency property
		/// </summary>
		public static readonly DependencyProperty OperatorsProperty = OperatorsPropertyKey.DependencyProperty;

		/// <summary>
		/// Returns the operators the field offers for its filter conditions.
		/// </summary>
		public IList<ComparisonOperator> Operators
		{
			get { return (IList<ComparisonOperator>)this.GetValue(OperatorsProperty); }
		}

		#endregion //Operators

		#region TitleDescription

		private static readonly DependencyPropertyKey TitleDescriptionPropertyKey =
			DependencyProperty.RegisterReadOnly("TitleDescription", typeof(string), typeof(CustomFilterSelectionControl),
				new FrameworkPropertyMetadata(null));

		/// <summary>
		/// Identifies the <see cref="TitleDescription"/> dependency property
		/// </summary>
		public static readonly DependencyProperty TitleDescriptionProperty = TitleDescriptionPropertyKey.DependencyProperty;

		/// <summary>
		/// Returns the title of the window showing the control: it names the field whose filter is edited.
		/// </summary>
		public string TitleDescription
		{
			get { return (string)this.GetValue(TitleDescriptionProperty); }
		}

		#endregion //TitleDescription

		#endregion //Properties

		#region Methods

		#region Commit

		/// <summary>
		/// Writes the edited conditions to the filter; returns false if a RecordFilterChanging handler canceled.
		/// </summary>
		internal bool Commit()
		{
			Field field = this.Field;

			if (null == field)
				return true;

			DataPresenterBase dp = null != _fieldLayout ? _fieldLayout.DataPresenter : null;

			return RecordFilter.ChangeFilters(dp, true, delegate
			{
				this.GetRecordFilter(field, true).SetConditions(this.Conditions);
				this.SetValue(IsDirtyPropertyKey, KnownBoxes.FalseBox);
			});
		}

		#endregion //Commit

		#region GetDefaultTemplate

		// The field selector on top, below it the operator and operand of a condition with the add and change buttons, then
		// the conditions and the remove, OK and Cancel buttons at the bottom.
		private static ControlTemplate GetDefaultTemplate()
		{
			if (null == s_DefaultTemplate)
			{
				FrameworkElementFactory fieldSelector = new FrameworkElementFactory(typeof(ComboBox));
				fieldSelector.SetValue(DockPanel.DockProperty, Dock.Top);
				fieldSelector.SetValue(ItemsControl.DisplayMemberPathProperty, "Label");
				fieldSelector.SetBinding(ItemsControl.ItemsSourceProperty, GridUtilities.CreateTemplatedParentBinding("Fields", BindingMode.OneWay));
				fieldSelector.SetBinding(Selector.SelectedItemProperty, GridUtilities.CreateTemplatedParentBinding("Field", BindingMode.TwoWay));
				fieldSelector.SetBinding(UIElement.VisibilityProperty, GridUtilities.CreateTemplatedParentBinding("FieldSelectorVisibility", BindingMode.OneWay));

				FrameworkElementFactory operators = new FrameworkElementFactory(typeof(ComboBox));
				operators.SetValue(DockPanel.DockProperty, Dock.Left);
				operators.SetBinding(ItemsControl.ItemsSourceProperty, GridUtilities.CreateTemplatedParentBinding("Operators", BindingMode.OneWay));
				operators.SetBinding(Selector.SelectedItemProperty, GridUtilities.CreateTemplatedParentBinding("Operator", BindingMode.TwoWay));

				Binding operandBinding = GridUtilities.CreateTemplatedParentBinding("Operand", BindingMode.TwoWay);
				operandBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;

				FrameworkElementFactory operand = new FrameworkElementFactory(typeof(TextBox));
				operand.SetBinding(TextBox.TextProperty, operandBinding);

				FrameworkElementFactory addButton = CreateButton("CustomFilterSelectionControl_Add", null, false, false, OnAddClick);
				addButton.SetValue(DockPanel.DockProperty, Dock.Right);

				FrameworkElementFactory changeButton = CreateButton("CustomFilterSelectionControl_Change", null, false, false, OnChangeClick);
				changeButton.SetValue(DockPanel.DockProperty, Dock.Right);

				FrameworkElementFactory conditionEditor = new FrameworkElementFactory(typeof(DockPanel));
				conditionEditor.SetValue(DockPanel.DockProperty, Dock.Top);
				conditionEditor.AppendChild(changeButton);
				conditionEditor.AppendChild(addButton);
				conditionEditor.AppendChild(operators);
				conditionEditor.AppendChild(operand);

				FrameworkElementFactory buttons = new FrameworkElementFactory(typeof(StackPanel));
				buttons.SetValue(DockPanel.DockProperty, Dock.Bottom);
				buttons.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
				buttons.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Right);
				buttons.AppendChild(CreateButton("CustomFilterSelectionControl_Remove", ApplicationCommands.Delete, false, false));
				buttons.AppendChild(CreateButton("CustomFilterSelectionControl_OK", null, true, false));
				buttons.AppendChild(CreateButton("CustomFilterSelectionControl_Cancel", null, false, true));

				FrameworkElementFactory conditions = new FrameworkElementFactory(typeof(ListBox), "PART_Conditions");
				conditions.SetBinding(ItemsControl.ItemsSourceProperty, GridUtilities.CreateTemplatedParentBinding("Conditions", BindingMode.OneWay));
				conditions.AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler(OnConditionSelectionChanged));

				FrameworkElementFactory root = new FrameworkElementFactory(typeof(DockPanel));
				root.AppendChild(fieldSelector);
				root.AppendChild(conditionEditor);
				root.AppendChild(buttons);
				root.AppendChild(conditions);

				ControlTemplate template = new ControlTemplate(typeof(CustomFilterSelectionControl));
				template.VisualTree = root;
				template.Seal();

				s_DefaultTemplate = template;
			}

			return s_DefaultTemplate;
		}

		private static FrameworkElementFactory CreateButton(string captionResource, ICommand command, bool isDefault, bool isCancel, RoutedEventHandler click = null)
		{
			FrameworkElementFactory button = new FrameworkElementFactory(typeof(Button));
			button.SetValue(ContentControl.ContentProperty, DataPresenterBase.GetString(captionResource));
			button.SetValue(FrameworkElement.MinWidthProperty, 75d);
			button.SetValue(FrameworkElement.MarginProperty, new Thickness(4));
			button.SetValue(Button.IsDefaultProperty, isDefault);
			button.SetValue(Button.IsCancelProperty, isCancel);

			if (null != command)
				button.SetValue(ButtonBase.CommandProperty, command);
			else
				button.AddHandler(ButtonBase.ClickEvent, click ?? new RoutedEventHandler(OnButtonClick));

			return button;
		}

		#endregion //GetDefaultTemplate

		#region GetRecordFilter

		// The field's filter in the record manager's filters (else the field layout's).
		private RecordFilter GetRecordFilter(Field field, bool create)
		{
			if (null == field || null == _fieldLayout)
				return null;

			RecordFilterCollection filters = null != _recordManager
				? _recordManager.RecordFiltersResolved.GetRecordFilters(_fieldLayout)
				: _fieldLayout.RecordFilters;

			return filters.GetItem(field, create);
		}

		#endregion //GetRecordFilter

		#region OnButtonClick

		// OK commits and closes the window, Cancel closes it without committing.
		private static void OnButtonClick(object sender, RoutedEventArgs e)
		{
			Button button = (Button)sender;
			CustomFilterSelectionControl control = button.TemplatedParent as CustomFilterSelectionControl;
			ToolWindow toolWindow = null != control ? control.Parent as ToolWindow : null;

			if (null == control)
				return;

			if (button.IsDefault)
			{
				if (!control.Commit())
					return;

				if (null != toolWindow)
					toolWindow.DialogResult = true;
			}
			else if (null != toolWindow)
				toolWindow.DialogResult = false;

			e.Handled = true;
		}

		#endregion //OnButtonClick

		#region OnAddClick / OnChangeClick / OnConditionSelectionChanged

		// Adds the condition entered to the conditions.
		private static void OnAddClick(object sender, RoutedEventArgs e)
		{
			SetCondition(sender, e, false);
		}

		// Replaces the selected condition with the one entered.
		private static void OnChangeClick(object sender, RoutedEventArgs e)
		{
			SetCondition(sender, e, true);
		}

		// Makes a condition of the operator and operand entered, unless the field doesn't accept the operand for the
		// operator (see Field.IsFilterCellEntryValid), and adds it or puts it in the place of the selected condition.
		private static void SetCondition(object sender, RoutedEventArgs e, bool replaceSelected)
		{
			CustomFilterSelectionControl control = ((FrameworkElement)sender).TemplatedParent as CustomFilterSelectionControl;
			Field field = null != control ? control.Field : null;
			Exception error;

			e.Handled = true;

			if (null == field || string.IsNullOrEmpty(control.Operand) || !field.IsFilterCellEntryValid(control.Operand, control.Operator, out error))
				return;

			ComparisonCondition condition = new ComparisonCondition(control.Operator, control.Operand);

			if (!replaceSelected)
				control.Conditions.Add(condition);
			else
			{
				int index = control.Conditions.IndexOf(GetSelectedCondition(control));

				if (index < 0)
					return;

				control.Conditions[index] = condition;
			}

			control.SetValue(IsDirtyPropertyKey, KnownBoxes.TrueBox);
		}

		// Shows the operator and operand of the condition selected, to be changed.
		private static void OnConditionSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			ListBox list = (ListBox)sender;
			CustomFilterSelectionControl control = list.TemplatedParent as CustomFilterSelectionControl;
			ComparisonCondition condition = list.SelectedItem as ComparisonCondition;

			if (null == control || null == condition)
				return;

			control.Operator = condition.Operator;
			control.Operand = Convert.ToString(condition.Value, System.Globalization.CultureInfo.CurrentCulture);
		}

		#endregion //OnAddClick / OnChangeClick / OnConditionSelectionChanged

		#region OnDeleteCanExecute / OnDeleteExecuted

		private static void OnDeleteCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = null != GetSelectedCondition((CustomFilterSelectionControl)sender);
			e.Handled = true;
		}

		// Removes the selected condition.
		private static void OnDeleteExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			CustomFilterSelectionControl control = (CustomFilterSelectionControl)sender;
			ICondition condition = GetSelectedCondition(control);

			if (null != condition && control.Conditions.Remove(condition))
				control.SetValue(IsDirtyPropertyKey, KnownBoxes.TrueBox);

			e.Handled = true;
		}

		private static ICondition GetSelectedCondition(CustomFilterSelectionControl control)
		{
			ListBox list = control.GetTemplateChild("PART_Conditions") as ListBox;

			return null != list ? list.SelectedItem as ICondition : null;
		}

		#endregion //OnDeleteCanExecute / OnDeleteExecuted

		#endregion //Methods
	}
}
