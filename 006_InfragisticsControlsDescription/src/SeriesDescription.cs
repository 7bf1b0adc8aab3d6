/*
 * Holds the settings that series descriptions share, as plain values. References to data,
 * templates, easing functions and event handlers are strings, as are brushes and colors. Sizes,
 * opacities, shadows, transitions and hit testing use numbers and flags. Subclasses such as
 * ScatterTriangulationSeriesDescription add their own settings and override Type. Each property is
 * a field plus a setter that stores the value and then passes the C# property name to the
 * inherited MarkDirty. No setter validates, converts or touches another field, so paired settings
 * such as Brush and ActualBrush are set independently.
 */
using System;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Description
{
    /// <summary>
    /// The class is abstract, so it cannot be created directly; an instance exists only as one of
    /// its concrete subclasses.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public abstract class SeriesDescription : Description
    {
        /// <summary>
        /// Every string field starts null, and a null or empty value is stored and reported like
        /// any other.
        /// </summary>
        private string _dataSourceRef;
        private string _legendItemVisibility;
        private string _legendItemBadgeTemplateRef;
        private string _legendItemTemplateRef;
        private string _discreteLegendItemTemplateRef;
        private string _transitionEasingFunctionRef;
        private string _transitionInEasingFunctionRef;
        /// <summary>
        /// Numeric fields start at 0 and bools at false. No setter limits the range, so negative
        /// durations, opacities above 1 or NaN values are stored as given.
        /// </summary>
        private int _transitionDuration;
        private double _resolution;
        private string _brush;
        private string _actualBrush;
        private string _outline;
        private string _actualOutline;
        private double _thickness;
        private bool _isHighlightingEnabled;
        private bool _isDropShadowEnabled;
        private double _shadowBlur;
        private string _shadowColor;
        private bool _useSingleShadow;
        private double _shadowOffsetX;
        private double _shadowOffsetY;
        private double _areaFillOpacity;
        private double _actualAreaFillOpacity;
        private bool _isDefaultToolTipSelected;
        private bool _showDefaultTooltip;
        private int _transitionInDuration;
        private string _transitionInSpeedType;
        private bool _mouseOverEnabled;
        private string _coercionMethodsRef;
        private bool _expectFunctions;
        private string _hitTestMode;
        private string _actualHitTestMode;
        private double _finalValue;
        private double _percentChange;
        /// <summary>
        /// Backs RenderRequestedRef; the field name lacks the Ref suffix, while the setter reports
        /// the full property name.
        /// </summary>
        private string _renderRequested;
        private string _tooltipTemplateRef;
        /// <summary>
        /// Backs Title.
        /// </summary>
        private string _title;

        /// <summary>
        /// Virtual so subclasses can replace it. As ScatterTriangulationSeriesDescription shows,
        /// the name a subclass returns is the key its metadata class registers under.
        /// </summary>
        public virtual string Type
        {
            get { return "Series"; }
        }

        /// <summary>
        /// The ClientName string is the camel-case form of the property name, while MarkDirty
        /// receives the Pascal-case name; every setter below follows this pattern.
        /// </summary>
        [ClientName("dataSourceRef")]
        public string DataSourceRef
        {
            get
            {
                return _dataSourceRef;
            }
            // The value is stored before MarkDirty is called, so code reached from MarkDirty that
            // reads the getter sees the new value.
            set
            {
                _dataSourceRef = value;
                MarkDirty("DataSourceRef");
            }
        }

        [ClientName("legendItemVisibility")]
        public string LegendItemVisibility
        {
            get
            {
                return _legendItemVisibility;
            }
            set
            {
                _legendItemVisibility = value;
                MarkDirty("LegendItemVisibility");
            }
        }

        [ClientName("legendItemBadgeTemplateRef")]
        public string LegendItemBadgeTemplateRef
        {
            get
            {
                return _legendItemBadgeTemplateRef;
            }
            set
            {
                _legendItemBadgeTemplateRef = value;
                MarkDirty("LegendItemBadgeTemplateRef");
            }
        }

        [ClientName("legendItemTemplateRef")]
        public string LegendItemTemplateRef
        {
            get
            {
                return _legendItemTemplateRef;
            }
            set
            {
                _legendItemTemplateRef = value;
                MarkDirty("LegendItemTemplateRef");
            }
        }

        [ClientName("discreteLegendItemTemplateRef")]
        public string DiscreteLegendItemTemplateRef
        {
            get
            {
                return _discreteLegendItemTemplateRef;
            }
            set
            {
                _discreteLegendItemTemplateRef = value;
                MarkDirty("DiscreteLegendItemTemplateRef");
            }
        }

        [ClientName("transitionEasingFunctionRef")]
        public string TransitionEasingFunctionRef
        {
            get
            {
                return _transitionEasingFunctionRef;
            }
            set
            {
                _transitionEasingFunctionRef = value;
                MarkDirty("TransitionEasingFunctionRef");
            }
        }

        [ClientName("transitionInEasingFunctionRef")]
        public string TransitionInEasingFunctionRef
        {
            get
            {
                return _transitionInEasingFunctionRef;
            }
            set
            {
                _transitionInEasingFunctionRef = value;
                MarkDirty("TransitionInEasingFunctionRef");
            }
        }

        /// <summary>
        /// Held as an int, while Resolution, Thickness and the shadow settings are doubles;
        /// assigning a fractional value here needs an explicit cast.
        /// </summary>
        [ClientName("transitionDuration")]
        public int TransitionDuration
        {
            get
            {
                return _transitionDuration;
            }
            set
            {
                _transitionDuration = value;
                MarkDirty("TransitionDuration");
            }
        }

        /// <summary>
        /// Starts at 0.0 until assigned, and the setter takes any double, including 0 and
        /// negatives.
        /// </summary>
        [ClientName("resolution")]
        public double Resolution
        {
            get
            {
                return _resolution;
            }
            set
            {
                _resolution = value;
                MarkDirty("Resolution");
            }
        }

        [ClientName("brush")]
        public string Brush
        {
            get
            {
                return _brush;
            }
            set
            {
                _brush = value;
                MarkDirty("Brush");
            }
        }

        /// <summary>
        /// Separate from Brush: setting Brush leaves ActualBrush unchanged, and this setter can be
        /// called directly.
        /// </summary>
        [ClientName("actualBrush")]
        public string ActualBrush
        {
            get
            {
                return _actualBrush;
            }
            set
            {
                _actualBrush = value;
                MarkDirty("ActualBrush");
            }
        }

        [ClientName("outline")]
        public string Outline
        {
            get
            {
                return _outline;
            }
            set
            {
                _outline = value;
                MarkDirty("Outline");
            }
        }

        /// <summary>
        /// Like ActualBrush, it is set independently of its counterpart, Outline.
        /// </summary>
        [ClientName("actualOutline")]
        public string ActualOutline
        {
            get
            {
                return _actualOutline;
            }
            set
            {
                _actualOutline = value;
                MarkDirty("ActualOutline");
            }
        }

        [ClientName("thickness")]
        public double Thickness
        {
            get
            {
                return _thickness;
            }
            set
            {
                _thickness = value;
                MarkDirty("Thickness");
            }
        }

        [ClientName("isHighlightingEnabled")]
        public bool IsHighlightingEnabled
        {
            get
            {
                return _isHighlightingEnabled;
            }
            set
            {
                _isHighlightingEnabled = value;
                MarkDirty("IsHighlightingEnabled");
            }
        }

        /// <summary>
        /// This flag is set independently of ShadowBlur, ShadowColor, UseSingleShadow and the
        /// offsets; nothing here ties them together or requires one to be set before another.
        /// </summary>
        [ClientName("isDropShadowEnabled")]
        public bool IsDropShadowEnabled
        {
            get
            {
                return _isDropShadowEnabled;
            }
            set
            {
                _isDropShadowEnabled = value;
                MarkDirty("IsDropShadowEnabled");
            }
        }

        /// <summary>
        /// A double with no lower bound here, so a blur of 0 or a negative value is stored as
        /// given.
        /// </summary>
        [ClientName("shadowBlur")]
        public double ShadowBlur
        {
            get
            {
                return _shadowBlur;
            }
            set
            {
                _shadowBlur = value;
                MarkDirty("ShadowBlur");
            }
        }

        /// <summary>
        /// A color kept as text, like Brush and Outline.
        /// </summary>
        [ClientName("shadowColor")]
        public string ShadowColor
        {
            get
            {
                return _shadowColor;
            }
            set
            {
                _shadowColor = value;
                MarkDirty("ShadowColor");
            }
        }

        [ClientName("useSingleShadow")]
        public bool UseSingleShadow
        {
            get
            {
                return _useSingleShadow;
            }
            set
            {
                _useSingleShadow = value;
                MarkDirty("UseSingleShadow");
            }
        }

        [ClientName("shadowOffsetX")]
        public double ShadowOffsetX
        {
            get
            {
                return _shadowOffsetX;
            }
            set
            {
                _shadowOffsetX = value;
                MarkDirty("ShadowOffsetX");
            }
        }

        [ClientName("shadowOffsetY")]
        public double ShadowOffsetY
        {
            get
            {
                return _shadowOffsetY;
            }
            set
            {
                _shadowOffsetY = value;
                MarkDirty("ShadowOffsetY");
            }
        }

        /// <summary>
        /// Any double is accepted, so values outside 0 to 1 reach MarkDirty unchanged.
        /// </summary>
        [ClientName("areaFillOpacity")]
        public double AreaFillOpacity
        {
            get
            {
                return _areaFillOpacity;
            }
            set
            {
                _areaFillOpacity = value;
                MarkDirty("AreaFillOpacity");
            }
        }

        /// <summary>
        /// Independent of AreaFillOpacity; neither setter copies into the other.
        /// </summary>
        [ClientName("actualAreaFillOpacity")]
        public double ActualAreaFillOpacity
        {
            get
            {
                return _actualAreaFillOpacity;
            }
            set
            {
                _actualAreaFillOpacity = value;
                MarkDirty("ActualAreaFillOpacity");
            }
        }

        /// <summary>
        /// IsDefaultToolTipSelected and ShowDefaultTooltip are two separate flags. Each MarkDirty
        /// string repeats its own property's exact spelling, ToolTip in one and Tooltip in the
        /// other.
        /// </summary>
        [ClientName("isDefaultToolTipSelected")]
        public bool IsDefaultToolTipSelected
        {
            get
            {
                return _isDefaultToolTipSelected;
            }
            set
            {
                _isDefaultToolTipSelected = value;
                MarkDirty("IsDefaultToolTipSelected");
            }
        }

        [ClientName("showDefaultTooltip")]
        public bool ShowDefaultTooltip
        {
            get
            {
                return _showDefaultTooltip;
            }
            set
            {
                _showDefaultTooltip = value;
                MarkDirty("ShowDefaultTooltip");
            }
        }

        /// <summary>
        /// Has its own field, separate from TransitionDuration; setting one leaves the other as it
        /// was.
        /// </summary>
        [ClientName("transitionInDuration")]
        public int TransitionInDuration
        {
            get
            {
                return _transitionInDuration;
            }
            set
            {
                _transitionInDuration = value;
                MarkDirty("TransitionInDuration");
            }
        }

        /// <summary>
        /// Kept as a string rather than an enum, so any text is accepted and stored.
        /// </summary>
        [ClientName("transitionInSpeedType")]
        public string TransitionInSpeedType
        {
            get
            {
                return _transitionInSpeedType;
            }
            set
            {
                _transitionInSpeedType = value;
                MarkDirty("TransitionInSpeedType");
            }
        }

        /// <summary>
        /// Starts false, like every bool here, until a caller sets it.
        /// </summary>
        [ClientName("mouseOverEnabled")]
        public bool MouseOverEnabled
        {
            get
            {
                return _mouseOverEnabled;
            }
            set
            {
                _mouseOverEnabled = value;
                MarkDirty("MouseOverEnabled");
            }
        }

        /// <summary>
        /// A reference held as a string like the other Ref properties; the referenced methods are
        /// not resolved here.
        /// </summary>
        [ClientName("coercionMethodsRef")]
        public string CoercionMethodsRef
        {
            get
            {
                return _coercionMethodsRef;
            }
            set
            {
                _coercionMethodsRef = value;
                MarkDirty("CoercionMethodsRef");
            }
        }

        /// <summary>
        /// A plain flag stored alongside CoercionMethodsRef; this class reads neither value.
        /// </summary>
        [ClientName("expectFunctions")]
        public bool ExpectFunctions
        {
            get
            {
                return _expectFunctions;
            }
            set
            {
                _expectFunctions = value;
                MarkDirty("ExpectFunctions");
            }
        }

        [ClientName("hitTestMode")]
        public string HitTestMode
        {
            get
            {
                return _hitTestMode;
            }
            set
            {
                _hitTestMode = value;
                MarkDirty("HitTestMode");
            }
        }

        /// <summary>
        /// Independent of HitTestMode; both are free-form strings with no check against a fixed set
        /// of modes.
        /// </summary>
        [ClientName("actualHitTestMode")]
        public string ActualHitTestMode
        {
            get
            {
                return _actualHitTestMode;
            }
            set
            {
                _actualHitTestMode = value;
                MarkDirty("ActualHitTestMode");
            }
        }

        /// <summary>
        /// FinalValue and PercentChange are plain stored doubles; this class computes neither from
        /// the data.
        /// </summary>
        [ClientName("finalValue")]
        public double FinalValue
        {
            get
            {
                return _finalValue;
            }
            set
            {
                _finalValue = value;
                MarkDirty("FinalValue");
            }
        }

        [ClientName("percentChange")]
        public double PercentChange
        {
            get
            {
                return _percentChange;
            }
            set
            {
                _percentChange = value;
                MarkDirty("PercentChange");
            }
        }

        /// <summary>
        /// Carries NativeProperty, the same attribute the scatter triangulation description puts on
        /// TriangulationStatusChangedRef.
        /// </summary>
        [NativeProperty]
        [ClientName("renderRequestedRef")]
        public string RenderRequestedRef
        {
            get
            {
                return _renderRequested;
            }
            set
            {
                _renderRequested = value;
                MarkDirty("RenderRequestedRef");
            }
        }

        /// <summary>
        /// A template reference held as a string, like the legend template references above;
        /// nothing checks that it names anything.
        /// </summary>
        [ClientName("tooltipTemplateRef")]
        public string TooltipTemplateRef
        {
            get
            {
                return _tooltipTemplateRef;
            }
            set
            {
                _tooltipTemplateRef = value;
                MarkDirty("TooltipTemplateRef");
            }
        }

        /// <summary>
        /// Title is the one property here without a ClientName attribute, so no camel-case name is
        /// given for it; the setter still reports Title to MarkDirty.
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                MarkDirty("Title");
            }
        }
    }
}
