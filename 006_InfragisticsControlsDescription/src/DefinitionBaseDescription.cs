/*
 * Stores the settings of a DefinitionBase description as plain values: brushes as strings,
 * per-side border widths as ints, opacities as doubles, alignments and line-break modes as
 * strings, and string references for three events. Every property setter except those of the four
 * font auto-properties first writes its backing field and then calls the inherited MarkDirty with
 * the property's Pascal-cased name. That name is also the key DefinitionBaseDescriptionMetadata
 * uses to record the property's type descriptor. The Type property gives the key under which that
 * metadata is registered, and subclasses override it with their own key.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.Windows;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Description
{
    /// <summary>
    /// Abstract, so only subclasses are ever instantiated; in line with that,
    /// DefinitionBaseDescriptionMetadata.Register registers a type table for "DefinitionBase" but
    /// no description constructor, while DetrendedPriceOscillatorIndicatorDescriptionMetadata does
    /// register a constructor for its concrete type.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public abstract class DefinitionBaseDescription : Description
    {
        #region Member Variables
        /// <summary>
        /// Backing fields rely on the C# defaults: null for every string and 0 for every int and
        /// double, so a new description reports null brushes, zero border widths and opacities of 0
        /// until a setter runs.
        /// </summary>
        string _background = null;
        string _border = null;
        string _activationBorder = null;
        /// <summary>
        /// Many settings come in pairs, such as _border and _actualBorder or _background and
        /// _actualBackground; each half has its own property and MarkDirty name, and nothing in
        /// this class copies one into the other.
        /// </summary>
        string _actualBorder = null;
        /// <summary>
        /// Border widths are kept per side; their setters store any int, including negatives,
        /// without clamping.
        /// </summary>
        int _borderLeftWidth = 0;
        int _borderTopWidth = 0;
        int _borderRightWidth = 0;
        int _borderBottomWidth = 0;
        /// <summary>
        /// The activation border has its own four side widths, independent of the _border widths
        /// above and of the _activationBorder brush string.
        /// </summary>
        int _activationBorderLeftWidth = 0;
        int _activationBorderTopWidth = 0;
        int _activationBorderRightWidth = 0;
        int _activationBorderBottomWidth = 0;
        string _actualBackground = null;
        string _actualActivationBorder = null;
        string _stickyRowBackground = null;
        string _actualStickyRowBackground = null;
        string _pinnedRowBackground = null;
        string _actualPinnedRowBackground = null;
        string _lastStickyRowBackground = null;
        string _actualLastStickyRowBackground = null;
        double _contentOpacity = 0;
        string _horizontalAlignment = null;
        string _verticalAlignment = null;
        string _lineBreakMode = null;
        string _actualLineBreakMode = null;
        string _textColor = null;
        string _actualTextColor = null;
        double _pinnedRowOpacity = 0;
        double _actualPinnedRowOpacity = 0;
        /// <summary>
        /// These three fields back DataBindingRef, DataBoundRef and CellStyleKeyRequestedRef; their
        /// names drop the Ref suffix, so match them by the property that reads and writes them
        /// rather than by name.
        /// </summary>
        string _dataBinding = null;
        string _dataBound = null;
        string _cellStyleKeyRequested = null;
        #endregion // Member Variables

        #region Type
        /// <summary>
        /// Virtual registration key: "DefinitionBase" here is the same string
        /// DefinitionBaseDescriptionMetadata.Register passes to the context, and
        /// DetrendedPriceOscillatorIndicatorDescription overrides it with the key its own metadata
        /// class uses, so a key change must be made in both the description and its metadata class.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "DefinitionBase";
            }
        }
        #endregion // Type

        #region Constructors
        /// <summary>
        /// Empty; every field keeps its initializer value until a property is set.
        /// </summary>
        public DefinitionBaseDescription()
        {
        }
        #endregion // Constructors

        #region Properties
        #region Background
        /// <summary>
        /// Each property carries three spellings of its name that must stay in step: the
        /// camel-cased ClientName here, the Pascal-cased property name, and the same Pascal-cased
        /// string passed to MarkDirty and used as the metadata dictionary key.
        /// </summary>
        [ClientName("background")]
        public string Background
        {
            get
            {
                return this._background;
            }
            set
            {
                // The field is written first, so by the time MarkDirty runs the field already
                // holds the new value; there is no equality check, so setting the same value again
                // still calls MarkDirty.
                this._background = value;
                this.MarkDirty("Background");
            }
        }
        #endregion // Background
        #region Border
        [ClientName("border")]
        public string Border
        {
            get
            {
                return this._border;
            }
            set
            {
                this._border = value;
                this.MarkDirty("Border");
            }
        }
        #endregion // Border
        #region ActivationBorder
        /// <summary>
        /// ActivationBorder is a brush string separate from Border; the metadata types both as
        /// "Brush".
        /// </summary>
        [ClientName("activationBorder")]
        public string ActivationBorder
        {
            get
            {
                return this._activationBorder;
            }
            set
            {
                this._activationBorder = value;
                this.MarkDirty("ActivationBorder");
            }
        }
        #endregion // ActivationBorder
        #region ActualBorder
        [ClientName("actualBorder")]
        public string ActualBorder
        {
            get
            {
                return this._actualBorder;
            }
            set
            {
                this._actualBorder = value;
                this.MarkDirty("ActualBorder");
            }
        }
        #endregion // ActualBorder
        #region BorderLeftWidth
        /// <summary>
        /// The int type here matches the "Number:int" descriptor in the metadata; changing it to
        /// another numeric type means changing that entry too.
        /// </summary>
        [ClientName("borderLeftWidth")]
        public int BorderLeftWidth
        {
            get
            {
                return this._borderLeftWidth;
            }
            set
            {
                this._borderLeftWidth = value;
                this.MarkDirty("BorderLeftWidth");
            }
        }
        #endregion // BorderLeftWidth
        #region BorderTopWidth
        [ClientName("borderTopWidth")]
        public int BorderTopWidth
        {
            get
            {
                return this._borderTopWidth;
            }
            set
            {
                this._borderTopWidth = value;
                this.MarkDirty("BorderTopWidth");
            }
        }
        #endregion // BorderTopWidth
        #region BorderRightWidth
        [ClientName("borderRightWidth")]
        public int BorderRightWidth
        {
            get
            {
                return this._borderRightWidth;
            }
            set
            {
                this._borderRightWidth = value;
                this.MarkDirty("BorderRightWidth");
            }
        }
        #endregion // BorderRightWidth
        #region BorderBottomWidth
        [ClientName("borderBottomWidth")]
        public int BorderBottomWidth
        {
            get
            {
                return this._borderBottomWidth;
            }
            set
            {
                this._borderBottomWidth = value;
                this.MarkDirty("BorderBottomWidth");
            }
        }
        #endregion // BorderBottomWidth
        #region ActivationBorderLeftWidth
        /// <summary>
        /// Same int and MarkDirty pattern as BorderLeftWidth, but the name passed is
        /// "ActivationBorderLeftWidth", a separate metadata key.
        /// </summary>
        [ClientName("activationBorderLeftWidth")]
        public int ActivationBorderLeftWidth
        {
            get
            {
                return this._activationBorderLeftWidth;
            }
            set
            {
                this._activationBorderLeftWidth = value;
                this.MarkDirty("ActivationBorderLeftWidth");
            }
        }
        #endregion // ActivationBorderLeftWidth
        #region ActivationBorderTopWidth
        [ClientName("activationBorderTopWidth")]
        public int ActivationBorderTopWidth
        {
            get
            {
                return this._activationBorderTopWidth;
            }
            set
            {
                this._activationBorderTopWidth = value;
                this.MarkDirty("ActivationBorderTopWidth");
            }
        }
        #endregion // ActivationBorderTopWidth
        #region ActivationBorderRightWidth
        [ClientName("activationBorderRightWidth")]
        public int ActivationBorderRightWidth
        {
            get
            {
                return this._activationBorderRightWidth;
            }
            set
            {
                this._activationBorderRightWidth = value;
                this.MarkDirty("ActivationBorderRightWidth");
            }
        }
        #endregion // ActivationBorderRightWidth
        #region ActivationBorderBottomWidth
        [ClientName("activationBorderBottomWidth")]
        public int ActivationBorderBottomWidth
        {
            get
            {
                return this._activationBorderBottomWidth;
            }
            set
            {
                this._activationBorderBottomWidth = value;
                this.MarkDirty("ActivationBorderBottomWidth");
            }
        }
        #endregion // ActivationBorderBottomWidth
        #region ActualBackground
        [ClientName("actualBackground")]
        public string ActualBackground
        {
            get
            {
                return this._actualBackground;
            }
            set
            {
                this._actualBackground = value;
                this.MarkDirty("ActualBackground");
            }
        }
        #endregion // ActualBackground
        #region ActualActivationBorder
        [ClientName("actualActivationBorder")]
        public string ActualActivationBorder
        {
            get
            {
                return this._actualActivationBorder;
            }
            set
            {
                this._actualActivationBorder = value;
                this.MarkDirty("ActualActivationBorder");
            }
        }
        #endregion // ActualActivationBorder
        #region StickyRowBackground
        /// <summary>
        /// StickyRowBackground, PinnedRowBackground and LastStickyRowBackground are three
        /// independent brush strings, each with its own Actual counterpart.
        /// </summary>
        [ClientName("stickyRowBackground")]
        public string StickyRowBackground
        {
            get
            {
                return this._stickyRowBackground;
            }
            set
            {
                this._stickyRowBackground = value;
                this.MarkDirty("StickyRowBackground");
            }
        }
        #endregion // StickyRowBackground
        #region ActualStickyRowBackground
        [ClientName("actualStickyRowBackground")]
        public string ActualStickyRowBackground
        {
            get
            {
                return this._actualStickyRowBackground;
            }
            set
            {
                this._actualStickyRowBackground = value;
                this.MarkDirty("ActualStickyRowBackground");
            }
        }
        #endregion // ActualStickyRowBackground
        #region PinnedRowBackground
        [ClientName("pinnedRowBackground")]
        public string PinnedRowBackground
        {
            get
            {
                return this._pinnedRowBackground;
            }
            set
            {
                this._pinnedRowBackground = value;
                this.MarkDirty("PinnedRowBackground");
            }
        }
        #endregion // PinnedRowBackground
        #region ActualPinnedRowBackground
        [ClientName("actualPinnedRowBackground")]
        public string ActualPinnedRowBackground
        {
            get
            {
                return this._actualPinnedRowBackground;
            }
            set
            {
                this._actualPinnedRowBackground = value;
                this.MarkDirty("ActualPinnedRowBackground");
            }
        }
        #endregion // ActualPinnedRowBackground
        #region LastStickyRowBackground
        [ClientName("lastStickyRowBackground")]
        public string LastStickyRowBackground
        {
            get
            {
                return this._lastStickyRowBackground;
            }
            set
            {
                this._lastStickyRowBackground = value;
                this.MarkDirty("LastStickyRowBackground");
            }
        }
        #endregion // LastStickyRowBackground
        #region ActualLastStickyRowBackground
        [ClientName("actualLastStickyRowBackground")]
        public string ActualLastStickyRowBackground
        {
            get
            {
                return this._actualLastStickyRowBackground;
            }
            set
            {
                this._actualLastStickyRowBackground = value;
                this.MarkDirty("ActualLastStickyRowBackground");
            }
        }
        #endregion // ActualLastStickyRowBackground
        #region ContentOpacity
        /// <summary>
        /// No range check: any double, including a negative value or NaN, is stored unchanged
        /// before MarkDirty is called.
        /// </summary>
        [ClientName("contentOpacity")]
        public double ContentOpacity
        {
            get
            {
                return this._contentOpacity;
            }
            set
            {
                this._contentOpacity = value;
                this.MarkDirty("ContentOpacity");
            }
        }
        #endregion // ContentOpacity
        #region HorizontalAlignment
        /// <summary>
        /// Stored as a plain string, while the metadata types it as
        /// ExportedType:string:CellContentHorizontalAlignment; nothing in this setter checks the
        /// string against that type, so a misspelled value is kept as given.
        /// </summary>
        [ClientName("horizontalAlignment")]
        public string HorizontalAlignment
        {
            get
            {
                return this._horizontalAlignment;
            }
            set
            {
                this._horizontalAlignment = value;
                this.MarkDirty("HorizontalAlignment");
            }
        }
        #endregion // HorizontalAlignment
        #region VerticalAlignment
        [ClientName("verticalAlignment")]
        public string VerticalAlignment
        {
            get
            {
                return this._verticalAlignment;
            }
            set
            {
                this._verticalAlignment = value;
                this.MarkDirty("VerticalAlignment");
            }
        }
        #endregion // VerticalAlignment
        #region LineBreakMode
        /// <summary>
        /// LineBreakMode and ActualLineBreakMode both map to TextCellLineBreakMode in the metadata
        /// but are stored and marked separately.
        /// </summary>
        [ClientName("lineBreakMode")]
        public string LineBreakMode
        {
            get
            {
                return this._lineBreakMode;
            }
            set
            {
                this._lineBreakMode = value;
                this.MarkDirty("LineBreakMode");
            }
        }
        #endregion // LineBreakMode
        #region ActualLineBreakMode
        [ClientName("actualLineBreakMode")]
        public string ActualLineBreakMode
        {
            get
            {
                return this._actualLineBreakMode;
            }
            set
            {
                this._actualLineBreakMode = value;
                this.MarkDirty("ActualLineBreakMode");
            }
        }
        #endregion // ActualLineBreakMode
        #region TextColor
        [ClientName("textColor")]
        public string TextColor
        {
            get
            {
                return this._textColor;
            }
            set
            {
                this._textColor = value;
                this.MarkDirty("TextColor");
            }
        }
        #endregion // TextColor
        #region ActualTextColor
        [ClientName("actualTextColor")]
        public string ActualTextColor
        {
            get
            {
                return this._actualTextColor;
            }
            set
            {
                this._actualTextColor = value;
                this.MarkDirty("ActualTextColor");
            }
        }
        #endregion // ActualTextColor
        #region PinnedRowOpacity
        /// <summary>
        /// Also defaults to 0; setting it leaves ActualPinnedRowOpacity unchanged, since each has
        /// its own field and MarkDirty name.
        /// </summary>
        [ClientName("pinnedRowOpacity")]
        public double PinnedRowOpacity
        {
            get
            {
                return this._pinnedRowOpacity;
            }
            set
            {
                this._pinnedRowOpacity = value;
                this.MarkDirty("PinnedRowOpacity");
            }
        }
        #endregion // PinnedRowOpacity
        #region ActualPinnedRowOpacity
        [ClientName("actualPinnedRowOpacity")]
        public double ActualPinnedRowOpacity
        {
            get
            {
                return this._actualPinnedRowOpacity;
            }
            set
            {
                this._actualPinnedRowOpacity = value;
                this.MarkDirty("ActualPinnedRowOpacity");
            }
        }
        #endregion // ActualPinnedRowOpacity
        #region FontFamily
        /// <summary>
        /// The four font properties are auto-properties: setting one stores the value but, unlike
        /// every other property in this class, makes no MarkDirty call. They also carry
        /// NativeProperty, and their metadata entries start with a parenthesized prefix before the
        /// base type instead of a bare descriptor.
        /// </summary>
        [ClientName("fontFamily")]
        [NativeProperty]
        public string FontFamily
        {
            get;
            set;
        }
        #endregion // FontFamily
        #region FontSize
        /// <summary>
        /// A double that defaults to 0, matching the trailing Number:double in its metadata entry.
        /// </summary>
        [NativeProperty]
        [ClientName("fontSize")]
        public double FontSize
        {
            get;
            set;
        }
        #endregion // FontSize
        #region FontStyle
        [NativeProperty]
        [ClientName("fontStyle")]
        public string FontStyle
        {
            get;
            set;
        }
        #endregion // FontStyle
        #region FontWeight
        [ClientName("fontWeight")]
        [NativeProperty]
        public string FontWeight
        {
            get;
            set;
        }
        #endregion // FontWeight
        #region DataBindingRef
        /// <summary>
        /// Holds a string reference, not a delegate; the metadata types it EventRef::dataBinding,
        /// and the first DefinitionBaseDescriptionMetadata registration also registers
        /// DataBindingEventArgsDescriptionMetadata. Its MarkDirty name keeps the Ref suffix
        /// although the backing field does not.
        /// </summary>
        [NativeProperty]
        [ClientName("dataBindingRef")]
        public string DataBindingRef
        {
            get
            {
                return this._dataBinding;
            }
            set
            {
                this._dataBinding = value;
                this.MarkDirty("DataBindingRef");
            }
        }
        #endregion // DataBindingRef
        #region DataBoundRef
        [NativeProperty]
        [ClientName("dataBoundRef")]
        public string DataBoundRef
        {
            get
            {
                return this._dataBound;
            }
            set
            {
                this._dataBound = value;
                this.MarkDirty("DataBoundRef");
            }
        }
        #endregion // DataBoundRef
        #region CellStyleKeyRequestedRef
        /// <summary>
        /// Mapped to EventRef::cellStyleKeyRequested; the event-args metadata registered alongside
        /// it is CellStyleRequestedEventArgsDescriptionMetadata.
        /// </summary>
        [ClientName("cellStyleKeyRequestedRef")]
        [NativeProperty]
        public string CellStyleKeyRequestedRef
        {
            get
            {
                return this._cellStyleKeyRequested;
            }
            set
            {
                this._cellStyleKeyRequested = value;
                this.MarkDirty("CellStyleKeyRequestedRef");
            }
        }
        #endregion // CellStyleKeyRequestedRef
        #endregion // Properties
    }
}
