/*
 * Holds every configurable sparkline setting as plain values: brush and visibility strings,
 * numeric sizes and ranges, data and label references, and layout strings. Each setter stores its
 * value and passes the property's own name to MarkDirty, without comparing against the old value.
 * Those names are the keys SparklineDescriptionMetadata uses to type each value, so a property,
 * its MarkDirty string and its metadata key must be renamed together. Width, Height and Background
 * have no client name attribute and get their metadata from a separate helper.
 */
using System;

namespace Infragistics.Controls.Description
{
		[System.Runtime.CompilerServices.DontObfuscateAttribute()]
		[System.Runtime.CompilerServices.DontHideAttribute()]
		public class SparklineDescription : Description
		{
		#region Fields
		/// <summary>
		/// The twelve fields from _brush to _normalRangeFill hold brush values as strings; the
		/// metadata marks each as Brush, and nothing here parses or checks them, so a null or
		/// malformed string is stored as given.
		/// </summary>
		private string _brush;
		private string _negativeBrush;
		private string _markerBrush;
		private string _negativeMarkerBrush;
		private string _firstMarkerBrush;
		private string _lastMarkerBrush;
		private string _highMarkerBrush;
		private string _lowMarkerBrush;
		private string _trendLineBrush;
		private string _horizontalAxisBrush;
		private string _verticalAxisBrush;
		private string _normalRangeFill;
		/// <summary>
		/// The nine visibility fields are strings rather than an enum; the metadata maps each to
		/// the exported Visibility type, so any string is accepted here.
		/// </summary>
		private string _horizontalAxisVisibility;
		private string _verticalAxisVisibility;
		private string _markerVisibility;
		private string _negativeMarkerVisibility;
		private string _firstMarkerVisibility;
		private string _lastMarkerVisibility;
		private string _lowMarkerVisibility;
		private string _highMarkerVisibility;
		private string _normalRangeVisibility;
		/// <summary>
		/// Unset fields keep their defaults (false, 0 or null), and since only the setters call
		/// MarkDirty, a default that was never assigned is not marked as changed.
		/// </summary>
		private bool _displayNormalRangeInFront;
		/// <summary>
		/// The six marker size fields, the line thickness and the two bounds are doubles typed
		/// Number:double; no setter limits their range, so negative, NaN or infinite values pass
		/// through unchanged.
		/// </summary>
		private double _markerSize;
		private double _firstMarkerSize;
		private double _lastMarkerSize;
		private double _highMarkerSize;
		private double _lowMarkerSize;
		private double _negativeMarkerSize;
		private double _lineThickness;
		private double _minimum;
		private double _maximum;
		/// <summary>
		/// Backs SataSourceRef; the client name, the MarkDirty key and the metadata key, which
		/// types it as a DataRef over object, all use this same spelling and must stay identical.
		/// </summary>
		private string _sataSourceRef;
		private string _valueMemberPath;
		private string _labelMemberPath;
		/// <summary>
		/// The trend line type is a string mapped by the metadata to the exported TrendLineType
		/// type; _trendLinePeriod is the only int in this class, typed Number:int.
		/// </summary>
		private string _trendLineType;
		private int _trendLinePeriod;
		private double _trendLineThickness;
		/// <summary>
		/// The normal range bounds are independent doubles; nothing keeps _normalRangeMinimum at or
		/// below _normalRangeMaximum, so a pair such as 10 and 5 is stored as set.
		/// </summary>
		private double _normalRangeMinimum;
		private double _normalRangeMaximum;
		private string _displayType;
		private string _unknownValuePlotting;
		/// <summary>
		/// Three reference strings: the two axis label references are typed DataRef in the
		/// metadata, while _formatLabelRef is typed MethodRef.
		/// </summary>
		private string _verticalAxisLabelRef;
		private string _horizontalAxisLabelRef;
		private string _formatLabelRef;
		/// <summary>
		/// The two scaling ratios are stored independently; setting one here does not update the
		/// other.
		/// </summary>
		private double _pixelScalingRatio;
		private double _actualPixelScalingRatio;
		/// <summary>
		/// These back Width, Height and Background, which carry no ClientNameAttribute; their
		/// metadata comes from RegisterOtherMetadata, with entries that name a transform.
		/// </summary>
		private string _width;
		private string _height;
		private string _background;
		#endregion Fields
		#region Public Methods
		#endregion Public Methods
			#region Properties
		/// <summary>
		/// Returns the same name, Sparkline, that SparklineDescriptionMetadata.Register uses for
		/// the constructor and the metadata, so the two must change together.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "Sparkline";
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("brush")]
		public string Brush
		{
			get
			{
				return _brush;
			}

			set
			{
				_brush = value;
				// Marks Brush dirty on every assignment, including one that repeats the current
				// value or sets null.
				MarkDirty("Brush");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("negativeBrush")]
		public string NegativeBrush
		{
			get
			{
				return _negativeBrush;
			}

			set
			{
				_negativeBrush = value;
				MarkDirty("NegativeBrush");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("markerBrush")]
		public string MarkerBrush
		{
			get
			{
				return _markerBrush;
			}

			set
			{
				_markerBrush = value;
				MarkDirty("MarkerBrush");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("negativeMarkerBrush")]
		public string NegativeMarkerBrush
		{
			get
			{
				return _negativeMarkerBrush;
			}

			set
			{
				_negativeMarkerBrush = value;
				MarkDirty("NegativeMarkerBrush");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("firstMarkerBrush")]
		public string FirstMarkerBrush
		{
			get
			{
				return _firstMarkerBrush;
			}

			set
			{
				_firstMarkerBrush = value;
				MarkDirty("FirstMarkerBrush");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("lastMarkerBrush")]
		public string LastMarkerBrush
		{
			get
			{
				return _lastMarkerBrush;
			}

			set
			{
				_lastMarkerBrush = value;
				MarkDirty("LastMarkerBrush");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("highMarkerBrush")]
		public string HighMarkerBrush
		{
			get
			{
				return _highMarkerBrush;
			}

			set
			{
				_highMarkerBrush = value;
				MarkDirty("HighMarkerBrush");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("lowMarkerBrush")]
		public string LowMarkerBrush
		{
			get
			{
				return _lowMarkerBrush;
			}

			set
			{
				_lowMarkerBrush = value;
				MarkDirty("LowMarkerBrush");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("trendLineBrush")]
		public string TrendLineBrush
		{
			get
			{
				return _trendLineBrush;
			}

			set
			{
				_trendLineBrush = value;
				MarkDirty("TrendLineBrush");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("horizontalAxisBrush")]
		public string HorizontalAxisBrush
		{
			get
			{
				return _horizontalAxisBrush;
			}

			set
			{
				_horizontalAxisBrush = value;
				MarkDirty("HorizontalAxisBrush");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("verticalAxisBrush")]
		public string VerticalAxisBrush
		{
			get
			{
				return _verticalAxisBrush;
			}

			set
			{
				_verticalAxisBrush = value;
				MarkDirty("VerticalAxisBrush");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("normalRangeFill")]
		public string NormalRangeFill
		{
			get
			{
				return _normalRangeFill;
			}

			set
			{
				_normalRangeFill = value;
				MarkDirty("NormalRangeFill");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("horizontalAxisVisibility")]
		public string HorizontalAxisVisibility
		{
			get
			{
				return _horizontalAxisVisibility;
			}

			set
			{
				_horizontalAxisVisibility = value;
				// The setter takes any string; mapping it to the exported Visibility type is left
				// to whatever reads the metadata.
				MarkDirty("HorizontalAxisVisibility");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("verticalAxisVisibility")]
		public string VerticalAxisVisibility
		{
			get
			{
				return _verticalAxisVisibility;
			}

			set
			{
				_verticalAxisVisibility = value;
				MarkDirty("VerticalAxisVisibility");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("markerVisibility")]
		public string MarkerVisibility
		{
			get
			{
				return _markerVisibility;
			}

			set
			{
				_markerVisibility = value;
				MarkDirty("MarkerVisibility");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("negativeMarkerVisibility")]
		public string NegativeMarkerVisibility
		{
			get
			{
				return _negativeMarkerVisibility;
			}

			set
			{
				_negativeMarkerVisibility = value;
				MarkDirty("NegativeMarkerVisibility");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("firstMarkerVisibility")]
		public string FirstMarkerVisibility
		{
			get
			{
				return _firstMarkerVisibility;
			}

			set
			{
				_firstMarkerVisibility = value;
				MarkDirty("FirstMarkerVisibility");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("lastMarkerVisibility")]
		public string LastMarkerVisibility
		{
			get
			{
				return _lastMarkerVisibility;
			}

			set
			{
				_lastMarkerVisibility = value;
				MarkDirty("LastMarkerVisibility");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("lowMarkerVisibility")]
		public string LowMarkerVisibility
		{
			get
			{
				return _lowMarkerVisibility;
			}

			set
			{
				_lowMarkerVisibility = value;
				MarkDirty("LowMarkerVisibility");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("highMarkerVisibility")]
		public string HighMarkerVisibility
		{
			get
			{
				return _highMarkerVisibility;
			}

			set
			{
				_highMarkerVisibility = value;
				MarkDirty("HighMarkerVisibility");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("normalRangeVisibility")]
		public string NormalRangeVisibility
		{
			get
			{
				return _normalRangeVisibility;
			}

			set
			{
				_normalRangeVisibility = value;
				MarkDirty("NormalRangeVisibility");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("displayNormalRangeInFront")]
		public bool DisplayNormalRangeInFront
		{
			get
			{
				return _displayNormalRangeInFront;
			}

			set
			{
				_displayNormalRangeInFront = value;
				// DisplayNormalRangeInFront is the only bool property, typed Boolean in the
				// metadata.
				MarkDirty("DisplayNormalRangeInFront");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("markerSize")]
		public double MarkerSize
		{
			get
			{
				return _markerSize;
			}

			set
			{
				_markerSize = value;
				// Setting MarkerSize leaves the first, last, high, low and negative marker sizes
				// untouched; each of those has its own field and dirty key.
				MarkDirty("MarkerSize");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("firstMarkerSize")]
		public double FirstMarkerSize
		{
			get
			{
				return _firstMarkerSize;
			}

			set
			{
				_firstMarkerSize = value;
				MarkDirty("FirstMarkerSize");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("lastMarkerSize")]
		public double LastMarkerSize
		{
			get
			{
				return _lastMarkerSize;
			}

			set
			{
				_lastMarkerSize = value;
				MarkDirty("LastMarkerSize");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("highMarkerSize")]
		public double HighMarkerSize
		{
			get
			{
				return _highMarkerSize;
			}

			set
			{
				_highMarkerSize = value;
				MarkDirty("HighMarkerSize");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("lowMarkerSize")]
		public double LowMarkerSize
		{
			get
			{
				return _lowMarkerSize;
			}

			set
			{
				_lowMarkerSize = value;
				MarkDirty("LowMarkerSize");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("negativeMarkerSize")]
		public double NegativeMarkerSize
		{
			get
			{
				return _negativeMarkerSize;
			}

			set
			{
				_negativeMarkerSize = value;
				MarkDirty("NegativeMarkerSize");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("lineThickness")]
		public double LineThickness
		{
			get
			{
				return _lineThickness;
			}

			set
			{
				_lineThickness = value;
				// Stored as given; a thickness of 0 or below is not rejected.
				MarkDirty("LineThickness");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("minimum")]
		public double Minimum
		{
			get
			{
				return _minimum;
			}

			set
			{
				_minimum = value;
				// Minimum and Maximum are set separately and neither setter reads the other, so an
				// inverted pair such as 100 and 0 is kept as is.
				MarkDirty("Minimum");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("maximum")]
		public double Maximum
		{
			get
			{
				return _maximum;
			}

			set
			{
				_maximum = value;
				MarkDirty("Maximum");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("sataSourceRef")]
		public string SataSourceRef
		{
			get
			{
				return _sataSourceRef;
			}

			set
			{
				_sataSourceRef = value;
				// The dirty key keeps the SataSourceRef spelling so it lines up with its metadata
				// entry.
				MarkDirty("SataSourceRef");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("valueMemberPath")]
		public string ValueMemberPath
		{
			get
			{
				return _valueMemberPath;
			}

			set
			{
				_valueMemberPath = value;
				// ValueMemberPath and LabelMemberPath are typed String in the metadata, not
				// DataRef like SataSourceRef.
				MarkDirty("ValueMemberPath");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("labelMemberPath")]
		public string LabelMemberPath
		{
			get
			{
				return _labelMemberPath;
			}

			set
			{
				_labelMemberPath = value;
				MarkDirty("LabelMemberPath");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("trendLineType")]
		public string TrendLineType
		{
			get
			{
				return _trendLineType;
			}

			set
			{
				_trendLineType = value;
				MarkDirty("TrendLineType");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("trendLinePeriod")]
		public int TrendLinePeriod
		{
			get
			{
				return _trendLinePeriod;
			}

			set
			{
				_trendLinePeriod = value;
				// The period is an int; 0 or a negative period is stored without a check.
				MarkDirty("TrendLinePeriod");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("trendLineThickness")]
		public double TrendLineThickness
		{
			get
			{
				return _trendLineThickness;
			}

			set
			{
				_trendLineThickness = value;
				MarkDirty("TrendLineThickness");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("normalRangeMinimum")]
		public double NormalRangeMinimum
		{
			get
			{
				return _normalRangeMinimum;
			}

			set
			{
				_normalRangeMinimum = value;
				MarkDirty("NormalRangeMinimum");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("normalRangeMaximum")]
		public double NormalRangeMaximum
		{
			get
			{
				return _normalRangeMaximum;
			}

			set
			{
				_normalRangeMaximum = value;
				MarkDirty("NormalRangeMaximum");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("displayType")]
		public string DisplayType
		{
			get
			{
				return _displayType;
			}

			set
			{
				_displayType = value;
				// DisplayType and UnknownValuePlotting are strings that the metadata maps to the
				// exported SparklineDisplayType and UnknownValuePlotting types.
				MarkDirty("DisplayType");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("unknownValuePlotting")]
		public string UnknownValuePlotting
		{
			get
			{
				return _unknownValuePlotting;
			}

			set
			{
				_unknownValuePlotting = value;
				MarkDirty("UnknownValuePlotting");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("verticalAxisLabelRef")]
		public string VerticalAxisLabelRef
		{
			get
			{
				return _verticalAxisLabelRef;
			}

			set
			{
				_verticalAxisLabelRef = value;
				MarkDirty("VerticalAxisLabelRef");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("horizontalAxisLabelRef")]
		public string HorizontalAxisLabelRef
		{
			get
			{
				return _horizontalAxisLabelRef;
			}

			set
			{
				_horizontalAxisLabelRef = value;
				MarkDirty("HorizontalAxisLabelRef");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("formatLabelRef")]
		public string FormatLabelRef
		{
			get
			{
				return _formatLabelRef;
			}

			set
			{
				_formatLabelRef = value;
				// Unlike the two axis label references, this one's metadata entry is a MethodRef
				// rather than a DataRef.
				MarkDirty("FormatLabelRef");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("pixelScalingRatio")]
		public double PixelScalingRatio
		{
			get
			{
				return _pixelScalingRatio;
			}

			set
			{
				_pixelScalingRatio = value;
				// Marks only its own key; ActualPixelScalingRatio has a separate setter and dirty
				// key.
				MarkDirty("PixelScalingRatio");
			}
		}
		
		[System.Runtime.CompilerServices.ClientNameAttribute("actualPixelScalingRatio")]
		public double ActualPixelScalingRatio
		{
			get
			{
				return _actualPixelScalingRatio;
			}

			set
			{
				_actualPixelScalingRatio = value;
				MarkDirty("ActualPixelScalingRatio");
			}
		}
		
		/// <summary>
		/// Has no ClientNameAttribute, unlike the properties above; its metadata entry is added by
		/// RegisterOtherMetadata and names DimensionTransform.
		/// </summary>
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
		
		/// <summary>
		/// Same as Width: the string is kept verbatim, and its metadata entry also names
		/// DimensionTransform.
		/// </summary>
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
		/// Background is typed Brush in RegisterOtherMetadata, like the brush properties above, but
		/// its entry also names ColorTransform.
		/// </summary>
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
		#endregion Properties
		}
	}
