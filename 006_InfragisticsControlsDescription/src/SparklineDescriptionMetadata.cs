/*
 * Registers the Sparkline description with a TypeDescriptionContext: a factory that creates
 * SparklineDescription objects and a dictionary mapping each property name to a type string. The
 * dictionary is built on the first Register call and kept in a static field, so later calls pass
 * the same instance. FillMetadata writes the per-property entries and then calls
 * RegisterOtherMetadata, which adds a qualified name entry and the Width, Height and Background
 * entries.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Controls.Description
{
		public class SparklineDescriptionMetadata
		{
		#region Fields
		private static Dictionary<string, string> _metadata;
		#endregion Fields

		#region Static Methods
		/// <summary>
		/// Writes entries the main list lacks: a _qualifiedName key that names no property of
		/// SparklineDescription, and the three properties without a ClientNameAttribute. It runs
		/// after the other assignments, so any key it shared with them would end up with its value.
		/// </summary>
		private static void RegisterOtherMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
	        metadata["_qualifiedName"] = "String:Infragistics.Controls.Charts.XamSparkline";
	        metadata["Width"] = "(w:Width/DimensionTransform)String";
        	metadata["Height"] = "(w:Height/DimensionTransform)String";
	        metadata["Background"] = "(wf:BackColor/ColorTransform)Brush";
		}

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				// The dictionary is assigned before it is filled, and only when null, so a second
				// Register call skips filling even if it passes a different context.
				_metadata = new Dictionary<string, string>();
				FillMetadata(context, _metadata);
			 }
		}

		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
			metadata["Brush"] = "Brush";
			metadata["NegativeBrush"] = "Brush";
			metadata["MarkerBrush"] = "Brush";
			metadata["NegativeMarkerBrush"] = "Brush";
			metadata["FirstMarkerBrush"] = "Brush";
			metadata["LastMarkerBrush"] = "Brush";
			metadata["HighMarkerBrush"] = "Brush";
			metadata["LowMarkerBrush"] = "Brush";
			metadata["TrendLineBrush"] = "Brush";
			metadata["HorizontalAxisBrush"] = "Brush";
			metadata["VerticalAxisBrush"] = "Brush";
			metadata["NormalRangeFill"] = "Brush";
			// All nine visibility properties share the exported Visibility mapping; a visibility
			// property added to SparklineDescription without a line here has no entry in the
			// dictionary.
			metadata["HorizontalAxisVisibility"] = "ExportedType:string:Visibility";
			metadata["VerticalAxisVisibility"] = "ExportedType:string:Visibility";
			metadata["MarkerVisibility"] = "ExportedType:string:Visibility";
			metadata["NegativeMarkerVisibility"] = "ExportedType:string:Visibility";
			metadata["FirstMarkerVisibility"] = "ExportedType:string:Visibility";
			metadata["LastMarkerVisibility"] = "ExportedType:string:Visibility";
			metadata["LowMarkerVisibility"] = "ExportedType:string:Visibility";
			metadata["HighMarkerVisibility"] = "ExportedType:string:Visibility";
			metadata["NormalRangeVisibility"] = "ExportedType:string:Visibility";
			metadata["DisplayNormalRangeInFront"] = "Boolean";
			metadata["MarkerSize"] = "Number:double";
			metadata["FirstMarkerSize"] = "Number:double";
			metadata["LastMarkerSize"] = "Number:double";
			metadata["HighMarkerSize"] = "Number:double";
			metadata["LowMarkerSize"] = "Number:double";
			metadata["NegativeMarkerSize"] = "Number:double";
			metadata["LineThickness"] = "Number:double";
			metadata["Minimum"] = "Number:double";
			metadata["Maximum"] = "Number:double";
			// The key keeps the SataSourceRef spelling of the description property and its
			// MarkDirty string; keys must match those names exactly.
			metadata["SataSourceRef"] = "(w:ItemsSource,wf:DataSource)DataRef::object";
			metadata["ValueMemberPath"] = "String";
			metadata["LabelMemberPath"] = "String";
			metadata["TrendLineType"] = "ExportedType:string:TrendLineType";
			metadata["TrendLinePeriod"] = "Number:int";
			metadata["TrendLineThickness"] = "Number:double";
			metadata["NormalRangeMinimum"] = "Number:double";
			metadata["NormalRangeMaximum"] = "Number:double";
			metadata["DisplayType"] = "ExportedType:string:SparklineDisplayType";
			metadata["UnknownValuePlotting"] = "ExportedType:string:UnknownValuePlotting";
			metadata["VerticalAxisLabelRef"] = "(w:VerticalAxisLabel,wf:VerticalAxisLabel)DataRef";
			metadata["HorizontalAxisLabelRef"] = "(w:HorizontalAxisLabel,wf:HorizontalAxisLabel)DataRef";
			metadata["FormatLabelRef"] = "(w:FormatLabel,wf:FormatLabel)MethodRef";
			metadata["PixelScalingRatio"] = "Number:double";
			metadata["ActualPixelScalingRatio"] = "Number:double";
			RegisterOtherMetadata(context, metadata);
		}
		#endregion Static Methods

		#region Public Methods
		public static void Register(TypeDescriptionContext context)
		{
			// Creates the cached dictionary before context.Register receives it; without this call
			// the first Register would pass null.
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor(
				"Sparkline", new Func<object>(() => { return new SparklineDescription(); }));
			context.Register("Sparkline", _metadata);
		}
		#endregion Public Methods
		}
	}
