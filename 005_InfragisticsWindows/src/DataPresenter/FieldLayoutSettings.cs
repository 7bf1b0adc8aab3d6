/*
 * Holds the settings that apply to field layouts: on a FieldLayout's Settings or on the presenter's
 * FieldLayoutSettings. Each is a dependency property whose registered default means "not set";
 * FieldLayout resolves a value by taking the layout's own setting, then the presenter's. Every
 * change is raised as PropertyChanged, which the layout and the presenter listen to.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Contains the settings of <see cref="FieldLayout"/> objects; a value set on a field layout wins over the presenter's.
	/// </summary>
	public class FieldLayoutSettings : DependencyObjectNotifier
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldLayoutSettings"/> class.
		/// </summary>
		public FieldLayoutSettings()
		{
		}

		#endregion //Constructor

		#region Base class overrides

		#region OnPropertyChanged

		/// <summary>
		/// Raises PropertyChanged with the name of the dependency property whose value changed.
		/// </summary>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			this.RaisePropertyChangedEvent(e.Property.Name);
		}

		#endregion //OnPropertyChanged

		#endregion //Base class overrides

		#region Properties

		#region Public Properties

		#region AddNewRecordLocation

		/// <summary>
		/// Identifies the <see cref="AddNewRecordLocation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AddNewRecordLocationProperty = DependencyProperty.Register("AddNewRecordLocation",
			typeof(AddNewRecordLocation), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(AddNewRecordLocation.Default));

		/// <summary>
		/// Returns/sets where the add-new record is shown.
		/// </summary>
		public AddNewRecordLocation AddNewRecordLocation
		{
			get { return (AddNewRecordLocation)this.GetValue(FieldLayoutSettings.AddNewRecordLocationProperty); }
			set { this.SetValue(FieldLayoutSettings.AddNewRecordLocationProperty, value); }
		}

		#endregion //AddNewRecordLocation

		#region AllowActiveRecordToBeFiltered

		/// <summary>
		/// Identifies the <see cref="AllowActiveRecordToBeFiltered"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowActiveRecordToBeFilteredProperty = DependencyProperty.Register("AllowActiveRecordToBeFiltered",
			typeof(bool?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether the active record can be filtered out (null leaves it to the next level).
		/// </summary>
		public bool? AllowActiveRecordToBeFiltered
		{
			get { return (bool?)this.GetValue(FieldLayoutSettings.AllowActiveRecordToBeFilteredProperty); }
			set { this.SetValue(FieldLayoutSettings.AllowActiveRecordToBeFilteredProperty, value); }
		}

		#endregion //AllowActiveRecordToBeFiltered

		#region AllowAddNew

		/// <summary>
		/// Identifies the <see cref="AllowAddNew"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowAddNewProperty = DependencyProperty.Register("AllowAddNew",
			typeof(bool?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether the user can add records (null leaves it to the next level).
		/// </summary>
		public bool? AllowAddNew
		{
			get { return (bool?)this.GetValue(FieldLayoutSettings.AllowAddNewProperty); }
			set { this.SetValue(FieldLayoutSettings.AllowAddNewProperty, value); }
		}

		#endregion //AllowAddNew

		#region AllowClipboardOperations

		/// <summary>
		/// Identifies the <see cref="AllowClipboardOperations"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowClipboardOperationsProperty = DependencyProperty.Register("AllowClipboardOperations",
			typeof(AllowClipboardOperations?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets which clipboard operations the user can perform (null leaves it to the next level).
		/// </summary>
		public AllowClipboardOperations? AllowClipboardOperations
		{
			get { return (AllowClipboardOperations?)this.GetValue(FieldLayoutSettings.AllowClipboardOperationsProperty); }
			set { this.SetValue(FieldLayoutSettings.AllowClipboardOperationsProperty, value); }
		}

		#endregion //AllowClipboardOperations

		#region AllowDelete

		/// <summary>
		/// Identifies the <see cref="AllowDelete"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowDeleteProperty = DependencyProperty.Register("AllowDelete",
			typeof(bool?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether the user can delete records (null leaves it to the next level).
		/// </summary>
		public bool? AllowDelete
		{
			get { return (bool?)this.GetValue(FieldLayoutSettings.AllowDeleteProperty); }
			set { this.SetValue(FieldLayoutSettings.AllowDeleteProperty, value); }
		}

		#endregion //AllowDelete

		#region AllowFieldGroupCollapsing

		/// <summary>
		/// Identifies the <see cref="AllowFieldGroupCollapsing"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowFieldGroupCollapsingProperty = DependencyProperty.Register("AllowFieldGroupCollapsing",
			typeof(bool?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether the user can collapse field groups (null leaves it to the next level).
		/// </summary>
		public bool? AllowFieldGroupCollapsing
		{
			get { return (bool?)this.GetValue(FieldLayoutSettings.AllowFieldGroupCollapsingProperty); }
			set { this.SetValue(FieldLayoutSettings.AllowFieldGroupCollapsingProperty, value); }
		}

		#endregion //AllowFieldGroupCollapsing

		#region AllowFieldMoving

		/// <summary>
		/// Identifies the <see cref="AllowFieldMoving"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowFieldMovingProperty = DependencyProperty.Register("AllowFieldMoving",
			typeof(AllowFieldMoving), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(AllowFieldMoving.Default));

		/// <summary>
		/// Returns/sets whether and where the user can move fields.
		/// </summary>
		public AllowFieldMoving AllowFieldMoving
		{
			get { return (AllowFieldMoving)this.GetValue(FieldLayoutSettings.AllowFieldMovingProperty); }
			set { this.SetValue(FieldLayoutSettings.AllowFieldMovingProperty, value); }
		}

		#endregion //AllowFieldMoving

		#region AllowRecordFixing

		/// <summary>
		/// Identifies the <see cref="AllowRecordFixing"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowRecordFixingProperty = DependencyProperty.Register("AllowRecordFixing",
			typeof(AllowRecordFixing), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(AllowRecordFixing.Default));

		/// <summary>
		/// Returns/sets whether and where the user can fix records.
		/// </summary>
		public AllowRecordFixing AllowRecordFixing
		{
			get { return (AllowRecordFixing)this.GetValue(FieldLayoutSettings.AllowRecordFixingProperty); }
			set { this.SetValue(FieldLayoutSettings.AllowRecordFixingProperty, value); }
		}

		#endregion //AllowRecordFixing

		#region AssumeFilteredOutUntilInitialCalculationsComplete

		/// <summary>
		/// Identifies the <see cref="AssumeFilteredOutUntilInitialCalculationsComplete"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AssumeFilteredOutUntilInitialCalculationsCompleteProperty = DependencyProperty.Register("AssumeFilteredOutUntilInitialCalculationsComplete",
			typeof(bool?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether records count as filtered out until the first calculations are done (null leaves it to the next level).
		/// </summary>
		public bool? AssumeFilteredOutUntilInitialCalculationsComplete
		{
			get { return (bool?)this.GetValue(FieldLayoutSettings.AssumeFilteredOutUntilInitialCalculationsCompleteProperty); }
			set { this.SetValue(FieldLayoutSettings.AssumeFilteredOutUntilInitialCalculationsCompleteProperty, value); }
		}

		#endregion //AssumeFilteredOutUntilInitialCalculationsComplete

		#region AutoArrangeCells

		/// <summary>
		/// Identifies the <see cref="AutoArrangeCells"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AutoArrangeCellsProperty = DependencyProperty.Register("AutoArrangeCells",
			typeof(AutoArrangeCells), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(AutoArrangeCells.Default));

		/// <summary>
		/// Returns/sets how generated cells are arranged.
		/// </summary>
		public AutoArrangeCells AutoArrangeCells
		{
			get { return (AutoArrangeCells)this.GetValue(FieldLayoutSettings.AutoArrangeCellsProperty); }
			set { this.SetValue(FieldLayoutSettings.AutoArrangeCellsProperty, value); }
		}

		#endregion //AutoArrangeCells

		#region AutoFitMode

		/// <summary>
		/// Identifies the <see cref="AutoFitMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AutoFitModeProperty = DependencyProperty.Register("AutoFitMode",
			typeof(AutoFitMode), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(AutoFitMode.Default));

		/// <summary>
		/// Returns/sets how fields are sized to fill the available space.
		/// </summary>
		public AutoFitMode AutoFitMode
		{
			get { return (AutoFitMode)this.GetValue(FieldLayoutSettings.AutoFitModeProperty); }
			set { this.SetValue(FieldLayoutSettings.AutoFitModeProperty, value); }
		}

		#endregion //AutoFitMode

		#region AutoGenerateFields

		/// <summary>
		/// Identifies the <see cref="AutoGenerateFields"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AutoGenerateFieldsProperty = DependencyProperty.Register("AutoGenerateFields",
			typeof(bool?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether fields are generated from the data source (null leaves it to the next level).
		/// </summary>
		public bool? AutoGenerateFields
		{
			get { return (bool?)this.GetValue(FieldLayoutSettings.AutoGenerateFieldsProperty); }
			set { this.SetValue(FieldLayoutSettings.AutoGenerateFieldsProperty, value); }
		}

		#endregion //AutoGenerateFields

		#region CalculationScope

		/// <summary>
		/// Identifies the <see cref="CalculationScope"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CalculationScopeProperty = DependencyProperty.Register("CalculationScope",
			typeof(CalculationScope), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(CalculationScope.Default));

		/// <summary>
		/// Returns/sets which records the calculations include.
		/// </summary>
		public CalculationScope CalculationScope
		{
			get { return (CalculationScope)this.GetValue(FieldLayoutSettings.CalculationScopeProperty); }
			set { this.SetValue(FieldLayoutSettings.CalculationScopeProperty, value); }
		}

		#endregion //CalculationScope

		#region ChildRecordsDisplayOrder

		/// <summary>
		/// Identifies the <see cref="ChildRecordsDisplayOrder"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ChildRecordsDisplayOrderProperty = DependencyProperty.Register("ChildRecordsDisplayOrder",
			typeof(ChildRecordsDisplayOrder), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(ChildRecordsDisplayOrder.Default));

		/// <summary>
		/// Returns/sets whether child records are shown before or after their parent.
		/// </summary>
		public ChildRecordsDisplayOrder ChildRecordsDisplayOrder
		{
			get { return (ChildRecordsDisplayOrder)this.GetValue(FieldLayoutSettings.ChildRecordsDisplayOrderProperty); }
			set { this.SetValue(FieldLayoutSettings.ChildRecordsDisplayOrderProperty, value); }
		}

		#endregion //ChildRecordsDisplayOrder

		#region CopyFieldLabelsToClipboard

		/// <summary>
		/// Identifies the <see cref="CopyFieldLabelsToClipboard"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CopyFieldLabelsToClipboardProperty = DependencyProperty.Register("CopyFieldLabelsToClipboard",
			typeof(bool?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether field labels are copied with the values (null leaves it to the next level).
		/// </summary>
		public bool? CopyFieldLabelsToClipboard
		{
			get { return (bool?)this.GetValue(FieldLayoutSettings.CopyFieldLabelsToClipboardProperty); }
			set { this.SetValue(FieldLayoutSettings.CopyFieldLabelsToClipboardProperty, value); }
		}

		#endregion //CopyFieldLabelsToClipboard

		#region DataErrorDisplayMode

		/// <summary>
		/// Identifies the <see cref="DataErrorDisplayMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataErrorDisplayModeProperty = DependencyProperty.Register("DataErrorDisplayMode",
			typeof(DataErrorDisplayMode), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(DataErrorDisplayMode.Default));

		/// <summary>
		/// Returns/sets how data errors are shown.
		/// </summary>
		public DataErrorDisplayMode DataErrorDisplayMode
		{
			get { return (DataErrorDisplayMode)this.GetValue(FieldLayoutSettings.DataErrorDisplayModeProperty); }
			set { this.SetValue(FieldLayoutSettings.DataErrorDisplayModeProperty, value); }
		}

		#endregion //DataErrorDisplayMode

		#region DataRecordCellAreaStyle

		/// <summary>
		/// Identifies the <see cref="DataRecordCellAreaStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataRecordCellAreaStyleProperty = DependencyProperty.Register("DataRecordCellAreaStyle",
			typeof(Style), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the DataRecordCellArea elements.
		/// </summary>
		public Style DataRecordCellAreaStyle
		{
			get { return (Style)this.GetValue(FieldLayoutSettings.DataRecordCellAreaStyleProperty); }
			set { this.SetValue(FieldLayoutSettings.DataRecordCellAreaStyleProperty, value); }
		}

		#endregion //DataRecordCellAreaStyle

		#region DataRecordCellAreaStyleSelector

		/// <summary>
		/// Identifies the <see cref="DataRecordCellAreaStyleSelector"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataRecordCellAreaStyleSelectorProperty = DependencyProperty.Register("DataRecordCellAreaStyleSelector",
			typeof(StyleSelector), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the selector that picks the style of the DataRecordCellArea elements.
		/// </summary>
		public StyleSelector DataRecordCellAreaStyleSelector
		{
			get { return (StyleSelector)this.GetValue(FieldLayoutSettings.DataRecordCellAreaStyleSelectorProperty); }
			set { this.SetValue(FieldLayoutSettings.DataRecordCellAreaStyleSelectorProperty, value); }
		}

		#endregion //DataRecordCellAreaStyleSelector

		#region DataRecordCellAreaTemplateGrid

		/// <summary>
		/// Identifies the <see cref="DataRecordCellAreaTemplateGrid"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataRecordCellAreaTemplateGridProperty = DependencyProperty.Register("DataRecordCellAreaTemplateGrid",
			typeof(Grid), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the grid used as the template of the record cell area.
		/// </summary>
		public Grid DataRecordCellAreaTemplateGrid
		{
			get { return (Grid)this.GetValue(FieldLayoutSettings.DataRecordCellAreaTemplateGridProperty); }
			set { this.SetValue(FieldLayoutSettings.DataRecordCellAreaTemplateGridProperty, value); }
		}

		#endregion //DataRecordCellAreaTemplateGrid

		#region DataRecordChildIndent

		/// <summary>
		/// Identifies the <see cref="DataRecordChildIndent"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataRecordChildIndentProperty = DependencyProperty.Register("DataRecordChildIndent",
			typeof(double), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the indent of the children of a data record (NaN leaves it to the next level).
		/// </summary>
		public double DataRecordChildIndent
		{
			get { return (double)this.GetValue(FieldLayoutSettings.DataRecordChildIndentProperty); }
			set { this.SetValue(FieldLayoutSettings.DataRecordChildIndentProperty, value); }
		}

		#endregion //DataRecordChildIndent

		#region DataRecordPresenterStyle

		/// <summary>
		/// Identifies the <see cref="DataRecordPresenterStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataRecordPresenterStyleProperty = DependencyProperty.Register("DataRecordPresenterStyle",
			typeof(Style), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the DataRecordPresenter elements.
		/// </summary>
		public Style DataRecordPresenterStyle
		{
			get { return (Style)this.GetValue(FieldLayoutSettings.DataRecordPresenterStyleProperty); }
			set { this.SetValue(FieldLayoutSettings.DataRecordPresenterStyleProperty, value); }
		}

		#endregion //DataRecordPresenterStyle

		#region DataRecordPresenterStyleSelector

		/// <summary>
		/// Identifies the <see cref="DataRecordPresenterStyleSelector"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataRecordPresenterStyleSelectorProperty = DependencyProperty.Register("DataRecordPresenterStyleSelector",
			typeof(StyleSelector), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the selector that picks the style of the DataRecordPresenter elements.
		/// </summary>
		public StyleSelector DataRecordPresenterStyleSelector
		{
			get { return (StyleSelector)this.GetValue(FieldLayoutSettings.DataRecordPresenterStyleSelectorProperty); }
			set { this.SetValue(FieldLayoutSettings.DataRecordPresenterStyleSelectorProperty, value); }
		}

		#endregion //DataRecordPresenterStyleSelector

		#region DataRecordSizingMode

		/// <summary>
		/// Identifies the <see cref="DataRecordSizingMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataRecordSizingModeProperty = DependencyProperty.Register("DataRecordSizingMode",
			typeof(DataRecordSizingMode), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(DataRecordSizingMode.Default));

		/// <summary>
		/// Returns/sets how data records are sized.
		/// </summary>
		public DataRecordSizingMode DataRecordSizingMode
		{
			get { return (DataRecordSizingMode)this.GetValue(FieldLayoutSettings.DataRecordSizingModeProperty); }
			set { this.SetValue(FieldLayoutSettings.DataRecordSizingModeProperty, value); }
		}

		#endregion //DataRecordSizingMode

		#region DefaultColumnDefinition

		/// <summary>
		/// Identifies the <see cref="DefaultColumnDefinition"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DefaultColumnDefinitionProperty = DependencyProperty.Register("DefaultColumnDefinition",
			typeof(ColumnDefinition), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the column definition used for the columns of the cell area.
		/// </summary>
		public ColumnDefinition DefaultColumnDefinition
		{
			get { return (ColumnDefinition)this.GetValue(FieldLayoutSettings.DefaultColumnDefinitionProperty); }
			set { this.SetValue(FieldLayoutSettings.DefaultColumnDefinitionProperty, value); }
		}

		#endregion //DefaultColumnDefinition

		#region DefaultRowDefinition

		/// <summary>
		/// Identifies the <see cref="DefaultRowDefinition"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DefaultRowDefinitionProperty = DependencyProperty.Register("DefaultRowDefinition",
			typeof(RowDefinition), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the row definition used for the rows of the cell area.
		/// </summary>
		public RowDefinition DefaultRowDefinition
		{
			get { return (RowDefinition)this.GetValue(FieldLayoutSettings.DefaultRowDefinitionProperty); }
			set { this.SetValue(FieldLayoutSettings.DefaultRowDefinitionProperty, value); }
		}

		#endregion //DefaultRowDefinition

		#region ExpandableFieldRecordChildIndent

		/// <summary>
		/// Identifies the <see cref="ExpandableFieldRecordChildIndent"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExpandableFieldRecordChildIndentProperty = DependencyProperty.Register("ExpandableFieldRecordChildIndent",
			typeof(double), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the indent of the children of an expandable field record (NaN leaves it to the next level).
		/// </summary>
		public double ExpandableFieldRecordChildIndent
		{
			get { return (double)this.GetValue(FieldLayoutSettings.ExpandableFieldRecordChildIndentProperty); }
			set { this.SetValue(FieldLayoutSettings.ExpandableFieldRecordChildIndentProperty, value); }
		}

		#endregion //ExpandableFieldRecordChildIndent

		#region ExpansionIndicatorDisplayMode

		/// <summary>
		/// Identifies the <see cref="ExpansionIndicatorDisplayMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExpansionIndicatorDisplayModeProperty = DependencyProperty.Register("ExpansionIndicatorDisplayMode",
			typeof(ExpansionIndicatorDisplayMode), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(ExpansionIndicatorDisplayMode.Default));

		/// <summary>
		/// Returns/sets when records show their expansion indicator.
		/// </summary>
		public ExpansionIndicatorDisplayMode ExpansionIndicatorDisplayMode
		{
			get { return (ExpansionIndicatorDisplayMode)this.GetValue(FieldLayoutSettings.ExpansionIndicatorDisplayModeProperty); }
			set { this.SetValue(FieldLayoutSettings.ExpansionIndicatorDisplayModeProperty, value); }
		}

		#endregion //ExpansionIndicatorDisplayMode

		#region FieldGroupLabelPresenterStyle

		/// <summary>
		/// Identifies the <see cref="FieldGroupLabelPresenterStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FieldGroupLabelPresenterStyleProperty = DependencyProperty.Register("FieldGroupLabelPresenterStyle",
			typeof(Style), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the labels of field groups.
		/// </summary>
		public Style FieldGroupLabelPresenterStyle
		{
			get { return (Style)this.GetValue(FieldLayoutSettings.FieldGroupLabelPresenterStyleProperty); }
			set { this.SetValue(FieldLayoutSettings.FieldGroupLabelPresenterStyleProperty, value); }
		}

		#endregion //FieldGroupLabelPresenterStyle

		#region FieldMovingMaxColumns

		/// <summary>
		/// Identifies the <see cref="FieldMovingMaxColumns"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FieldMovingMaxColumnsProperty = DependencyProperty.Register("FieldMovingMaxColumns",
			typeof(int?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the most columns fields can be moved into (null leaves it to the next level).
		/// </summary>
		public int? FieldMovingMaxColumns
		{
			get { return (int?)this.GetValue(FieldLayoutSettings.FieldMovingMaxColumnsProperty); }
			set { this.SetValue(FieldLayoutSettings.FieldMovingMaxColumnsProperty, value); }
		}

		#endregion //FieldMovingMaxColumns

		#region FieldMovingMaxRows

		/// <summary>
		/// Identifies the <see cref="FieldMovingMaxRows"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FieldMovingMaxRowsProperty = DependencyProperty.Register("FieldMovingMaxRows",
			typeof(int?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the most rows fields can be moved into (null leaves it to the next level).
		/// </summary>
		public int? FieldMovingMaxRows
		{
			get { return (int?)this.GetValue(FieldLayoutSettings.FieldMovingMaxRowsProperty); }
			set { this.SetValue(FieldLayoutSettings.FieldMovingMaxRowsProperty, value); }
		}

		#endregion //FieldMovingMaxRows

		#region FieldResizingArea

		/// <summary>
		/// Identifies the <see cref="FieldResizingArea"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FieldResizingAreaProperty = DependencyProperty.Register("FieldResizingArea",
			typeof(FieldResizingArea), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(FieldResizingArea.Default));

		/// <summary>
		/// Returns/sets where the user can grab a field to resize it.
		/// </summary>
		public FieldResizingArea FieldResizingArea
		{
			get { return (FieldResizingArea)this.GetValue(FieldLayoutSettings.FieldResizingAreaProperty); }
			set { this.SetValue(FieldLayoutSettings.FieldResizingAreaProperty, value); }
		}

		#endregion //FieldResizingArea

		#region FilterAction

		/// <summary>
		/// Identifies the <see cref="FilterAction"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterActionProperty = DependencyProperty.Register("FilterAction",
			typeof(RecordFilterAction), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(RecordFilterAction.Inherit));

		/// <summary>
		/// Returns/sets what happens to records the filters leave out.
		/// </summary>
		public RecordFilterAction FilterAction
		{
			get { return (RecordFilterAction)this.GetValue(FieldLayoutSettings.FilterActionProperty); }
			set { this.SetValue(FieldLayoutSettings.FilterActionProperty, value); }
		}

		#endregion //FilterAction

		#region FilterClearButtonLocation

		/// <summary>
		/// Identifies the <see cref="FilterClearButtonLocation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterClearButtonLocationProperty = DependencyProperty.Register("FilterClearButtonLocation",
			typeof(FilterClearButtonLocation), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(FilterClearButtonLocation.Default));

		/// <summary>
		/// Returns/sets where the button that clears the filters is shown.
		/// </summary>
		public FilterClearButtonLocation FilterClearButtonLocation
		{
			get { return (FilterClearButtonLocation)this.GetValue(FieldLayoutSettings.FilterClearButtonLocationProperty); }
			set { this.SetValue(FieldLayoutSettings.FilterClearButtonLocationProperty, value); }
		}

		#endregion //FilterClearButtonLocation

		#region FilterEvaluationMode

		/// <summary>
		/// Identifies the <see cref="FilterEvaluationMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterEvaluationModeProperty = DependencyProperty.Register("FilterEvaluationMode",
			typeof(FilterEvaluationMode), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(FilterEvaluationMode.Default));

		/// <summary>
		/// Returns/sets how filters are evaluated.
		/// </summary>
		public FilterEvaluationMode FilterEvaluationMode
		{
			get { return (FilterEvaluationMode)this.GetValue(FieldLayoutSettings.FilterEvaluationModeProperty); }
			set { this.SetValue(FieldLayoutSettings.FilterEvaluationModeProperty, value); }
		}

		#endregion //FilterEvaluationMode

		#region FilterRecordLocation

		/// <summary>
		/// Identifies the <see cref="FilterRecordLocation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterRecordLocationProperty = DependencyProperty.Register("FilterRecordLocation",
			typeof(FilterRecordLocation), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(FilterRecordLocation.Default));

		/// <summary>
		/// Returns/sets where the filter record is shown.
		/// </summary>
		public FilterRecordLocation FilterRecordLocation
		{
			get { return (FilterRecordLocation)this.GetValue(FieldLayoutSettings.FilterRecordLocationProperty); }
			set { this.SetValue(FieldLayoutSettings.FilterRecordLocationProperty, value); }
		}

		#endregion //FilterRecordLocation

		#region FilterUIType

		/// <summary>
		/// Identifies the <see cref="FilterUIType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterUITypeProperty = DependencyProperty.Register("FilterUIType",
			typeof(FilterUIType), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(FilterUIType.Default));

		/// <summary>
		/// Returns/sets the kind of UI the user filters with.
		/// </summary>
		public FilterUIType FilterUIType
		{
			get { return (FilterUIType)this.GetValue(FieldLayoutSettings.FilterUITypeProperty); }
			set { this.SetValue(FieldLayoutSettings.FilterUITypeProperty, value); }
		}

		#endregion //FilterUIType

		#region FixedFieldUIType

		/// <summary>
		/// Identifies the <see cref="FixedFieldUIType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FixedFieldUITypeProperty = DependencyProperty.Register("FixedFieldUIType",
			typeof(FixedFieldUIType), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(FixedFieldUIType.Default));

		/// <summary>
		/// Returns/sets the UI the user fixes fields with.
		/// </summary>
		public FixedFieldUIType FixedFieldUIType
		{
			get { return (FixedFieldUIType)this.GetValue(FieldLayoutSettings.FixedFieldUITypeProperty); }
			set { this.SetValue(FieldLayoutSettings.FixedFieldUITypeProperty, value); }
		}

		#endregion //FixedFieldUIType

		#region FixedRecordLimit

		/// <summary>
		/// Identifies the <see cref="FixedRecordLimit"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FixedRecordLimitProperty = DependencyProperty.Register("FixedRecordLimit",
			typeof(int?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets how many records can be fixed (null leaves it to the next level).
		/// </summary>
		public int? FixedRecordLimit
		{
			get { return (int?)this.GetValue(FieldLayoutSettings.FixedRecordLimitProperty); }
			set { this.SetValue(FieldLayoutSettings.FixedRecordLimitProperty, value); }
		}

		#endregion //FixedRecordLimit

		#region FixedRecordSortOrder

		/// <summary>
		/// Identifies the <see cref="FixedRecordSortOrder"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FixedRecordSortOrderProperty = DependencyProperty.Register("FixedRecordSortOrder",
			typeof(FixedRecordSortOrder), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(FixedRecordSortOrder.Default));

		/// <summary>
		/// Returns/sets how fixed records are ordered.
		/// </summary>
		public FixedRecordSortOrder FixedRecordSortOrder
		{
			get { return (FixedRecordSortOrder)this.GetValue(FieldLayoutSettings.FixedRecordSortOrderProperty); }
			set { this.SetValue(FieldLayoutSettings.FixedRecordSortOrderProperty, value); }
		}

		#endregion //FixedRecordSortOrder

		#region FixedRecordUIType

		/// <summary>
		/// Identifies the <see cref="FixedRecordUIType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FixedRecordUITypeProperty = DependencyProperty.Register("FixedRecordUIType",
			typeof(FixedRecordUIType), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(FixedRecordUIType.Default));

		/// <summary>
		/// Returns/sets the UI the user fixes records with.
		/// </summary>
		public FixedRecordUIType FixedRecordUIType
		{
			get { return (FixedRecordUIType)this.GetValue(FieldLayoutSettings.FixedRecordUITypeProperty); }
			set { this.SetValue(FieldLayoutSettings.FixedRecordUITypeProperty, value); }
		}

		#endregion //FixedRecordUIType

		#region GroupByEvaluationMode

		/// <summary>
		/// Identifies the <see cref="GroupByEvaluationMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupByEvaluationModeProperty = DependencyProperty.Register("GroupByEvaluationMode",
			typeof(GroupByEvaluationMode), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(GroupByEvaluationMode.Default));

		/// <summary>
		/// Returns/sets how records are grouped.
		/// </summary>
		public GroupByEvaluationMode GroupByEvaluationMode
		{
			get { return (GroupByEvaluationMode)this.GetValue(FieldLayoutSettings.GroupByEvaluationModeProperty); }
			set { this.SetValue(FieldLayoutSettings.GroupByEvaluationModeProperty, value); }
		}

		#endregion //GroupByEvaluationMode

		#region GroupByExpansionIndicatorVisibility

		/// <summary>
		/// Identifies the <see cref="GroupByExpansionIndicatorVisibility"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupByExpansionIndicatorVisibilityProperty = DependencyProperty.Register("GroupByExpansionIndicatorVisibility",
			typeof(Visibility?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the visibility of the expansion indicators of group-by records (null leaves it to the next level).
		/// </summary>
		public Visibility? GroupByExpansionIndicatorVisibility
		{
			get { return (Visibility?)this.GetValue(FieldLayoutSettings.GroupByExpansionIndicatorVisibilityProperty); }
			set { this.SetValue(FieldLayoutSettings.GroupByExpansionIndicatorVisibilityProperty, value); }
		}

		#endregion //GroupByExpansionIndicatorVisibility

		#region GroupByRecordChildIndent

		/// <summary>
		/// Identifies the <see cref="GroupByRecordChildIndent"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupByRecordChildIndentProperty = DependencyProperty.Register("GroupByRecordChildIndent",
			typeof(double), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the indent of the children of a group-by record (NaN leaves it to the next level).
		/// </summary>
		public double GroupByRecordChildIndent
		{
			get { return (double)this.GetValue(FieldLayoutSettings.GroupByRecordChildIndentProperty); }
			set { this.SetValue(FieldLayoutSettings.GroupByRecordChildIndentProperty, value); }
		}

		#endregion //GroupByRecordChildIndent

		#region GroupBySummaryDisplayMode

		/// <summary>
		/// Identifies the <see cref="GroupBySummaryDisplayMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupBySummaryDisplayModeProperty = DependencyProperty.Register("GroupBySummaryDisplayMode",
			typeof(GroupBySummaryDisplayMode), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(GroupBySummaryDisplayMode.Default));

		/// <summary>
		/// Returns/sets how summaries are shown in group-by records.
		/// </summary>
		public GroupBySummaryDisplayMode GroupBySummaryDisplayMode
		{
			get { return (GroupBySummaryDisplayMode)this.GetValue(FieldLayoutSettings.GroupBySummaryDisplayModeProperty); }
			set { this.SetValue(FieldLayoutSettings.GroupBySummaryDisplayModeProperty, value); }
		}

		#endregion //GroupBySummaryDisplayMode

		#region HeaderLabelAreaStyle

		/// <summary>
		/// Identifies the <see cref="HeaderLabelAreaStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderLabelAreaStyleProperty = DependencyProperty.Register("HeaderLabelAreaStyle",
			typeof(Style), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the HeaderLabelArea elements.
		/// </summary>
		public Style HeaderLabelAreaStyle
		{
			get { return (Style)this.GetValue(FieldLayoutSettings.HeaderLabelAreaStyleProperty); }
			set { this.SetValue(FieldLayoutSettings.HeaderLabelAreaStyleProperty, value); }
		}

		#endregion //HeaderLabelAreaStyle

		#region HeaderPlacement

		/// <summary>
		/// Identifies the <see cref="HeaderPlacement"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderPlacementProperty = DependencyProperty.Register("HeaderPlacement",
			typeof(HeaderPlacement), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(HeaderPlacement.Default));

		/// <summary>
		/// Returns/sets where the headers are placed.
		/// </summary>
		public HeaderPlacement HeaderPlacement
		{
			get { return (HeaderPlacement)this.GetValue(FieldLayoutSettings.HeaderPlacementProperty); }
			set { this.SetValue(FieldLayoutSettings.HeaderPlacementProperty, value); }
		}

		#endregion //HeaderPlacement

		#region HeaderPlacementInGroupBy

		/// <summary>
		/// Identifies the <see cref="HeaderPlacementInGroupBy"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderPlacementInGroupByProperty = DependencyProperty.Register("HeaderPlacementInGroupBy",
			typeof(HeaderPlacementInGroupBy), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(HeaderPlacementInGroupBy.Default));

		/// <summary>
		/// Returns/sets where the headers are placed while records are grouped.
		/// </summary>
		public HeaderPlacementInGroupBy HeaderPlacementInGroupBy
		{
			get { return (HeaderPlacementInGroupBy)this.GetValue(FieldLayoutSettings.HeaderPlacementInGroupByProperty); }
			set { this.SetValue(FieldLayoutSettings.HeaderPlacementInGroupByProperty, value); }
		}

		#endregion //HeaderPlacementInGroupBy

		#region HeaderPrefixAreaDisplayMode

		/// <summary>
		/// Identifies the <see cref="HeaderPrefixAreaDisplayMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderPrefixAreaDisplayModeProperty = DependencyProperty.Register("HeaderPrefixAreaDisplayMode",
			typeof(HeaderPrefixAreaDisplayMode), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(HeaderPrefixAreaDisplayMode.Default));

		/// <summary>
		/// Returns/sets what the header prefix area shows.
		/// </summary>
		public HeaderPrefixAreaDisplayMode HeaderPrefixAreaDisplayMode
		{
			get { return (HeaderPrefixAreaDisplayMode)this.GetValue(FieldLayoutSettings.HeaderPrefixAreaDisplayModeProperty); }
			set { this.SetValue(FieldLayoutSettings.HeaderPrefixAreaDisplayModeProperty, value); }
		}

		#endregion //HeaderPrefixAreaDisplayMode

		#region HeaderPrefixAreaMenuOptions

		/// <summary>
		/// Identifies the <see cref="HeaderPrefixAreaMenuOptions"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderPrefixAreaMenuOptionsProperty = DependencyProperty.Register("HeaderPrefixAreaMenuOptions",
			typeof(HeaderPrefixAreaMenuOptions), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(HeaderPrefixAreaMenuOptions.Default));

		/// <summary>
		/// Returns/sets which options the menu of the header prefix area offers.
		/// </summary>
		public HeaderPrefixAreaMenuOptions HeaderPrefixAreaMenuOptions
		{
			get { return (HeaderPrefixAreaMenuOptions)this.GetValue(FieldLayoutSettings.HeaderPrefixAreaMenuOptionsProperty); }
			set { this.SetValue(FieldLayoutSettings.HeaderPrefixAreaMenuOptionsProperty, value); }
		}

		#endregion //HeaderPrefixAreaMenuOptions

		#region HeaderPrefixAreaStyle

		/// <summary>
		/// Identifies the <see cref="HeaderPrefixAreaStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderPrefixAreaStyleProperty = DependencyProperty.Register("HeaderPrefixAreaStyle",
			typeof(Style), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the HeaderPrefixArea elements.
		/// </summary>
		public Style HeaderPrefixAreaStyle
		{
			get { return (Style)this.GetValue(FieldLayoutSettings.HeaderPrefixAreaStyleProperty); }
			set { this.SetValue(FieldLayoutSettings.HeaderPrefixAreaStyleProperty, value); }
		}

		#endregion //HeaderPrefixAreaStyle

		#region HeaderPresenterStyle

		/// <summary>
		/// Identifies the <see cref="HeaderPresenterStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderPresenterStyleProperty = DependencyProperty.Register("HeaderPresenterStyle",
			typeof(Style), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the HeaderPresenter elements.
		/// </summary>
		public Style HeaderPresenterStyle
		{
			get { return (Style)this.GetValue(FieldLayoutSettings.HeaderPresenterStyleProperty); }
			set { this.SetValue(FieldLayoutSettings.HeaderPresenterStyleProperty, value); }
		}

		#endregion //HeaderPresenterStyle

		#region HighlightAlternateRecords

		/// <summary>
		/// Identifies the <see cref="HighlightAlternateRecords"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HighlightAlternateRecordsProperty = DependencyProperty.Register("HighlightAlternateRecords",
			typeof(bool?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether every other record is highlighted (null leaves it to the next level).
		/// </summary>
		public bool? HighlightAlternateRecords
		{
			get { return (bool?)this.GetValue(FieldLayoutSettings.HighlightAlternateRecordsProperty); }
			set { this.SetValue(FieldLayoutSettings.HighlightAlternateRecordsProperty, value); }
		}

		#endregion //HighlightAlternateRecords

		#region HighlightPrimaryField

		/// <summary>
		/// Identifies the <see cref="HighlightPrimaryField"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HighlightPrimaryFieldProperty = DependencyProperty.Register("HighlightPrimaryField",
			typeof(HighlightPrimaryField), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(HighlightPrimaryField.Default));

		/// <summary>
		/// Returns/sets whether the primary field is shown differently from the others.
		/// </summary>
		public HighlightPrimaryField HighlightPrimaryField
		{
			get { return (HighlightPrimaryField)this.GetValue(FieldLayoutSettings.HighlightPrimaryFieldProperty); }
			set { this.SetValue(FieldLayoutSettings.HighlightPrimaryFieldProperty, value); }
		}

		#endregion //HighlightPrimaryField

		#region LabelLocation

		/// <summary>
		/// Identifies the <see cref="LabelLocation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelLocationProperty = DependencyProperty.Register("LabelLocation",
			typeof(LabelLocation), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(LabelLocation.Default));

		/// <summary>
		/// Returns/sets where the labels of the fields are shown.
		/// </summary>
		public LabelLocation LabelLocation
		{
			get { return (LabelLocation)this.GetValue(FieldLayoutSettings.LabelLocationProperty); }
			set { this.SetValue(FieldLayoutSettings.LabelLocationProperty, value); }
		}

		#endregion //LabelLocation

		#region MaxFieldsToAutoGenerate

		/// <summary>
		/// Identifies the <see cref="MaxFieldsToAutoGenerate"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MaxFieldsToAutoGenerateProperty = DependencyProperty.Register("MaxFieldsToAutoGenerate",
			typeof(int), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(0));

		/// <summary>
		/// Returns/sets the most fields generated from the data source (0 or less leaves it to the next level).
		/// </summary>
		public int MaxFieldsToAutoGenerate
		{
			get { return (int)this.GetValue(FieldLayoutSettings.MaxFieldsToAutoGenerateProperty); }
			set { this.SetValue(FieldLayoutSettings.MaxFieldsToAutoGenerateProperty, value); }
		}

		#endregion //MaxFieldsToAutoGenerate

		#region MaxSelectedCells

		/// <summary>
		/// Identifies the <see cref="MaxSelectedCells"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MaxSelectedCellsProperty = DependencyProperty.Register("MaxSelectedCells",
			typeof(int?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the most cells that can be selected (null leaves it to the next level).
		/// </summary>
		public int? MaxSelectedCells
		{
			get { return (int?)this.GetValue(FieldLayoutSettings.MaxSelectedCellsProperty); }
			set { this.SetValue(FieldLayoutSettings.MaxSelectedCellsProperty, value); }
		}

		#endregion //MaxSelectedCells

		#region MaxSelectedRecords

		/// <summary>
		/// Identifies the <see cref="MaxSelectedRecords"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MaxSelectedRecordsProperty = DependencyProperty.Register("MaxSelectedRecords",
			typeof(int?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the most records that can be selected (null leaves it to the next level).
		/// </summary>
		public int? MaxSelectedRecords
		{
			get { return (int?)this.GetValue(FieldLayoutSettings.MaxSelectedRecordsProperty); }
			set { this.SetValue(FieldLayoutSettings.MaxSelectedRecordsProperty, value); }
		}

		#endregion //MaxSelectedRecords

		#region RecordFilterScope

		/// <summary>
		/// Identifies the <see cref="RecordFilterScope"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordFilterScopeProperty = DependencyProperty.Register("RecordFilterScope",
			typeof(RecordFilterScope), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(RecordFilterScope.Default));

		/// <summary>
		/// Returns/sets which records the filters apply to.
		/// </summary>
		public RecordFilterScope RecordFilterScope
		{
			get { return (RecordFilterScope)this.GetValue(FieldLayoutSettings.RecordFilterScopeProperty); }
			set { this.SetValue(FieldLayoutSettings.RecordFilterScopeProperty, value); }
		}

		#endregion //RecordFilterScope

		#region RecordFiltersLogicalOperator

		/// <summary>
		/// Identifies the <see cref="RecordFiltersLogicalOperator"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordFiltersLogicalOperatorProperty = DependencyProperty.Register("RecordFiltersLogicalOperator",
			typeof(LogicalOperator?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets how the filters of different fields are combined (null leaves it to the next level).
		/// </summary>
		public LogicalOperator? RecordFiltersLogicalOperator
		{
			get { return (LogicalOperator?)this.GetValue(FieldLayoutSettings.RecordFiltersLogicalOperatorProperty); }
			set { this.SetValue(FieldLayoutSettings.RecordFiltersLogicalOperatorProperty, value); }
		}

		#endregion //RecordFiltersLogicalOperator

		#region RecordListControlStyle

		/// <summary>
		/// Identifies the <see cref="RecordListControlStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordListControlStyleProperty = DependencyProperty.Register("RecordListControlStyle",
			typeof(Style), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the RecordListControl elements.
		/// </summary>
		public Style RecordListControlStyle
		{
			get { return (Style)this.GetValue(FieldLayoutSettings.RecordListControlStyleProperty); }
			set { this.SetValue(FieldLayoutSettings.RecordListControlStyleProperty, value); }
		}

		#endregion //RecordListControlStyle

		#region RecordResizingArea

		/// <summary>
		/// Identifies the <see cref="RecordResizingArea"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordResizingAreaProperty = DependencyProperty.Register("RecordResizingArea",
			typeof(RecordResizingArea), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(RecordResizingArea.Default));

		/// <summary>
		/// Returns/sets where the user can grab a record to resize it.
		/// </summary>
		public RecordResizingArea RecordResizingArea
		{
			get { return (RecordResizingArea)this.GetValue(FieldLayoutSettings.RecordResizingAreaProperty); }
			set { this.SetValue(FieldLayoutSettings.RecordResizingAreaProperty, value); }
		}

		#endregion //RecordResizingArea

		#region RecordSelectorExtent

		/// <summary>
		/// Identifies the <see cref="RecordSelectorExtent"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordSelectorExtentProperty = DependencyProperty.Register("RecordSelectorExtent",
			typeof(double), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the extent of the record selectors (NaN leaves it to the next level).
		/// </summary>
		public double RecordSelectorExtent
		{
			get { return (double)this.GetValue(FieldLayoutSettings.RecordSelectorExtentProperty); }
			set { this.SetValue(FieldLayoutSettings.RecordSelectorExtentProperty, value); }
		}

		#endregion //RecordSelectorExtent

		#region RecordSelectorLocation

		/// <summary>
		/// Identifies the <see cref="RecordSelectorLocation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordSelectorLocationProperty = DependencyProperty.Register("RecordSelectorLocation",
			typeof(RecordSelectorLocation), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(RecordSelectorLocation.Default));

		/// <summary>
		/// Returns/sets where the record selectors are shown.
		/// </summary>
		public RecordSelectorLocation RecordSelectorLocation
		{
			get { return (RecordSelectorLocation)this.GetValue(FieldLayoutSettings.RecordSelectorLocationProperty); }
			set { this.SetValue(FieldLayoutSettings.RecordSelectorLocationProperty, value); }
		}

		#endregion //RecordSelectorLocation

		#region RecordSelectorNumberFormat

		/// <summary>
		/// Identifies the <see cref="RecordSelectorNumberFormat"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordSelectorNumberFormatProperty = DependencyProperty.Register("RecordSelectorNumberFormat",
			typeof(RecordSelectorNumberFormat), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(RecordSelectorNumberFormat.Auto));

		/// <summary>
		/// Returns/sets how the number in a record selector is formatted.
		/// </summary>
		public RecordSelectorNumberFormat RecordSelectorNumberFormat
		{
			get { return (RecordSelectorNumberFormat)this.GetValue(FieldLayoutSettings.RecordSelectorNumberFormatProperty); }
			set { this.SetValue(FieldLayoutSettings.RecordSelectorNumberFormatProperty, value); }
		}

		#endregion //RecordSelectorNumberFormat

		#region RecordSelectorNumberStart

		/// <summary>
		/// Identifies the <see cref="RecordSelectorNumberStart"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordSelectorNumberStartProperty = DependencyProperty.Register("RecordSelectorNumberStart",
			typeof(int?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the number of the first record (null leaves it to the next level).
		/// </summary>
		public int? RecordSelectorNumberStart
		{
			get { return (int?)this.GetValue(FieldLayoutSettings.RecordSelectorNumberStartProperty); }
			set { this.SetValue(FieldLayoutSettings.RecordSelectorNumberStartProperty, value); }
		}

		#endregion //RecordSelectorNumberStart

		#region RecordSelectorNumberStyle

		/// <summary>
		/// Identifies the <see cref="RecordSelectorNumberStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordSelectorNumberStyleProperty = DependencyProperty.Register("RecordSelectorNumberStyle",
			typeof(Style), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the RecordSelectorNumber elements.
		/// </summary>
		public Style RecordSelectorNumberStyle
		{
			get { return (Style)this.GetValue(FieldLayoutSettings.RecordSelectorNumberStyleProperty); }
			set { this.SetValue(FieldLayoutSettings.RecordSelectorNumberStyleProperty, value); }
		}

		#endregion //RecordSelectorNumberStyle

		#region RecordSelectorNumberStyleSelector

		/// <summary>
		/// Identifies the <see cref="RecordSelectorNumberStyleSelector"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordSelectorNumberStyleSelectorProperty = DependencyProperty.Register("RecordSelectorNumberStyleSelector",
			typeof(StyleSelector), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the selector that picks the style of the RecordSelectorNumber elements.
		/// </summary>
		public StyleSelector RecordSelectorNumberStyleSelector
		{
			get { return (StyleSelector)this.GetValue(FieldLayoutSettings.RecordSelectorNumberStyleSelectorProperty); }
			set { this.SetValue(FieldLayoutSettings.RecordSelectorNumberStyleSelectorProperty, value); }
		}

		#endregion //RecordSelectorNumberStyleSelector

		#region RecordSelectorNumberType

		/// <summary>
		/// Identifies the <see cref="RecordSelectorNumberType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordSelectorNumberTypeProperty = DependencyProperty.Register("RecordSelectorNumberType",
			typeof(RecordSelectorNumberType), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(RecordSelectorNumberType.Default));

		/// <summary>
		/// Returns/sets which number the record selectors show.
		/// </summary>
		public RecordSelectorNumberType RecordSelectorNumberType
		{
			get { return (RecordSelectorNumberType)this.GetValue(FieldLayoutSettings.RecordSelectorNumberTypeProperty); }
			set { this.SetValue(FieldLayoutSettings.RecordSelectorNumberTypeProperty, value); }
		}

		#endregion //RecordSelectorNumberType

		#region RecordSelectorStyle

		/// <summary>
		/// Identifies the <see cref="RecordSelectorStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordSelectorStyleProperty = DependencyProperty.Register("RecordSelectorStyle",
			typeof(Style), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the RecordSelector elements.
		/// </summary>
		public Style RecordSelectorStyle
		{
			get { return (Style)this.GetValue(FieldLayoutSettings.RecordSelectorStyleProperty); }
			set { this.SetValue(FieldLayoutSettings.RecordSelectorStyleProperty, value); }
		}

		#endregion //RecordSelectorStyle

		#region RecordSelectorStyleSelector

		/// <summary>
		/// Identifies the <see cref="RecordSelectorStyleSelector"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordSelectorStyleSelectorProperty = DependencyProperty.Register("RecordSelectorStyleSelector",
			typeof(StyleSelector), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the selector that picks the style of the RecordSelector elements.
		/// </summary>
		public StyleSelector RecordSelectorStyleSelector
		{
			get { return (StyleSelector)this.GetValue(FieldLayoutSettings.RecordSelectorStyleSelectorProperty); }
			set { this.SetValue(FieldLayoutSettings.RecordSelectorStyleSelectorProperty, value); }
		}

		#endregion //RecordSelectorStyleSelector

		#region RecordSeparatorLocation

		/// <summary>
		/// Identifies the <see cref="RecordSeparatorLocation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty RecordSeparatorLocationProperty = DependencyProperty.Register("RecordSeparatorLocation",
			typeof(RecordSeparatorLocation?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets which records are followed by a separator (null leaves it to the next level).
		/// </summary>
		public RecordSeparatorLocation? RecordSeparatorLocation
		{
			get { return (RecordSeparatorLocation?)this.GetValue(FieldLayoutSettings.RecordSeparatorLocationProperty); }
			set { this.SetValue(FieldLayoutSettings.RecordSeparatorLocationProperty, value); }
		}

		#endregion //RecordSeparatorLocation

		#region ReevaluateFiltersOnDataChange

		/// <summary>
		/// Identifies the <see cref="ReevaluateFiltersOnDataChange"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ReevaluateFiltersOnDataChangeProperty = DependencyProperty.Register("ReevaluateFiltersOnDataChange",
			typeof(bool?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether a record is filtered again when its data changes (null leaves it to the next level).
		/// </summary>
		public bool? ReevaluateFiltersOnDataChange
		{
			get { return (bool?)this.GetValue(FieldLayoutSettings.ReevaluateFiltersOnDataChangeProperty); }
			set { this.SetValue(FieldLayoutSettings.ReevaluateFiltersOnDataChangeProperty, value); }
		}

		#endregion //ReevaluateFiltersOnDataChange

		#region ReevaluateFiltersOnRecordsAdded

		/// <summary>
		/// Identifies the <see cref="ReevaluateFiltersOnRecordsAdded"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ReevaluateFiltersOnRecordsAddedProperty = DependencyProperty.Register("ReevaluateFiltersOnRecordsAdded",
			typeof(bool?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether added records are filtered (null leaves it to the next level).
		/// </summary>
		public bool? ReevaluateFiltersOnRecordsAdded
		{
			get { return (bool?)this.GetValue(FieldLayoutSettings.ReevaluateFiltersOnRecordsAddedProperty); }
			set { this.SetValue(FieldLayoutSettings.ReevaluateFiltersOnRecordsAddedProperty, value); }
		}

		#endregion //ReevaluateFiltersOnRecordsAdded

		#region ResizingMode

		/// <summary>
		/// Identifies the <see cref="ResizingMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ResizingModeProperty = DependencyProperty.Register("ResizingMode",
			typeof(Infragistics.Windows.Controls.ResizingMode), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(Infragistics.Windows.Controls.ResizingMode.Default));

		/// <summary>
		/// Returns/sets whether resizing is applied while dragging or when the drag ends.
		/// </summary>
		public Infragistics.Windows.Controls.ResizingMode ResizingMode
		{
			get { return (Infragistics.Windows.Controls.ResizingMode)this.GetValue(FieldLayoutSettings.ResizingModeProperty); }
			set { this.SetValue(FieldLayoutSettings.ResizingModeProperty, value); }
		}

		#endregion //ResizingMode

		#region SelectionTypeCell

		/// <summary>
		/// Identifies the <see cref="SelectionTypeCell"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectionTypeCellProperty = DependencyProperty.Register("SelectionTypeCell",
			typeof(Infragistics.Windows.Controls.SelectionType), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(Infragistics.Windows.Controls.SelectionType.Default));

		/// <summary>
		/// Returns/sets how many cells the user can select.
		/// </summary>
		public Infragistics.Windows.Controls.SelectionType SelectionTypeCell
		{
			get { return (Infragistics.Windows.Controls.SelectionType)this.GetValue(FieldLayoutSettings.SelectionTypeCellProperty); }
			set { this.SetValue(FieldLayoutSettings.SelectionTypeCellProperty, value); }
		}

		#endregion //SelectionTypeCell

		#region SelectionTypeField

		/// <summary>
		/// Identifies the <see cref="SelectionTypeField"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectionTypeFieldProperty = DependencyProperty.Register("SelectionTypeField",
			typeof(Infragistics.Windows.Controls.SelectionType), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(Infragistics.Windows.Controls.SelectionType.Default));

		/// <summary>
		/// Returns/sets how many fields the user can select.
		/// </summary>
		public Infragistics.Windows.Controls.SelectionType SelectionTypeField
		{
			get { return (Infragistics.Windows.Controls.SelectionType)this.GetValue(FieldLayoutSettings.SelectionTypeFieldProperty); }
			set { this.SetValue(FieldLayoutSettings.SelectionTypeFieldProperty, value); }
		}

		#endregion //SelectionTypeField

		#region SelectionTypeRecord

		/// <summary>
		/// Identifies the <see cref="SelectionTypeRecord"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SelectionTypeRecordProperty = DependencyProperty.Register("SelectionTypeRecord",
			typeof(Infragistics.Windows.Controls.SelectionType), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(Infragistics.Windows.Controls.SelectionType.Default));

		/// <summary>
		/// Returns/sets how many records the user can select.
		/// </summary>
		public Infragistics.Windows.Controls.SelectionType SelectionTypeRecord
		{
			get { return (Infragistics.Windows.Controls.SelectionType)this.GetValue(FieldLayoutSettings.SelectionTypeRecordProperty); }
			set { this.SetValue(FieldLayoutSettings.SelectionTypeRecordProperty, value); }
		}

		#endregion //SelectionTypeRecord

		#region SortEvaluationMode

		/// <summary>
		/// Identifies the <see cref="SortEvaluationMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SortEvaluationModeProperty = DependencyProperty.Register("SortEvaluationMode",
			typeof(SortEvaluationMode), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(SortEvaluationMode.Default));

		/// <summary>
		/// Returns/sets how records are sorted.
		/// </summary>
		public SortEvaluationMode SortEvaluationMode
		{
			get { return (SortEvaluationMode)this.GetValue(FieldLayoutSettings.SortEvaluationModeProperty); }
			set { this.SetValue(FieldLayoutSettings.SortEvaluationModeProperty, value); }
		}

		#endregion //SortEvaluationMode

		#region SpecialRecordOrder

		/// <summary>
		/// Identifies the <see cref="SpecialRecordOrder"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SpecialRecordOrderProperty = DependencyProperty.Register("SpecialRecordOrder",
			typeof(SpecialRecordOrder), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnSpecialRecordOrderChanged)));

		// A change of the order's positions is raised as a change of this property.
		private static void OnSpecialRecordOrderChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			FieldLayoutSettings settings = (FieldLayoutSettings)target;

			if (null != e.OldValue)
				((SpecialRecordOrder)e.OldValue).PropertyChanged -= settings.OnSpecialRecordOrderPropertyChanged;

			if (null != e.NewValue)
				((SpecialRecordOrder)e.NewValue).PropertyChanged += settings.OnSpecialRecordOrderPropertyChanged;
		}

		private void OnSpecialRecordOrderPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.RaisePropertyChangedEvent("SpecialRecordOrder");
		}

		/// <summary>
		/// Returns/sets the order of the filter, add and summary records shown together on top or at the bottom (null
		/// leaves it to the next level).
		/// </summary>
		public SpecialRecordOrder SpecialRecordOrder
		{
			get { return (SpecialRecordOrder)this.GetValue(FieldLayoutSettings.SpecialRecordOrderProperty); }
			set { this.SetValue(FieldLayoutSettings.SpecialRecordOrderProperty, value); }
		}

		#endregion //SpecialRecordOrder

		#region SummaryDescriptionVisibility

		/// <summary>
		/// Identifies the <see cref="SummaryDescriptionVisibility"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryDescriptionVisibilityProperty = DependencyProperty.Register("SummaryDescriptionVisibility",
			typeof(Visibility?), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the visibility of the summary description (null leaves it to the next level).
		/// </summary>
		public Visibility? SummaryDescriptionVisibility
		{
			get { return (Visibility?)this.GetValue(FieldLayoutSettings.SummaryDescriptionVisibilityProperty); }
			set { this.SetValue(FieldLayoutSettings.SummaryDescriptionVisibilityProperty, value); }
		}

		#endregion //SummaryDescriptionVisibility

		#region SummaryEvaluationMode

		/// <summary>
		/// Identifies the <see cref="SummaryEvaluationMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryEvaluationModeProperty = DependencyProperty.Register("SummaryEvaluationMode",
			typeof(SummaryEvaluationMode), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(SummaryEvaluationMode.Default));

		/// <summary>
		/// Returns/sets how summaries are calculated.
		/// </summary>
		public SummaryEvaluationMode SummaryEvaluationMode
		{
			get { return (SummaryEvaluationMode)this.GetValue(FieldLayoutSettings.SummaryEvaluationModeProperty); }
			set { this.SetValue(FieldLayoutSettings.SummaryEvaluationModeProperty, value); }
		}

		#endregion //SummaryEvaluationMode

		#region SupportDataErrorInfo

		/// <summary>
		/// Identifies the <see cref="SupportDataErrorInfo"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SupportDataErrorInfoProperty = DependencyProperty.Register("SupportDataErrorInfo",
			typeof(SupportDataErrorInfo), typeof(FieldLayoutSettings), new FrameworkPropertyMetadata(SupportDataErrorInfo.Default));

		/// <summary>
		/// Returns/sets whether records and cells show the errors the data items report.
		/// </summary>
		public SupportDataErrorInfo SupportDataErrorInfo
		{
			get { return (SupportDataErrorInfo)this.GetValue(FieldLayoutSettings.SupportDataErrorInfoProperty); }
			set { this.SetValue(FieldLayoutSettings.SupportDataErrorInfoProperty, value); }
		}

		#endregion //SupportDataErrorInfo

		#endregion //Public Properties

		#region Internal Properties

		#region HasFieldBinding

		/// <summary>
		/// Set by <see cref="FieldBinding"/> when one of the values is bound through it.
		/// </summary>
		internal bool HasFieldBinding { get; set; }

		#endregion //HasFieldBinding

		#endregion //Internal Properties

		#endregion //Properties

		#region Methods

		#region ShouldSerialize

		/// <summary>
		/// Returns true if any property has a local value (set or bound) and so needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerialize()
		{
			return this.GetLocalValueEnumerator().Count > 0;
		}

		#endregion //ShouldSerialize

		#endregion //Methods
	}
}
