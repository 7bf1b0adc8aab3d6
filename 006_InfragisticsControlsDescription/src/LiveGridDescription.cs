/*
 * Holds a grid description as a flat set of settings: nested description objects, string modes and
 * colors, numeric sizes, flags, key arrays and a group of ...Ref strings. Nearly every property
 * setter writes its private field and then calls MarkDirty with the C# property name, so the
 * Description base is told which settings were assigned. The [NativeProperty] font auto-properties
 * skip that call. Most properties carry a ClientName attribute with a camelCase name. No setter
 * validates its input or compares it with the old value, and every getter except Type returns the
 * stored value as is.
 */
using System;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Description
{
    /// <summary>
    /// A new instance holds null in every reference-typed setting, 0 in every int and double, and
    /// false in every bool. No MarkDirty call happens until a setter runs, because no field has an
    /// initializer.
    /// </summary>
    [DontHideAttribute]
    [DontObfuscateAttribute]
    public class LiveGridDescription : Description
	{
		/// <summary>
		/// Stores the caller's array reference itself, not a copy. Replacing or changing elements
		/// of that array later does not run this setter, so MarkDirty("Columns") is only called
		/// when a whole array is assigned.
		/// </summary>
		ColumnDescription[] _columns;
		/// <summary>
		/// Columns, Width, Height and Background carry no ClientName attribute, unlike the settings
		/// from ColumnResizingMode onward. Any name mapping keyed on that attribute does not cover
		/// these four.
		/// </summary>
		public ColumnDescription[] Columns
		{
			get
			{
				return _columns;
			}
			set
			{
				// The field is written before MarkDirty runs, so any code reached from MarkDirty
				// that reads Columns already sees the new array. Every setter in this class keeps
				// that same order.
				_columns = value;
				// The key is a string literal equal to the property name. Renaming the property
				// without editing this literal would leave the two out of step, and the same holds
				// for every setter below.
				MarkDirty("Columns");
			}
			}
		/// <summary>
		/// Width is kept as text rather than a number. Nothing here parses it, so null, an empty
		/// string or any other text is stored unchanged.
		/// </summary>
		string _width;
		public string Width
		{
			get
			{
				return _width;
			}
			set
			{
				_width = value;
				MarkDirty("Width");
			}
			}
		string _height;
		public string Height
		{
			get
			{
				return _height;
			}
			set
			{
				_height = value;
				MarkDirty("Height");
			}
			}
		/// <summary>
		/// Background follows the same pattern: the raw string is stored and
		/// MarkDirty("Background") is called, with no check on the content.
		/// </summary>
		string _background;
		public string Background
		{
			get
			{
				return _background;
			}
			set
			{
				_background = value;
				MarkDirty("Background");
			}
			}
		/// <summary>
		/// Type has no field, no setter and no MarkDirty call. It always returns the constant
		/// "LiveGrid" for this class, and a subclass can override it to report a different value.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "LiveGrid";
			}
		}
		/// <summary>
		/// The constructor does nothing, so every setting starts at its type's default until
		/// assigned.
		/// </summary>
		public LiveGridDescription()
		{
		}
		/// <summary>
		/// Worked case: assigning ColumnResizingMode = "x" stores "x" in _columnResizingMode and
		/// calls MarkDirty("ColumnResizingMode"). The key is the PascalCase property name, not the
		/// ClientName value "columnResizingMode".
		/// </summary>
		string _columnResizingMode;
		[ClientName("columnResizingMode")]
		public string ColumnResizingMode
		{
			get
			{
				return _columnResizingMode;
			}
			set
			{
				// The mode is a plain string, not an enum. A value outside whatever set the
				// consumer accepts is still stored as given.
				_columnResizingMode = value;
				MarkDirty("ColumnResizingMode");
			}
			}
		string _columnMovingMode;
		[ClientName("columnMovingMode")]
		public string ColumnMovingMode
		{
			get
			{
				return _columnMovingMode;
			}
			set
			{
				_columnMovingMode = value;
				MarkDirty("ColumnMovingMode");
			}
			}
        /// <summary>
        /// Nested description objects such as this one are stored by reference. Later changes made
        /// through the held object do not pass through this setter, so MarkDirty("SectionHeader")
        /// is only called when a new object, or null, is assigned.
        /// </summary>
        SectionHeaderDescription _sectionHeader;
		[ClientName("sectionHeader")]
		public SectionHeaderDescription SectionHeader
		{
			get
			{
				return _sectionHeader;
			}
			set
			{
				_sectionHeader = value;
				MarkDirty("SectionHeader");
			}
			}
		SummaryRowRootDescription _summaryRowRoot;
		[ClientName("summaryRowRoot")]
		public SummaryRowRootDescription SummaryRowRoot
		{
			get
			{
				return _summaryRowRoot;
			}
			set
			{
				_summaryRowRoot = value;
				MarkDirty("SummaryRowRoot");
			}
			}
        /// <summary>
        /// Same reference rule as SectionHeader: only assigning the property itself calls
        /// MarkDirty("SummaryRowSection").
        /// </summary>
        SummaryRowSectionDescription _summaryRowSection;
		[ClientName("summaryRowSection")]
		public SummaryRowSectionDescription SummaryRowSection
		{
			get
			{
				return _summaryRowSection;
			}
			set
			{
				_summaryRowSection = value;
				MarkDirty("SummaryRowSection");
			}
			}
		RowSeparatorDescription _rowSeparator;
		[ClientName("rowSeparator")]
		public RowSeparatorDescription RowSeparator
		{
			get
			{
				return _rowSeparator;
			}
			set
			{
				_rowSeparator = value;
				MarkDirty("RowSeparator");
			}
			}
        /// <summary>
        /// HeaderSeparator is stored independently of IsHeaderSeparatorVisible,
        /// HeaderSeparatorWidth and HeaderSeparatorBackground. Nothing in this class keeps those
        /// settings consistent with each other.
        /// </summary>
        HeaderSeparatorDescription _headerSeparator;
		[ClientName("headerSeparator")]
		public HeaderSeparatorDescription HeaderSeparator
		{
			get
			{
				return _headerSeparator;
			}
			set
			{
				_headerSeparator = value;
				MarkDirty("HeaderSeparator");
			}
			}
		ColumnResizingSeparatorDescription _columnResizingSeparator;
		[ClientName("columnResizingSeparator")]
		public ColumnResizingSeparatorDescription ColumnResizingSeparator
		{
			get
			{
				return _columnResizingSeparator;
			}
			set
			{
				_columnResizingSeparator = value;
				MarkDirty("ColumnResizingSeparator");
			}
			}
		ColumnMovingSeparatorDescription _columnMovingSeparator;
		[ClientName("columnMovingSeparator")]
		public ColumnMovingSeparatorDescription ColumnMovingSeparator
		{
			get
			{
				return _columnMovingSeparator;
			}
			set
			{
				_columnMovingSeparator = value;
				MarkDirty("ColumnMovingSeparator");
			}
			}
		/// <summary>
		/// PinnedAreaSeparator and PinnedAreaSeparatorWidth are separate fields. Setting one
		/// neither reads nor changes the other.
		/// </summary>
		PinnedAreaSeparatorDescription _pinnedAreaSeparator;
		[ClientName("pinnedAreaSeparator")]
		public PinnedAreaSeparatorDescription PinnedAreaSeparator
		{
			get
			{
				return _pinnedAreaSeparator;
			}
			set
			{
				_pinnedAreaSeparator = value;
				MarkDirty("PinnedAreaSeparator");
			}
			}
        /// <summary>
        /// This is a string array held by reference. Null and an empty array are both accepted and
        /// stored as given, so the two stay distinguishable to a reader of the property.
        /// </summary>
        string[] _dataSourceDesiredProperties;
		[ClientName("dataSourceDesiredProperties")]
		public string[] DataSourceDesiredProperties
		{
			get
			{
				return _dataSourceDesiredProperties;
			}
			set
			{
				_dataSourceDesiredProperties = value;
				MarkDirty("DataSourceDesiredProperties");
			}
			}
		/// <summary>
		/// RowHeight accepts any int, including 0 and negative values. Before it is assigned, the
		/// getter returns 0 and no MarkDirty("RowHeight") call has occurred.
		/// </summary>
		int _rowHeight;
		[ClientName("rowHeight")]
		public int RowHeight
		{
			get
			{
				return _rowHeight;
			}
			set
			{
				_rowHeight = value;
				MarkDirty("RowHeight");
			}
			}
		/// <summary>
		/// DefaultColumnMinWidth is a double stored without clamping. NaN, infinities and negative
		/// values pass through unchanged.
		/// </summary>
		double _defaultColumnMinWidth;
		[ClientName("defaultColumnMinWidth")]
		public double DefaultColumnMinWidth
		{
			get
			{
				return _defaultColumnMinWidth;
			}
			set
			{
				_defaultColumnMinWidth = value;
				MarkDirty("DefaultColumnMinWidth");
			}
			}
		/// <summary>
		/// HeaderHeight has the same int rules as RowHeight: no range check, and it defaults to 0
		/// until set.
		/// </summary>
		int _headerHeight;
		[ClientName("headerHeight")]
		public int HeaderHeight
		{
			get
			{
				return _headerHeight;
			}
			set
			{
				_headerHeight = value;
				MarkDirty("HeaderHeight");
			}
			}
		/// <summary>
		/// DataSourceRef is stored as text only. Nothing in this class resolves it to an object or
		/// checks that it is non-empty.
		/// </summary>
		string _dataSourceRef;
		[ClientName("dataSourceRef")]
		public string DataSourceRef
		{
			get
			{
				return _dataSourceRef;
			}
			set
			{
				_dataSourceRef = value;
				MarkDirty("DataSourceRef");
			}
			}
		string _headerClickAction;
		[ClientName("headerClickAction")]
		public string HeaderClickAction
		{
			get
			{
				return _headerClickAction;
			}
			set
			{
				_headerClickAction = value;
				MarkDirty("HeaderClickAction");
			}
			}
		/// <summary>
		/// Assigning false still calls MarkDirty("AutoGenerateColumns"). An explicit false is
		/// therefore reported even though it equals the default that an untouched instance also
		/// returns.
		/// </summary>
		bool _autoGenerateColumns;
		[ClientName("autoGenerateColumns")]
		public bool AutoGenerateColumns
		{
			get
			{
				return _autoGenerateColumns;
			}
			set
			{
				_autoGenerateColumns = value;
				MarkDirty("AutoGenerateColumns");
			}
			}
		/// <summary>
		/// RowSeparatorHeight is an int held apart from the RowSeparator object and from the
		/// RowSeparator...Background strings. None of them updates the others.
		/// </summary>
		int _rowSeparatorHeight;
		[ClientName("rowSeparatorHeight")]
		public int RowSeparatorHeight
		{
			get
			{
				return _rowSeparatorHeight;
			}
			set
			{
				_rowSeparatorHeight = value;
				MarkDirty("RowSeparatorHeight");
			}
			}
		/// <summary>
		/// Same bool rule as AutoGenerateColumns: setting the default value false still calls
		/// MarkDirty.
		/// </summary>
		bool _isPlaceholderRenderingEnabled;
		[ClientName("isPlaceholderRenderingEnabled")]
		public bool IsPlaceholderRenderingEnabled
		{
			get
			{
				return _isPlaceholderRenderingEnabled;
			}
			set
			{
				_isPlaceholderRenderingEnabled = value;
				MarkDirty("IsPlaceholderRenderingEnabled");
			}
			}
		/// <summary>
		/// Each animation mode is its own string field, marked dirty under its own key. None of
		/// them is read from or written into AnimationSettings.
		/// </summary>
		string _columnAddingAnimationMode;
		[ClientName("columnAddingAnimationMode")]
		public string ColumnAddingAnimationMode
		{
			get
			{
				return _columnAddingAnimationMode;
			}
			set
			{
				_columnAddingAnimationMode = value;
				MarkDirty("ColumnAddingAnimationMode");
			}
			}
		string _columnPropertyUpdatingAnimationMode;
		[ClientName("columnPropertyUpdatingAnimationMode")]
		public string ColumnPropertyUpdatingAnimationMode
		{
			get
			{
				return _columnPropertyUpdatingAnimationMode;
			}
			set
			{
				_columnPropertyUpdatingAnimationMode = value;
				MarkDirty("ColumnPropertyUpdatingAnimationMode");
			}
			}
		string _cellDataLoadedAnimationMode;
		[ClientName("cellDataLoadedAnimationMode")]
		public string CellDataLoadedAnimationMode
		{
			get
			{
				return _cellDataLoadedAnimationMode;
			}
			set
			{
				_cellDataLoadedAnimationMode = value;
				MarkDirty("CellDataLoadedAnimationMode");
			}
			}
		string _rowSelectionAnimationMode;
		[ClientName("rowSelectionAnimationMode")]
		public string RowSelectionAnimationMode
		{
			get
			{
				return _rowSelectionAnimationMode;
			}
			set
			{
				_rowSelectionAnimationMode = value;
				MarkDirty("RowSelectionAnimationMode");
			}
			}
		string _cellSelectionAnimationMode;
		[ClientName("cellSelectionAnimationMode")]
		public string CellSelectionAnimationMode
		{
			get
			{
				return _cellSelectionAnimationMode;
			}
			set
			{
				_cellSelectionAnimationMode = value;
				MarkDirty("CellSelectionAnimationMode");
			}
			}
		/// <summary>
		/// AnimationSettings is a nested object held by reference. Assigning it does not clear or
		/// change any of the separate ...AnimationMode strings around it.
		/// </summary>
		GridAnimationSettingsDescription _animationSettings;
		[ClientName("animationSettings")]
		public GridAnimationSettingsDescription AnimationSettings
		{
			get
			{
				return _animationSettings;
			}
			set
			{
				_animationSettings = value;
				MarkDirty("AnimationSettings");
			}
			}
		string _columnResizingAnimationMode;
		[ClientName("columnResizingAnimationMode")]
		public string ColumnResizingAnimationMode
		{
			get
			{
				return _columnResizingAnimationMode;
			}
			set
			{
				_columnResizingAnimationMode = value;
				MarkDirty("ColumnResizingAnimationMode");
			}
			}
		string _columnShowingAnimationMode;
		[ClientName("columnShowingAnimationMode")]
		public string ColumnShowingAnimationMode
		{
			get
			{
				return _columnShowingAnimationMode;
			}
			set
			{
				_columnShowingAnimationMode = value;
				MarkDirty("ColumnShowingAnimationMode");
			}
			}
		string _columnMovingAnimationMode;
		[ClientName("columnMovingAnimationMode")]
		public string ColumnMovingAnimationMode
		{
			get
			{
				return _columnMovingAnimationMode;
			}
			set
			{
				_columnMovingAnimationMode = value;
				MarkDirty("ColumnMovingAnimationMode");
			}
			}
		string _columnHidingAnimationMode;
		[ClientName("columnHidingAnimationMode")]
		public string ColumnHidingAnimationMode
		{
			get
			{
				return _columnHidingAnimationMode;
			}
			set
			{
				_columnHidingAnimationMode = value;
				MarkDirty("ColumnHidingAnimationMode");
			}
			}
		string _columnExchangingAnimationMode;
		[ClientName("columnExchangingAnimationMode")]
		public string ColumnExchangingAnimationMode
		{
			get
			{
				return _columnExchangingAnimationMode;
			}
			set
			{
				_columnExchangingAnimationMode = value;
				MarkDirty("ColumnExchangingAnimationMode");
			}
			}
		/// <summary>
		/// SelectionMode, ActivationMode and SelectionBehavior are three independent strings. No
		/// combination of them is checked here.
		/// </summary>
		string _selectionMode;
		[ClientName("selectionMode")]
		public string SelectionMode
		{
			get
			{
				return _selectionMode;
			}
			set
			{
				_selectionMode = value;
				MarkDirty("SelectionMode");
			}
			}
		string _activationMode;
		[ClientName("activationMode")]
		public string ActivationMode
		{
			get
			{
				return _activationMode;
			}
			set
			{
				_activationMode = value;
				MarkDirty("ActivationMode");
			}
			}
		string _selectionBehavior;
		[ClientName("selectionBehavior")]
		public string SelectionBehavior
		{
			get
			{
				return _selectionBehavior;
			}
			set
			{
				_selectionBehavior = value;
				MarkDirty("SelectionBehavior");
			}
			}
		/// <summary>
		/// Like the other flags, IsFilterUIEnabled defaults to false and records every assignment,
		/// including false.
		/// </summary>
		bool _isFilterUIEnabled;
		[ClientName("isFilterUIEnabled")]
		public bool IsFilterUIEnabled
		{
			get
			{
				return _isFilterUIEnabled;
			}
			set
			{
				_isFilterUIEnabled = value;
				MarkDirty("IsFilterUIEnabled");
			}
			}
		bool _isGroupRowSticky;
		[ClientName("isGroupRowSticky")]
		public bool IsGroupRowSticky
		{
			get
			{
				return _isGroupRowSticky;
			}
			set
			{
				_isGroupRowSticky = value;
				MarkDirty("IsGroupRowSticky");
			}
			}
		bool _isHeaderSeparatorVisible;
		[ClientName("isHeaderSeparatorVisible")]
		public bool IsHeaderSeparatorVisible
		{
			get
			{
				return _isHeaderSeparatorVisible;
			}
			set
			{
				_isHeaderSeparatorVisible = value;
				MarkDirty("IsHeaderSeparatorVisible");
			}
			}
		/// <summary>
		/// Color settings such as this one are plain strings. Nothing here parses or normalizes
		/// them, so an unusable color text is kept as is.
		/// </summary>
		string _cellSelectedBackground;
		[ClientName("cellSelectedBackground")]
		public string CellSelectedBackground
		{
			get
			{
				return _cellSelectedBackground;
			}
			set
			{
				_cellSelectedBackground = value;
				MarkDirty("CellSelectedBackground");
			}
			}
		string _sectionHeaderSelectedBackground;
		[ClientName("sectionHeaderSelectedBackground")]
		public string SectionHeaderSelectedBackground
		{
			get
			{
				return _sectionHeaderSelectedBackground;
			}
			set
			{
				_sectionHeaderSelectedBackground = value;
				MarkDirty("SectionHeaderSelectedBackground");
			}
			}
		string _summaryRootBackground;
		[ClientName("summaryRootBackground")]
		public string SummaryRootBackground
		{
			get
			{
				return _summaryRootBackground;
			}
			set
			{
				_summaryRootBackground = value;
				MarkDirty("SummaryRootBackground");
			}
			}
		string _summarySectionBackground;
		[ClientName("summarySectionBackground")]
		public string SummarySectionBackground
		{
			get
			{
				return _summarySectionBackground;
			}
			set
			{
				_summarySectionBackground = value;
				MarkDirty("SummarySectionBackground");
			}
			}
		/// <summary>
		/// Opacity is stored without limits. A value of 1.5 or -1 is kept exactly as assigned, and
		/// an unset instance reports 0.
		/// </summary>
		double _pinnedRowOpacity;
		[ClientName("pinnedRowOpacity")]
		public double PinnedRowOpacity
		{
			get
			{
				return _pinnedRowOpacity;
			}
			set
			{
				_pinnedRowOpacity = value;
				MarkDirty("PinnedRowOpacity");
			}
			}
		string _stickyRowBackground;
		[ClientName("stickyRowBackground")]
		public string StickyRowBackground
		{
			get
			{
				return _stickyRowBackground;
			}
			set
			{
				_stickyRowBackground = value;
				MarkDirty("StickyRowBackground");
			}
			}
		string _pinnedRowBackground;
		[ClientName("pinnedRowBackground")]
		public string PinnedRowBackground
		{
			get
			{
				return _pinnedRowBackground;
			}
			set
			{
				_pinnedRowBackground = value;
				MarkDirty("PinnedRowBackground");
			}
			}
		string _lastStickyRowBackground;
		[ClientName("lastStickyRowBackground")]
		public string LastStickyRowBackground
		{
			get
			{
				return _lastStickyRowBackground;
			}
			set
			{
				_lastStickyRowBackground = value;
				MarkDirty("LastStickyRowBackground");
			}
			}
		/// <summary>
		/// ActiveCell holds a GridCellPositionDescription reference. Changing that object's
		/// contents afterwards does not call MarkDirty("ActiveCell").
		/// </summary>
		GridCellPositionDescription _activeCell;
		[ClientName("activeCell")]
		public GridCellPositionDescription ActiveCell
		{
			get
			{
				return _activeCell;
			}
			set
			{
				_activeCell = value;
				MarkDirty("ActiveCell");
			}
			}
		string _cellBackground;
		[ClientName("cellBackground")]
		public string CellBackground
		{
			get
			{
				return _cellBackground;
			}
			set
			{
				_cellBackground = value;
				MarkDirty("CellBackground");
			}
			}
		/// <summary>
		/// CellTextColor goes through a setter with MarkDirty, whereas the cell font settings just
		/// below are auto-properties without one.
		/// </summary>
		string _cellTextColor;
		[ClientName("cellTextColor")]
		public string CellTextColor
		{
			get
			{
				return _cellTextColor;
			}
			set
			{
				_cellTextColor = value;
				MarkDirty("CellTextColor");
			}
			}
		string _headerSortIndicatorColor;
		[ClientName("headerSortIndicatorColor")]
		public string HeaderSortIndicatorColor
		{
			get
			{
				return _headerSortIndicatorColor;
			}
			set
			{
				_headerSortIndicatorColor = value;
				MarkDirty("HeaderSortIndicatorColor");
			}
			}
		string _headerSortIndicatorStyle;
		[ClientName("headerSortIndicatorStyle")]
		public string HeaderSortIndicatorStyle
		{
			get
			{
				return _headerSortIndicatorStyle;
			}
			set
			{
				_headerSortIndicatorStyle = value;
				MarkDirty("HeaderSortIndicatorStyle");
			}
			}
        /// <summary>
        /// This and the other [NativeProperty] font properties are auto-properties. Assigning them
        /// stores the value but makes no MarkDirty call, unlike the field-backed properties around
        /// them.
        /// </summary>
        [NativeProperty]
        [ClientName("cellFontFamily")]
        public string CellFontFamily { get; set; }
        /// <summary>
        /// CellFontSize is a double that defaults to 0. Because no MarkDirty call happens, an
        /// explicit 0 and an unset value look the same here.
        /// </summary>
        [NativeProperty]
        [ClientName("cellFontSize")]
        public double CellFontSize { get; set; }
        [NativeProperty]
        [ClientName("cellFontStyle")]
        public string CellFontStyle { get; set; }
        [NativeProperty]
        [ClientName("cellFontWeight")]
        public string CellFontWeight { get; set; }
        string _sectionHeaderBackground;
		[ClientName("sectionHeaderBackground")]
		public string SectionHeaderBackground
		{
			get
			{
				return _sectionHeaderBackground;
			}
			set
			{
				_sectionHeaderBackground = value;
				MarkDirty("SectionHeaderBackground");
			}
			}
		string _sectionHeaderTextColor;
		[ClientName("sectionHeaderTextColor")]
		public string SectionHeaderTextColor
		{
			get
			{
				return _sectionHeaderTextColor;
			}
			set
			{
				_sectionHeaderTextColor = value;
				MarkDirty("SectionHeaderTextColor");
			}
			}
        /// <summary>
        /// The section header font group repeats the cell font pattern: four auto-properties marked
        /// [NativeProperty], none of which calls MarkDirty.
        /// </summary>
        [NativeProperty]
        [ClientName("sectionHeaderFontFamily")]
        public string SectionHeaderFontFamily { get; set; }
        [NativeProperty]
        [ClientName("sectionHeaderFontSize")]
        public double SectionHeaderFontSize { get; set; }
        [NativeProperty]
        [ClientName("sectionHeaderFontStyle")]
        public string SectionHeaderFontStyle { get; set; }
        [NativeProperty]
        [ClientName("sectionHeaderFontWeight")]
        public string SectionHeaderFontWeight { get; set; }
        /// <summary>
        /// The summary text colors are split into four strings: root, section, root name and
        /// section name. Each has its own field and MarkDirty key.
        /// </summary>
        string _summaryRootTextColor;
		[ClientName("summaryRootTextColor")]
		public string SummaryRootTextColor
		{
			get
			{
				return _summaryRootTextColor;
			}
			set
			{
				_summaryRootTextColor = value;
				MarkDirty("SummaryRootTextColor");
			}
			}
		string _summarySectionTextColor;
		[ClientName("summarySectionTextColor")]
		public string SummarySectionTextColor
		{
			get
			{
				return _summarySectionTextColor;
			}
			set
			{
				_summarySectionTextColor = value;
				MarkDirty("SummarySectionTextColor");
			}
			}
		string _summaryRootNameTextColor;
		[ClientName("summaryRootNameTextColor")]
		public string SummaryRootNameTextColor
		{
			get
			{
				return _summaryRootNameTextColor;
			}
			set
			{
				_summaryRootNameTextColor = value;
				MarkDirty("SummaryRootNameTextColor");
			}
			}
		string _summarySectionNameTextColor;
		[ClientName("summarySectionNameTextColor")]
		public string SummarySectionNameTextColor
		{
			get
			{
				return _summarySectionNameTextColor;
			}
			set
			{
				_summarySectionNameTextColor = value;
				MarkDirty("SummarySectionNameTextColor");
			}
			}
		string _summaryRootSelectedBackground;
		[ClientName("summaryRootSelectedBackground")]
		public string SummaryRootSelectedBackground
		{
			get
			{
				return _summaryRootSelectedBackground;
			}
			set
			{
				_summaryRootSelectedBackground = value;
				MarkDirty("SummaryRootSelectedBackground");
			}
			}
		string _summarySectionSelectedBackground;
		[ClientName("summarySectionSelectedBackground")]
		public string SummarySectionSelectedBackground
		{
			get
			{
				return _summarySectionSelectedBackground;
			}
			set
			{
				_summarySectionSelectedBackground = value;
				MarkDirty("SummarySectionSelectedBackground");
			}
			}
        /// <summary>
        /// Two font groups exist for summaries, Summary... and SummarySection.... They are stored
        /// separately, and neither group falls back to the other in this class.
        /// </summary>
        [NativeProperty]
        [ClientName("summaryFontFamily")]
        public string SummaryFontFamily { get; set; }
        [NativeProperty]
        [ClientName("summaryFontSize")]
        public double SummaryFontSize { get; set; }
        [NativeProperty]
        [ClientName("summaryFontStyle")]
        public string SummaryFontStyle { get; set; }
        [NativeProperty]
        [ClientName("summaryFontWeight")]
        public string SummaryFontWeight { get; set; }
        [NativeProperty]
        [ClientName("summarySectionFontFamily")]
        public string SummarySectionFontFamily { get; set; }
        [NativeProperty]
        [ClientName("summarySectionFontSize")]
        public double SummarySectionFontSize { get; set; }
        [NativeProperty]
        [ClientName("summarySectionFontStyle")]
        public string SummarySectionFontStyle { get; set; }
        [NativeProperty]
        [ClientName("summarySectionFontWeight")]
        public string SummarySectionFontWeight { get; set; }
        /// <summary>
        /// Separator widths are ints with no range check. A value of 0 or a negative value is
        /// stored and marked dirty like any other.
        /// </summary>
        int _pinnedAreaSeparatorWidth;
		[ClientName("pinnedAreaSeparatorWidth")]
		public int PinnedAreaSeparatorWidth
		{
			get
			{
				return _pinnedAreaSeparatorWidth;
			}
			set
			{
				_pinnedAreaSeparatorWidth = value;
				MarkDirty("PinnedAreaSeparatorWidth");
			}
			}
		int _headerSeparatorWidth;
		[ClientName("headerSeparatorWidth")]
		public int HeaderSeparatorWidth
		{
			get
			{
				return _headerSeparatorWidth;
			}
			set
			{
				_headerSeparatorWidth = value;
				MarkDirty("HeaderSeparatorWidth");
			}
			}
		string _headerSeparatorBackground;
		[ClientName("headerSeparatorBackground")]
		public string HeaderSeparatorBackground
		{
			get
			{
				return _headerSeparatorBackground;
			}
			set
			{
				_headerSeparatorBackground = value;
				MarkDirty("HeaderSeparatorBackground");
			}
			}
		string _headerBackground;
		[ClientName("headerBackground")]
		public string HeaderBackground
		{
			get
			{
				return _headerBackground;
			}
			set
			{
				_headerBackground = value;
				MarkDirty("HeaderBackground");
			}
			}
		string _headerTextColor;
		[ClientName("headerTextColor")]
		public string HeaderTextColor
		{
			get
			{
				return _headerTextColor;
			}
			set
			{
				_headerTextColor = value;
				MarkDirty("HeaderTextColor");
			}
			}
        [NativeProperty]
        [ClientName("headerFontFamily")]
        public string HeaderFontFamily { get; set; }
        [NativeProperty]
        [ClientName("headerFontSize")]
        public double HeaderFontSize { get; set; }
        [NativeProperty]
        [ClientName("headerFontStyle")]
        public string HeaderFontStyle { get; set; }
        [NativeProperty]
        [ClientName("headerFontWeight")]
        public string HeaderFontWeight { get; set; }
        /// <summary>
        /// The four RowSeparator...Background strings are independent fields. Setting
        /// RowSeparatorBackground does not fill in the sticky, last-sticky or pinned variants.
        /// </summary>
        string _rowSeparatorBackground;
		[ClientName("rowSeparatorBackground")]
		public string RowSeparatorBackground
		{
			get
			{
				return _rowSeparatorBackground;
			}
			set
			{
				_rowSeparatorBackground = value;
				MarkDirty("RowSeparatorBackground");
			}
			}
		string _rowSeparatorStickyRowBackground;
		[ClientName("rowSeparatorStickyRowBackground")]
		public string RowSeparatorStickyRowBackground
		{
			get
			{
				return _rowSeparatorStickyRowBackground;
			}
			set
			{
				_rowSeparatorStickyRowBackground = value;
				MarkDirty("RowSeparatorStickyRowBackground");
			}
			}
		string _rowSeparatorLastStickyRowBackground;
		[ClientName("rowSeparatorLastStickyRowBackground")]
		public string RowSeparatorLastStickyRowBackground
		{
			get
			{
				return _rowSeparatorLastStickyRowBackground;
			}
			set
			{
				_rowSeparatorLastStickyRowBackground = value;
				MarkDirty("RowSeparatorLastStickyRowBackground");
			}
			}
		string _rowSeparatorPinnedRowBackground;
		[ClientName("rowSeparatorPinnedRowBackground")]
		public string RowSeparatorPinnedRowBackground
		{
			get
			{
				return _rowSeparatorPinnedRowBackground;
			}
			set
			{
				_rowSeparatorPinnedRowBackground = value;
				MarkDirty("RowSeparatorPinnedRowBackground");
			}
			}
		/// <summary>
		/// The column resizing and column moving separators each have their own width and
		/// background setting, alongside the object-valued properties with the same prefixes.
		/// </summary>
		int _columnResizingSeparatorWidth;
		[ClientName("columnResizingSeparatorWidth")]
		public int ColumnResizingSeparatorWidth
		{
			get
			{
				return _columnResizingSeparatorWidth;
			}
			set
			{
				_columnResizingSeparatorWidth = value;
				MarkDirty("ColumnResizingSeparatorWidth");
			}
			}
		int _columnMovingSeparatorWidth;
		[ClientName("columnMovingSeparatorWidth")]
		public int ColumnMovingSeparatorWidth
		{
			get
			{
				return _columnMovingSeparatorWidth;
			}
			set
			{
				_columnMovingSeparatorWidth = value;
				MarkDirty("ColumnMovingSeparatorWidth");
			}
			}
		string _columnResizingSeparatorBackground;
		[ClientName("columnResizingSeparatorBackground")]
		public string ColumnResizingSeparatorBackground
		{
			get
			{
				return _columnResizingSeparatorBackground;
			}
			set
			{
				_columnResizingSeparatorBackground = value;
				MarkDirty("ColumnResizingSeparatorBackground");
			}
			}
		string _columnMovingSeparatorBackground;
		[ClientName("columnMovingSeparatorBackground")]
		public string ColumnMovingSeparatorBackground
		{
			get
			{
				return _columnMovingSeparatorBackground;
			}
			set
			{
				_columnMovingSeparatorBackground = value;
				MarkDirty("ColumnMovingSeparatorBackground");
			}
			}
		bool _shiftSectionContent;
		[ClientName("shiftSectionContent")]
		public bool ShiftSectionContent
		{
			get
			{
				return _shiftSectionContent;
			}
			set
			{
				_shiftSectionContent = value;
				MarkDirty("ShiftSectionContent");
			}
			}
		/// <summary>
		/// SummaryScope is a free-form string like the other modes, with no validation in this
		/// class.
		/// </summary>
		string _summaryScope;
		[ClientName("summaryScope")]
		public string SummaryScope
		{
			get
			{
				return _summaryScope;
			}
			set
			{
				_summaryScope = value;
				MarkDirty("SummaryScope");
			}
			}
		/// <summary>
		/// IsGroupCollapsable, IsGroupExpandedDefault and the two group display modes are stored
		/// without reference to each other.
		/// </summary>
		bool _isGroupCollapsable;
		[ClientName("isGroupCollapsable")]
		public bool IsGroupCollapsable
		{
			get
			{
				return _isGroupCollapsable;
			}
			set
			{
				_isGroupCollapsable = value;
				MarkDirty("IsGroupCollapsable");
			}
			}
		string _groupHeaderDisplayMode;
		[ClientName("groupHeaderDisplayMode")]
		public string GroupHeaderDisplayMode
		{
			get
			{
				return _groupHeaderDisplayMode;
			}
			set
			{
				_groupHeaderDisplayMode = value;
				MarkDirty("GroupHeaderDisplayMode");
			}
			}
		bool _isGroupExpandedDefault;
		[ClientName("isGroupExpandedDefault")]
		public bool IsGroupExpandedDefault
		{
			get
			{
				return _isGroupExpandedDefault;
			}
			set
			{
				_isGroupExpandedDefault = value;
				MarkDirty("IsGroupExpandedDefault");
			}
			}
		string _groupSummaryDisplayMode;
		[ClientName("groupSummaryDisplayMode")]
		public string GroupSummaryDisplayMode
		{
			get
			{
				return _groupSummaryDisplayMode;
			}
			set
			{
				_groupSummaryDisplayMode = value;
				MarkDirty("GroupSummaryDisplayMode");
			}
			}
        /// <summary>
        /// PrimaryKey is a string array held by reference. Editing its elements in place does not
        /// call MarkDirty("PrimaryKey").
        /// </summary>
        string[] _primaryKey;
		[ClientName("primaryKey")]
		public string[] PrimaryKey
		{
			get
			{
				return _primaryKey;
			}
			set
			{
				_primaryKey = value;
				MarkDirty("PrimaryKey");
			}
			}
        /// <summary>
        /// ActualPrimaryKey has its own field and setter. Nothing here derives it from PrimaryKey
        /// or keeps the two in sync.
        /// </summary>
        string[] _actualPrimaryKey;
		[ClientName("actualPrimaryKey")]
		public string[] ActualPrimaryKey
		{
			get
			{
				return _actualPrimaryKey;
			}
			set
			{
				_actualPrimaryKey = value;
				MarkDirty("ActualPrimaryKey");
			}
			}
		/// <summary>
		/// The three ReactsTo... flags are independent bools, each defaulting to false and marked
		/// dirty on any assignment.
		/// </summary>
		bool _reactsToSortChanges;
		[ClientName("reactsToSortChanges")]
		public bool ReactsToSortChanges
		{
			get
			{
				return _reactsToSortChanges;
			}
			set
			{
				_reactsToSortChanges = value;
				MarkDirty("ReactsToSortChanges");
			}
			}
		bool _reactsToGroupChanges;
		[ClientName("reactsToGroupChanges")]
		public bool ReactsToGroupChanges
		{
			get
			{
				return _reactsToGroupChanges;
			}
			set
			{
				_reactsToGroupChanges = value;
				MarkDirty("ReactsToGroupChanges");
			}
			}
		bool _reactsToFilterChanges;
		[ClientName("reactsToFilterChanges")]
		public bool ReactsToFilterChanges
		{
			get
			{
				return _reactsToFilterChanges;
			}
			set
			{
				_reactsToFilterChanges = value;
				MarkDirty("ReactsToFilterChanges");
			}
			}
		/// <summary>
		/// The field name lacks the Ref suffix, while the property, the ClientName value and the
		/// MarkDirty key all include it. The key follows the property name, not the field name.
		/// </summary>
		string _filterExpressionsChanging;
		[ClientName("filterExpressionsChangingRef")]
		[NativeProperty]
		public string FilterExpressionsChangingRef
		{
			get
			{
				return _filterExpressionsChanging;
			}
			set
			{
				_filterExpressionsChanging = value;
				MarkDirty("FilterExpressionsChangingRef");
			}
			}
		string _filterExpressionsChanged;
		[ClientName("filterExpressionsChangedRef")]
		[NativeProperty]
		public string FilterExpressionsChangedRef
		{
			get
			{
				return _filterExpressionsChanged;
			}
			set
			{
				_filterExpressionsChanged = value;
				MarkDirty("FilterExpressionsChangedRef");
			}
			}
		/// <summary>
		/// Each ...Ref setting stores a plain string. Nothing in this class looks it up, invokes it
		/// or checks that it is non-empty.
		/// </summary>
		string _cellPreviewPointerDown;
		[ClientName("cellPreviewPointerDownRef")]
		[NativeProperty]
		public string CellPreviewPointerDownRef
		{
			get
			{
				return _cellPreviewPointerDown;
			}
			set
			{
				_cellPreviewPointerDown = value;
				MarkDirty("CellPreviewPointerDownRef");
			}
			}
		string _cellPreviewPointerUp;
		[ClientName("cellPreviewPointerUpRef")]
		[NativeProperty]
		public string CellPreviewPointerUpRef
		{
			get
			{
				return _cellPreviewPointerUp;
			}
			set
			{
				_cellPreviewPointerUp = value;
				MarkDirty("CellPreviewPointerUpRef");
			}
			}
		string _cellPointerDown;
		[ClientName("cellPointerDownRef")]
		[NativeProperty]
		public string CellPointerDownRef
		{
			get
			{
				return _cellPointerDown;
			}
			set
			{
				_cellPointerDown = value;
				MarkDirty("CellPointerDownRef");
			}
			}
		string _cellPointerUp;
		[ClientName("cellPointerUpRef")]
		[NativeProperty]
		public string CellPointerUpRef
		{
			get
			{
				return _cellPointerUp;
			}
			set
			{
				_cellPointerUp = value;
				MarkDirty("CellPointerUpRef");
			}
			}
		/// <summary>
		/// CellClickedRef is stored in _cellClicked and marked dirty under "CellClickedRef",
		/// following the same field-versus-key naming as the other Ref properties.
		/// </summary>
		string _cellClicked;
		[ClientName("cellClickedRef")]
		[NativeProperty]
		public string CellClickedRef
		{
			get
			{
				return _cellClicked;
			}
			set
			{
				_cellClicked = value;
				MarkDirty("CellClickedRef");
			}
			}
		string _sortDescriptionsChanged;
		[ClientName("sortDescriptionsChangedRef")]
		[NativeProperty]
		public string SortDescriptionsChangedRef
		{
			get
			{
				return _sortDescriptionsChanged;
			}
			set
			{
				_sortDescriptionsChanged = value;
				MarkDirty("SortDescriptionsChangedRef");
			}
			}
		string _groupDescriptionsChanged;
		[ClientName("groupDescriptionsChangedRef")]
		[NativeProperty]
		public string GroupDescriptionsChangedRef
		{
			get
			{
				return _groupDescriptionsChanged;
			}
			set
			{
				_groupDescriptionsChanged = value;
				MarkDirty("GroupDescriptionsChangedRef");
			}
			}
		string _columnHiddenChanged;
		[ClientName("columnHiddenChangedRef")]
		[NativeProperty]
		public string ColumnHiddenChangedRef
		{
			get
			{
				return _columnHiddenChanged;
			}
			set
			{
				_columnHiddenChanged = value;
				MarkDirty("ColumnHiddenChangedRef");
			}
			}
		string _columnsAutoGenerated;
		[ClientName("columnsAutoGeneratedRef")]
		[NativeProperty]
		public string ColumnsAutoGeneratedRef
		{
			get
			{
				return _columnsAutoGenerated;
			}
			set
			{
				_columnsAutoGenerated = value;
				MarkDirty("ColumnsAutoGeneratedRef");
			}
			}
		/// <summary>
		/// The selection-change Ref strings for items, keys, cells and cell ranges are four
		/// separate fields. Setting one leaves the others unchanged.
		/// </summary>
		string _selectedItemsChanged;
		[ClientName("selectedItemsChangedRef")]
		[NativeProperty]
		public string SelectedItemsChangedRef
		{
			get
			{
				return _selectedItemsChanged;
			}
			set
			{
				_selectedItemsChanged = value;
				MarkDirty("SelectedItemsChangedRef");
			}
			}
		string _selectedKeysChanged;
		[ClientName("selectedKeysChangedRef")]
		[NativeProperty]
		public string SelectedKeysChangedRef
		{
			get
			{
				return _selectedKeysChanged;
			}
			set
			{
				_selectedKeysChanged = value;
				MarkDirty("SelectedKeysChangedRef");
			}
			}
		string _selectedCellsChanged;
		[ClientName("selectedCellsChangedRef")]
		[NativeProperty]
		public string SelectedCellsChangedRef
		{
			get
			{
				return _selectedCellsChanged;
			}
			set
			{
				_selectedCellsChanged = value;
				MarkDirty("SelectedCellsChangedRef");
			}
			}
		/// <summary>
		/// ActiveCellChangedRef is stored apart from the ActiveCell object. Assigning either one
		/// does not touch the other.
		/// </summary>
		string _activeCellChanged;
		[ClientName("activeCellChangedRef")]
		[NativeProperty]
		public string ActiveCellChangedRef
		{
			get
			{
				return _activeCellChanged;
			}
			set
			{
				_activeCellChanged = value;
				MarkDirty("ActiveCellChangedRef");
			}
			}
		/// <summary>
		/// The last Ref setting follows the same store-then-MarkDirty order as every field-backed
		/// setter above.
		/// </summary>
		string _selectedCellRangesChanged;
		[ClientName("selectedCellRangesChangedRef")]
		[NativeProperty]
		public string SelectedCellRangesChangedRef
		{
			get
			{
				return _selectedCellRangesChanged;
			}
			set
			{
				_selectedCellRangesChanged = value;
				MarkDirty("SelectedCellRangesChangedRef");
			}
			}
        }
}
