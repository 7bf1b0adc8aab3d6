/*
 * Holds the settings that apply to fields: on a Field, on a FieldLayout's FieldSettings or on the
 * presenter's FieldSettings. Each is a dependency property whose registered default means "not
 * set"; Field, FieldItem and FieldLayout resolve a value by taking the field's own setting, then
 * the layout's, then the presenter's. Every change is raised as PropertyChanged, which those owners
 * listen to.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Contains the settings of <see cref="Field"/> objects; a value set on a field wins over its field layout's, which wins over the presenter's.
	/// </summary>
	public class FieldSettings : DependencyObjectNotifier
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="FieldSettings"/> class.
		/// </summary>
		public FieldSettings()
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

		#region AllowCellVirtualization

		/// <summary>
		/// Identifies the <see cref="AllowCellVirtualization"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowCellVirtualizationProperty = DependencyProperty.Register("AllowCellVirtualization",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether cells of the field may be virtualized (null leaves it to the next level).
		/// </summary>
		public bool? AllowCellVirtualization
		{
			get { return (bool?)this.GetValue(FieldSettings.AllowCellVirtualizationProperty); }
			set { this.SetValue(FieldSettings.AllowCellVirtualizationProperty, value); }
		}

		#endregion //AllowCellVirtualization

		#region AllowCrossFieldRecordFiltering

		/// <summary>
		/// Identifies the <see cref="AllowCrossFieldRecordFiltering"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowCrossFieldRecordFilteringProperty = DependencyProperty.Register("AllowCrossFieldRecordFiltering",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether the field takes part in cross-field record filtering (null leaves it to the next level).
		/// </summary>
		public bool? AllowCrossFieldRecordFiltering
		{
			get { return (bool?)this.GetValue(FieldSettings.AllowCrossFieldRecordFilteringProperty); }
			set { this.SetValue(FieldSettings.AllowCrossFieldRecordFilteringProperty, value); }
		}

		#endregion //AllowCrossFieldRecordFiltering

		#region AllowEdit

		/// <summary>
		/// Identifies the <see cref="AllowEdit"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowEditProperty = DependencyProperty.Register("AllowEdit",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether the values of the field can be edited (null leaves it to the next level).
		/// </summary>
		public bool? AllowEdit
		{
			get { return (bool?)this.GetValue(FieldSettings.AllowEditProperty); }
			set { this.SetValue(FieldSettings.AllowEditProperty, value); }
		}

		#endregion //AllowEdit

		#region AllowFixing

		/// <summary>
		/// Identifies the <see cref="AllowFixing"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowFixingProperty = DependencyProperty.Register("AllowFixing",
			typeof(AllowFieldFixing), typeof(FieldSettings), new FrameworkPropertyMetadata(AllowFieldFixing.Default));

		/// <summary>
		/// Returns/sets whether and where the user can fix the field.
		/// </summary>
		public AllowFieldFixing AllowFixing
		{
			get { return (AllowFieldFixing)this.GetValue(FieldSettings.AllowFixingProperty); }
			set { this.SetValue(FieldSettings.AllowFixingProperty, value); }
		}

		#endregion //AllowFixing

		#region AllowGroupBy

		/// <summary>
		/// Identifies the <see cref="AllowGroupBy"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowGroupByProperty = DependencyProperty.Register("AllowGroupBy",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether records can be grouped by the field (null leaves it to the next level).
		/// </summary>
		public bool? AllowGroupBy
		{
			get { return (bool?)this.GetValue(FieldSettings.AllowGroupByProperty); }
			set { this.SetValue(FieldSettings.AllowGroupByProperty, value); }
		}

		#endregion //AllowGroupBy

		#region AllowHiding

		/// <summary>
		/// Identifies the <see cref="AllowHiding"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowHidingProperty = DependencyProperty.Register("AllowHiding",
			typeof(AllowFieldHiding), typeof(FieldSettings), new FrameworkPropertyMetadata(AllowFieldHiding.Default));

		/// <summary>
		/// Returns/sets whether the user can hide the field.
		/// </summary>
		public AllowFieldHiding AllowHiding
		{
			get { return (AllowFieldHiding)this.GetValue(FieldSettings.AllowHidingProperty); }
			set { this.SetValue(FieldSettings.AllowHidingProperty, value); }
		}

		#endregion //AllowHiding

		#region AllowLabelVirtualization

		/// <summary>
		/// Identifies the <see cref="AllowLabelVirtualization"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowLabelVirtualizationProperty = DependencyProperty.Register("AllowLabelVirtualization",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether the label of the field may be virtualized (null leaves it to the next level).
		/// </summary>
		public bool? AllowLabelVirtualization
		{
			get { return (bool?)this.GetValue(FieldSettings.AllowLabelVirtualizationProperty); }
			set { this.SetValue(FieldSettings.AllowLabelVirtualizationProperty, value); }
		}

		#endregion //AllowLabelVirtualization

		#region AllowRecordFiltering

		/// <summary>
		/// Identifies the <see cref="AllowRecordFiltering"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowRecordFilteringProperty = DependencyProperty.Register("AllowRecordFiltering",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether records can be filtered on the field (null leaves it to the next level).
		/// </summary>
		public bool? AllowRecordFiltering
		{
			get { return (bool?)this.GetValue(FieldSettings.AllowRecordFilteringProperty); }
			set { this.SetValue(FieldSettings.AllowRecordFilteringProperty, value); }
		}

		#endregion //AllowRecordFiltering

		#region AllowResize

		/// <summary>
		/// Identifies the <see cref="AllowResize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowResizeProperty = DependencyProperty.Register("AllowResize",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether the user can resize the field (null leaves it to the next level).
		/// </summary>
		public bool? AllowResize
		{
			get { return (bool?)this.GetValue(FieldSettings.AllowResizeProperty); }
			set { this.SetValue(FieldSettings.AllowResizeProperty, value); }
		}

		#endregion //AllowResize

		#region AllowSorting

		/// <summary>
		/// Identifies the <see cref="AllowSorting"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowSortingProperty = DependencyProperty.Register("AllowSorting",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether records can be sorted by the field (null leaves it to the next level).
		/// </summary>
		public bool? AllowSorting
		{
			get { return (bool?)this.GetValue(FieldSettings.AllowSortingProperty); }
			set { this.SetValue(FieldSettings.AllowSortingProperty, value); }
		}

		#endregion //AllowSorting

		#region AllowSummaries

		/// <summary>
		/// Identifies the <see cref="AllowSummaries"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AllowSummariesProperty = DependencyProperty.Register("AllowSummaries",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether the user can select summaries for the field (null leaves it to the next level).
		/// </summary>
		public bool? AllowSummaries
		{
			get { return (bool?)this.GetValue(FieldSettings.AllowSummariesProperty); }
			set { this.SetValue(FieldSettings.AllowSummariesProperty, value); }
		}

		#endregion //AllowSummaries

		#region AutoSizeOptions

		/// <summary>
		/// Identifies the <see cref="AutoSizeOptions"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AutoSizeOptionsProperty = DependencyProperty.Register("AutoSizeOptions",
			typeof(FieldAutoSizeOptions?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets which elements are measured when the field is auto-sized (null leaves it to the next level).
		/// </summary>
		public FieldAutoSizeOptions? AutoSizeOptions
		{
			get { return (FieldAutoSizeOptions?)this.GetValue(FieldSettings.AutoSizeOptionsProperty); }
			set { this.SetValue(FieldSettings.AutoSizeOptionsProperty, value); }
		}

		#endregion //AutoSizeOptions

		#region AutoSizeScope

		/// <summary>
		/// Identifies the <see cref="AutoSizeScope"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AutoSizeScopeProperty = DependencyProperty.Register("AutoSizeScope",
			typeof(FieldAutoSizeScope), typeof(FieldSettings), new FrameworkPropertyMetadata(FieldAutoSizeScope.Default));

		/// <summary>
		/// Returns/sets which records are measured when the field is auto-sized.
		/// </summary>
		public FieldAutoSizeScope AutoSizeScope
		{
			get { return (FieldAutoSizeScope)this.GetValue(FieldSettings.AutoSizeScopeProperty); }
			set { this.SetValue(FieldSettings.AutoSizeScopeProperty, value); }
		}

		#endregion //AutoSizeScope

		#region CellClickAction

		/// <summary>
		/// Identifies the <see cref="CellClickAction"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CellClickActionProperty = DependencyProperty.Register("CellClickAction",
			typeof(CellClickAction), typeof(FieldSettings), new FrameworkPropertyMetadata(CellClickAction.Default));

		/// <summary>
		/// Returns/sets what happens when the user clicks a cell of the field.
		/// </summary>
		public CellClickAction CellClickAction
		{
			get { return (CellClickAction)this.GetValue(FieldSettings.CellClickActionProperty); }
			set { this.SetValue(FieldSettings.CellClickActionProperty, value); }
		}

		#endregion //CellClickAction

		#region CellContentAlignment

		/// <summary>
		/// Identifies the <see cref="CellContentAlignment"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CellContentAlignmentProperty = DependencyProperty.Register("CellContentAlignment",
			typeof(CellContentAlignment), typeof(FieldSettings), new FrameworkPropertyMetadata(CellContentAlignment.Default));

		/// <summary>
		/// Returns/sets how the label and the value of a cell are placed relative to each other.
		/// </summary>
		public CellContentAlignment CellContentAlignment
		{
			get { return (CellContentAlignment)this.GetValue(FieldSettings.CellContentAlignmentProperty); }
			set { this.SetValue(FieldSettings.CellContentAlignmentProperty, value); }
		}

		#endregion //CellContentAlignment

		#region CellHeight

		/// <summary>
		/// Identifies the <see cref="CellHeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CellHeightProperty = DependencyProperty.Register("CellHeight",
			typeof(double), typeof(FieldSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the height of the cells (NaN leaves it to the next level).
		/// </summary>
		public double CellHeight
		{
			get { return (double)this.GetValue(FieldSettings.CellHeightProperty); }
			set { this.SetValue(FieldSettings.CellHeightProperty, value); }
		}

		#endregion //CellHeight

		#region CellMaxHeight

		/// <summary>
		/// Identifies the <see cref="CellMaxHeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CellMaxHeightProperty = DependencyProperty.Register("CellMaxHeight",
			typeof(double), typeof(FieldSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the maximum height of the cells (NaN leaves it to the next level).
		/// </summary>
		public double CellMaxHeight
		{
			get { return (double)this.GetValue(FieldSettings.CellMaxHeightProperty); }
			set { this.SetValue(FieldSettings.CellMaxHeightProperty, value); }
		}

		#endregion //CellMaxHeight

		#region CellMaxWidth

		/// <summary>
		/// Identifies the <see cref="CellMaxWidth"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CellMaxWidthProperty = DependencyProperty.Register("CellMaxWidth",
			typeof(double), typeof(FieldSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the maximum width of the cells (NaN leaves it to the next level).
		/// </summary>
		public double CellMaxWidth
		{
			get { return (double)this.GetValue(FieldSettings.CellMaxWidthProperty); }
			set { this.SetValue(FieldSettings.CellMaxWidthProperty, value); }
		}

		#endregion //CellMaxWidth

		#region CellMinHeight

		/// <summary>
		/// Identifies the <see cref="CellMinHeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CellMinHeightProperty = DependencyProperty.Register("CellMinHeight",
			typeof(double), typeof(FieldSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the minimum height of the cells (NaN leaves it to the next level).
		/// </summary>
		public double CellMinHeight
		{
			get { return (double)this.GetValue(FieldSettings.CellMinHeightProperty); }
			set { this.SetValue(FieldSettings.CellMinHeightProperty, value); }
		}

		#endregion //CellMinHeight

		#region CellMinWidth

		/// <summary>
		/// Identifies the <see cref="CellMinWidth"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CellMinWidthProperty = DependencyProperty.Register("CellMinWidth",
			typeof(double), typeof(FieldSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the minimum width of the cells (NaN leaves it to the next level).
		/// </summary>
		public double CellMinWidth
		{
			get { return (double)this.GetValue(FieldSettings.CellMinWidthProperty); }
			set { this.SetValue(FieldSettings.CellMinWidthProperty, value); }
		}

		#endregion //CellMinWidth

		#region CellPresenterStyle

		/// <summary>
		/// Identifies the <see cref="CellPresenterStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CellPresenterStyleProperty = DependencyProperty.Register("CellPresenterStyle",
			typeof(Style), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the CellPresenter elements of the field.
		/// </summary>
		public Style CellPresenterStyle
		{
			get { return (Style)this.GetValue(FieldSettings.CellPresenterStyleProperty); }
			set { this.SetValue(FieldSettings.CellPresenterStyleProperty, value); }
		}

		#endregion //CellPresenterStyle

		#region CellPresenterStyleSelector

		/// <summary>
		/// Identifies the <see cref="CellPresenterStyleSelector"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CellPresenterStyleSelectorProperty = DependencyProperty.Register("CellPresenterStyleSelector",
			typeof(StyleSelector), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the selector that picks the style of the CellPresenter elements; it wins over CellPresenterStyle.
		/// </summary>
		public StyleSelector CellPresenterStyleSelector
		{
			get { return (StyleSelector)this.GetValue(FieldSettings.CellPresenterStyleSelectorProperty); }
			set { this.SetValue(FieldSettings.CellPresenterStyleSelectorProperty, value); }
		}

		#endregion //CellPresenterStyleSelector

		#region CellValuePresenterStyle

		/// <summary>
		/// Identifies the <see cref="CellValuePresenterStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CellValuePresenterStyleProperty = DependencyProperty.Register("CellValuePresenterStyle",
			typeof(Style), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the CellValuePresenter elements of the field.
		/// </summary>
		public Style CellValuePresenterStyle
		{
			get { return (Style)this.GetValue(FieldSettings.CellValuePresenterStyleProperty); }
			set { this.SetValue(FieldSettings.CellValuePresenterStyleProperty, value); }
		}

		#endregion //CellValuePresenterStyle

		#region CellValuePresenterStyleSelector

		/// <summary>
		/// Identifies the <see cref="CellValuePresenterStyleSelector"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CellValuePresenterStyleSelectorProperty = DependencyProperty.Register("CellValuePresenterStyleSelector",
			typeof(StyleSelector), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the selector that picks the style of the CellValuePresenter elements; it wins over CellValuePresenterStyle.
		/// </summary>
		public StyleSelector CellValuePresenterStyleSelector
		{
			get { return (StyleSelector)this.GetValue(FieldSettings.CellValuePresenterStyleSelectorProperty); }
			set { this.SetValue(FieldSettings.CellValuePresenterStyleSelectorProperty, value); }
		}

		#endregion //CellValuePresenterStyleSelector

		#region CellVisibilityWhenGrouped

		/// <summary>
		/// Identifies the <see cref="CellVisibilityWhenGrouped"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CellVisibilityWhenGroupedProperty = DependencyProperty.Register("CellVisibilityWhenGrouped",
			typeof(Visibility?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the visibility of the field's cells while records are grouped by it (null leaves it to the next level).
		/// </summary>
		public Visibility? CellVisibilityWhenGrouped
		{
			get { return (Visibility?)this.GetValue(FieldSettings.CellVisibilityWhenGroupedProperty); }
			set { this.SetValue(FieldSettings.CellVisibilityWhenGroupedProperty, value); }
		}

		#endregion //CellVisibilityWhenGrouped

		#region CellWidth

		/// <summary>
		/// Identifies the <see cref="CellWidth"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CellWidthProperty = DependencyProperty.Register("CellWidth",
			typeof(double), typeof(FieldSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the width of the cells (NaN leaves it to the next level).
		/// </summary>
		public double CellWidth
		{
			get { return (double)this.GetValue(FieldSettings.CellWidthProperty); }
			set { this.SetValue(FieldSettings.CellWidthProperty, value); }
		}

		#endregion //CellWidth

		#region CollapseWhenEmpty

		/// <summary>
		/// Identifies the <see cref="CollapseWhenEmpty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CollapseWhenEmptyProperty = DependencyProperty.Register("CollapseWhenEmpty",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether the cell collapses when its value is empty (null leaves it to the next level).
		/// </summary>
		public bool? CollapseWhenEmpty
		{
			get { return (bool?)this.GetValue(FieldSettings.CollapseWhenEmptyProperty); }
			set { this.SetValue(FieldSettings.CollapseWhenEmptyProperty, value); }
		}

		#endregion //CollapseWhenEmpty

		#region DataItemUpdateTrigger

		/// <summary>
		/// Identifies the <see cref="DataItemUpdateTrigger"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataItemUpdateTriggerProperty = DependencyProperty.Register("DataItemUpdateTrigger",
			typeof(DataItemUpdateTrigger), typeof(FieldSettings), new FrameworkPropertyMetadata(default(DataItemUpdateTrigger)));

		/// <summary>
		/// Returns/sets when an edited cell value is written to the data item.
		/// </summary>
		public DataItemUpdateTrigger DataItemUpdateTrigger
		{
			get { return (DataItemUpdateTrigger)this.GetValue(FieldSettings.DataItemUpdateTriggerProperty); }
			set { this.SetValue(FieldSettings.DataItemUpdateTriggerProperty, value); }
		}

		#endregion //DataItemUpdateTrigger

		#region DataValueChangedHistoryLimit

		/// <summary>
		/// Identifies the <see cref="DataValueChangedHistoryLimit"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataValueChangedHistoryLimitProperty = DependencyProperty.Register("DataValueChangedHistoryLimit",
			typeof(int?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets how many value changes are kept per cell (null leaves it to the next level).
		/// </summary>
		public int? DataValueChangedHistoryLimit
		{
			get { return (int?)this.GetValue(FieldSettings.DataValueChangedHistoryLimitProperty); }
			set { this.SetValue(FieldSettings.DataValueChangedHistoryLimitProperty, value); }
		}

		#endregion //DataValueChangedHistoryLimit

		#region DataValueChangedNotificationsActive

		/// <summary>
		/// Identifies the <see cref="DataValueChangedNotificationsActive"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataValueChangedNotificationsActiveProperty = DependencyProperty.Register("DataValueChangedNotificationsActive",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether changes of the data values are reported (null leaves it to the next level).
		/// </summary>
		public bool? DataValueChangedNotificationsActive
		{
			get { return (bool?)this.GetValue(FieldSettings.DataValueChangedNotificationsActiveProperty); }
			set { this.SetValue(FieldSettings.DataValueChangedNotificationsActiveProperty, value); }
		}

		#endregion //DataValueChangedNotificationsActive

		#region DataValueChangedScope

		/// <summary>
		/// Identifies the <see cref="DataValueChangedScope"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DataValueChangedScopeProperty = DependencyProperty.Register("DataValueChangedScope",
			typeof(DataValueChangedScope), typeof(FieldSettings), new FrameworkPropertyMetadata(DataValueChangedScope.Default));

		/// <summary>
		/// Returns/sets for which records changes of the data values are reported.
		/// </summary>
		public DataValueChangedScope DataValueChangedScope
		{
			get { return (DataValueChangedScope)this.GetValue(FieldSettings.DataValueChangedScopeProperty); }
			set { this.SetValue(FieldSettings.DataValueChangedScopeProperty, value); }
		}

		#endregion //DataValueChangedScope

		#region EditAsType

		/// <summary>
		/// Identifies the <see cref="EditAsType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EditAsTypeProperty = DependencyProperty.Register("EditAsType",
			typeof(Type), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the type the value is edited as.
		/// </summary>
		public Type EditAsType
		{
			get { return (Type)this.GetValue(FieldSettings.EditAsTypeProperty); }
			set { this.SetValue(FieldSettings.EditAsTypeProperty, value); }
		}

		#endregion //EditAsType

		#region EditModeBehaviorOnDataUpdate

		/// <summary>
		/// Identifies the <see cref="EditModeBehaviorOnDataUpdate"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EditModeBehaviorOnDataUpdateProperty = DependencyProperty.Register("EditModeBehaviorOnDataUpdate",
			typeof(EditModeBehaviorOnDataUpdate), typeof(FieldSettings), new FrameworkPropertyMetadata(EditModeBehaviorOnDataUpdate.Default));

		/// <summary>
		/// Returns/sets what a cell in edit mode does when its underlying value changes.
		/// </summary>
		public EditModeBehaviorOnDataUpdate EditModeBehaviorOnDataUpdate
		{
			get { return (EditModeBehaviorOnDataUpdate)this.GetValue(FieldSettings.EditModeBehaviorOnDataUpdateProperty); }
			set { this.SetValue(FieldSettings.EditModeBehaviorOnDataUpdateProperty, value); }
		}

		#endregion //EditModeBehaviorOnDataUpdate

		#region EditorStyle

		/// <summary>
		/// Identifies the <see cref="EditorStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EditorStyleProperty = DependencyProperty.Register("EditorStyle",
			typeof(Style), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the editors of the field.
		/// </summary>
		public Style EditorStyle
		{
			get { return (Style)this.GetValue(FieldSettings.EditorStyleProperty); }
			set { this.SetValue(FieldSettings.EditorStyleProperty, value); }
		}

		#endregion //EditorStyle

		#region EditorStyleSelector

		/// <summary>
		/// Identifies the <see cref="EditorStyleSelector"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EditorStyleSelectorProperty = DependencyProperty.Register("EditorStyleSelector",
			typeof(StyleSelector), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the selector that picks the style of the editors; it wins over EditorStyle.
		/// </summary>
		public StyleSelector EditorStyleSelector
		{
			get { return (StyleSelector)this.GetValue(FieldSettings.EditorStyleSelectorProperty); }
			set { this.SetValue(FieldSettings.EditorStyleSelectorProperty, value); }
		}

		#endregion //EditorStyleSelector

		#region EditorType

		/// <summary>
		/// Identifies the <see cref="EditorType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EditorTypeProperty = DependencyProperty.Register("EditorType",
			typeof(Type), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the type of editor used for the cells.
		/// </summary>
		public Type EditorType
		{
			get { return (Type)this.GetValue(FieldSettings.EditorTypeProperty); }
			set { this.SetValue(FieldSettings.EditorTypeProperty, value); }
		}

		#endregion //EditorType

		#region ExcelStyleFilterSearchOperator

		/// <summary>
		/// Identifies the <see cref="ExcelStyleFilterSearchOperator"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExcelStyleFilterSearchOperatorProperty = DependencyProperty.Register("ExcelStyleFilterSearchOperator",
			typeof(ExcelStyleFilterSearchOperator), typeof(FieldSettings), new FrameworkPropertyMetadata(ExcelStyleFilterSearchOperator.Default));

		/// <summary>
		/// Returns/sets the operator used by the search box of the excel style filter.
		/// </summary>
		public ExcelStyleFilterSearchOperator ExcelStyleFilterSearchOperator
		{
			get { return (ExcelStyleFilterSearchOperator)this.GetValue(FieldSettings.ExcelStyleFilterSearchOperatorProperty); }
			set { this.SetValue(FieldSettings.ExcelStyleFilterSearchOperatorProperty, value); }
		}

		#endregion //ExcelStyleFilterSearchOperator

		#region ExpandGroupByRecordsByDefault

		/// <summary>
		/// Identifies the <see cref="ExpandGroupByRecordsByDefault"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExpandGroupByRecordsByDefaultProperty = DependencyProperty.Register("ExpandGroupByRecordsByDefault",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether group-by records for the field start expanded (null leaves it to the next level).
		/// </summary>
		public bool? ExpandGroupByRecordsByDefault
		{
			get { return (bool?)this.GetValue(FieldSettings.ExpandGroupByRecordsByDefaultProperty); }
			set { this.SetValue(FieldSettings.ExpandGroupByRecordsByDefaultProperty, value); }
		}

		#endregion //ExpandGroupByRecordsByDefault

		#region ExpandableFieldRecordExpansionMode

		/// <summary>
		/// Identifies the <see cref="ExpandableFieldRecordExpansionMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExpandableFieldRecordExpansionModeProperty = DependencyProperty.Register("ExpandableFieldRecordExpansionMode",
			typeof(ExpandableFieldRecordExpansionMode), typeof(FieldSettings), new FrameworkPropertyMetadata(ExpandableFieldRecordExpansionMode.Default));

		/// <summary>
		/// Returns/sets when the expansion indicator of an expandable field record is shown.
		/// </summary>
		public ExpandableFieldRecordExpansionMode ExpandableFieldRecordExpansionMode
		{
			get { return (ExpandableFieldRecordExpansionMode)this.GetValue(FieldSettings.ExpandableFieldRecordExpansionModeProperty); }
			set { this.SetValue(FieldSettings.ExpandableFieldRecordExpansionModeProperty, value); }
		}

		#endregion //ExpandableFieldRecordExpansionMode

		#region ExpandableFieldRecordHeaderDisplayMode

		/// <summary>
		/// Identifies the <see cref="ExpandableFieldRecordHeaderDisplayMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExpandableFieldRecordHeaderDisplayModeProperty = DependencyProperty.Register("ExpandableFieldRecordHeaderDisplayMode",
			typeof(ExpandableFieldRecordHeaderDisplayMode), typeof(FieldSettings), new FrameworkPropertyMetadata(ExpandableFieldRecordHeaderDisplayMode.Default));

		/// <summary>
		/// Returns/sets when the header of an expandable field record is shown.
		/// </summary>
		public ExpandableFieldRecordHeaderDisplayMode ExpandableFieldRecordHeaderDisplayMode
		{
			get { return (ExpandableFieldRecordHeaderDisplayMode)this.GetValue(FieldSettings.ExpandableFieldRecordHeaderDisplayModeProperty); }
			set { this.SetValue(FieldSettings.ExpandableFieldRecordHeaderDisplayModeProperty, value); }
		}

		#endregion //ExpandableFieldRecordHeaderDisplayMode

		#region ExpandableFieldRecordPresenterStyle

		/// <summary>
		/// Identifies the <see cref="ExpandableFieldRecordPresenterStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExpandableFieldRecordPresenterStyleProperty = DependencyProperty.Register("ExpandableFieldRecordPresenterStyle",
			typeof(Style), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the ExpandableFieldRecordPresenter elements.
		/// </summary>
		public Style ExpandableFieldRecordPresenterStyle
		{
			get { return (Style)this.GetValue(FieldSettings.ExpandableFieldRecordPresenterStyleProperty); }
			set { this.SetValue(FieldSettings.ExpandableFieldRecordPresenterStyleProperty, value); }
		}

		#endregion //ExpandableFieldRecordPresenterStyle

		#region ExpandableFieldRecordPresenterStyleSelector

		/// <summary>
		/// Identifies the <see cref="ExpandableFieldRecordPresenterStyleSelector"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExpandableFieldRecordPresenterStyleSelectorProperty = DependencyProperty.Register("ExpandableFieldRecordPresenterStyleSelector",
			typeof(StyleSelector), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the selector that picks the style of the ExpandableFieldRecordPresenter elements.
		/// </summary>
		public StyleSelector ExpandableFieldRecordPresenterStyleSelector
		{
			get { return (StyleSelector)this.GetValue(FieldSettings.ExpandableFieldRecordPresenterStyleSelectorProperty); }
			set { this.SetValue(FieldSettings.ExpandableFieldRecordPresenterStyleSelectorProperty, value); }
		}

		#endregion //ExpandableFieldRecordPresenterStyleSelector

		#region ExpandedCellStyle

		/// <summary>
		/// Identifies the <see cref="ExpandedCellStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExpandedCellStyleProperty = DependencyProperty.Register("ExpandedCellStyle",
			typeof(Style), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the ExpandedCellPresenter elements.
		/// </summary>
		public Style ExpandedCellStyle
		{
			get { return (Style)this.GetValue(FieldSettings.ExpandedCellStyleProperty); }
			set { this.SetValue(FieldSettings.ExpandedCellStyleProperty, value); }
		}

		#endregion //ExpandedCellStyle

		#region ExpandedCellStyleSelector

		/// <summary>
		/// Identifies the <see cref="ExpandedCellStyleSelector"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExpandedCellStyleSelectorProperty = DependencyProperty.Register("ExpandedCellStyleSelector",
			typeof(StyleSelector), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the selector that picks the style of the ExpandedCellPresenter elements.
		/// </summary>
		public StyleSelector ExpandedCellStyleSelector
		{
			get { return (StyleSelector)this.GetValue(FieldSettings.ExpandedCellStyleSelectorProperty); }
			set { this.SetValue(FieldSettings.ExpandedCellStyleSelectorProperty, value); }
		}

		#endregion //ExpandedCellStyleSelector

		#region FilterCellEditorStyle

		/// <summary>
		/// Identifies the <see cref="FilterCellEditorStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterCellEditorStyleProperty = DependencyProperty.Register("FilterCellEditorStyle",
			typeof(Style), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the editor in the filter cell.
		/// </summary>
		public Style FilterCellEditorStyle
		{
			get { return (Style)this.GetValue(FieldSettings.FilterCellEditorStyleProperty); }
			set { this.SetValue(FieldSettings.FilterCellEditorStyleProperty, value); }
		}

		#endregion //FilterCellEditorStyle

		#region FilterCellValuePresenterStyle

		/// <summary>
		/// Identifies the <see cref="FilterCellValuePresenterStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterCellValuePresenterStyleProperty = DependencyProperty.Register("FilterCellValuePresenterStyle",
			typeof(Style), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the filter cell's value presenter.
		/// </summary>
		public Style FilterCellValuePresenterStyle
		{
			get { return (Style)this.GetValue(FieldSettings.FilterCellValuePresenterStyleProperty); }
			set { this.SetValue(FieldSettings.FilterCellValuePresenterStyleProperty, value); }
		}

		#endregion //FilterCellValuePresenterStyle

		#region FilterClearButtonVisibility

		/// <summary>
		/// Identifies the <see cref="FilterClearButtonVisibility"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterClearButtonVisibilityProperty = DependencyProperty.Register("FilterClearButtonVisibility",
			typeof(Visibility?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the visibility of the filter cell's clear button (null leaves it to the next level).
		/// </summary>
		public Visibility? FilterClearButtonVisibility
		{
			get { return (Visibility?)this.GetValue(FieldSettings.FilterClearButtonVisibilityProperty); }
			set { this.SetValue(FieldSettings.FilterClearButtonVisibilityProperty, value); }
		}

		#endregion //FilterClearButtonVisibility

		#region FilterComparer

		/// <summary>
		/// Identifies the <see cref="FilterComparer"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterComparerProperty = DependencyProperty.Register("FilterComparer",
			typeof(IComparer), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the comparer used to evaluate filter conditions.
		/// </summary>
		public IComparer FilterComparer
		{
			get { return (IComparer)this.GetValue(FieldSettings.FilterComparerProperty); }
			set { this.SetValue(FieldSettings.FilterComparerProperty, value); }
		}

		#endregion //FilterComparer

		#region FilterConditionOptimizationThreshold

		/// <summary>
		/// Identifies the <see cref="FilterConditionOptimizationThreshold"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterConditionOptimizationThresholdProperty = DependencyProperty.Register("FilterConditionOptimizationThreshold",
			typeof(int?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets from how many conditions a filter is optimized (null leaves it to the next level).
		/// </summary>
		public int? FilterConditionOptimizationThreshold
		{
			get { return (int?)this.GetValue(FieldSettings.FilterConditionOptimizationThresholdProperty); }
			set { this.SetValue(FieldSettings.FilterConditionOptimizationThresholdProperty, value); }
		}

		#endregion //FilterConditionOptimizationThreshold

		#region FilterEvaluationTrigger

		/// <summary>
		/// Identifies the <see cref="FilterEvaluationTrigger"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterEvaluationTriggerProperty = DependencyProperty.Register("FilterEvaluationTrigger",
			typeof(FilterEvaluationTrigger), typeof(FieldSettings), new FrameworkPropertyMetadata(default(FilterEvaluationTrigger)));

		/// <summary>
		/// Returns/sets when a filter typed in the filter cell is applied.
		/// </summary>
		public FilterEvaluationTrigger FilterEvaluationTrigger
		{
			get { return (FilterEvaluationTrigger)this.GetValue(FieldSettings.FilterEvaluationTriggerProperty); }
			set { this.SetValue(FieldSettings.FilterEvaluationTriggerProperty, value); }
		}

		#endregion //FilterEvaluationTrigger

		#region FilterEvaluator

		/// <summary>
		/// Identifies the <see cref="FilterEvaluator"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterEvaluatorProperty = DependencyProperty.Register("FilterEvaluator",
			typeof(IFilterEvaluator), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the object that evaluates filter conditions on the field.
		/// </summary>
		public IFilterEvaluator FilterEvaluator
		{
			get { return (IFilterEvaluator)this.GetValue(FieldSettings.FilterEvaluatorProperty); }
			set { this.SetValue(FieldSettings.FilterEvaluatorProperty, value); }
		}

		#endregion //FilterEvaluator

		#region FilterLabelIconDropDownType

		/// <summary>
		/// Identifies the <see cref="FilterLabelIconDropDownType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterLabelIconDropDownTypeProperty = DependencyProperty.Register("FilterLabelIconDropDownType",
			typeof(FilterLabelIconDropDownType), typeof(FieldSettings), new FrameworkPropertyMetadata(FilterLabelIconDropDownType.Default));

		/// <summary>
		/// Returns/sets the kind of drop-down shown by the filter icon in the label.
		/// </summary>
		public FilterLabelIconDropDownType FilterLabelIconDropDownType
		{
			get { return (FilterLabelIconDropDownType)this.GetValue(FieldSettings.FilterLabelIconDropDownTypeProperty); }
			set { this.SetValue(FieldSettings.FilterLabelIconDropDownTypeProperty, value); }
		}

		#endregion //FilterLabelIconDropDownType

		#region FilterOperandUIType

		/// <summary>
		/// Identifies the <see cref="FilterOperandUIType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterOperandUITypeProperty = DependencyProperty.Register("FilterOperandUIType",
			typeof(FilterOperandUIType), typeof(FieldSettings), new FrameworkPropertyMetadata(default(FilterOperandUIType)));

		/// <summary>
		/// Returns/sets the kind of UI used to enter the filter operand.
		/// </summary>
		public FilterOperandUIType FilterOperandUIType
		{
			get { return (FilterOperandUIType)this.GetValue(FieldSettings.FilterOperandUITypeProperty); }
			set { this.SetValue(FieldSettings.FilterOperandUITypeProperty, value); }
		}

		#endregion //FilterOperandUIType

		#region FilterOperatorDefaultValue

		/// <summary>
		/// Identifies the <see cref="FilterOperatorDefaultValue"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterOperatorDefaultValueProperty = DependencyProperty.Register("FilterOperatorDefaultValue",
			typeof(ComparisonOperator?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the operator initially shown in the filter cell (null leaves it to the next level).
		/// </summary>
		public ComparisonOperator? FilterOperatorDefaultValue
		{
			get { return (ComparisonOperator?)this.GetValue(FieldSettings.FilterOperatorDefaultValueProperty); }
			set { this.SetValue(FieldSettings.FilterOperatorDefaultValueProperty, value); }
		}

		#endregion //FilterOperatorDefaultValue

		#region FilterOperatorDropDownItems

		/// <summary>
		/// Identifies the <see cref="FilterOperatorDropDownItems"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterOperatorDropDownItemsProperty = DependencyProperty.Register("FilterOperatorDropDownItems",
			typeof(ComparisonOperatorFlags?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the operators listed in the filter cell (null leaves it to the next level).
		/// </summary>
		public ComparisonOperatorFlags? FilterOperatorDropDownItems
		{
			get { return (ComparisonOperatorFlags?)this.GetValue(FieldSettings.FilterOperatorDropDownItemsProperty); }
			set { this.SetValue(FieldSettings.FilterOperatorDropDownItemsProperty, value); }
		}

		#endregion //FilterOperatorDropDownItems

		#region FilterStringComparisonType

		/// <summary>
		/// Identifies the <see cref="FilterStringComparisonType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FilterStringComparisonTypeProperty = DependencyProperty.Register("FilterStringComparisonType",
			typeof(FieldSortComparisonType), typeof(FieldSettings), new FrameworkPropertyMetadata(FieldSortComparisonType.Default));

		/// <summary>
		/// Returns/sets whether filtering compares text case-sensitively.
		/// </summary>
		public FieldSortComparisonType FilterStringComparisonType
		{
			get { return (FieldSortComparisonType)this.GetValue(FieldSettings.FilterStringComparisonTypeProperty); }
			set { this.SetValue(FieldSettings.FilterStringComparisonTypeProperty, value); }
		}

		#endregion //FilterStringComparisonType

		#region ForceCellVirtualization

		/// <summary>
		/// Identifies the <see cref="ForceCellVirtualization"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ForceCellVirtualizationProperty = DependencyProperty.Register("ForceCellVirtualization",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether cells are virtualized even when their editor does not allow it (null leaves it to the next level).
		/// </summary>
		public bool? ForceCellVirtualization
		{
			get { return (bool?)this.GetValue(FieldSettings.ForceCellVirtualizationProperty); }
			set { this.SetValue(FieldSettings.ForceCellVirtualizationProperty, value); }
		}

		#endregion //ForceCellVirtualization

		#region GroupByComparer

		/// <summary>
		/// Identifies the <see cref="GroupByComparer"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupByComparerProperty = DependencyProperty.Register("GroupByComparer",
			typeof(IComparer), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the comparer used to order group-by records.
		/// </summary>
		public IComparer GroupByComparer
		{
			get { return (IComparer)this.GetValue(FieldSettings.GroupByComparerProperty); }
			set { this.SetValue(FieldSettings.GroupByComparerProperty, value); }
		}

		#endregion //GroupByComparer

		#region GroupByEvaluator

		/// <summary>
		/// Identifies the <see cref="GroupByEvaluator"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupByEvaluatorProperty = DependencyProperty.Register("GroupByEvaluator",
			typeof(IGroupByEvaluator), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the object that decides which group a record falls in.
		/// </summary>
		public IGroupByEvaluator GroupByEvaluator
		{
			get { return (IGroupByEvaluator)this.GetValue(FieldSettings.GroupByEvaluatorProperty); }
			set { this.SetValue(FieldSettings.GroupByEvaluatorProperty, value); }
		}

		#endregion //GroupByEvaluator

		#region GroupByMode

		/// <summary>
		/// Identifies the <see cref="GroupByMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupByModeProperty = DependencyProperty.Register("GroupByMode",
			typeof(FieldGroupByMode), typeof(FieldSettings), new FrameworkPropertyMetadata(FieldGroupByMode.Default));

		/// <summary>
		/// Returns/sets how values are grouped when records are grouped by the field.
		/// </summary>
		public FieldGroupByMode GroupByMode
		{
			get { return (FieldGroupByMode)this.GetValue(FieldSettings.GroupByModeProperty); }
			set { this.SetValue(FieldSettings.GroupByModeProperty, value); }
		}

		#endregion //GroupByMode

		#region GroupByRecordPresenterStyle

		/// <summary>
		/// Identifies the <see cref="GroupByRecordPresenterStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupByRecordPresenterStyleProperty = DependencyProperty.Register("GroupByRecordPresenterStyle",
			typeof(Style), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the GroupByRecordPresenter elements.
		/// </summary>
		public Style GroupByRecordPresenterStyle
		{
			get { return (Style)this.GetValue(FieldSettings.GroupByRecordPresenterStyleProperty); }
			set { this.SetValue(FieldSettings.GroupByRecordPresenterStyleProperty, value); }
		}

		#endregion //GroupByRecordPresenterStyle

		#region GroupByRecordPresenterStyleSelector

		/// <summary>
		/// Identifies the <see cref="GroupByRecordPresenterStyleSelector"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupByRecordPresenterStyleSelectorProperty = DependencyProperty.Register("GroupByRecordPresenterStyleSelector",
			typeof(StyleSelector), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the selector that picks the style of the GroupByRecordPresenter elements.
		/// </summary>
		public StyleSelector GroupByRecordPresenterStyleSelector
		{
			get { return (StyleSelector)this.GetValue(FieldSettings.GroupByRecordPresenterStyleSelectorProperty); }
			set { this.SetValue(FieldSettings.GroupByRecordPresenterStyleSelectorProperty, value); }
		}

		#endregion //GroupByRecordPresenterStyleSelector

		#region Height

		/// <summary>
		/// Identifies the <see cref="Height"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeightProperty = DependencyProperty.Register("Height",
			typeof(FieldLength?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the height of the field (null leaves it to the next level).
		/// </summary>
		public FieldLength? Height
		{
			get { return (FieldLength?)this.GetValue(FieldSettings.HeightProperty); }
			set { this.SetValue(FieldSettings.HeightProperty, value); }
		}

		#endregion //Height

		#region InvalidValueBehavior

		/// <summary>
		/// Identifies the <see cref="InvalidValueBehavior"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty InvalidValueBehaviorProperty = DependencyProperty.Register("InvalidValueBehavior",
			typeof(InvalidValueBehavior), typeof(FieldSettings), new FrameworkPropertyMetadata(default(InvalidValueBehavior)));

		/// <summary>
		/// Returns/sets what the editor does when the user enters an invalid value.
		/// </summary>
		public InvalidValueBehavior InvalidValueBehavior
		{
			get { return (InvalidValueBehavior)this.GetValue(FieldSettings.InvalidValueBehaviorProperty); }
			set { this.SetValue(FieldSettings.InvalidValueBehaviorProperty, value); }
		}

		#endregion //InvalidValueBehavior

		#region IsAutoEditModeEnabled

		/// <summary>
		/// Identifies the <see cref="IsAutoEditModeEnabled"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IsAutoEditModeEnabledProperty = DependencyProperty.Register("IsAutoEditModeEnabled",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether typing in a cell enters edit mode (null leaves it to the next level).
		/// </summary>
		public bool? IsAutoEditModeEnabled
		{
			get { return (bool?)this.GetValue(FieldSettings.IsAutoEditModeEnabledProperty); }
			set { this.SetValue(FieldSettings.IsAutoEditModeEnabledProperty, value); }
		}

		#endregion //IsAutoEditModeEnabled

		#region KeyMatchingEnforced

		/// <summary>
		/// Identifies the <see cref="KeyMatchingEnforced"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty KeyMatchingEnforcedProperty = DependencyProperty.Register("KeyMatchingEnforced",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether fields are matched on their exact name only (null leaves it to the field layout).
		/// </summary>
		public bool? KeyMatchingEnforced
		{
			get { return (bool?)this.GetValue(FieldSettings.KeyMatchingEnforcedProperty); }
			set { this.SetValue(FieldSettings.KeyMatchingEnforcedProperty, value); }
		}

		#endregion //KeyMatchingEnforced

		#region LabelClickAction

		/// <summary>
		/// Identifies the <see cref="LabelClickAction"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelClickActionProperty = DependencyProperty.Register("LabelClickAction",
			typeof(LabelClickAction), typeof(FieldSettings), new FrameworkPropertyMetadata(LabelClickAction.Default));

		/// <summary>
		/// Returns/sets what happens when the user clicks the label of the field.
		/// </summary>
		public LabelClickAction LabelClickAction
		{
			get { return (LabelClickAction)this.GetValue(FieldSettings.LabelClickActionProperty); }
			set { this.SetValue(FieldSettings.LabelClickActionProperty, value); }
		}

		#endregion //LabelClickAction

		#region LabelHeight

		/// <summary>
		/// Identifies the <see cref="LabelHeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelHeightProperty = DependencyProperty.Register("LabelHeight",
			typeof(double), typeof(FieldSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the height of the label (NaN leaves it to the next level).
		/// </summary>
		public double LabelHeight
		{
			get { return (double)this.GetValue(FieldSettings.LabelHeightProperty); }
			set { this.SetValue(FieldSettings.LabelHeightProperty, value); }
		}

		#endregion //LabelHeight

		#region LabelMaxHeight

		/// <summary>
		/// Identifies the <see cref="LabelMaxHeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelMaxHeightProperty = DependencyProperty.Register("LabelMaxHeight",
			typeof(double), typeof(FieldSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the maximum height of the label (NaN leaves it to the next level).
		/// </summary>
		public double LabelMaxHeight
		{
			get { return (double)this.GetValue(FieldSettings.LabelMaxHeightProperty); }
			set { this.SetValue(FieldSettings.LabelMaxHeightProperty, value); }
		}

		#endregion //LabelMaxHeight

		#region LabelMaxWidth

		/// <summary>
		/// Identifies the <see cref="LabelMaxWidth"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelMaxWidthProperty = DependencyProperty.Register("LabelMaxWidth",
			typeof(double), typeof(FieldSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the maximum width of the label (NaN leaves it to the next level).
		/// </summary>
		public double LabelMaxWidth
		{
			get { return (double)this.GetValue(FieldSettings.LabelMaxWidthProperty); }
			set { this.SetValue(FieldSettings.LabelMaxWidthProperty, value); }
		}

		#endregion //LabelMaxWidth

		#region LabelMinHeight

		/// <summary>
		/// Identifies the <see cref="LabelMinHeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelMinHeightProperty = DependencyProperty.Register("LabelMinHeight",
			typeof(double), typeof(FieldSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the minimum height of the label (NaN leaves it to the next level).
		/// </summary>
		public double LabelMinHeight
		{
			get { return (double)this.GetValue(FieldSettings.LabelMinHeightProperty); }
			set { this.SetValue(FieldSettings.LabelMinHeightProperty, value); }
		}

		#endregion //LabelMinHeight

		#region LabelMinWidth

		/// <summary>
		/// Identifies the <see cref="LabelMinWidth"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelMinWidthProperty = DependencyProperty.Register("LabelMinWidth",
			typeof(double), typeof(FieldSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the minimum width of the label (NaN leaves it to the next level).
		/// </summary>
		public double LabelMinWidth
		{
			get { return (double)this.GetValue(FieldSettings.LabelMinWidthProperty); }
			set { this.SetValue(FieldSettings.LabelMinWidthProperty, value); }
		}

		#endregion //LabelMinWidth

		#region LabelPresenterStyle

		/// <summary>
		/// Identifies the <see cref="LabelPresenterStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelPresenterStyleProperty = DependencyProperty.Register("LabelPresenterStyle",
			typeof(Style), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the LabelPresenter elements of the field.
		/// </summary>
		public Style LabelPresenterStyle
		{
			get { return (Style)this.GetValue(FieldSettings.LabelPresenterStyleProperty); }
			set { this.SetValue(FieldSettings.LabelPresenterStyleProperty, value); }
		}

		#endregion //LabelPresenterStyle

		#region LabelPresenterStyleSelector

		/// <summary>
		/// Identifies the <see cref="LabelPresenterStyleSelector"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelPresenterStyleSelectorProperty = DependencyProperty.Register("LabelPresenterStyleSelector",
			typeof(StyleSelector), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the selector that picks the style of the LabelPresenter elements; it wins over LabelPresenterStyle.
		/// </summary>
		public StyleSelector LabelPresenterStyleSelector
		{
			get { return (StyleSelector)this.GetValue(FieldSettings.LabelPresenterStyleSelectorProperty); }
			set { this.SetValue(FieldSettings.LabelPresenterStyleSelectorProperty, value); }
		}

		#endregion //LabelPresenterStyleSelector

		#region LabelTextAlignment

		/// <summary>
		/// Identifies the <see cref="LabelTextAlignment"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelTextAlignmentProperty = DependencyProperty.Register("LabelTextAlignment",
			typeof(TextAlignment?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the alignment of the label text (null leaves it to the next level).
		/// </summary>
		public TextAlignment? LabelTextAlignment
		{
			get { return (TextAlignment?)this.GetValue(FieldSettings.LabelTextAlignmentProperty); }
			set { this.SetValue(FieldSettings.LabelTextAlignmentProperty, value); }
		}

		#endregion //LabelTextAlignment

		#region LabelTextTrimming

		/// <summary>
		/// Identifies the <see cref="LabelTextTrimming"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelTextTrimmingProperty = DependencyProperty.Register("LabelTextTrimming",
			typeof(TextTrimming?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets how the label text is trimmed (null leaves it to the next level).
		/// </summary>
		public TextTrimming? LabelTextTrimming
		{
			get { return (TextTrimming?)this.GetValue(FieldSettings.LabelTextTrimmingProperty); }
			set { this.SetValue(FieldSettings.LabelTextTrimmingProperty, value); }
		}

		#endregion //LabelTextTrimming

		#region LabelTextWrapping

		/// <summary>
		/// Identifies the <see cref="LabelTextWrapping"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelTextWrappingProperty = DependencyProperty.Register("LabelTextWrapping",
			typeof(TextWrapping?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether the label text wraps (null leaves it to the next level).
		/// </summary>
		public TextWrapping? LabelTextWrapping
		{
			get { return (TextWrapping?)this.GetValue(FieldSettings.LabelTextWrappingProperty); }
			set { this.SetValue(FieldSettings.LabelTextWrappingProperty, value); }
		}

		#endregion //LabelTextWrapping

		#region LabelWidth

		/// <summary>
		/// Identifies the <see cref="LabelWidth"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelWidthProperty = DependencyProperty.Register("LabelWidth",
			typeof(double), typeof(FieldSettings), new FrameworkPropertyMetadata(double.NaN));

		/// <summary>
		/// Returns/sets the width of the label (NaN leaves it to the next level).
		/// </summary>
		public double LabelWidth
		{
			get { return (double)this.GetValue(FieldSettings.LabelWidthProperty); }
			set { this.SetValue(FieldSettings.LabelWidthProperty, value); }
		}

		#endregion //LabelWidth

		#region MergedCellEvaluationCriteria

		/// <summary>
		/// Identifies the <see cref="MergedCellEvaluationCriteria"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MergedCellEvaluationCriteriaProperty = DependencyProperty.Register("MergedCellEvaluationCriteria",
			typeof(MergedCellEvaluationCriteria), typeof(FieldSettings), new FrameworkPropertyMetadata(MergedCellEvaluationCriteria.Default));

		/// <summary>
		/// Returns/sets which value of adjacent cells is compared to merge them.
		/// </summary>
		public MergedCellEvaluationCriteria MergedCellEvaluationCriteria
		{
			get { return (MergedCellEvaluationCriteria)this.GetValue(FieldSettings.MergedCellEvaluationCriteriaProperty); }
			set { this.SetValue(FieldSettings.MergedCellEvaluationCriteriaProperty, value); }
		}

		#endregion //MergedCellEvaluationCriteria

		#region MergedCellEvaluator

		/// <summary>
		/// Identifies the <see cref="MergedCellEvaluator"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MergedCellEvaluatorProperty = DependencyProperty.Register("MergedCellEvaluator",
			typeof(IMergedCellEvaluator), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the object that decides whether adjacent cells are merged.
		/// </summary>
		public IMergedCellEvaluator MergedCellEvaluator
		{
			get { return (IMergedCellEvaluator)this.GetValue(FieldSettings.MergedCellEvaluatorProperty); }
			set { this.SetValue(FieldSettings.MergedCellEvaluatorProperty, value); }
		}

		#endregion //MergedCellEvaluator

		#region MergedCellMode

		/// <summary>
		/// Identifies the <see cref="MergedCellMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MergedCellModeProperty = DependencyProperty.Register("MergedCellMode",
			typeof(MergedCellMode), typeof(FieldSettings), new FrameworkPropertyMetadata(MergedCellMode.Default));

		/// <summary>
		/// Returns/sets when adjacent cells with equal values are merged.
		/// </summary>
		public MergedCellMode MergedCellMode
		{
			get { return (MergedCellMode)this.GetValue(FieldSettings.MergedCellModeProperty); }
			set { this.SetValue(FieldSettings.MergedCellModeProperty, value); }
		}

		#endregion //MergedCellMode

		#region MergedCellPresenterStyle

		/// <summary>
		/// Identifies the <see cref="MergedCellPresenterStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MergedCellPresenterStyleProperty = DependencyProperty.Register("MergedCellPresenterStyle",
			typeof(Style), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the style of the MergedCellPresenter elements.
		/// </summary>
		public Style MergedCellPresenterStyle
		{
			get { return (Style)this.GetValue(FieldSettings.MergedCellPresenterStyleProperty); }
			set { this.SetValue(FieldSettings.MergedCellPresenterStyleProperty, value); }
		}

		#endregion //MergedCellPresenterStyle

		#region MergedCellPresenterStyleSelector

		/// <summary>
		/// Identifies the <see cref="MergedCellPresenterStyleSelector"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty MergedCellPresenterStyleSelectorProperty = DependencyProperty.Register("MergedCellPresenterStyleSelector",
			typeof(StyleSelector), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the selector that picks the style of the MergedCellPresenter elements.
		/// </summary>
		public StyleSelector MergedCellPresenterStyleSelector
		{
			get { return (StyleSelector)this.GetValue(FieldSettings.MergedCellPresenterStyleSelectorProperty); }
			set { this.SetValue(FieldSettings.MergedCellPresenterStyleSelectorProperty, value); }
		}

		#endregion //MergedCellPresenterStyleSelector

		#region NonSpecificNotificationBehavior

		/// <summary>
		/// Identifies the <see cref="NonSpecificNotificationBehavior"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty NonSpecificNotificationBehaviorProperty = DependencyProperty.Register("NonSpecificNotificationBehavior",
			typeof(NonSpecificNotificationBehavior), typeof(FieldSettings), new FrameworkPropertyMetadata(NonSpecificNotificationBehavior.Default));

		/// <summary>
		/// Returns/sets how a change notification that names no property is handled.
		/// </summary>
		public NonSpecificNotificationBehavior NonSpecificNotificationBehavior
		{
			get { return (NonSpecificNotificationBehavior)this.GetValue(FieldSettings.NonSpecificNotificationBehaviorProperty); }
			set { this.SetValue(FieldSettings.NonSpecificNotificationBehaviorProperty, value); }
		}

		#endregion //NonSpecificNotificationBehavior

		#region SortComparer

		/// <summary>
		/// Identifies the <see cref="SortComparer"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SortComparerProperty = DependencyProperty.Register("SortComparer",
			typeof(IComparer), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the comparer used to sort records by the field.
		/// </summary>
		public IComparer SortComparer
		{
			get { return (IComparer)this.GetValue(FieldSettings.SortComparerProperty); }
			set { this.SetValue(FieldSettings.SortComparerProperty, value); }
		}

		#endregion //SortComparer

		#region SortComparisonType

		/// <summary>
		/// Identifies the <see cref="SortComparisonType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SortComparisonTypeProperty = DependencyProperty.Register("SortComparisonType",
			typeof(FieldSortComparisonType), typeof(FieldSettings), new FrameworkPropertyMetadata(FieldSortComparisonType.Default));

		/// <summary>
		/// Returns/sets whether sorting compares text case-sensitively.
		/// </summary>
		public FieldSortComparisonType SortComparisonType
		{
			get { return (FieldSortComparisonType)this.GetValue(FieldSettings.SortComparisonTypeProperty); }
			set { this.SetValue(FieldSettings.SortComparisonTypeProperty, value); }
		}

		#endregion //SortComparisonType

		#region SummaryUIType

		/// <summary>
		/// Identifies the <see cref="SummaryUIType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryUITypeProperty = DependencyProperty.Register("SummaryUIType",
			typeof(SummaryUIType), typeof(FieldSettings), new FrameworkPropertyMetadata(SummaryUIType.Default));

		/// <summary>
		/// Returns/sets the kind of UI the user selects summaries with.
		/// </summary>
		public SummaryUIType SummaryUIType
		{
			get { return (SummaryUIType)this.GetValue(FieldSettings.SummaryUITypeProperty); }
			set { this.SetValue(FieldSettings.SummaryUITypeProperty, value); }
		}

		#endregion //SummaryUIType

		#region SupportDataErrorInfo

		/// <summary>
		/// Identifies the <see cref="SupportDataErrorInfo"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SupportDataErrorInfoProperty = DependencyProperty.Register("SupportDataErrorInfo",
			typeof(bool?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets whether the cells show the errors the data item reports (null leaves it to the next level).
		/// </summary>
		public bool? SupportDataErrorInfo
		{
			get { return (bool?)this.GetValue(FieldSettings.SupportDataErrorInfoProperty); }
			set { this.SetValue(FieldSettings.SupportDataErrorInfoProperty, value); }
		}

		#endregion //SupportDataErrorInfo

		#region Width

		/// <summary>
		/// Identifies the <see cref="Width"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width",
			typeof(FieldLength?), typeof(FieldSettings), new FrameworkPropertyMetadata((object)null));

		/// <summary>
		/// Returns/sets the width of the field (null leaves it to the next level).
		/// </summary>
		public FieldLength? Width
		{
			get { return (FieldLength?)this.GetValue(FieldSettings.WidthProperty); }
			set { this.SetValue(FieldSettings.WidthProperty, value); }
		}

		#endregion //Width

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
