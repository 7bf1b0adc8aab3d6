using System;

namespace Infragistics.Windows.DataPresenter
{
	#region AddNewRecordLocation

	/// <summary>
	/// Where the template add record of a field layout is shown.
	/// </summary>
	public enum AddNewRecordLocation
	{
		/// <summary>Not set; the next level of settings decides (resolves to OnTopFixed).</summary>
		Default,
		/// <summary>Above the records, fixed so it does not scroll.</summary>
		OnTopFixed,
		/// <summary>Below the records.</summary>
		OnBottom
	}

	#endregion //AddNewRecordLocation

	#region AllowClipboardOperations

	/// <summary>
	/// Which clipboard operations the user may perform.
	/// </summary>
	[Flags]
	public enum AllowClipboardOperations
	{
		/// <summary>No clipboard operation is allowed.</summary>
		None = 0,
		/// <summary>Copying cells to the clipboard.</summary>
		Copy = 1,
		/// <summary>Cutting cells to the clipboard.</summary>
		Cut = 2,
		/// <summary>Pasting the clipboard into cells.</summary>
		Paste = 4,
		/// <summary>Clearing the contents of cells.</summary>
		ClearContents = 8
	}

	#endregion //AllowClipboardOperations

	#region AllowFieldFixing

	/// <summary>
	/// Whether and to which edge the user may fix a field.
	/// </summary>
	public enum AllowFieldFixing
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>The field cannot be fixed.</summary>
		No,
		/// <summary>The field can be fixed to the near edge only.</summary>
		Near,
		/// <summary>The field can be fixed to the far edge only.</summary>
		Far,
		/// <summary>The field can be fixed to either edge.</summary>
		NearOrFar
	}

	#endregion //AllowFieldFixing

	#region AllowFieldHiding

	/// <summary>
	/// Whether the user may hide a field.
	/// </summary>
	public enum AllowFieldHiding
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>The field cannot be hidden.</summary>
		Never,
		/// <summary>The field can be hidden, for example by dragging it out of the layout.</summary>
		Hide,
		/// <summary>The field can be hidden from the field chooser.</summary>
		HideFromFieldChooser
	}

	#endregion //AllowFieldHiding

	#region AllowFieldMoving

	/// <summary>
	/// Whether and where the user may move fields.
	/// </summary>
	public enum AllowFieldMoving
	{
		/// <summary>Not set; the next level of settings decides (resolves to Yes).</summary>
		Default,
		/// <summary>Fields cannot be moved.</summary>
		No,
		/// <summary>Fields can be moved anywhere.</summary>
		Yes,
		/// <summary>Fields can be moved within their logical column only.</summary>
		WithinLogicalColumn,
		/// <summary>Fields can be moved within their logical row only.</summary>
		WithinLogicalRow
	}

	#endregion //AllowFieldMoving

	#region AllowRecordFixing

	/// <summary>
	/// Whether and where the user may fix records.
	/// </summary>
	public enum AllowRecordFixing
	{
		/// <summary>Not set; the next level of settings decides (resolves to No).</summary>
		Default,
		/// <summary>Records cannot be fixed.</summary>
		No,
		/// <summary>Records can be fixed to the bottom.</summary>
		Bottom
	}

	#endregion //AllowRecordFixing

	#region AutoArrangeCells

	/// <summary>
	/// How the fields of a layout are arranged automatically.
	/// </summary>
	public enum AutoArrangeCells
	{
		/// <summary>Not set; the view decides.</summary>
		Default,
		/// <summary>Fields are laid out left to right.</summary>
		LeftToRight,
		/// <summary>Fields are laid out top to bottom.</summary>
		TopToBottom
	}

	#endregion //AutoArrangeCells

	#region AutoArrangePrimaryFieldReservation

	/// <summary>
	/// Which cells are kept for the primary field when fields are arranged automatically.
	/// </summary>
	public enum AutoArrangePrimaryFieldReservation
	{
		/// <summary>The first cell is kept for the primary field.</summary>
		ReserveFirstCell
	}

	#endregion //AutoArrangePrimaryFieldReservation

	#region AutoFitMode

	/// <summary>
	/// How the fields are sized to fill the available space.
	/// </summary>
	public enum AutoFitMode
	{
		/// <summary>Not set; resolved from the view and the fields' star widths.</summary>
		Default,
		/// <summary>Fields are always fitted.</summary>
		Always,
		/// <summary>Fields are never fitted.</summary>
		Never,
		/// <summary>Fields are fitted only when a visible field has a star extent.</summary>
		OnlyWithVisibleStarFields,
		/// <summary>Only the last field is extended to fill the space.</summary>
		ExtendLastField
	}

	#endregion //AutoFitMode

	#region AutoFitState

	/// <summary>
	/// The dimensions in which a field layout is currently fitted.
	/// </summary>
	[Flags]
	internal enum AutoFitState
	{
		/// <summary>Not fitted.</summary>
		None = 0,
		/// <summary>Fitted in width.</summary>
		Width = 0x1,
		/// <summary>Fitted in height.</summary>
		Height = 0x2,
		/// <summary>Fitted in both dimensions.</summary>
		WidthAndHeight = Width | Height
	}

	#endregion //AutoFitState

	#region AutoSizeCalculationFlags

	/// <summary>
	/// Options of an auto size calculation.
	/// </summary>
	[Flags]
	internal enum AutoSizeCalculationFlags
	{
		/// <summary>The records are measured again rather than taken from cached sizes.</summary>
		RecalculateRecords = 0x1,
		/// <summary>The template record is measured when no record is available.</summary>
		UseTemplateRecordAsFallback = 0x2
	}

	#endregion //AutoSizeCalculationFlags

	#region BindingRetentionMode

	/// <summary>
	/// How long the bindings of an unbound field's cells are kept.
	/// </summary>
	public enum BindingRetentionMode
	{
		/// <summary>Bindings are released when they are no longer needed.</summary>
		AutoRelease
	}

	#endregion //BindingRetentionMode

	#region BindingType

	/// <summary>
	/// How a field obtains its value from the data item.
	/// </summary>
	public enum BindingType
	{
		/// <summary>By the property of the data item whose name is the field's name.</summary>
		UseNameBinding,
		/// <summary>Through the field's alternate binding.</summary>
		UseAlternateBinding,
		/// <summary>Through a property path.</summary>
		PropertyPath,
		/// <summary>The field is not bound to the data item.</summary>
		Unbound
	}

	#endregion //BindingType

	#region CalculationScope

	/// <summary>
	/// Which records take part in calculations.
	/// </summary>
	public enum CalculationScope
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>All records, sorted.</summary>
		FullSortedList,
		/// <summary>Only the records that pass the filters, sorted.</summary>
		FilteredSortedList
	}

	#endregion //CalculationScope

	#region CellBindingTarget

	/// <summary>
	/// The element that a cell binding targets.
	/// </summary>
	public enum CellBindingTarget
	{
		/// <summary>The cell's editor.</summary>
		Editor
	}

	#endregion //CellBindingTarget

	#region CellClickAction

	/// <summary>
	/// What happens when the user clicks a cell.
	/// </summary>
	public enum CellClickAction
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>The cell enters edit mode if editing is allowed.</summary>
		EnterEditModeIfAllowed,
		/// <summary>The cell enters edit mode and selects its text.</summary>
		EditAndSelectText,
		/// <summary>The cell enters edit mode and places the caret where clicked.</summary>
		EditAndPositionCursorOnClick,
		/// <summary>The record is selected.</summary>
		SelectRecord
	}

	#endregion //CellClickAction

	#region CellContainerGenerationMode

	/// <summary>
	/// How the cell elements of records are created.
	/// </summary>
	public enum CellContainerGenerationMode
	{
		/// <summary>Cell elements are reused as records scroll.</summary>
		Recycle,
		/// <summary>All cell elements are created in advance.</summary>
		PreLoad
	}

	#endregion //CellContainerGenerationMode

	#region CellContentAlignment

	/// <summary>
	/// Where a field's label is placed relative to its value, and how both are aligned.
	/// </summary>
	public enum CellContentAlignment
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>Only the label is shown.</summary>
		LabelOnly,
		/// <summary>Only the value is shown.</summary>
		ValueOnly,
		/// <summary>Label above the value, both aligned left.</summary>
		LabelAboveValueAlignLeft,
		/// <summary>Label above the value, both centred.</summary>
		LabelAboveValueAlignCenter,
		/// <summary>Label above the value, both aligned right.</summary>
		LabelAboveValueAlignRight,
		/// <summary>Label above the value, both stretched.</summary>
		LabelAboveValueStretch,
		/// <summary>Label below the value, both aligned left.</summary>
		LabelBelowValueAlignLeft,
		/// <summary>Label below the value, both centred.</summary>
		LabelBelowValueAlignCenter,
		/// <summary>Label below the value, both aligned right.</summary>
		LabelBelowValueAlignRight,
		/// <summary>Label below the value, both stretched.</summary>
		LabelBelowValueStretch,
		/// <summary>Label left of the value, both aligned to the top.</summary>
		LabelLeftOfValueAlignTop,
		/// <summary>Label left of the value, both aligned to the middle.</summary>
		LabelLeftOfValueAlignMiddle,
		/// <summary>Label left of the value, both aligned to the bottom.</summary>
		LabelLeftOfValueAlignBottom,
		/// <summary>Label left of the value, both stretched.</summary>
		LabelLeftOfValueStretch,
		/// <summary>Label right of the value, both aligned to the top.</summary>
		LabelRightOfValueAlignTop,
		/// <summary>Label right of the value, both aligned to the middle.</summary>
		LabelRightOfValueAlignMiddle,
		/// <summary>Label right of the value, both aligned to the bottom.</summary>
		LabelRightOfValueAlignBottom,
		/// <summary>Label right of the value, both stretched.</summary>
		LabelRightOfValueStretch
	}

	#endregion //CellContentAlignment

	#region CellPageSpanStrategy

	/// <summary>
	/// What a report does with a cell that does not fit on the page.
	/// </summary>
	public enum CellPageSpanStrategy
	{
		/// <summary>The cell continues on the next page.</summary>
		Continue
	}

	#endregion //CellPageSpanStrategy

	#region CellPresentation

	/// <summary>
	/// How the cells of a record are presented by a view.
	/// </summary>
	public enum CellPresentation
	{
		/// <summary>As a grid row or column.</summary>
		GridView,
		/// <summary>As a card.</summary>
		CardView
	}

	#endregion //CellPresentation

	#region CellValueType

	/// <summary>
	/// Which form of a cell's value is asked for.
	/// </summary>
	public enum CellValueType
	{
		/// <summary>The value as held by the data item.</summary>
		Raw,
		/// <summary>The value converted for display.</summary>
		Converted,
		/// <summary>The value converted to the field's edit type.</summary>
		EditAsType
	}

	#endregion //CellValueType

	#region ChildRecordsDisplayOrder

	/// <summary>
	/// Whether child records are shown before or after their parent.
	/// </summary>
	public enum ChildRecordsDisplayOrder
	{
		/// <summary>Not set; the next level of settings decides (resolves to AfterParent).</summary>
		Default,
		/// <summary>Child records follow their parent.</summary>
		AfterParent,
		/// <summary>Child records precede their parent.</summary>
		BeforeParent
	}

	#endregion //ChildRecordsDisplayOrder

	#region ClipboardOperation

	/// <summary>
	/// A clipboard operation.
	/// </summary>
	public enum ClipboardOperation
	{
		/// <summary>Copy the selection.</summary>
		Copy,
		/// <summary>Cut the selection.</summary>
		Cut,
		/// <summary>Paste into the selection.</summary>
		Paste,
		/// <summary>Clear the contents of the selected cells.</summary>
		ClearContents
	}

	#endregion //ClipboardOperation

	#region CustomizationType

	/// <summary>
	/// The kinds of user customizations of a field layout; values can be combined.
	/// </summary>
	[Flags]
	public enum CustomizationType
	{
		/// <summary>No customization.</summary>
		None = 0,
		/// <summary>Field widths and heights.</summary>
		FieldExtent = 0x1,
		/// <summary>Field positions and fixed locations.</summary>
		FieldPositionsAndFixedLocations = 0x2,
		/// <summary>Field sort directions.</summary>
		FieldSortDirection = 0x4,
		/// <summary>Record filter conditions.</summary>
		FilterConditions = 0x8,
		/// <summary>Summary definitions added by the user.</summary>
		GroupBySummaryDefinitions = 0x10,
		/// <summary>Field descriptions.</summary>
		FieldDescriptions = 0x20,
		/// <summary>Filters that span several fields.</summary>
		CrossFieldRecordFilters = 0x40
	}

	#endregion //CustomizationType

	#region DataDisplayMode

	/// <summary>
	/// How a view shows hierarchical data.
	/// </summary>
	public enum DataDisplayMode
	{
		/// <summary>The view shows no child records.</summary>
		None,
		/// <summary>Child records are nested in their parents.</summary>
		Hierarchical,
		/// <summary>The hierarchy is shown in one flat list.</summary>
		FlattenedHierarchical
	}

	#endregion //DataDisplayMode

	#region DataErrorDisplayMode

	/// <summary>
	/// How data errors are shown.
	/// </summary>
	public enum DataErrorDisplayMode
	{
		/// <summary>Not set; the next level of settings decides (resolves to ErrorIcon).</summary>
		Default,
		/// <summary>An error icon is shown.</summary>
		ErrorIcon
	}

	#endregion //DataErrorDisplayMode

	#region DataErrorOperation

	/// <summary>
	/// The operation during which a data error occurred.
	/// </summary>
	public enum DataErrorOperation
	{
		/// <summary>Updating a cell's value.</summary>
		CellUpdate,
		/// <summary>Adding a record.</summary>
		RecordAdd,
		/// <summary>Deleting a record.</summary>
		RecordDelete,
		/// <summary>Committing a record's changes.</summary>
		RecordUpdate
	}

	#endregion //DataErrorOperation

	#region DataItemUpdateTrigger

	/// <summary>
	/// When an edited cell value is written to the data item.
	/// </summary>
	public enum DataItemUpdateTrigger
	{
		/// <summary>Not set; the next level of settings decides (resolves to OnLeaveCell).</summary>
		Default,
		/// <summary>When the user leaves the cell.</summary>
		OnLeaveCell
	}

	#endregion //DataItemUpdateTrigger

	#region DataRecordSizingMode

	/// <summary>
	/// How the size of data records is determined.
	/// </summary>
	public enum DataRecordSizingMode
	{
		/// <summary>Not set; the next level of settings decides (resolves to SizedToContentAndFixed).</summary>
		Default,
		/// <summary>Records are sized to their content and cannot be resized.</summary>
		SizedToContentAndFixed,
		/// <summary>Records can be resized; all records share the size.</summary>
		SizableSynchronized,
		/// <summary>Each record can be resized on its own.</summary>
		IndividuallySizable,
		/// <summary>Records are sized to the content of the visible records.</summary>
		AutoSizeVisibleRecords,
		/// <summary>Records are sized to their content as they scroll into view.</summary>
		AutoSizeScrollingRecords,
		/// <summary>Records are sized to the content of the first record in the viewport.</summary>
		AutoSizeOnFirstInViewport,
		/// <summary>Records are sized to the content of each record in the viewport.</summary>
		AutoSizeOnEachInViewport
	}

	#endregion //DataRecordSizingMode

	#region DataSourceResetBehavior

	/// <summary>
	/// What happens to the records when the data source is reset.
	/// </summary>
	public enum DataSourceResetBehavior
	{
		/// <summary>Existing records are matched to the data items again by enumerating the source.</summary>
		ReuseRecordsViaEnumerator,
		/// <summary>Existing records are discarded and new ones are created.</summary>
		DiscardExistingRecords
	}

	#endregion //DataSourceResetBehavior

	#region DropIndicatorClipBehavior

	/// <summary>
	/// How the drop indicator shown while dragging is clipped.
	/// </summary>
	public enum DropIndicatorClipBehavior
	{
		/// <summary>The default clipping.</summary>
		Default
	}

	#endregion //DropIndicatorClipBehavior

	#region EditModeBehaviorOnDataUpdate

	/// <summary>
	/// What a cell in edit mode does when its underlying value changes.
	/// </summary>
	public enum EditModeBehaviorOnDataUpdate
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>The edit value is updated with the new value.</summary>
		UpdateEditValue
	}

	#endregion //EditModeBehaviorOnDataUpdate

	#region ExcelStyleFilterSearchOperator

	/// <summary>
	/// The operator used by the search box of the excel-style filter menu.
	/// </summary>
	public enum ExcelStyleFilterSearchOperator
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>Values matching a pattern.</summary>
		Like
	}

	#endregion //ExcelStyleFilterSearchOperator

	#region ExpandableFieldRecordExpansionMode

	/// <summary>
	/// How the records of an expandable field are expanded.
	/// </summary>
	public enum ExpandableFieldRecordExpansionMode
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>The record is always expanded.</summary>
		ExpandAlways,
		/// <summary>An expansion indicator is shown if the record has siblings.</summary>
		ShowExpansionIndicatorIfSiblingsExist
	}

	#endregion //ExpandableFieldRecordExpansionMode

	#region ExpandableFieldRecordHeaderDisplayMode

	/// <summary>
	/// Whether the records of an expandable field show a header.
	/// </summary>
	public enum ExpandableFieldRecordHeaderDisplayMode
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>The header is always shown.</summary>
		AlwaysDisplayHeader,
		/// <summary>The header is never shown.</summary>
		NeverDisplayHeader
	}

	#endregion //ExpandableFieldRecordHeaderDisplayMode

	#region ExpansionIndicatorDisplayMode

	/// <summary>
	/// When a record shows its expansion indicator.
	/// </summary>
	public enum ExpansionIndicatorDisplayMode
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>Always shown.</summary>
		Always,
		/// <summary>Never shown.</summary>
		Never,
		/// <summary>Shown if the record has children, checked when it is displayed.</summary>
		CheckOnDisplay,
		/// <summary>Shown until the record is expanded and found to have no children.</summary>
		CheckOnExpand
	}

	#endregion //ExpansionIndicatorDisplayMode

	#region FieldAutoSizeOptions

	/// <summary>
	/// What is measured when a field is auto-sized; values can be combined.
	/// </summary>
	[Flags]
	public enum FieldAutoSizeOptions
	{
		/// <summary>The field is not auto-sized.</summary>
		None = 0,
		/// <summary>The field's label.</summary>
		Label = 0x1,
		/// <summary>The content of the field's cells.</summary>
		DataCells = 0x2,
		/// <summary>The label and the cells.</summary>
		All = Label | DataCells
	}

	#endregion //FieldAutoSizeOptions

	#region FieldAutoSizeScope

	/// <summary>
	/// Which records are measured when a field is auto-sized.
	/// </summary>
	public enum FieldAutoSizeScope
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>The records in view.</summary>
		RecordsInView,
		/// <summary>All records that can be viewed.</summary>
		ViewableRecords
	}

	#endregion //FieldAutoSizeScope

	#region FieldGroupByMode

	/// <summary>
	/// How records are grouped by a field's values.
	/// </summary>
	public enum FieldGroupByMode
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>By value.</summary>
		Value,
		/// <summary>By display text.</summary>
		Text,
		/// <summary>By date ranges, as in an e-mail client (today, yesterday, last week ...).</summary>
		OutlookDate
	}

	#endregion //FieldGroupByMode

	#region FieldLengthUnitType

	/// <summary>
	/// The kind of a <see cref="FieldLength"/>.
	/// </summary>
	public enum FieldLengthUnitType
	{
		/// <summary>No length was set.</summary>
		Empty,
		/// <summary>Sized to the content, as long as it lives.</summary>
		Auto,
		/// <summary>Sized to the content once, when first shown.</summary>
		InitialAuto,
		/// <summary>A length in device-independent pixels.</summary>
		Pixel,
		/// <summary>A weighted share of the available space.</summary>
		Star
	}

	#endregion //FieldLengthUnitType

	#region FieldPositionChangeReason

	/// <summary>
	/// Why a field's position changed.
	/// </summary>
	public enum FieldPositionChangeReason
	{
		/// <summary>The field was moved.</summary>
		Moved,
		/// <summary>The field was fixed.</summary>
		Fixed,
		/// <summary>The field was unfixed.</summary>
		Unfixed,
		/// <summary>The field was hidden.</summary>
		Hidden,
		/// <summary>The field was shown.</summary>
		Displayed
	}

	#endregion //FieldPositionChangeReason

	#region FieldResizingArea

	/// <summary>
	/// Which parts of a field can be used to resize it.
	/// </summary>
	public enum FieldResizingArea
	{
		/// <summary>Not set; the next level of settings decides (resolves to LabelsAndCells).</summary>
		Default,
		/// <summary>Labels and cells.</summary>
		LabelsAndCells,
		/// <summary>Labels only.</summary>
		LabelsOnly,
		/// <summary>Cells only.</summary>
		CellsOnly
	}

	#endregion //FieldResizingArea

	#region FieldSortComparisonType

	/// <summary>
	/// How a field's text values are compared when sorting or filtering.
	/// </summary>
	public enum FieldSortComparisonType
	{
		/// <summary>Not set; the next level of settings decides (resolves to CaseInsensitive).</summary>
		Default,
		/// <summary>Case is ignored.</summary>
		CaseInsensitive,
		/// <summary>Case is significant.</summary>
		CaseSensitive
	}

	#endregion //FieldSortComparisonType

	#region FilterClearButtonLocation

	/// <summary>
	/// Where the buttons that clear record filters are shown.
	/// </summary>
	public enum FilterClearButtonLocation
	{
		/// <summary>Not set; the next level of settings decides (resolves to RecordSelectorAndFilterCell).</summary>
		Default,
		/// <summary>In the filter cells.</summary>
		FilterCell,
		/// <summary>In the record selector and the filter cells.</summary>
		RecordSelectorAndFilterCell
	}

	#endregion //FilterClearButtonLocation

	#region FilterEvaluationMode

	/// <summary>
	/// Who evaluates record filters.
	/// </summary>
	public enum FilterEvaluationMode
	{
		/// <summary>Not set; the next level of settings decides (resolves to Auto).</summary>
		Default,
		/// <summary>The grid evaluates the filters.</summary>
		Auto,
		/// <summary>The collection view of the data source evaluates the filters.</summary>
		UseCollectionView
	}

	#endregion //FilterEvaluationMode

	#region FilterEvaluationTrigger

	/// <summary>
	/// When a filter is applied while the user edits a filter cell.
	/// </summary>
	public enum FilterEvaluationTrigger
	{
		/// <summary>Not set; the next level of settings decides (resolves to OnCellValueChange).</summary>
		Default,
		/// <summary>Whenever the filter cell's value changes.</summary>
		OnCellValueChange
	}

	#endregion //FilterEvaluationTrigger

	#region FilterLabelIconDropDownType

	/// <summary>
	/// The kind of drop-down opened by the filter icon of a field label.
	/// </summary>
	public enum FilterLabelIconDropDownType
	{
		/// <summary>Not set; the next level of settings decides (resolves to SingleSelect).</summary>
		Default,
		/// <summary>A list from which one entry is picked.</summary>
		SingleSelect
	}

	#endregion //FilterLabelIconDropDownType

	#region FilterOperandUIType

	/// <summary>
	/// The element used to enter a filter operand.
	/// </summary>
	public enum FilterOperandUIType
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>No operand can be entered.</summary>
		None,
		/// <summary>The operand element is shown but disabled.</summary>
		Disabled,
		/// <summary>An editable combo box.</summary>
		Combo,
		/// <summary>A drop-down list.</summary>
		DropDownList,
		/// <summary>The field's own editor.</summary>
		UseFieldEditor,
		/// <summary>An excel-style filter menu.</summary>
		ExcelStyle
	}

	#endregion //FilterOperandUIType

	#region FilterRecordLocation

	/// <summary>
	/// Where the filter record is shown.
	/// </summary>
	public enum FilterRecordLocation
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>Above the records, fixed so it does not scroll.</summary>
		OnTopFixed
	}

	#endregion //FilterRecordLocation

	#region FilterUIType

	/// <summary>
	/// How the user enters record filters.
	/// </summary>
	public enum FilterUIType
	{
		/// <summary>Not set; the next level of settings decides (resolves to FilterRecord).</summary>
		Default,
		/// <summary>Through a filter record.</summary>
		FilterRecord,
		/// <summary>Through icons in the field labels.</summary>
		LabelIcons
	}

	#endregion //FilterUIType

	#region FixedFieldLocation

	/// <summary>
	/// Where a field is fixed.
	/// </summary>
	public enum FixedFieldLocation
	{
		/// <summary>Not fixed: the field scrolls.</summary>
		Scrollable,
		/// <summary>Fixed to the near edge.</summary>
		FixedToNearEdge,
		/// <summary>Fixed to the far edge.</summary>
		FixedToFarEdge
	}

	#endregion //FixedFieldLocation

	#region FixedFieldUIType

	/// <summary>
	/// The elements through which the user fixes fields.
	/// </summary>
	public enum FixedFieldUIType
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>No element.</summary>
		None,
		/// <summary>A splitter between the fixed and the scrolling fields.</summary>
		Splitter,
		/// <summary>A button in the field labels and a splitter.</summary>
		ButtonAndSplitter
	}

	#endregion //FixedFieldUIType

	#region FixedRecordLocation

	/// <summary>
	/// Where a record is fixed.
	/// </summary>
	public enum FixedRecordLocation
	{
		/// <summary>Not fixed: the record scrolls.</summary>
		Scrollable,
		/// <summary>Fixed to the top.</summary>
		FixedToTop,
		/// <summary>Fixed to the bottom.</summary>
		FixedToBottom
	}

	#endregion //FixedRecordLocation

	#region FixedRecordLocationInternal

	/// <summary>
	/// A fixed location set on a record by the grid, overriding its own.
	/// </summary>
	internal enum FixedRecordLocationInternal
	{
		/// <summary>No override.</summary>
		Default,
		/// <summary>Fixed to the top.</summary>
		Top,
		/// <summary>Fixed to the bottom.</summary>
		Bottom
	}

	#endregion //FixedRecordLocationInternal

	#region FixedRecordSortOrder

	/// <summary>
	/// The order of fixed records.
	/// </summary>
	public enum FixedRecordSortOrder
	{
		/// <summary>Not set; the next level of settings decides (resolves to Sorted).</summary>
		Default,
		/// <summary>Fixed records follow the sort order.</summary>
		Sorted
	}

	#endregion //FixedRecordSortOrder

	#region FixedRecordUIType

	/// <summary>
	/// The element through which the user fixes records.
	/// </summary>
	public enum FixedRecordUIType
	{
		/// <summary>Not set; the next level of settings decides (resolves to Button).</summary>
		Default,
		/// <summary>A button.</summary>
		Button
	}

	#endregion //FixedRecordUIType

	#region GroupByAreaLocation

	/// <summary>
	/// Where the group-by area is shown.
	/// </summary>
	public enum GroupByAreaLocation
	{
		/// <summary>Not shown.</summary>
		None,
		/// <summary>Above the data area.</summary>
		AboveDataArea,
		/// <summary>Below the data area.</summary>
		BelowDataArea
	}

	#endregion //GroupByAreaLocation

	#region GroupByAreaMode

	/// <summary>
	/// Which field layouts the group-by area shows.
	/// </summary>
	public enum GroupByAreaMode
	{
		/// <summary>Every field layout, in full.</summary>
		MultipleFieldLayoutsFull,
		/// <summary>Only the default field layout.</summary>
		DefaultFieldLayoutOnly
	}

	#endregion //GroupByAreaMode

	#region GroupByEvaluationMode

	/// <summary>
	/// Who groups the records.
	/// </summary>
	public enum GroupByEvaluationMode
	{
		/// <summary>Not set; the next level of settings decides (resolves to Auto).</summary>
		Default,
		/// <summary>The grid groups the records.</summary>
		Auto,
		/// <summary>The collection view of the data source groups the records.</summary>
		UseCollectionView
	}

	#endregion //GroupByEvaluationMode

	#region GroupBySummaryDisplayMode

	/// <summary>
	/// How summaries are shown in group-by records.
	/// </summary>
	public enum GroupBySummaryDisplayMode
	{
		/// <summary>Not set; the next level of settings decides (resolves to Text).</summary>
		Default,
		/// <summary>As text in the group-by record's description.</summary>
		Text
	}

	#endregion //GroupBySummaryDisplayMode

	#region HeaderPlacement

	/// <summary>
	/// Where field headers are shown.
	/// </summary>
	public enum HeaderPlacement
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>Only at the top.</summary>
		OnTopOnly
	}

	#endregion //HeaderPlacement

	#region HeaderPlacementInGroupBy

	/// <summary>
	/// Where field headers are shown while records are grouped.
	/// </summary>
	public enum HeaderPlacementInGroupBy
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>With the data records of each group.</summary>
		WithDataRecords,
		/// <summary>Only at the top.</summary>
		OnTopOnly
	}

	#endregion //HeaderPlacementInGroupBy

	#region HeaderPrefixAreaDisplayMode

	/// <summary>
	/// What the area in front of the field headers shows.
	/// </summary>
	public enum HeaderPrefixAreaDisplayMode
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>Nothing.</summary>
		None,
		/// <summary>A button that opens the field chooser.</summary>
		FieldChooserButton,
		/// <summary>The filter UI while the filter record is active.</summary>
		FilterUIWhenActive,
		/// <summary>A menu.</summary>
		Menu,
		/// <summary>A menu, and the filter UI while the filter record is active.</summary>
		MenuAndFilterUIWhenActive
	}

	#endregion //HeaderPrefixAreaDisplayMode

	#region HeaderPrefixAreaMenuOptions

	/// <summary>
	/// The items of the header prefix area's menu; values can be combined.
	/// </summary>
	[Flags]
	public enum HeaderPrefixAreaMenuOptions
	{
		/// <summary>Not set; the next level of settings decides (resolves to All).</summary>
		Default = 0,
		/// <summary>An item that opens the field chooser.</summary>
		ShowFieldChooserDialog = 0x1,
		/// <summary>An item that clears the filters spanning several fields.</summary>
		ClearCrossFieldRecordFilters = 0x2,
		/// <summary>An item that opens the dialog for filters spanning several fields.</summary>
		ShowCrossFieldRecordFiltersDialog = 0x4,
		/// <summary>All items.</summary>
		All = ShowFieldChooserDialog | ClearCrossFieldRecordFilters | ShowCrossFieldRecordFiltersDialog
	}

	#endregion //HeaderPrefixAreaMenuOptions

	#region HighlightPrimaryField

	/// <summary>
	/// Whether the primary field is highlighted.
	/// </summary>
	public enum HighlightPrimaryField
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>The primary field is highlighted.</summary>
		Highlight,
		/// <summary>The primary field looks like the other fields.</summary>
		SameAsOtherFields
	}

	#endregion //HighlightPrimaryField

	#region ItemSizeType

	/// <summary>
	/// How a field size was obtained.
	/// </summary>
	public enum ItemSizeType
	{
		/// <summary>No explicit size.</summary>
		Auto,
		/// <summary>Set explicitly.</summary>
		Explicit,
		/// <summary>Kept by the field's auto-size mode.</summary>
		AutoMode,
		/// <summary>Set explicitly by an auto-size operation.</summary>
		ExplicitAutoSize,
		/// <summary>The result of an auto-size operation.</summary>
		AutoSize,
		/// <summary>Set by resizing a cell.</summary>
		Cell,
		/// <summary>A maximum size.</summary>
		MaxSize
	}

	#endregion //ItemSizeType

	#region LabelClickAction

	/// <summary>
	/// What happens when the user clicks a field label.
	/// </summary>
	public enum LabelClickAction
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>Nothing.</summary>
		Nothing,
		/// <summary>Sorts by this field only.</summary>
		SortByOneFieldOnly,
		/// <summary>Sorts by this field only, cycling through ascending, descending and unsorted.</summary>
		SortByOneFieldOnlyTriState,
		/// <summary>Sorts by several fields.</summary>
		SortByMultipleFields,
		/// <summary>Sorts by several fields, cycling through ascending, descending and unsorted.</summary>
		SortByMultipleFieldsTriState
	}

	#endregion //LabelClickAction

	#region LabelLocation

	/// <summary>
	/// Where field labels are shown.
	/// </summary>
	public enum LabelLocation
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>In a separate header.</summary>
		SeparateHeader,
		/// <summary>In the cells, beside the values.</summary>
		InCells,
		/// <summary>Not shown.</summary>
		Hidden
	}

	#endregion //LabelLocation

	#region LayoutItemSize

	/// <summary>
	/// Which size a layout item is asked for. The width members precede MinHeight, and the three
	/// height members follow the three width members in the same order, so that subtracting 3
	/// maps a height member onto its width counterpart.
	/// </summary>
	internal enum LayoutItemSize
	{
		/// <summary>The columns, counted as a width.</summary>
		Cols,
		/// <summary>The minimum width.</summary>
		MinWidth,
		/// <summary>The preferred width.</summary>
		PreferredWidth,
		/// <summary>The maximum width.</summary>
		MaxWidth,
		/// <summary>The minimum height.</summary>
		MinHeight,
		/// <summary>The preferred height.</summary>
		PreferredHeight,
		/// <summary>The maximum height.</summary>
		MaxHeight,
		/// <summary>The rows, counted as a height.</summary>
		Rows
	}

	#endregion //LayoutItemSize

	#region MergedCellEvaluationCriteria

	/// <summary>
	/// Which value of two adjacent cells is compared to decide whether they are merged.
	/// </summary>
	public enum MergedCellEvaluationCriteria
	{
		/// <summary>Not set; the next level of settings decides (resolves to EditAsType).</summary>
		Default,
		/// <summary>The cell values converted to the field's EditAsType.</summary>
		EditAsType,
		/// <summary>The raw cell values.</summary>
		RawValue,
		/// <summary>The cell values converted by the field's converter.</summary>
		Converted,
		/// <summary>The text the cells display.</summary>
		DisplayText
	}

	#endregion //MergedCellEvaluationCriteria

	#region MergedCellMode

	/// <summary>
	/// When adjacent cells with equal values are merged.
	/// </summary>
	public enum MergedCellMode
	{
		/// <summary>Not set; the next level of settings decides (resolves to Never).</summary>
		Default,
		/// <summary>Never.</summary>
		Never,
		/// <summary>Only while the field is sorted.</summary>
		OnlyWhenSorted
	}

	#endregion //MergedCellMode

	#region RecordContainerRetentionMode

	/// <summary>
	/// What happens to record elements that scroll out of view.
	/// </summary>
	public enum RecordContainerRetentionMode
	{
		/// <summary>They are kept until the panel is resized.</summary>
		RetainDeactivatedContainersUntilResize,
		/// <summary>They are kept.</summary>
		RetainDeactivatedContainers,
		/// <summary>They are kept for good.</summary>
		RetainDeactivatedContainersPermanently,
		/// <summary>They are discarded.</summary>
		DiscardDeactivatedContainers
	}

	#endregion //RecordContainerRetentionMode

	#region RecordExportStatus

	/// <summary>
	/// The export state of a data presenter.
	/// </summary>
	public enum RecordExportStatus
	{
		/// <summary>No export is running.</summary>
		NotExporting = 0,
		/// <summary>Same as NotExporting: the value that <see cref="DataPresenterBase.IsExporting"/> compares with.</summary>
		None = NotExporting,
		/// <summary>Same as NotExporting: the state in which every user operation is allowed.</summary>
		Ready = NotExporting,
		/// <summary>An export is running.</summary>
		Exporting
	}

	#endregion //RecordExportStatus

	#region RecordFilterAction

	/// <summary>
	/// What happens to records that do not pass the filters.
	/// </summary>
	public enum RecordFilterAction
	{
		/// <summary>Not set; the next level of settings decides (resolves to Hide).</summary>
		Default = 0,
		/// <summary>Same as Default: the setting is taken from the next level.</summary>
		Inherit = Default,
		/// <summary>They are hidden.</summary>
		Hide,
		/// <summary>They are disabled.</summary>
		Disable,
		/// <summary>They are shown with reduced opacity.</summary>
		ReduceOpacity,
		/// <summary>Nothing.</summary>
		DoNothing
	}

	#endregion //RecordFilterAction

	#region RecordFilterScope

	/// <summary>
	/// Which records a filter applies to.
	/// </summary>
	public enum RecordFilterScope
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>All records of the field layout.</summary>
		AllRecords,
		/// <summary>Only the sibling data records.</summary>
		SiblingDataRecords
	}

	#endregion //RecordFilterScope

	#region RecordLoadMode

	/// <summary>
	/// When records are created for the data items.
	/// </summary>
	public enum RecordLoadMode
	{
		/// <summary>When they are first needed.</summary>
		LoadOnDemand
	}

	#endregion //RecordLoadMode

	#region RecordResizingArea

	/// <summary>
	/// Which parts of a record can be used to resize it.
	/// </summary>
	public enum RecordResizingArea
	{
		/// <summary>Not set; the next level of settings decides (resolves to CellsOnly).</summary>
		Default,
		/// <summary>The cells only.</summary>
		CellsOnly,
		/// <summary>The record selectors only.</summary>
		RecordSelectorsOnly
	}

	#endregion //RecordResizingArea

	#region RecordSelectorLocation

	/// <summary>
	/// Where record selectors are shown.
	/// </summary>
	public enum RecordSelectorLocation
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>Not shown.</summary>
		None,
		/// <summary>Left of the cell area.</summary>
		LeftOfCellArea,
		/// <summary>Right of the cell area.</summary>
		RightOfCellArea,
		/// <summary>Above the cell area.</summary>
		AboveCellArea,
		/// <summary>Below the cell area.</summary>
		BelowCellArea,
		/// <summary>Aligned to the left edge.</summary>
		LeftAligned,
		/// <summary>Aligned to the right edge.</summary>
		RightAligned
	}

	#endregion //RecordSelectorLocation

	#region RecordSelectorNumberFormat

	/// <summary>
	/// How record numbers in the record selectors are formatted.
	/// </summary>
	public enum RecordSelectorNumberFormat
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Auto,
		/// <summary>The record's own number.</summary>
		RecordNumberOnly,
		/// <summary>The record's number preceded by its parent's.</summary>
		IncludeParentRecordNumber
	}

	#endregion //RecordSelectorNumberFormat

	#region RecordSelectorNumberType

	/// <summary>
	/// Which number the record selectors show.
	/// </summary>
	public enum RecordSelectorNumberType
	{
		/// <summary>Not set; the next level of settings decides.</summary>
		Default,
		/// <summary>No number.</summary>
		None,
		/// <summary>The record's position in its collection, counted from the layout's RecordSelectorNumberStart.</summary>
		RecordIndex
	}

	#endregion //RecordSelectorNumberType

	#region RecordSeparatorLocation

	/// <summary>
	/// Where separators between records are shown.
	/// </summary>
	public enum RecordSeparatorLocation
	{
		/// <summary>Between the fixed records and the others.</summary>
		FixedRecords
	}

	#endregion //RecordSeparatorLocation

	#region RecordSeparatorVisibility

	/// <summary>
	/// Whether a separator is shown after a record.
	/// </summary>
	internal enum RecordSeparatorVisibility
	{
		/// <summary>No separator.</summary>
		None
	}

	#endregion //RecordSeparatorVisibility

	#region RecordType

	/// <summary>
	/// The kind of a record.
	/// </summary>
	public enum RecordType
	{
		/// <summary>A record of a data item.</summary>
		DataRecord,
		/// <summary>A record holding the child records of an expandable field.</summary>
		ExpandableFieldRecord,
		/// <summary>A group of records with a common field value.</summary>
		GroupByField,
		/// <summary>A group of records with a common field layout.</summary>
		GroupByFieldLayout,
		/// <summary>A record showing field headers.</summary>
		HeaderRecord,
		/// <summary>A record showing summaries.</summary>
		SummaryRecord
	}

	#endregion //RecordType

	#region ScrollBehaviorOnListChange

	/// <summary>
	/// What the view does when a record is added to the list.
	/// </summary>
	public enum ScrollBehaviorOnListChange
	{
		/// <summary>Nothing.</summary>
		Default,
		/// <summary>The added record is scrolled into view.</summary>
		AutoScroll,
		/// <summary>The records in view stay in view.</summary>
		PreserveRecordsInView
	}

	#endregion //ScrollBehaviorOnListChange

	#region SelectedDataItemsScope

	/// <summary>
	/// Which selected items the selected data items reflect.
	/// </summary>
	public enum SelectedDataItemsScope
	{
		/// <summary>None.</summary>
		None,
		/// <summary>Selected records.</summary>
		Records,
		/// <summary>Selected records, or the records of the selected cells.</summary>
		RecordsOrCells
	}

	#endregion //SelectedDataItemsScope

	#region SelectionDepthMode

	/// <summary>
	/// Which descendant records are selected with a record in a tree.
	/// </summary>
	public enum SelectionDepthMode
	{
		/// <summary>The record only.</summary>
		Single,
		/// <summary>The record and its visible descendants.</summary>
		VisibleOnly,
		/// <summary>The record and all its descendants.</summary>
		All
	}

	#endregion //SelectionDepthMode

	#region SortEvaluationMode

	/// <summary>
	/// Who sorts the records.
	/// </summary>
	public enum SortEvaluationMode
	{
		/// <summary>Not set; the next level of settings decides (resolves to Auto).</summary>
		Default = 0,
		/// <summary>The grid sorts the records.</summary>
		Auto,
		/// <summary>The collection view of the data source sorts the records.</summary>
		UseCollectionView,
		/// <summary>Same as UseCollectionView.</summary>
		CollectionView = UseCollectionView
	}

	#endregion //SortEvaluationMode

	#region States

	/// <summary>
	/// The state flags of the presenter that decide which commands can run (see <see cref="DataPresenterCommands"/>).
	/// </summary>
	[Flags]
	public enum States : long
	{
		/// <summary>Items are selected.</summary>
		ItemsSelected = 0x1L,
		/// <summary>Data records are selected.</summary>
		DataRecordsSelected = 0x2L,
		/// <summary>Cells are selected.</summary>
		CellsSelected = 0x4L,
		/// <summary>The presenter has records.</summary>
		Records = 0x8L,
		/// <summary>A record is active.</summary>
		Record = 0x10L,
		/// <summary>The active record is the first one displayed.</summary>
		RecordFirstDisplayed = 0x20L,
		/// <summary>The active record is the last one displayed.</summary>
		RecordLastDisplayed = 0x40L,
		/// <summary>The active record is the first one overall.</summary>
		RecordFirstOverall = 0x80L,
		/// <summary>The active record is the last one overall.</summary>
		RecordLastOverall = 0x100L,
		/// <summary>The active record can be expanded.</summary>
		RecordExpandable = 0x200L,
		/// <summary>The active record is expanded.</summary>
		RecordExpanded = 0x400L,
		/// <summary>The active record has changes not yet committed.</summary>
		RecordHasPendingChanges = 0x800L,
		/// <summary>The active record is a group-by record.</summary>
		GroupByRecord = 0x1000L,
		/// <summary>The active record is an expandable field record.</summary>
		ExpandableFieldRecord = 0x2000L,
		/// <summary>The active record is a filter record.</summary>
		FilterRecord = 0x4000L,
		/// <summary>The active filter record has active filters.</summary>
		FilterRecordHasActiveFilters = 0x8000L,
		/// <summary>A cell is active.</summary>
		Cell = 0x100000L,
		/// <summary>The active cell is the first in its record.</summary>
		CellFirstInRecord = 0x10000L,
		/// <summary>The active cell is the last in its record.</summary>
		CellLastInRecord = 0x20000L,
		/// <summary>The active cell is the first one displayed.</summary>
		CellFirstDisplayed = 0x40000L,
		/// <summary>The active cell is the last one displayed.</summary>
		CellLastDisplayed = 0x80000L,
		/// <summary>The active cell is the first one overall.</summary>
		CellFirstOverall = 0x200000L,
		/// <summary>The active cell is the last one overall.</summary>
		CellLastOverall = 0x400000L,
		/// <summary>The active cell is a filter cell.</summary>
		FilterCell = 0x800000L,
		/// <summary>The active filter cell has active filters.</summary>
		FilterCellHasActiveFilters = 0x1000000L,
		/// <summary>The active cell is in edit mode.</summary>
		IsInEditMode = 0x100000000L,
		/// <summary>The editor of the active cell uses the arrow keys itself.</summary>
		EditorAcceptsArrowKeys = 0x2000000L,
		/// <summary>The presenter is exporting.</summary>
		IsExporting = 0x4000000L,
		/// <summary>An export is being initialized.</summary>
		IsExportingInitializing = 0x8000000L,
		/// <summary>The view can flip its orientation.</summary>
		CanFlipOrientation = 0x10000000L,
		/// <summary>Navigation follows a vertical grid view.</summary>
		NavigationLayoutStyleGridViewVertical = 0x20000000L,
		/// <summary>Navigation follows a horizontal grid view.</summary>
		NavigationLayoutStyleGridViewHorizontal = 0x40000000L,
		/// <summary>Navigation follows a vertical card view.</summary>
		NavigationLayoutStyleCardViewVertical = 0x80000000L,
		/// <summary>Navigation follows a horizontal card view.</summary>
		NavigationLayoutStyleCardViewHorizontal = 0x200000000L
	}

	#endregion //States

	#region SummaryEvaluationMode

	/// <summary>
	/// Who calculates the summaries.
	/// </summary>
	public enum SummaryEvaluationMode
	{
		/// <summary>Not set; the next level of settings decides (resolves to Auto).</summary>
		Default,
		/// <summary>The grid calculates the summaries.</summary>
		Auto
	}

	#endregion //SummaryEvaluationMode

	#region SummaryUIType

	/// <summary>
	/// How the user picks the summaries of a field.
	/// </summary>
	public enum SummaryUIType
	{
		/// <summary>Not set; the next level of settings decides (resolves to MultiSelectForNumericsOnly).</summary>
		Default,
		/// <summary>One summary, for numeric fields only.</summary>
		SingleSelectForNumericsOnly,
		/// <summary>Several summaries, for numeric fields only.</summary>
		MultiSelectForNumericsOnly
	}

	#endregion //SummaryUIType

	#region SupportDataErrorInfo

	/// <summary>
	/// Whether the errors that data items report are shown for records and cells.
	/// </summary>
	public enum SupportDataErrorInfo
	{
		/// <summary>Not set; the next level of settings decides (resolves to None).</summary>
		Default,
		/// <summary>Not shown.</summary>
		None,
		/// <summary>For records only.</summary>
		RecordsOnly,
		/// <summary>For cells only.</summary>
		CellsOnly,
		/// <summary>For records and cells.</summary>
		RecordsAndCells
	}

	#endregion //SupportDataErrorInfo

	#region TreeViewFilterResultsDisplayMode

	/// <summary>
	/// How a tree shows the records that pass the filters.
	/// </summary>
	public enum TreeViewFilterResultsDisplayMode
	{
		/// <summary>With their ancestors.</summary>
		ShowWithAncestors
	}

	#endregion //TreeViewFilterResultsDisplayMode

	#region UIOperation

	/// <summary>
	/// A user operation that the grid may disallow, for example while it exports.
	/// </summary>
	public enum UIOperation
	{
		/// <summary>Editing a cell.</summary>
		Edit,
		/// <summary>Copying.</summary>
		Copy,
		/// <summary>Copying with the field headers.</summary>
		CopyWithHeaders,
		/// <summary>Pasting.</summary>
		Paste,
		/// <summary>Clearing cell contents.</summary>
		ClearCellContents,
		/// <summary>Undoing.</summary>
		Undo,
		/// <summary>Deleting records.</summary>
		DeleteRecord,
		/// <summary>Expanding or collapsing records.</summary>
		RecordExpandCollapse,
		/// <summary>Filtering records.</summary>
		RecordFiltering,
		/// <summary>Fixing records.</summary>
		RecordFixing,
		/// <summary>Resizing records.</summary>
		RecordResizing,
		/// <summary>Auto-sizing fields.</summary>
		FieldAutoSizing,
		/// <summary>Fixing fields.</summary>
		FieldFixing,
		/// <summary>Grouping by fields.</summary>
		FieldGrouping,
		/// <summary>Moving fields.</summary>
		FieldMoving,
		/// <summary>Resizing fields.</summary>
		FieldResizing,
		/// <summary>Sorting by fields.</summary>
		FieldSorting,
		/// <summary>Changing field summaries.</summary>
		FieldSummaries,
		/// <summary>Hiding or showing fields.</summary>
		FieldVisibility
	}

	#endregion //UIOperation

	#region UpdateMode

	/// <summary>
	/// When edits are committed to the data source.
	/// </summary>
	public enum UpdateMode
	{
		/// <summary>Not set; on losing focus the active record is committed as with OnCellChangeOrLostFocus.</summary>
		Default,
		/// <summary>When the active cell changes or the grid loses focus.</summary>
		OnCellChangeOrLostFocus,
		/// <summary>When the active record changes or the grid loses focus.</summary>
		OnRecordChangeOrLostFocus,
		/// <summary>Only when the record's Update method is called.</summary>
		OnUpdate
	}

	#endregion //UpdateMode
}
