/*
 * Holds the display state of one grid cell as a flat set of typed properties, each tagged with a
 * ClientName attribute that gives a camelCase name. Every property except Type and the four font
 * properties follows one pattern. The getter returns a private field, and the setter writes that
 * field and then passes the property's PascalCase name to MarkDirty from the base Description
 * class. Those PascalCase names are the keys CellInfoDescriptionMetadata uses for the same
 * properties. The class is abstract, so only subclasses are ever constructed.
 */
using Infragistics.Controls.Description;
using System;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Description
{
	/// <summary>
	/// Abstract, so no CellInfoDescription is created directly. Accordingly,
	/// CellInfoDescriptionMetadata.Register registers only a metadata map under "CellInfo" and no
	/// constructor, unlike the other Register methods in this code.
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public abstract class CellInfoDescription: Description 
	{
		/// <summary>
		/// Returns "CellInfo", the same key CellInfoDescriptionMetadata.Register uses for this
		/// type's map. It is virtual so a subclass can return its own name, and if it is changed
		/// here the registered key has to change with it.
		/// </summary>
		public virtual string Type { get { return "CellInfo"; } }

		/// <summary>
		/// Only calls the base constructor, so every field starts at its default: strings are null,
		/// numbers are 0, flags are false and ActionManager is null until a setter runs.
		/// </summary>
		public CellInfoDescription
		(
		) : base()
		{
		}


				/// <summary>
				/// StyleKey is a plain string registered as "String". Its setter shows the pattern
				/// used below: store the value, then call MarkDirty with the PascalCase property
				/// name, not the camelCase client name.
				/// </summary>
				[ClientName("styleKey")]
		public string	StyleKey
		{ 
			get 
			{return _styleKey;}
			set
			{ 
				_styleKey = value; 
				// MarkDirty runs after the field is written, so the getter already returns the new
				// value by then. It runs on every set, even when the new value equals the old one,
				// because no comparison is made.
				MarkDirty("StyleKey");
			} 
		}
		/// <summary>
		/// DataRow is an int, matching its "Number:int" metadata entry. Its default of 0 cannot be
		/// told apart from an explicitly set row 0 by reading the property.
		/// </summary>
		[ClientName("dataRow")]
		public int	DataRow
		{ 
			get 
			{return _dataRow;}
			set
			{ 
				_dataRow = value; 
				MarkDirty("DataRow");
			} 
		}
		/// <summary>
		/// The flags from IsPositionDirty through IsDataDirty are ordinary stored booleans. Setting
		/// one to false still calls MarkDirty, because the setter calls it regardless of the value
		/// assigned.
		/// </summary>
		[ClientName("isPositionDirty")]
		public bool	IsPositionDirty
		{ 
			get 
			{return _isPositionDirty;}
			set
			{ 
				_isPositionDirty = value; 
				MarkDirty("IsPositionDirty");
			} 
		}
		[ClientName("isSizeDirty")]
		public bool	IsSizeDirty
		{ 
			get 
			{return _isSizeDirty;}
			set
			{ 
				_isSizeDirty = value; 
				MarkDirty("IsSizeDirty");
			} 
		}
		[ClientName("isContentDirty")]
		public bool	IsContentDirty
		{ 
			get 
			{return _isContentDirty;}
			set
			{ 
				_isContentDirty = value; 
				MarkDirty("IsContentDirty");
			} 
		}
		[ClientName("isBorderDirty")]
		public bool	IsBorderDirty
		{ 
			get 
			{return _isBorderDirty;}
			set
			{ 
				_isBorderDirty = value; 
				MarkDirty("IsBorderDirty");
			} 
		}
		[ClientName("isLayerDirty")]
		public bool	IsLayerDirty
		{ 
			get 
			{return _isLayerDirty;}
			set
			{ 
				_isLayerDirty = value; 
				MarkDirty("IsLayerDirty");
			} 
		}
		[ClientName("isStateDirty")]
		public bool	IsStateDirty
		{ 
			get 
			{return _isStateDirty;}
			set
			{ 
				_isStateDirty = value; 
				MarkDirty("IsStateDirty");
			} 
		}
		[ClientName("isDataDirty")]
		public bool	IsDataDirty
		{ 
			get 
			{return _isDataDirty;}
			set
			{ 
				_isDataDirty = value; 
				MarkDirty("IsDataDirty");
			} 
		}
		[ClientName("isPlaceholdContentNeeded")]
		public bool	IsPlaceholdContentNeeded
		{ 
			get 
			{return _isPlaceholdContentNeeded;}
			set
			{ 
				_isPlaceholdContentNeeded = value; 
				MarkDirty("IsPlaceholdContentNeeded");
			} 
		}
		/// <summary>
		/// Holds a reference to a CellActionManagerDescription, registered as "ExportedType". Null
		/// is accepted. MarkDirty is called only when this property is reassigned, not when the
		/// referenced object's own properties change.
		/// </summary>
		[ClientName("actionManager")]
		public CellActionManagerDescription	ActionManager
		{ 
			get 
			{return _actionManager;}
			set
			{ 
				_actionManager = value; 
				MarkDirty("ActionManager");
			} 
		}
		[ClientName("isRowPinned")]
		public bool	IsRowPinned
		{ 
			get 
			{return _isRowPinned;}
			set
			{ 
				_isRowPinned = value; 
				MarkDirty("IsRowPinned");
			} 
		}
		[ClientName("isRowSticky")]
		public bool	IsRowSticky
		{ 
			get 
			{return _isRowSticky;}
			set
			{ 
				_isRowSticky = value; 
				MarkDirty("IsRowSticky");
			} 
		}
		[ClientName("isLastStickyRow")]
		public bool	IsLastStickyRow
		{ 
			get 
			{return _isLastStickyRow;}
			set
			{ 
				_isLastStickyRow = value; 
				MarkDirty("IsLastStickyRow");
			} 
		}
		[ClientName("indent")]
		public int	Indent
		{ 
			get 
			{return _indent;}
			set
			{ 
				_indent = value; 
				MarkDirty("Indent");
			} 
		}
		/// <summary>
		/// Stores a string reference rather than a row object. Its metadata entry ends in DataRef,
		/// as does the entry for OriginalValueRef.
		/// </summary>
		[ClientName("rowItemRef")]
		public string	RowItemRef
		{ 
			get 
			{return _rowItemRef;}
			set
			{ 
				_rowItemRef = value; 
				MarkDirty("RowItemRef");
			} 
		}
		/// <summary>
		/// X and Y are doubles, while SnappedX and SnappedY are ints. The class stores both pairs
		/// independently and never derives one from the other, so callers set each pair themselves.
		/// </summary>
		[ClientName("x")]
		public double	X
		{ 
			get 
			{return _x;}
			set
			{ 
				_x = value; 
				MarkDirty("X");
			} 
		}
		[ClientName("y")]
		public double	Y
		{ 
			get 
			{return _y;}
			set
			{ 
				_y = value; 
				MarkDirty("Y");
			} 
		}
		[ClientName("snappedX")]
		public int	SnappedX
		{ 
			get 
			{return _snappedX;}
			set
			{ 
				_snappedX = value; 
				MarkDirty("SnappedX");
			} 
		}
		[ClientName("snappedY")]
		public int	SnappedY
		{ 
			get 
			{return _snappedY;}
			set
			{ 
				_snappedY = value; 
				MarkDirty("SnappedY");
			} 
		}
		/// <summary>
		/// Each opacity has a separate Actual counterpart. All four are stored doubles with no
		/// range check, so a value such as 1.5 or -1 is kept as given, and each starts at 0.
		/// </summary>
		[ClientName("contentOpacity")]
		public double	ContentOpacity
		{ 
			get 
			{return _contentOpacity;}
			set
			{ 
				_contentOpacity = value; 
				MarkDirty("ContentOpacity");
			} 
		}
		[ClientName("actualContentOpacity")]
		public double	ActualContentOpacity
		{ 
			get 
			{return _actualContentOpacity;}
			set
			{ 
				_actualContentOpacity = value; 
				MarkDirty("ActualContentOpacity");
			} 
		}
		[ClientName("opacity")]
		public double	Opacity
		{ 
			get 
			{return _opacity;}
			set
			{ 
				_opacity = value; 
				MarkDirty("Opacity");
			} 
		}
		[ClientName("actualOpacity")]
		public double	ActualOpacity
		{ 
			get 
			{return _actualOpacity;}
			set
			{ 
				_actualOpacity = value; 
				MarkDirty("ActualOpacity");
			} 
		}
		/// <summary>
		/// Height and Width are ints, unlike the double X and Y, so a fractional size such as 20.5
		/// cannot be assigned without a conversion.
		/// </summary>
		[ClientName("height")]
		public int	Height
		{ 
			get 
			{return _height;}
			set
			{ 
				_height = value; 
				MarkDirty("Height");
			} 
		}
		[ClientName("width")]
		public int	Width
		{ 
			get 
			{return _width;}
			set
			{ 
				_width = value; 
				MarkDirty("Width");
			} 
		}
		[ClientName("isSelected")]
		public bool	IsSelected
		{ 
			get 
			{return _isSelected;}
			set
			{ 
				_isSelected = value; 
				MarkDirty("IsSelected");
			} 
		}
		/// <summary>
		/// SelectedStatus and ActivationStatus are doubles kept apart from the boolean IsSelected,
		/// and nothing here keeps them consistent with it.
		/// </summary>
		[ClientName("selectedStatus")]
		public double	SelectedStatus
		{ 
			get 
			{return _selectedStatus;}
			set
			{ 
				_selectedStatus = value; 
				MarkDirty("SelectedStatus");
			} 
		}
		[ClientName("activationStatus")]
		public double	ActivationStatus
		{ 
			get 
			{return _activationStatus;}
			set
			{ 
				_activationStatus = value; 
				MarkDirty("ActivationStatus");
			} 
		}
		/// <summary>
		/// The alignment properties are strings, though their metadata entries name the exported
		/// types CellContentHorizontalAlignment and CellContentVerticalAlignment. The setters do
		/// not check the text against those types.
		/// </summary>
		[ClientName("horizontalAlignment")]
		public string	HorizontalAlignment
		{ 
			get 
			{return _horizontalAlignment;}
			set
			{ 
				_horizontalAlignment = value; 
				MarkDirty("HorizontalAlignment");
			} 
		}
		[ClientName("verticalAlignment")]
		public string	VerticalAlignment
		{ 
			get 
			{return _verticalAlignment;}
			set
			{ 
				_verticalAlignment = value; 
				MarkDirty("VerticalAlignment");
			} 
		}
		/// <summary>
		/// Background is registered as "Brush", as are Border, the Actual, Activation, Selected,
		/// SortIndicator, StickyRow, PinnedRow and LastStickyRow strings and TextColor. Each is
		/// stored as a plain string without parsing.
		/// </summary>
		[ClientName("background")]
		public string	Background
		{ 
			get 
			{return _background;}
			set
			{ 
				_background = value; 
				MarkDirty("Background");
			} 
		}
		[ClientName("border")]
		public string	Border
		{ 
			get 
			{return _border;}
			set
			{ 
				_border = value; 
				MarkDirty("Border");
			} 
		}
		/// <summary>
		/// ActualBackground and ActualBorder are separately stored values. They are not computed
		/// from Background and Border anywhere in this class.
		/// </summary>
		[ClientName("actualBackground")]
		public string	ActualBackground
		{ 
			get 
			{return _actualBackground;}
			set
			{ 
				_actualBackground = value; 
				MarkDirty("ActualBackground");
			} 
		}
		[ClientName("actualBorder")]
		public string	ActualBorder
		{ 
			get 
			{return _actualBorder;}
			set
			{ 
				_actualBorder = value; 
				MarkDirty("ActualBorder");
			} 
		}
		[ClientName("activationBorder")]
		public string	ActivationBorder
		{ 
			get 
			{return _activationBorder;}
			set
			{ 
				_activationBorder = value; 
				MarkDirty("ActivationBorder");
			} 
		}
		[ClientName("selectedBackground")]
		public string	SelectedBackground
		{ 
			get 
			{return _selectedBackground;}
			set
			{ 
				_selectedBackground = value; 
				MarkDirty("SelectedBackground");
			} 
		}
		[ClientName("sortIndicatorColor")]
		public string	SortIndicatorColor
		{ 
			get 
			{return _sortIndicatorColor;}
			set
			{ 
				_sortIndicatorColor = value; 
				MarkDirty("SortIndicatorColor");
			} 
		}
		[ClientName("stickyRowBackground")]
		public string	StickyRowBackground
		{ 
			get 
			{return _stickyRowBackground;}
			set
			{ 
				_stickyRowBackground = value; 
				MarkDirty("StickyRowBackground");
			} 
		}
		[ClientName("pinnedRowBackground")]
		public string	PinnedRowBackground
		{ 
			get 
			{return _pinnedRowBackground;}
			set
			{ 
				_pinnedRowBackground = value; 
				MarkDirty("PinnedRowBackground");
			} 
		}
		[ClientName("lastStickyRowBackground")]
		public string	LastStickyRowBackground
		{ 
			get 
			{return _lastStickyRowBackground;}
			set
			{ 
				_lastStickyRowBackground = value; 
				MarkDirty("LastStickyRowBackground");
			} 
		}
		/// <summary>
		/// A double with no range check, stored separately from Opacity and ActualOpacity.
		/// </summary>
		[ClientName("pinnedRowOpacity")]
		public double	PinnedRowOpacity
		{ 
			get 
			{return _pinnedRowOpacity;}
			set
			{ 
				_pinnedRowOpacity = value; 
				MarkDirty("PinnedRowOpacity");
			} 
		}
		/// <summary>
		/// OriginalValueRef is registered as a DataRef entry, while RenderValue, although also a
		/// string, is registered as a plain "String".
		/// </summary>
		[ClientName("originalValueRef")]
		public string	OriginalValueRef
		{ 
			get 
			{return _originalValueRef;}
			set
			{ 
				_originalValueRef = value; 
				MarkDirty("OriginalValueRef");
			} 
		}
		[ClientName("renderValue")]
		public string	RenderValue
		{ 
			get 
			{return _renderValue;}
			set
			{ 
				_renderValue = value; 
				MarkDirty("RenderValue");
			} 
		}
		[ClientName("textColor")]
		public string	TextColor
		{ 
			get 
			{return _textColor;}
			set
			{ 
				_textColor = value; 
				MarkDirty("TextColor");
			} 
		}
		/// <summary>
		/// The four font properties are auto-properties marked NativeProperty, so unlike every
		/// other settable property here their setters never call MarkDirty. Code that depends on
		/// MarkDirty to notice a change will not see font changes through it.
		/// </summary>
		[ClientName("fontFamily")]
		[NativeProperty]
		public string FontFamily {
			get;
			set;
		}
		[ClientName("fontSize")]
		[NativeProperty]
		public double FontSize {
			get;
			set;
		}
		[ClientName("fontStyle")]
		[NativeProperty]
		public string FontStyle {
			get;
			set;
		}
		[ClientName("fontWeight")]
		[NativeProperty]
		public string FontWeight {
			get;
			set;
		}
		/// <summary>
		/// A string registered as the exported type TextCellLineBreakMode, with no check of the
		/// value in the setter.
		/// </summary>
		[ClientName("lineBreakMode")]
		public string	LineBreakMode
		{ 
			get 
			{return _lineBreakMode;}
			set
			{ 
				_lineBreakMode = value; 
				MarkDirty("LineBreakMode");
			} 
		}
		/// <summary>
		/// A stored double with no range check that defaults to 0.
		/// </summary>
		[ClientName("virtualizationPercentage")]
		public double	VirtualizationPercentage
		{ 
			get 
			{return _virtualizationPercentage;}
			set
			{ 
				_virtualizationPercentage = value; 
				MarkDirty("VirtualizationPercentage");
			} 
		}
		/// <summary>
		/// One int property per side, each marked dirty on its own, so setting all four sides makes
		/// four separate MarkDirty calls.
		/// </summary>
		[ClientName("paddingLeft")]
		public int	PaddingLeft
		{ 
			get 
			{return _paddingLeft;}
			set
			{ 
				_paddingLeft = value; 
				MarkDirty("PaddingLeft");
			} 
		}
		[ClientName("paddingTop")]
		public int	PaddingTop
		{ 
			get 
			{return _paddingTop;}
			set
			{ 
				_paddingTop = value; 
				MarkDirty("PaddingTop");
			} 
		}
		[ClientName("paddingRight")]
		public int	PaddingRight
		{ 
			get 
			{return _paddingRight;}
			set
			{ 
				_paddingRight = value; 
				MarkDirty("PaddingRight");
			} 
		}
		[ClientName("paddingBottom")]
		public int	PaddingBottom
		{ 
			get 
			{return _paddingBottom;}
			set
			{ 
				_paddingBottom = value; 
				MarkDirty("PaddingBottom");
			} 
		}
		/// <summary>
		/// The Actual padding values are stored separately from the Padding ones and are not
		/// derived from them here.
		/// </summary>
		[ClientName("actualPaddingLeft")]
		public int	ActualPaddingLeft
		{ 
			get 
			{return _actualPaddingLeft;}
			set
			{ 
				_actualPaddingLeft = value; 
				MarkDirty("ActualPaddingLeft");
			} 
		}
		[ClientName("actualPaddingTop")]
		public int	ActualPaddingTop
		{ 
			get 
			{return _actualPaddingTop;}
			set
			{ 
				_actualPaddingTop = value; 
				MarkDirty("ActualPaddingTop");
			} 
		}
		[ClientName("actualPaddingRight")]
		public int	ActualPaddingRight
		{ 
			get 
			{return _actualPaddingRight;}
			set
			{ 
				_actualPaddingRight = value; 
				MarkDirty("ActualPaddingRight");
			} 
		}
		[ClientName("actualPaddingBottom")]
		public int	ActualPaddingBottom
		{ 
			get 
			{return _actualPaddingBottom;}
			set
			{ 
				_actualPaddingBottom = value; 
				MarkDirty("ActualPaddingBottom");
			} 
		}
		/// <summary>
		/// Border widths come in three independent sets of four sides: plain, Activation and
		/// Actual. For example, setting BorderLeftWidth to 2 leaves ActualBorderLeftWidth at
		/// whatever it held, which is 0 by default.
		/// </summary>
		[ClientName("borderLeftWidth")]
		public int	BorderLeftWidth
		{ 
			get 
			{return _borderLeftWidth;}
			set
			{ 
				_borderLeftWidth = value; 
				MarkDirty("BorderLeftWidth");
			} 
		}
		[ClientName("borderTopWidth")]
		public int	BorderTopWidth
		{ 
			get 
			{return _borderTopWidth;}
			set
			{ 
				_borderTopWidth = value; 
				MarkDirty("BorderTopWidth");
			} 
		}
		[ClientName("borderRightWidth")]
		public int	BorderRightWidth
		{ 
			get 
			{return _borderRightWidth;}
			set
			{ 
				_borderRightWidth = value; 
				MarkDirty("BorderRightWidth");
			} 
		}
		[ClientName("borderBottomWidth")]
		public int	BorderBottomWidth
		{ 
			get 
			{return _borderBottomWidth;}
			set
			{ 
				_borderBottomWidth = value; 
				MarkDirty("BorderBottomWidth");
			} 
		}
		[ClientName("activationBorderLeftWidth")]
		public int	ActivationBorderLeftWidth
		{ 
			get 
			{return _activationBorderLeftWidth;}
			set
			{ 
				_activationBorderLeftWidth = value; 
				MarkDirty("ActivationBorderLeftWidth");
			} 
		}
		[ClientName("activationBorderTopWidth")]
		public int	ActivationBorderTopWidth
		{ 
			get 
			{return _activationBorderTopWidth;}
			set
			{ 
				_activationBorderTopWidth = value; 
				MarkDirty("ActivationBorderTopWidth");
			} 
		}
		[ClientName("activationBorderRightWidth")]
		public int	ActivationBorderRightWidth
		{ 
			get 
			{return _activationBorderRightWidth;}
			set
			{ 
				_activationBorderRightWidth = value; 
				MarkDirty("ActivationBorderRightWidth");
			} 
		}
		[ClientName("activationBorderBottomWidth")]
		public int	ActivationBorderBottomWidth
		{ 
			get 
			{return _activationBorderBottomWidth;}
			set
			{ 
				_activationBorderBottomWidth = value; 
				MarkDirty("ActivationBorderBottomWidth");
			} 
		}
		[ClientName("actualBorderLeftWidth")]
		public int	ActualBorderLeftWidth
		{ 
			get 
			{return _actualBorderLeftWidth;}
			set
			{ 
				_actualBorderLeftWidth = value; 
				MarkDirty("ActualBorderLeftWidth");
			} 
		}
		[ClientName("actualBorderTopWidth")]
		public int	ActualBorderTopWidth
		{ 
			get 
			{return _actualBorderTopWidth;}
			set
			{ 
				_actualBorderTopWidth = value; 
				MarkDirty("ActualBorderTopWidth");
			} 
		}
		[ClientName("actualBorderRightWidth")]
		public int	ActualBorderRightWidth
		{ 
			get 
			{return _actualBorderRightWidth;}
			set
			{ 
				_actualBorderRightWidth = value; 
				MarkDirty("ActualBorderRightWidth");
			} 
		}
		[ClientName("actualBorderBottomWidth")]
		public int	ActualBorderBottomWidth
		{ 
			get 
			{return _actualBorderBottomWidth;}
			set
			{ 
				_actualBorderBottomWidth = value; 
				MarkDirty("ActualBorderBottomWidth");
			} 
		}
		/// <summary>
		/// A string registered as the exported type ColumnSortDirection.
		/// </summary>
		[ClientName("sortDirection")]
		public string	SortDirection
		{ 
			get 
			{return _sortDirection;}
			set
			{ 
				_sortDirection = value; 
				MarkDirty("SortDirection");
			} 
		}
		/// <summary>
		/// IsExpanded and IsCollapsable are independent flags. The class does not stop IsExpanded
		/// from being changed while IsCollapsable is false.
		/// </summary>
		[ClientName("isExpanded")]
		public bool	IsExpanded
		{ 
			get 
			{return _isExpanded;}
			set
			{ 
				_isExpanded = value; 
				MarkDirty("IsExpanded");
			} 
		}
		[ClientName("isCollapsable")]
		public bool	IsCollapsable
		{ 
			get 
			{return _isCollapsable;}
			set
			{ 
				_isCollapsable = value; 
				MarkDirty("IsCollapsable");
			} 
		}
		/// <summary>
		/// A string registered as the exported type PinnedPositions. It is distinct from the
		/// boolean IsRowPinned, and the two are not kept in step here.
		/// </summary>
		[ClientName("pinned")]
		public string	Pinned
		{ 
			get 
			{return _pinned;}
			set
			{ 
				_pinned = value; 
				MarkDirty("Pinned");
			} 
		}
		#region members
		/// <summary>
		/// One backing field per property that reports to MarkDirty. Each initializer uses
		/// default(...), which gives the same value the field would have without it.
		/// </summary>
		private string _styleKey = default(string);
		private int _dataRow = default(int);
		private bool _isPositionDirty = default(bool);
		private bool _isSizeDirty = default(bool);
		private bool _isContentDirty = default(bool);
		private bool _isBorderDirty = default(bool);
		private bool _isLayerDirty = default(bool);
		private bool _isStateDirty = default(bool);
		private bool _isDataDirty = default(bool);
		private bool _isPlaceholdContentNeeded = default(bool);
		/// <summary>
		/// The only field that refers to another description object. It starts null.
		/// </summary>
		private CellActionManagerDescription _actionManager = default(CellActionManagerDescription);
		private bool _isRowPinned = default(bool);
		private bool _isRowSticky = default(bool);
		private bool _isLastStickyRow = default(bool);
		private int _indent = default(int);
		private string _rowItemRef = default(string);
		private double _x = default(double);
		private double _y = default(double);
		private int _snappedX = default(int);
		private int _snappedY = default(int);
		private double _contentOpacity = default(double);
		private double _actualContentOpacity = default(double);
		private double _opacity = default(double);
		private double _actualOpacity = default(double);
		private int _height = default(int);
		private int _width = default(int);
		private bool _isSelected = default(bool);
		private double _selectedStatus = default(double);
		private double _activationStatus = default(double);
		private string _horizontalAlignment = default(string);
		private string _verticalAlignment = default(string);
		private string _background = default(string);
		private string _border = default(string);
		private string _actualBackground = default(string);
		private string _actualBorder = default(string);
		private string _activationBorder = default(string);
		private string _selectedBackground = default(string);
		private string _sortIndicatorColor = default(string);
		private string _stickyRowBackground = default(string);
		private string _pinnedRowBackground = default(string);
		private string _lastStickyRowBackground = default(string);
		private double _pinnedRowOpacity = default(double);
		private string _originalValueRef = default(string);
		private string _renderValue = default(string);
		private string _textColor = default(string);
		private string _lineBreakMode = default(string);
		private double _virtualizationPercentage = default(double);
		private int _paddingLeft = default(int);
		private int _paddingTop = default(int);
		private int _paddingRight = default(int);
		private int _paddingBottom = default(int);
		private int _actualPaddingLeft = default(int);
		private int _actualPaddingTop = default(int);
		private int _actualPaddingRight = default(int);
		private int _actualPaddingBottom = default(int);
		private int _borderLeftWidth = default(int);
		private int _borderTopWidth = default(int);
		private int _borderRightWidth = default(int);
		private int _borderBottomWidth = default(int);
		private int _activationBorderLeftWidth = default(int);
		private int _activationBorderTopWidth = default(int);
		private int _activationBorderRightWidth = default(int);
		private int _activationBorderBottomWidth = default(int);
		private int _actualBorderLeftWidth = default(int);
		private int _actualBorderTopWidth = default(int);
		private int _actualBorderRightWidth = default(int);
		private int _actualBorderBottomWidth = default(int);
		private string _sortDirection = default(string);
		private bool _isExpanded = default(bool);
		private bool _isCollapsable = default(bool);
		private string _pinned = default(string);
		#endregion // members
	}
}
