/*
 * Holds the settings of a pie-style chart as plain values, alongside a string table that describes
 * how each setting is typed and mapped during registration. Each setter in PieChartBaseDescription
 * stores the new value and then calls MarkDirty with the property's own name, which lets the base
 * Description tell assigned properties apart from untouched ones. Those names are the same keys
 * that PieChartBaseDescriptionMetadata writes into its table. Register builds that table once in a
 * static dictionary, registers the event-argument descriptions on that first call, and passes the
 * table to the context under "PieChartBase", the same string that the Type property returns. The
 * module classes at the end each register a control's own metadata first and then the metadata of
 * its child series or ranges.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.ComponentModel;

using System.Linq.Expressions;
using Infragistics.Controls.Charts;
using Infragistics.Controls.Gauges;



namespace Infragistics.Controls.Description
{
    /// <summary>
    /// Abstract base for pie-chart descriptions, with no behaviour beyond storage. Each property
    /// pairs a private field with a setter that records the change by name. The setters never
    /// validate, clamp or convert, so any double (including NaN or a negative value) and any string
    /// (including null) is stored exactly as given.
    /// </summary>
    [DontObfuscate]
    [DontHideAttribute]
    public abstract class PieChartBaseDescription : Description
    {
        /// <summary>
        /// Holds the name of a template reference, not a template object; its metadata entry tags
        /// it as DataRef over String.
        /// </summary>
        private string _tooltipTemplateRef;


        

        #region TooltipTemplateRef

        /// <summary>
        /// ClientName gives the camel-case name for the property; the dirty-tracking key and the
        /// metadata key both use the Pascal-case property name instead.
        /// </summary>
        [ClientName("tooltipTemplateRef")]
        public string TooltipTemplateRef 
        {
            get
            {
                return this._tooltipTemplateRef;
            }

            set
            {
                // The field is assigned before MarkDirty runs, so the new value is already
                // readable by the time its name is recorded; every setter below follows this same
                // order.
                this._tooltipTemplateRef = value;
                // The string passed here must match this property's key in
                // PieChartBaseDescriptionMetadata exactly. Renaming the property without changing
                // both strings would separate the dirty name from its metadata entry.
                this.MarkDirty("TooltipTemplateRef");
            }
        }
        #endregion

        #region FontFamily

        /// <summary>
        /// Unlike most properties here, FontFamily and the other three font properties carry no
        /// ClientName attribute. Their metadata entries are added by RegisterOtherMetadata rather
        /// than FillMetadata.
        /// </summary>
        private string _fontFamily;
        public string FontFamily
        {
            get
            {
                return this._fontFamily;
            }
            set
            {
                this._fontFamily = value;
                this.MarkDirty("FontFamily");
            }
        }
        #endregion

        #region FontSize

        /// <summary>
        /// As a double, this defaults to 0 until it is set, so reading 0 does not show whether the
        /// font size was assigned; only the MarkDirty call records that.
        /// </summary>
        private double _fontSize;
        public double FontSize
        {
            get
            {
                return this._fontSize;
            }
            set
            {
                this._fontSize = value;
                this.MarkDirty("FontSize");
            }
        }
        #endregion

        #region FontWeight

        /// <summary>
        /// Kept as a string rather than a typed weight. For one target, its metadata entry routes
        /// the value into TextStyle through a named transform.
        /// </summary>
        private string _fontWeight;
        public string FontWeight
        {
            get
            {
                return this._fontWeight;
            }
            set
            {
                this._fontWeight = value;
                this.MarkDirty("FontWeight");
            }
        }
        #endregion

        #region FontStyle

        private string _fontStyle;
        public string FontStyle
        {
            get
            {
                return this._fontStyle;
            }
            set
            {
                this._fontStyle = value;
                this.MarkDirty("FontStyle");
            }
        }
        #endregion

        #region Type
        /// <summary>
        /// Read-only and overridable. The base value "PieChartBase" is the same key that
        /// PieChartBaseDescriptionMetadata.Register uses, and a derived class can override it to
        /// report a different type key.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "PieChartBase";
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// No field is set here, so every property starts at its language default: null for strings
        /// and arrays, 0 for doubles and false for bools. None of these is marked dirty until its
        /// setter runs.
        /// </summary>
        public PieChartBaseDescription()
            : base()
        {
           
        }
        #endregion


        #region DataSourceRef

        /// <summary>
        /// Stores the name of a data source, not the data itself; the metadata tags it DataRef with
        /// an object payload.
        /// </summary>
        private string _dataSourceRef;

        [ClientName("dataSourceRef")]
        public string DataSourceRef 
        {
            get
            {
                return this._dataSourceRef;
            }
            set
            {
                this._dataSourceRef = value;
                this.MarkDirty("DataSourceRef");
            }
        }
        #endregion 
		
        #region InnerExtent

        /// <summary>
        /// Any double is accepted and stored unchanged; no range is enforced at this level.
        /// </summary>
        private double _innerExtent;

        [ClientName("innerExtent")]
        public double InnerExtent 
        {
            get
            {
                return this._innerExtent;
            }
            set
            {
                this._innerExtent = value;
                this.MarkDirty("InnerExtent");
            }
        }
        #endregion 

        #region ValueMemberPath

        /// <summary>
        /// A member-path string naming which field of each data item supplies the slice value; it
        /// is stored as given and not checked against any data here.
        /// </summary>
        private string _valueMemberPath;

        [ClientName("valueMemberPath")]
        public string ValueMemberPath 
        {
            get
            {
                return this._valueMemberPath;
            }
            set
            {
                this._valueMemberPath = value;
                this.MarkDirty("ValueMemberPath");
            }
        }
        #endregion 

        #region LabelMemberPath

        private string _labelMemberPath;

        [ClientName("labelMemberPath")]
        public string LabelMemberPath 
        {
            get
            {
                return this._labelMemberPath;
            }
            set
            {
                this._labelMemberPath = value;
                this.MarkDirty("LabelMemberPath");
            }
        }
        #endregion 

        #region LegendLabelMemberPath

        private string _legendLabelMemberPath;

        [ClientName("legendLabelMemberPath")]
        public string LegendLabelMemberPath 
        {
            get
            {
                return this._legendLabelMemberPath;
            }
            set
            {
                this._legendLabelMemberPath = value;
                this.MarkDirty("LegendLabelMemberPath");
            }
        }
        #endregion

        #region LabelsPosition

        /// <summary>
        /// The metadata tags this as an exported type named LabelsPosition, but the value is stored
        /// as a plain string. Nothing here parses or checks it against that type's members.
        /// </summary>
        private string _labelsPosition;

        [ClientName("labelsPosition")]
        public string LabelsPosition 
        {
            get
            {
                return this._labelsPosition;
            }
            set
            {
                this._labelsPosition = value;
                this.MarkDirty("LabelsPosition");
            }
        }
        #endregion

        #region LabelOuterColor

        /// <summary>
        /// Held as a string, although its metadata type tag is Brush; the same holds for
        /// LabelInnerColor.
        /// </summary>
        private string _labelOuterColor;

        [ClientName("labelOuterColor")]
        public string LabelOuterColor 
        {
            get
            {
                return this._labelOuterColor;
            }
            set
            {
                this._labelOuterColor = value;
                this.MarkDirty("LabelOuterColor");
            }
        }
        #endregion 

        #region LabelInnerColor

        private string _labelInnerColor;

        [ClientName("labelInnerColor")]
        public string LabelInnerColor
        {
            get
            {
                return this._labelInnerColor;
            }
            set
            {
                this._labelInnerColor = value;
                this.MarkDirty("LabelInnerColor");
            }
        }
        #endregion 


        #region LeaderLineVisibility

        /// <summary>
        /// Stored as a string; its metadata names Visibility as the exported type the string stands
        /// for.
        /// </summary>
        private string _leaderLineVisibility;

        [ClientName("leaderLineVisibility")]
        public string LeaderLineVisibility 
        {
            get
            {
                return this._leaderLineVisibility;
            }
            set
            {
                this._leaderLineVisibility = value;
                this.MarkDirty("LeaderLineVisibility");
            }
        }
        #endregion

        #region LeaderLineType

        private string _leaderLineType;

        [ClientName("leaderLineType")]
        public string LeaderLineType 
        {
            get
            {
                return this._leaderLineType;
            }
            set
            {
                this._leaderLineType = value;
                this.MarkDirty("LeaderLineType");
            }
        }
        #endregion 

        #region LeaderLineMargin

        /// <summary>
        /// A plain double with no lower bound applied here, so a negative margin is stored as
        /// given.
        /// </summary>
        private double _leaderLineMargin;

        [ClientName("leaderLineMargin")]
        public double LeaderLineMargin 
        {
            get
            {
                return this._leaderLineMargin;
            }
            set
            {
                this._leaderLineMargin = value;
                this.MarkDirty("LeaderLineMargin");
            }
        }
        #endregion 
		
        #region OthersCategoryThreshold

        /// <summary>
        /// Works together with OthersCategoryType and OthersCategoryText in the metadata. This
        /// class only stores the three values and does not relate them to each other.
        /// </summary>
        private double _othersCategoryThreshold;

        [ClientName("othersCategoryThreshold")]
        public double OthersCategoryThreshold 
        {
            get
            {
                return this._othersCategoryThreshold;
            }
            set
            {
                this._othersCategoryThreshold = value;
                this.MarkDirty("OthersCategoryThreshold");
            }
        }
        #endregion 

        #region OthersCategoryType

        private string _othersCategoryType;

        [ClientName("othersCategoryType")]
        public string OthersCategoryType 
        {
            get
            {
                return this._othersCategoryType;
            }
            set
            {
                this._othersCategoryType = value;
                this.MarkDirty("OthersCategoryType");
            }
        }
        #endregion 

        #region OthersCategoryText

        private string _othersCategoryText;

        [ClientName("othersCategoryText")]
        public string OthersCategoryText 
        {
            get
            {
                return this._othersCategoryText;
            }
            set
            {
                this._othersCategoryText = value;
                this.MarkDirty("OthersCategoryText");
            }
        }
        #endregion 
		
        #region ExplodedRadius

        /// <summary>
        /// ExplodedRadius and RadiusFactor are both tagged Number:double; neither is scaled or
        /// bounded by this class.
        /// </summary>
        private double _explodedRadius;

        [ClientName("explodedRadius")]
        public double ExplodedRadius 
        {
            get
            {
                return this._explodedRadius;
            }
            set
            {
                this._explodedRadius = value;
                this.MarkDirty("ExplodedRadius");
            }
        }
        #endregion 

        #region RadiusFactor

        private double _radiusFactor;

        [ClientName("radiusFactor")]
        public double RadiusFactor 
        {
            get
            {
                return this._radiusFactor;
            }
            set
            {
                this._radiusFactor = value;
                this.MarkDirty("RadiusFactor");
            }
        }
        #endregion 

        #region AllowSliceSelection

        /// <summary>
        /// A plain bool that defaults to false until set.
        /// </summary>
        private bool _allowSliceSelection;

        [ClientName("allowSliceSelection")]
        public bool AllowSliceSelection 
        {
            get
            {
                return this._allowSliceSelection;
            }
            set
            {
                this._allowSliceSelection = value;
                this.MarkDirty("AllowSliceSelection");
            }
        }
        #endregion 

        #region AllowSliceExplosion

        private bool _allowSliceExplosion;

        [ClientName("allowSliceExplosion")]
        public bool AllowSliceExplosion 
        {
            get
            {
                return this._allowSliceExplosion;
            }
            set
            {
                this._allowSliceExplosion = value;
                this.MarkDirty("AllowSliceExplosion");
            }
        }
        #endregion 

        #region ExplodedSlices

        /// <summary>
        /// Only the array reference is stored. Changing elements of an array that is already
        /// assigned does not call MarkDirty, so a change is recorded only when the property is
        /// assigned again. The metadata tags this as an Int32 index collection.
        /// </summary>
        private Int32[] _explodedSlices;

        [ClientName("explodedSlices")]
        public int[] ExplodedSlices 
        {
            get
            {
                return this._explodedSlices;
            }
            set
            {
                this._explodedSlices = value;
                this.MarkDirty("ExplodedSlices");
            }
        }
        #endregion 
		
        #region LabelExtent

        private double _labelExtent;

        [ClientName("labelExtent")]
        public double LabelExtent 
        {
            get
            {
                return this._labelExtent;
            }
            set
            {
                this._labelExtent = value;
                this.MarkDirty("LabelExtent");
            }
        }
        #endregion 

        #region StartAngle

        /// <summary>
        /// The angle is stored as given, with no wrapping into a 0–360 range.
        /// </summary>
        private double _startAngle;

        [ClientName("startAngle")]
        public double StartAngle 
        {
            get
            {
                return this._startAngle;
            }
            set
            {
                this._startAngle = value;
                this.MarkDirty("StartAngle");
            }
        }
        #endregion 

        #region SweepDirection

        /// <summary>
        /// Like the other exported-type properties, this is stored as a string and never checked
        /// against the SweepDirection type named in its metadata.
        /// </summary>
        private string _sweepDirection;

        [ClientName("sweepDirection")]
        public string SweepDirection 
        {
            get
            {
                return this._sweepDirection;
            }
            set
            {
                this._sweepDirection = value;
                this.MarkDirty("SweepDirection");
            }
        }
        #endregion 

        #region OthersCategoryFill

        /// <summary>
        /// The four OthersCategory style properties are flat here. Their metadata points one target
        /// at fields of an OthersCategoryStyle member (for example OthersCategoryStyle.Fill) and
        /// the other target at a same-named property.
        /// </summary>
        private string _othersCategoryFill;

        [ClientName("othersCategoryFill")]
        public string OthersCategoryFill 
        {
            get
            {
                return this._othersCategoryFill;
            }
            set
            {
                this._othersCategoryFill = value;
                this.MarkDirty("OthersCategoryFill");
            }
        }
        #endregion 

        #region OthersCategoryStroke

        private string _othersCategoryStroke;

        [ClientName("othersCategoryStroke")]
        public string OthersCategoryStroke 
        {
            get
            {
                return this._othersCategoryStroke;
            }
            set
            {
                this._othersCategoryStroke = value;
                this.MarkDirty("OthersCategoryStroke");
            }
        }
        #endregion 

        #region OthersCategoryStrokeThickness

        private double _othersCategoryStrokeThickness;

        [ClientName("othersCategoryStrokeThickness")]
        public double OthersCategoryStrokeThickness 
        {
            get
            {
                return this._othersCategoryStrokeThickness;
            }
            set
            {
                this._othersCategoryStrokeThickness = value;
                this.MarkDirty("OthersCategoryStrokeThickness");
            }
        }
        #endregion 

        #region OthersCategoryOpacity

        private double _othersCategoryOpacity;

        [ClientName("othersCategoryOpacity")]
        public double OthersCategoryOpacity 
        {
            get
            {
                return this._othersCategoryOpacity;
            }
            set
            {
                this._othersCategoryOpacity = value;
                this.MarkDirty("OthersCategoryOpacity");
            }
        }
        #endregion 

        #region SelectedSliceFill

        /// <summary>
        /// The four SelectedSlice style properties follow the same pattern as the OthersCategory
        /// ones. Their metadata maps one target into SelectedStyle members and the other target to
        /// flat properties.
        /// </summary>
        private string _selectedSliceFill;

        [ClientName("selectedSliceFill")]
        public string SelectedSliceFill 
        {
            get
            {
                return this._selectedSliceFill;
            }
            set
            {
                this._selectedSliceFill = value;
                this.MarkDirty("SelectedSliceFill");
            }
        }
        #endregion 

        #region SelectedSliceStroke

        private string _selectedSliceStroke;

        [ClientName("selectedSliceStroke")]
        public string SelectedSliceStroke 
        {
            get
            {
                return this._selectedSliceStroke;
            }
            set
            {
                this._selectedSliceStroke = value;
                this.MarkDirty("SelectedSliceStroke");
            }
        }
        #endregion 

        #region SelectedSliceStrokeThickness

        private double _selectedSliceStrokeThickness;

        [ClientName("selectedSliceStrokeThickness")]
        public double SelectedSliceStrokeThickness 
        {
            get
            {
                return this._selectedSliceStrokeThickness;
            }
            set
            {
                this._selectedSliceStrokeThickness = value;
                this.MarkDirty("SelectedSliceStrokeThickness");
            }
        }
        #endregion 

        #region SelectedSliceOpacity

        private double _selectedSliceOpacity;

        [ClientName("selectedSliceOpacity")]
        public double SelectedSliceOpacity 
        {
            get
            {
                return this._selectedSliceOpacity;
            }
            set
            {
                this._selectedSliceOpacity = value;
                this.MarkDirty("SelectedSliceOpacity");
            }
        }
        #endregion 

        #region Brushes

        /// <summary>
        /// Both Brushes and Outlines store a string array reference and are tagged
        /// BrushCollection:string. As with ExplodedSlices, only reassigning the whole array calls
        /// MarkDirty.
        /// </summary>
        private string[] _brushes;

        [ClientName("brushes")]
        public string[] Brushes 
        {
            get
            {
                return this._brushes;
            }
            set
            {
                this._brushes = value;
                this.MarkDirty("Brushes");
            }
        }
        #endregion 

        #region Outlines

        private string[] _outlines;

        [ClientName("outlines")]
        public string[] Outlines 
        {
            get
            {
                return this._outlines;
            }
            set
            {
                this._outlines = value;
                this.MarkDirty("Outlines");
            }
        }
        #endregion 
		
        #region LegendItemTemplateRef

        /// <summary>
        /// The legend item template and the badge template are stored as reference names, and their
        /// metadata maps them to template properties of the same names.
        /// </summary>
        private string _legendItemTemplateRef;

        [ClientName("legendItemTemplateRef")]
        public string LegendItemTemplateRef 
        {
            get
            {
                return this._legendItemTemplateRef;
            }
            set
            {
                this._legendItemTemplateRef = value;
                this.MarkDirty("LegendItemTemplateRef");
            }
        }
        #endregion 

        #region LegendItemBadgeTemplateRef

        private string _legendItemBadgeTemplateRef;

        [ClientName("legendItemBadgeTemplateRef")]
        public string LegendItemBadgeTemplateRef 
        {
            get
            {
                return this._legendItemBadgeTemplateRef;
            }
            set
            {
                this._legendItemBadgeTemplateRef = value;
                this.MarkDirty("LegendItemBadgeTemplateRef");
            }
        }
        #endregion 

        #region IsSurfaceInteractionDisabled

        /// <summary>
        /// Boolean and bool are the same type, so this field matches the bool property exactly.
        /// </summary>
        private Boolean _isSurfaceInteractionDisabled;

        [ClientName("isSurfaceInteractionDisabled")]
        public bool IsSurfaceInteractionDisabled 
        {
            get
            {
                return this._isSurfaceInteractionDisabled;
            }
            set
            {
                this._isSurfaceInteractionDisabled = value;
                this.MarkDirty("IsSurfaceInteractionDisabled");
            }
        }
        #endregion 

        #region FormatLabelRef

        /// <summary>
        /// FormatLabelRef and FormatLegendLabelRef hold the names of methods; their metadata tags
        /// them MethodRef, not DataRef.
        /// </summary>
        private string _formatLabelRef;

        [ClientName("formatLabelRef")]
        public string FormatLabelRef 
        {
            get
            {
                return this._formatLabelRef;
            }
            set
            {
                this._formatLabelRef = value;
                this.MarkDirty("FormatLabelRef");
            }
        }
        #endregion 

        #region FormatLegendLabelRef

        private string _formatLegendLabelRef;

        [ClientName("formatLegendLabelRef")]
        public string FormatLegendLabelRef 
        {
            get
            {
                return this._formatLegendLabelRef;
            }
            set
            {
                this._formatLegendLabelRef = value;
                this.MarkDirty("FormatLegendLabelRef");
            }
        }
        #endregion 
		
        #region PixelScalingRatio

        /// <summary>
        /// PixelScalingRatio and ActualPixelScalingRatio are both plain writable doubles, and each
        /// marks itself dirty independently; nothing here derives one from the other.
        /// </summary>
        private double _pixelScalingRatio;

        [ClientName("pixelScalingRatio")]
        public double PixelScalingRatio 
        {
            get
            {
                return this._pixelScalingRatio;
            }
            set
            {
                this._pixelScalingRatio = value;
                this.MarkDirty("PixelScalingRatio");
            }
        }
        #endregion 

        #region ActualPixelScalingRatio

        private double _actualPixelScalingRatio;

        [ClientName("actualPixelScalingRatio")]
        public double ActualPixelScalingRatio 
        {
            get
            {
                return this._actualPixelScalingRatio;
            }
            set
            {
                this._actualPixelScalingRatio = value;
                this.MarkDirty("ActualPixelScalingRatio");
            }
        }
        #endregion 

        #region SelectionMode

        /// <summary>
        /// Stored as a string whose metadata names SliceSelectionMode as its exported type.
        /// </summary>
        private string _selectionMode;

        [ClientName("selectionMode")]
        public string SelectionMode 
        {
            get
            {
                return this._selectionMode;
            }
            set
            {
                this._selectionMode = value;
                this.MarkDirty("SelectionMode");
            }
        }
        #endregion

        #region SelectedItemRef

        /// <summary>
        /// SelectedItemRef names a single item by reference and is tagged DataRef. SelectedItems,
        /// by contrast, holds the item objects themselves in an array.
        /// </summary>
        private string _selectedItemRef;

        [ClientName("selectedItemRef")]
        public string SelectedItemRef 
        {
            get
            {
                return this._selectedItemRef;
            }
            set
            {
                this._selectedItemRef = value;
                this.MarkDirty("SelectedItemRef");
            }
        }
        #endregion 

        #region SelectedItems

        /// <summary>
        /// The array reference is stored as is, and the metadata tags it as an object collection.
        /// Only reassignment calls MarkDirty; changing its elements does not.
        /// </summary>
        private object[] _selectedItems;

        [ClientName("selectedItems")]
        public object[] SelectedItems 
        {
            get
            {
                return this._selectedItems;
            }
            set
            {
                this._selectedItems = value;
                this.MarkDirty("SelectedItems");
            }
        }
        #endregion 

        #region TextStyle

        /// <summary>
        /// A single style string. For one target, the metadata routes FontFamily, FontSize,
        /// FontStyle and FontWeight into it through transforms.
        /// </summary>
        private string _textStyle;

        [ClientName("textStyle")]
        public string TextStyle 
        {
            get
            {
                return this._textStyle;
            }
            set
            {
                this._textStyle = value;
                this.MarkDirty("TextStyle");
            }
        }
        #endregion	
        #region LabelClickRef

        /// <summary>
        /// The backing field drops the Ref suffix, while the property, its ClientName and its dirty
        /// key all keep it. This pattern repeats for all six event-reference properties below.
        /// </summary>
        private string _labelClick;

        /// <summary>
        /// Each event-reference property carries NativeProperty. Its metadata entry is EventRef
        /// followed by the camel-case event name without Ref, for example EventRef::labelClick.
        /// </summary>
        [ClientName("labelClickRef")]
        [NativeProperty]
        public string LabelClickRef 
        {
            get
            {
                return this._labelClick;
            }
            set
            {
                this._labelClick = value;
                this.MarkDirty("LabelClickRef");
            }
        }
        #endregion
		
        #region SelectedItemChangingRef

        /// <summary>
        /// The Changing and Changed properties for the single selected item and for the
        /// selected-items collection are four separate references. Each event has its own
        /// event-args metadata, which EnsureMetadata registers.
        /// </summary>
        private string _selectedItemChanging;

        [ClientName("selectedItemChangingRef")]
        [NativeProperty]
        public string SelectedItemChangingRef 
        {
            get
            {
                return this._selectedItemChanging;
            }
            set
            {
                this._selectedItemChanging = value;
                this.MarkDirty("SelectedItemChangingRef");
            }
        }
        #endregion
		
        #region SelectedItemsChangingRef

        /// <summary>
        /// Holds the name of the handler for the collection-level selection event that fires before
        /// the change.
        /// </summary>
        private string _selectedItemsChanging;

        [ClientName("selectedItemsChangingRef")]
        [NativeProperty]
        public string SelectedItemsChangingRef 
        {
            get
            {
                return this._selectedItemsChanging;
            }
            set
            {
                this._selectedItemsChanging = value;
                this.MarkDirty("SelectedItemsChangingRef");
            }
        }
        #endregion
		
        #region SelectedItemChangedRef

        /// <summary>
        /// Holds the name of the handler for the single-item event that fires after the selection
        /// change.
        /// </summary>
        private string _selectedItemChanged;

        [ClientName("selectedItemChangedRef")]
        [NativeProperty]
        public string SelectedItemChangedRef 
        {
            get
            {
                return this._selectedItemChanged;
            }
            set
            {
                this._selectedItemChanged = value;
                this.MarkDirty("SelectedItemChangedRef");
            }
        }
        #endregion
		
        #region SelectedItemsChangedRef

        /// <summary>
        /// Holds the name of the handler for the collection-level event that fires after the
        /// selection change.
        /// </summary>
        private string _selectedItemsChanged;

        [ClientName("selectedItemsChangedRef")]
        [NativeProperty]
        public string SelectedItemsChangedRef 
        {
            get
            {
                return this._selectedItemsChanged;
            }
            set
            {
                this._selectedItemsChanged = value;
                this.MarkDirty("SelectedItemsChangedRef");
            }
        }
        #endregion

        #region SliceClickRef

        /// <summary>
        /// The last event reference; its event-args type is registered last in EnsureMetadata.
        /// </summary>
        private string _sliceClick;

        [ClientName("sliceClickRef")]
        [NativeProperty]
        public string SliceClickRef 
        {
            get
            {
                return this._sliceClick;
            }
            set
            {
                this._sliceClick = value;
                this.MarkDirty("SliceClickRef");
            }
        }
        #endregion
    }
	/// <summary>
	/// Builds and registers the type table for PieChartBaseDescription. Each key is a property
	/// name, and each value is a descriptor string that the context interprets. The table is built
	/// lazily into one static dictionary, which is shared by every call to Register.
	/// </summary>
	public class PieChartBaseDescriptionMetadata
    {
        /// <summary>
        /// Stays null until the first EnsureMetadata call. After that, the same instance is reused
        /// and handed to the context on every Register call.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// The context parameter is not used here. This adds the tooltip entry and the four font
        /// entries, each of which has a parenthesized target list in front of its type tag.
        /// </summary>
        private static void RegisterOtherMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
        {
            // DataRef:String uses a single colon, while entries such as DataSourceRef use
            // DataRef::object. The descriptor text is passed through unchanged, so its exact
            // spelling is what the context receives.
            metadata["TooltipTemplateRef"] = "(w:ToolTip)DataRef:String";
			// Each descriptor has the same shape: an optional parenthesized, comma-separated list
			// of key:target pairs (where a target may add a slash and a transform name), followed
			// by the type tag. For example, FontSize maps web to TextStyle through
			// FontSizeTransform and has the type tag Number:double.
			metadata["FontFamily"] = "(w:FontFamily/FontFamilyTransform,wf:FontFamily,web:TextStyle/FontFamilyTransform)String";
            metadata["FontSize"] = "(w:FontSize,wf:FontSize,web:TextStyle/FontSizeTransform)Number:double";
            metadata["FontStyle"] = "(w:FontStyle/FontStyleTransform,wf:FontStyle/FontStyleTransform,web:TextStyle/FontStyleTransform)String";
            metadata["FontWeight"] = "(w:FontWeight/FontWeightTransform,wf:FontStyle/FontWeightTransform,web:TextStyle/FontWeightTransform)String";
        }

        /// <summary>
        /// Builds the table only once. The context passed on that first call is the only one that
        /// receives the event-args registrations; later calls return at once and leave the context
        /// argument unused.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // A plain null check is the only guard, so the table is filled on the first call and
            // then kept for all later ones.
            if (_metadata == null)
            {
                // The new dictionary is assigned to the static field before it is filled, so the
                // field is no longer null while FillMetadata runs.
                _metadata = new Dictionary<string, string>();
                PieChartBaseDescriptionMetadata.FillMetadata(context, _metadata);
                

                // Registers the event-argument descriptions for the six events named in
                // FillMetadata, in the same order as their EventRef entries. This happens once,
                // together with the table build.
                LabelClickEventArgsDescriptionMetadata.Register(context);
                SelectedItemChangingEventArgsDescriptionMetadata.Register(context);
                SelectedItemsChangingEventArgsDescriptionMetadata.Register(context);
                SelectedItemChangedEventArgsDescriptionMetadata.Register(context);
                SelectedItemsChangedEventArgsDescriptionMetadata.Register(context);
                SliceClickEventArgsDescriptionMetadata.Register(context);

            }
        }

        /// <summary>
        /// Writes one entry for each settable property of PieChartBaseDescription, 54 keys in total
        /// once RegisterOtherMetadata has added its five. Type has no entry because it has no
        /// setter. Because the dictionary indexer overwrites values, calling this on a dictionary
        /// that is already filled replaces entries and does not throw.
        /// </summary>
        internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
        {
			// A parenthesized prefix is present only where a property maps to a differently named
			// member on a target. Entries without a prefix consist of the type tag alone.
			metadata["DataSourceRef"] = "(w:ItemsSource,wf:ItemsSource)DataRef::object";
			metadata["InnerExtent"] = "Number:double";
			metadata["ValueMemberPath"] = "String";
			metadata["LabelMemberPath"] = "String";
			metadata["LegendLabelMemberPath"] = "String";
			// ExportedType entries have the shape ExportedType:string:Name, meaning the stored
			// string stands for a value of the named type, here LabelsPosition.
			metadata["LabelsPosition"] = "ExportedType:string:LabelsPosition";
			metadata["LabelOuterColor"] = "Brush";
			metadata["LabelInnerColor"] = "Brush";
			metadata["LeaderLineVisibility"] = "ExportedType:string:Visibility";
			metadata["LeaderLineType"] = "ExportedType:string:LeaderLineType";
			metadata["LeaderLineMargin"] = "Number:double";
			metadata["OthersCategoryThreshold"] = "Number:double";
			metadata["OthersCategoryType"] = "ExportedType:string:OthersCategoryType";
			metadata["OthersCategoryText"] = "String";
			metadata["ExplodedRadius"] = "Number:double";
			metadata["RadiusFactor"] = "Number:double";
			metadata["AllowSliceSelection"] = "Boolean";
			metadata["AllowSliceExplosion"] = "Boolean";
			// Collection entries list the element type, then a collection type name, then a second
			// element type name. For example, ExplodedSlices gives int, IndexCollection and Int32.
			metadata["ExplodedSlices"] = "Collection:int:IndexCollection:Int32";
			metadata["LabelExtent"] = "Number:double";
			metadata["StartAngle"] = "Number:double";
			metadata["SweepDirection"] = "ExportedType:string:SweepDirection";
			// The w target uses a dotted path into a style member, while the wf target uses a flat
			// property of the same name; the following seven entries do the same.
			metadata["OthersCategoryFill"] = "(w:OthersCategoryStyle.Fill,wf:OthersCategoryFill)String";
			metadata["OthersCategoryStroke"] = "(w:OthersCategoryStyle.Stroke,wf:OthersCategoryStroke)String";
			metadata["OthersCategoryStrokeThickness"] = "(w:OthersCategoryStyle.StrokeThickness,wf:OthersCategoryStrokeThickness)Number:double";
			metadata["OthersCategoryOpacity"] = "(w:OthersCategoryStyle.Opacity,wf:OthersCategoryOpacity)Number:double";
			metadata["SelectedSliceFill"] = "(w:SelectedStyle.Fill,wf:SelectedSliceFill)String";
			metadata["SelectedSliceStroke"] = "(w:SelectedStyle.Stroke,wf:SelectedSliceStroke)String";
			metadata["SelectedSliceStrokeThickness"] = "(w:SelectedStyle.StrokeThickness,wf:SelectedSliceStrokeThickness)Number:double";
			metadata["SelectedSliceOpacity"] = "(w:SelectedStyle.Opacity,wf:SelectedSliceOpacity)Number:double";
			// Both colour-array properties share the BrushCollection:string tag, which matches
			// their string[] type.
			metadata["Brushes"] = "BrushCollection:string";
			metadata["Outlines"] = "BrushCollection:string";
			metadata["LegendItemTemplateRef"] = "(w:LegendItemTemplate,wf:LegendItemTemplate)DataRef::object";
			metadata["LegendItemBadgeTemplateRef"] = "(w:LegendItemBadgeTemplate,wf:LegendItemBadgeTemplate)DataRef::object";
			metadata["IsSurfaceInteractionDisabled"] = "Boolean";
			// MethodRef marks a value that names a method. The two format properties map to
			// targets with matching names.
			metadata["FormatLabelRef"] = "(w:FormatLabel,wf:FormatLabel)MethodRef";
			metadata["FormatLegendLabelRef"] = "(w:FormatLegendLabel,wf:FormatLegendLabel)MethodRef";
			metadata["PixelScalingRatio"] = "Number:double";
			metadata["ActualPixelScalingRatio"] = "Number:double";
			metadata["SelectionMode"] = "ExportedType:string:SliceSelectionMode";
			metadata["SelectedItemRef"] = "(w:SelectedItem,wf:SelectedItem)DataRef";
			// The tag for SelectedItems matches its object[] type. SelectedItemRef, just above,
			// names only one item through DataRef.
			metadata["SelectedItems"] = "Collection:Object:ObjectCollection:Object";
			metadata["TextStyle"] = "String";
			// The event name after the double colon is the camel-case form without the Ref suffix,
			// for example SelectedItemChangingRef becomes selectedItemChanging.
			metadata["LabelClickRef"] = "EventRef::labelClick";
			metadata["SelectedItemChangingRef"] = "EventRef::selectedItemChanging";
			metadata["SelectedItemsChangingRef"] = "EventRef::selectedItemsChanging";
			metadata["SelectedItemChangedRef"] = "EventRef::selectedItemChanged";
			metadata["SelectedItemsChangedRef"] = "EventRef::selectedItemsChanged";
			metadata["SliceClickRef"] = "EventRef::sliceClick";
			// Runs after every entry above, so if it ever wrote a key already set here, its value
			// would win. At present, none of its five keys overlap with the others.
			RegisterOtherMetadata(context, metadata);
        }

        /// <summary>
        /// Ensures the table exists, then registers it. Repeated calls register the same dictionary
        /// instance under the same key again.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            PieChartBaseDescriptionMetadata.EnsureMetadata(context);
            // The key "PieChartBase" is the same string that PieChartBaseDescription.Type returns,
            // so the two have to change together.
            context.Register("PieChartBase", _metadata);
        }
    }
}
namespace Infragistics.Controls.Description
{
    /// <summary>
    /// This class contains the registration methods for the somewhat custom DoughnutChartDescription. 
    /// </summary>
    [DontObfuscate]
    public class DoughnutChartDescriptionModule
    {
        /// <summary>
        /// Registers the metadata for the doughnut chart and for its child ring series
        /// </summary>
        /// <param name="context">The registration context</param>
        public static void Register(TypeDescriptionContext context)
        {
            //register the doughnut chart's own properties
            DoughnutChartDescriptionMetadata.Register(context);
            //register the properties belonging to the child ring series
            RingSeriesDescriptionMetadata.Register(context);
        }
    }
}
namespace Infragistics.Controls.Description
{
    /// <summary>
    /// This class contains the registration methods for the somewhat custom RadialGaugeDescription. 
    /// </summary>
    [DontObfuscate]
    public class RadialGaugeDescriptionModule
    {
        /// <summary>
        /// Registers the metadata for the RadialGauge class and for its ranges
        /// </summary>
        /// <param name="context">The registration context</param>
        public static void Register(TypeDescriptionContext context)
        {
            //register the radial gauge's own properties
            RadialGaugeDescriptionMetadata.Register(context);
            //register the properties belonging to the radial gauge's ranges
            RadialGaugeRangeDescriptionMetadata.Register(context);
        }
    }
    /// <summary>
    /// The linear gauge's own metadata is registered first, followed by the range metadata. The
    /// same range metadata class is also used by BulletGraphDescriptionModule.
    /// </summary>
    [DontObfuscate]
    public class LinearGaugeDescriptionModule
    {
        /// <summary>
        /// Registers the metadata for the LinearGauge class and for its ranges
        /// </summary>
        /// <param name="context">The registration context</param>
        public static void Register(TypeDescriptionContext context)
        {
            //register the linear gauge's own properties
            LinearGaugeDescriptionMetadata.Register(context);
            //register the properties belonging to the linear gauge's ranges
            LinearGraphRangeDescriptionMetadata.Register(context);
        }
    }
    /// <summary>
    /// The bullet graph has no range metadata of its own here. It registers
    /// LinearGraphRangeDescriptionMetadata, the same range metadata used by the linear gauge
    /// module, so registering both modules calls that Register twice.
    /// </summary>
    [DontObfuscate]
    public class BulletGraphDescriptionModule
    {
        /// <summary>
        /// Registers the metadata for the BulletGraph class and for its ranges
        /// </summary>
        /// <param name="context">The registration context</param>
        public static void Register(TypeDescriptionContext context)
        {
            //register the bullet graph's own properties
            BulletGraphDescriptionMetadata.Register(context);
            //register the properties belonging to the bullet graph's ranges
            LinearGraphRangeDescriptionMetadata.Register(context);
        }
    }
}
