/*
 * Holds a zoom slider's settings as plain values: sizes, insets, zoom limits, pixel scaling,
 * orientation, and brush, outline and stroke settings for the bar, thumbs, shades and callouts,
 * plus two string references. Colors and brushes are kept as strings and the window as a
 * RectDescription, so nothing here parses or checks a value. Most setters store the value in a
 * backing field and then call the inherited MarkDirty with the property's own C# name. The four
 * thumb-callout font properties are auto-properties and make no such call. No setter compares old
 * and new values, so assigning an unchanged value still reaches MarkDirty.
 */
using System;
using System.Runtime.CompilerServices;
using Infragistics;
using System.Windows;
using Infragistics.Collections;
namespace Infragistics.Controls.Description 
{
	[DontObfuscate]
	[DontHide]
	public class ZoomSliderDescription : Description
	{
		/// <summary>
		/// Width, Height and Background carry no ClientName attribute, unlike the properties
		/// declared after the constructor, and they hold sizes as text rather than as numbers.
		/// </summary>
		private string _width;
		public string Width
		{
			get { return this._width; }
			// The field is written before MarkDirty runs, so anything that reads Width during that
			// call sees the new value.
			set { this._width = value; this.MarkDirty("Width"); }
		}

		private string _height;
		public string Height
		{
			get { return this._height; }
			set { this._height = value; this.MarkDirty("Height"); }
		}

		private string _background;
		public string Background
		{
			get { return this._background; }
			set { this._background = value; this.MarkDirty("Background"); }
		}

		/// <summary>
		/// Read-only and virtual, it returns the fixed string "ZoomSlider" with no field and no
		/// setter, so it never goes through MarkDirty here; a subclass can override it to report
		/// another type string.
		/// </summary>
		public virtual string Type
		{
			get { return "ZoomSlider"; } 
		}
		
		/// <summary>
		/// Only chains to the base constructor, so every field below starts from its initializer or
		/// its type default; strings and WindowRect stay null until assigned.
		/// </summary>
		public ZoomSliderDescription() : base()
        {
        }

		/// <summary>
		/// From here on, each ClientName is the camelCase form of the C# name
		/// (panTransitionDuration for PanTransitionDuration), while MarkDirty receives the
		/// PascalCase name; renaming a property means keeping both strings in step by hand.
		/// </summary>
		int _panTransitionDuration = 0;
		[ClientName("panTransitionDuration")]
		public int PanTransitionDuration
		{
			get { return this._panTransitionDuration; }
			set { this._panTransitionDuration = value; this.MarkDirty("PanTransitionDuration"); }
		}

		/// <summary>
		/// MaxZoomWidth and MinZoomWidth further down are independent doubles that both start at
		/// 0.0, and nothing here keeps the minimum at or below the maximum.
		/// </summary>
		double _maxZoomWidth = 0.0;
		[ClientName("maxZoomWidth")]
		public double MaxZoomWidth
		{
			get { return this._maxZoomWidth; }
			set { this._maxZoomWidth = value; this.MarkDirty("MaxZoomWidth"); }
		}

		/// <summary>
		/// PixelScalingRatio and ActualPixelScalingRatio are stored separately with no link between
		/// them, so setting one leaves the other unchanged.
		/// </summary>
		double _pixelScalingRatio = 0.0;
		[ClientName("pixelScalingRatio")]
		public double PixelScalingRatio
		{
			get { return this._pixelScalingRatio; }
			set { this._pixelScalingRatio = value; this.MarkDirty("PixelScalingRatio"); }
		}

		double _actualPixelScalingRatio = 0.0;
		[ClientName("actualPixelScalingRatio")]
		public double ActualPixelScalingRatio
		{
			get { return this._actualPixelScalingRatio; }
			set { this._actualPixelScalingRatio = value; this.MarkDirty("ActualPixelScalingRatio"); }
		}

		/// <summary>
		/// Changing values inside an assigned RectDescription does not pass through this setter, so
		/// only assigning the property itself calls MarkDirty with "WindowRect".
		/// </summary>
		RectDescription _windowRect;
		[ClientName("windowRect")]
		public RectDescription WindowRect
		{
			get { return this._windowRect; }
			set { this._windowRect = value; this.MarkDirty("WindowRect"); }
		}

		double _minZoomWidth = 0.0;
		[ClientName("minZoomWidth")]
		public double MinZoomWidth
		{
			get { return this._minZoomWidth; }
			set { this._minZoomWidth = value; this.MarkDirty("MinZoomWidth"); }
		}

		/// <summary>
		/// StartInset, EndInset, TrackStartInset and TrackEndInset are four unrelated doubles; none
		/// is clamped or tied to another, and negative values are stored as given.
		/// </summary>
		double _startInset = 0.0;
		[ClientName("startInset")]
		public double StartInset
		{
			get { return this._startInset; }
			set { this._startInset = value; this.MarkDirty("StartInset"); }
		}

		double _endInset = 0.0;
		[ClientName("endInset")]
		public double EndInset
		{
			get { return this._endInset; }
			set { this._endInset = value; this.MarkDirty("EndInset"); }
		}

		double _trackStartInset = 0.0;
		[ClientName("trackStartInset")]
		public double TrackStartInset
		{
			get { return this._trackStartInset; }
			set { this._trackStartInset = value; this.MarkDirty("TrackStartInset"); }
		}

		double _trackEndInset = 0.0;
		[ClientName("trackEndInset")]
		public double TrackEndInset
		{
			get { return this._trackEndInset; }
			set { this._trackEndInset = value; this.MarkDirty("TrackEndInset"); }
		}

		/// <summary>
		/// BarExtent is a single double stored without any range check, separate from the bar's
		/// brush, outline and stroke settings declared further down.
		/// </summary>
		double _barExtent = 0.0;
		[ClientName("barExtent")]
		public double BarExtent
		{
			get { return this._barExtent; }
			set { this._barExtent = value; this.MarkDirty("BarExtent"); }
		}

		/// <summary>
		/// Orientation is free text, and any string, including null, is stored without checking it
		/// against a set of allowed values.
		/// </summary>
		string _orientation;
		[ClientName("orientation")]
		public string Orientation
		{
			get { return this._orientation; }
			set { this._orientation = value; this.MarkDirty("Orientation"); }
		}

		/// <summary>
		/// The lower and higher thumbs have matching members: brush, outline, ridges brush, stroke
		/// thickness, width and height. Each side has its own field and MarkDirty name, so setting
		/// one side never changes the other.
		/// </summary>
		string _lowerThumbBrush;
		[ClientName("lowerThumbBrush")]
		public string LowerThumbBrush
		{
			get { return this._lowerThumbBrush; }
			set { this._lowerThumbBrush = value; this.MarkDirty("LowerThumbBrush"); }
		}

		double _lowerThumbStrokeThickness = 0.0;
		[ClientName("lowerThumbStrokeThickness")]
		public double LowerThumbStrokeThickness
		{
			get { return this._lowerThumbStrokeThickness; }
			set { this._lowerThumbStrokeThickness = value; this.MarkDirty("LowerThumbStrokeThickness"); }
		}

		double _higherThumbStrokeThickness = 0.0;
		[ClientName("higherThumbStrokeThickness")]
		public double HigherThumbStrokeThickness
		{
			get { return this._higherThumbStrokeThickness; }
			set { this._higherThumbStrokeThickness = value; this.MarkDirty("HigherThumbStrokeThickness"); }
		}

		string _higherThumbBrush;
		[ClientName("higherThumbBrush")]
		public string HigherThumbBrush
		{
			get { return this._higherThumbBrush; }
			set { this._higherThumbBrush = value; this.MarkDirty("HigherThumbBrush"); }
		}

		string _lowerThumbOutline;
		[ClientName("lowerThumbOutline")]
		public string LowerThumbOutline
		{
			get { return this._lowerThumbOutline; }
			set { this._lowerThumbOutline = value; this.MarkDirty("LowerThumbOutline"); }
		}

		string _higherThumbOutline;
		[ClientName("higherThumbOutline")]
		public string HigherThumbOutline
		{
			get { return this._higherThumbOutline; }
			set { this._higherThumbOutline = value; this.MarkDirty("HigherThumbOutline"); }
		}

		string _lowerThumbRidgesBrush;
		[ClientName("lowerThumbRidgesBrush")]
		public string LowerThumbRidgesBrush
		{
			get { return this._lowerThumbRidgesBrush; }
			set { this._lowerThumbRidgesBrush = value; this.MarkDirty("LowerThumbRidgesBrush"); }
		}

		string _higherThumbRidgesBrush;
		[ClientName("higherThumbRidgesBrush")]
		public string HigherThumbRidgesBrush
		{
			get { return this._higherThumbRidgesBrush; }
			set { this._higherThumbRidgesBrush = value; this.MarkDirty("HigherThumbRidgesBrush"); }
		}

		/// <summary>
		/// Thumb width and height start at 0.0, and any double, including a negative one, is stored
		/// unchanged.
		/// </summary>
		double _lowerThumbWidth = 0.0;
		[ClientName("lowerThumbWidth")]
		public double LowerThumbWidth
		{
			get { return this._lowerThumbWidth; }
			set { this._lowerThumbWidth = value; this.MarkDirty("LowerThumbWidth"); }
		}

		double _higherThumbWidth = 0.0;
		[ClientName("higherThumbWidth")]
		public double HigherThumbWidth
		{
			get { return this._higherThumbWidth; }
			set { this._higherThumbWidth = value; this.MarkDirty("HigherThumbWidth"); }
		}

		double _lowerThumbHeight = 0.0;
		[ClientName("lowerThumbHeight")]
		public double LowerThumbHeight
		{
			get { return this._lowerThumbHeight; }
			set { this._lowerThumbHeight = value; this.MarkDirty("LowerThumbHeight"); }
		}

		double _higherThumbHeight = 0.0;
		[ClientName("higherThumbHeight")]
		public double HigherThumbHeight
		{
			get { return this._higherThumbHeight; }
			set { this._higherThumbHeight = value; this.MarkDirty("HigherThumbHeight"); }
		}

		/// <summary>
		/// The lower and higher shades each get a brush, an outline and a stroke thickness,
		/// following the same store-then-MarkDirty pattern as the thumbs.
		/// </summary>
		string _lowerShadeBrush;
		[ClientName("lowerShadeBrush")]
		public string LowerShadeBrush
		{
			get { return this._lowerShadeBrush; }
			set { this._lowerShadeBrush = value; this.MarkDirty("LowerShadeBrush"); }
		}

		string _lowerShadeOutline;
		[ClientName("lowerShadeOutline")]
		public string LowerShadeOutline
		{
			get { return this._lowerShadeOutline; }
			set { this._lowerShadeOutline = value; this.MarkDirty("LowerShadeOutline"); }
		}

		double _lowerShadeStrokeThickness = 0.0;
		[ClientName("lowerShadeStrokeThickness")]
		public double LowerShadeStrokeThickness
		{
			get { return this._lowerShadeStrokeThickness; }
			set { this._lowerShadeStrokeThickness = value; this.MarkDirty("LowerShadeStrokeThickness"); }
		}

		string _higherShadeBrush;
		[ClientName("higherShadeBrush")]
		public string HigherShadeBrush
		{
			get { return this._higherShadeBrush; }
			set { this._higherShadeBrush = value; this.MarkDirty("HigherShadeBrush"); }
		}

		string _higherShadeOutline;
		[ClientName("higherShadeOutline")]
		public string HigherShadeOutline
		{
			get { return this._higherShadeOutline; }
			set { this._higherShadeOutline = value; this.MarkDirty("HigherShadeOutline"); }
		}

		double _higherShadeStrokeThickness = 0.0;
		[ClientName("higherShadeStrokeThickness")]
		public double HigherShadeStrokeThickness
		{
			get { return this._higherShadeStrokeThickness; }
			set { this._higherShadeStrokeThickness = value; this.MarkDirty("HigherShadeStrokeThickness"); }
		}

		/// <summary>
		/// BarBrush, BarOutline and BarStrokeThickness style the bar; BarExtent above is kept apart
		/// from them.
		/// </summary>
		string _barBrush;
		[ClientName("barBrush")]
		public string BarBrush
		{
			get { return this._barBrush; }
			set { this._barBrush = value; this.MarkDirty("BarBrush"); }
		}

		string _barOutline;
		[ClientName("barOutline")]
		public string BarOutline
		{
			get { return this._barOutline; }
			set { this._barOutline = value; this.MarkDirty("BarOutline"); }
		}

		double _barStrokeThickness = 0.0;
		[ClientName("barStrokeThickness")]
		public double BarStrokeThickness
		{
			get { return this._barStrokeThickness; }
			set { this._barStrokeThickness = value; this.MarkDirty("BarStrokeThickness"); }
		}

		/// <summary>
		/// The range thumb has a brush, an outline, a stroke thickness and a ridges brush, but no
		/// width or height property of its own in this class.
		/// </summary>
		string _rangeThumbBrush;
		[ClientName("rangeThumbBrush")]
		public string RangeThumbBrush
		{
			get { return this._rangeThumbBrush; }
			set { this._rangeThumbBrush = value; this.MarkDirty("RangeThumbBrush"); }
		}

		string _rangeThumbOutline;
		[ClientName("rangeThumbOutline")]
		public string RangeThumbOutline
		{
			get { return this._rangeThumbOutline; }
			set { this._rangeThumbOutline = value; this.MarkDirty("RangeThumbOutline"); }
		}

		double _rangeThumbStrokeThickness = 0.0;
		[ClientName("rangeThumbStrokeThickness")]
		public double RangeThumbStrokeThickness
		{
			get { return this._rangeThumbStrokeThickness; }
			set { this._rangeThumbStrokeThickness = value; this.MarkDirty("RangeThumbStrokeThickness"); }
		}

		string _rangeThumbRidgesBrush;
		[ClientName("rangeThumbRidgesBrush")]
		public string RangeThumbRidgesBrush
		{
			get { return this._rangeThumbRidgesBrush; }
			set { this._rangeThumbRidgesBrush = value; this.MarkDirty("RangeThumbRidgesBrush"); }
		}

		/// <summary>
		/// Each callout side has a brush, a separate text color, an outline and a stroke thickness,
		/// all stored as given.
		/// </summary>
		string _lowerCalloutBrush;
		[ClientName("lowerCalloutBrush")]
		public string LowerCalloutBrush
		{
			get { return this._lowerCalloutBrush; }
			set { this._lowerCalloutBrush = value; this.MarkDirty("LowerCalloutBrush"); }
		}

		string _lowerCalloutTextColor;
		[ClientName("lowerCalloutTextColor")]
		public string LowerCalloutTextColor
		{
			get { return this._lowerCalloutTextColor; }
			set { this._lowerCalloutTextColor = value; this.MarkDirty("LowerCalloutTextColor"); }
		}

		string _lowerCalloutOutline;
		[ClientName("lowerCalloutOutline")]
		public string LowerCalloutOutline
		{
			get { return this._lowerCalloutOutline; }
			set { this._lowerCalloutOutline = value; this.MarkDirty("LowerCalloutOutline"); }
		}

		double _lowerCalloutStrokeThickness = 0.0;
		[ClientName("lowerCalloutStrokeThickness")]
		public double LowerCalloutStrokeThickness
		{
			get { return this._lowerCalloutStrokeThickness; }
			set { this._lowerCalloutStrokeThickness = value; this.MarkDirty("LowerCalloutStrokeThickness"); }
		}

		string _higherCalloutBrush;
		[ClientName("higherCalloutBrush")]
		public string HigherCalloutBrush
		{
			get { return this._higherCalloutBrush; }
			set { this._higherCalloutBrush = value; this.MarkDirty("HigherCalloutBrush"); }
		}

		string _higherCalloutTextColor;
		[ClientName("higherCalloutTextColor")]
		public string HigherCalloutTextColor
		{
			get { return this._higherCalloutTextColor; }
			set { this._higherCalloutTextColor = value; this.MarkDirty("HigherCalloutTextColor"); }
		}

		string _higherCalloutOutline;
		[ClientName("higherCalloutOutline")]
		public string HigherCalloutOutline
		{
			get { return this._higherCalloutOutline; }
			set { this._higherCalloutOutline = value; this.MarkDirty("HigherCalloutOutline"); }
		}

		double _higherCalloutStrokeThickness = 0.0;
		[ClientName("higherCalloutStrokeThickness")]
		public double HigherCalloutStrokeThickness
		{
			get { return this._higherCalloutStrokeThickness; }
			set { this._higherCalloutStrokeThickness = value; this.MarkDirty("HigherCalloutStrokeThickness"); }
		}

		/// <summary>
		/// Starts false, and no setter here reads it, so the callout brush, outline, text color and
		/// font settings are stored whatever its value.
		/// </summary>
		bool _areThumbCalloutsEnabled = false;
		[ClientName("areThumbCalloutsEnabled")]
		public bool AreThumbCalloutsEnabled
		{
			get { return this._areThumbCalloutsEnabled; }
			set { this._areThumbCalloutsEnabled = value; this.MarkDirty("AreThumbCalloutsEnabled"); }
		}

		/// <summary>
		/// An auto-property with no explicit backing field and no MarkDirty call, so assigning it
		/// passes no name to MarkDirty the way the field-backed setters do; it carries
		/// NativeProperty alongside ClientName.
		/// </summary>
		[NativeProperty]
		[ClientName("thumbCalloutFontFamily")]
		public string ThumbCalloutFontFamily
		{
			get;
			set;
		}

		/// <summary>
		/// As a double auto-property it defaults to 0.0, and like the other three font properties
		/// it is set without MarkDirty.
		/// </summary>
		[NativeProperty]
		[ClientName("thumbCalloutFontSize")]
		public double ThumbCalloutFontSize
		{
			get;
			set;
		}

		[NativeProperty]
		[ClientName("thumbCalloutFontStyle")]
		public string ThumbCalloutFontStyle
		{
			get;
			set;
		}

		[NativeProperty]
		[ClientName("thumbCalloutFontWeight")]
		public string ThumbCalloutFontWeight
		{
			get;
			set;
		}

		/// <summary>
		/// The backing field name drops the "Ref" suffix, but the setter marks the full property
		/// name "ResolvingAxisValueRef", and the ClientName keeps the suffix too.
		/// </summary>
		string _resolvingAxisValue;
		[NativeProperty]
		[ClientName("resolvingAxisValueRef")]
		public string ResolvingAxisValueRef
		{
			get { return this._resolvingAxisValue; }
			set { this._resolvingAxisValue = value; this.MarkDirty("ResolvingAxisValueRef"); }
		}

		/// <summary>
		/// Follows the same pattern, stored in _windowRectChanged and marked as
		/// "WindowRectChangedRef"; unlike the font properties, these two NativeProperty members do
		/// call MarkDirty.
		/// </summary>
		string _windowRectChanged;
		[NativeProperty]
		[ClientName("windowRectChangedRef")]
		public string WindowRectChangedRef
		{
			get { return this._windowRectChanged; }
			set { this._windowRectChanged = value; this.MarkDirty("WindowRectChangedRef"); }
		}
	}
}
