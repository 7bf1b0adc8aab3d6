using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Infragistics.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Displays a <see cref="FilterCell"/> of a <see cref="FilterRecord"/>: the operand entered to filter the records by
	/// the field, and a drop-down of the comparison operators.
	/// </summary>
	/// <remarks>
	/// <p class="body">The built-in template edits the cell's <see cref="FilterCell.Operator"/> in a combo box of the field's
	/// filter operators and its <see cref="FilterCell.Value"/> in a text box (taken when the text box is left or Enter is
	/// pressed); each change filters the records.</p>
	/// </remarks>
	[DesignTimeVisible(false)]
	public class FilterCellValuePresenter : CellValuePresenter
	{
		#region Private Members

		private static ControlTemplate s_DefaultTemplate;

		#endregion //Private Members

		#region Dependency Properties

		#region IsOperatorDropDownOpen

		/// <summary>
		/// Identifies the <see cref="IsOperatorDropDownOpen"/> dependency property
		/// </summary>
		public static readonly DependencyProperty IsOperatorDropDownOpenProperty = DependencyProperty.Register("IsOperatorDropDownOpen",
			typeof(bool), typeof(FilterCellValuePresenter), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		#endregion //IsOperatorDropDownOpen

		#endregion //Dependency Properties

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="FilterCellValuePresenter"/>
		/// </summary>
		public FilterCellValuePresenter()
		{
			// without a template from a style the built-in one edits the operator and the operand
			this.SetCurrentValue(TemplateProperty, GetDefaultTemplate());

			this.DataContextChanged += delegate { this.InitializeFilterCellSite(); };
		}

		#endregion //Constructor

		#region Base class overrides

		#region OnApplyTemplate

		/// <summary>
		/// Gives the parts of the new template the filter cell.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			this.InitializeFilterCellSite();
		}

		#endregion //OnApplyTemplate

		#region OnFieldChanged

		/// <summary>
		/// Shows the filter cell of the new field.
		/// </summary>
		protected override void OnFieldChanged(Field oldField, Field newField)
		{
			base.OnFieldChanged(oldField, newField);

			this.InitializeFilterCellSite();
		}

		#endregion //OnFieldChanged

		#endregion //Base class overrides

		#region Properties

		#region IsOperatorDropDownOpen

		/// <summary>
		/// Returns or sets whether the drop-down of the comparison operators is open.
		/// </summary>
		public bool IsOperatorDropDownOpen
		{
			get { return (bool)this.GetValue(IsOperatorDropDownOpenProperty); }
			set { this.SetValue(IsOperatorDropDownOpenProperty, KnownBoxes.FromValue(value)); }
		}

		#endregion //IsOperatorDropDownOpen

		#endregion //Properties

		#region Methods

		#region GetDefaultTemplate

		/// <summary>
		/// The built-in template: the combo box of the operators (shown as the field's FilterOperatorVisibilityResolved says,
		/// opened with <see cref="IsOperatorDropDownOpen"/>) left of the text box of the operand, both bound to the filter cell.
		/// </summary>
		private static ControlTemplate GetDefaultTemplate()
		{
			if (null == s_DefaultTemplate)
			{
				FrameworkElementFactory operators = new FrameworkElementFactory(typeof(ComboBox), "PART_Operator");
				operators.SetValue(DockPanel.DockProperty, Dock.Left);
				operators.SetBinding(Selector.SelectedItemProperty, new Binding("Operator") { Mode = BindingMode.TwoWay });
				operators.SetBinding(ComboBox.IsDropDownOpenProperty, GridUtilities.CreateTemplatedParentBinding("IsOperatorDropDownOpen", BindingMode.TwoWay));
				operators.SetBinding(UIElement.VisibilityProperty, GridUtilities.CreateTemplatedParentBinding("Field.FilterOperatorVisibilityResolved", BindingMode.OneWay));

				// the operand typed is the cell's value once the text box is left or Enter pressed
				FrameworkElementFactory operand = new FrameworkElementFactory(typeof(TextBox), "PART_Operand");
				operand.SetBinding(TextBox.TextProperty, new Binding("Value") { Mode = BindingMode.TwoWay });
				operand.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(OnOperandKeyDown));

				FrameworkElementFactory site = new FrameworkElementFactory(typeof(DockPanel), "PART_FilterCellSite");
				site.AppendChild(operators);
				site.AppendChild(operand);

				ControlTemplate template = new ControlTemplate(typeof(FilterCellValuePresenter));
				template.VisualTree = site;
				template.Seal();

				s_DefaultTemplate = template;
			}

			return s_DefaultTemplate;
		}

		#endregion //GetDefaultTemplate

		#region GetDisplayText

		/// <summary>
		/// Returns the operand entered in the filter cell.
		/// </summary>
		internal override string GetDisplayText()
		{
			Cell cell = this.Cell;

			return null != cell ? Convert.ToString(cell.Value) : string.Empty;
		}

		#endregion //GetDisplayText

		#region InitializeFilterCellSite

		/// <summary>
		/// Makes the filter cell of the field in the filter record the data context of the template's parts, after giving
		/// the operator's combo box the operators the field offers.
		/// </summary>
		private void InitializeFilterCellSite()
		{
			FrameworkElement site = this.GetTemplateChild("PART_FilterCellSite") as FrameworkElement;
			ComboBox operators = this.GetTemplateChild("PART_Operator") as ComboBox;
			FilterRecord record = this.DataContext as FilterRecord;
			Field field = this.Field;

			if (null == site || null == operators)
				return;

			operators.ItemsSource = null != field ? ComparisonCondition.GetComparisonOperators(field.FilterOperatorDropDownItemsResolved) : null;
			site.DataContext = null != record && null != field && field.Owner == record.FieldLayout ? record.Cells[field] : null;
		}

		#endregion //InitializeFilterCellSite

		#region OnOperandKeyDown

		private static void OnOperandKeyDown(object sender, KeyEventArgs e)
		{
			BindingExpression operand = BindingOperations.GetBindingExpression((TextBox)sender, TextBox.TextProperty);

			if (e.Key != Key.Enter || null == operand)
				return;

			operand.UpdateSource();
			e.Handled = true;
		}

		#endregion //OnOperandKeyDown

		#region OnDataSourceChanging

		/// <summary>
		/// Called before the data source of the data presenter changes: the operand being edited is committed, so the
		/// filter applies to the new records.
		/// </summary>
		internal void OnDataSourceChanging()
		{
			this.IsOperatorDropDownOpen = false;

			Cell cell = this.Cell;

			if (null != cell && cell.IsInEditMode)
				cell.EndEditMode(true, true);
		}

		#endregion //OnDataSourceChanging

		#endregion //Methods
	}
}
