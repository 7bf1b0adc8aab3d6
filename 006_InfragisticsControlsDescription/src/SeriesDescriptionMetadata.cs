/*
 * Builds, on the first registration, a static map from property names of the Series description to
 * descriptor strings, and hands it to the context under the type name "Series". Register calls
 * EnsureMetadata, which creates and fills the dictionary through FillMetadata only while the field
 * is still null, so later calls reuse that same instance.
 */
using System.Collections.Generic;
namespace Infragistics.Controls.Description
{
	/// <summary>
	/// Contains the metadata for the corresponding type.
	/// </summary>
	public class SeriesDescriptionMetadata
	{

		/// <summary>
		/// Shared by every call to Register: null until the first call, then the same filled
		/// dictionary for the life of the type.
		/// </summary>
		private static Dictionary<string, string> _metadata;
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// The fill runs only once; a later Register call, even with another context, skips
			// FillMetadata and reuses the entries built with the first context.
			if(_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				SeriesDescriptionMetadata.FillMetadata(context, _metadata);
			}
		}

		/// <summary>
		/// Writes through the indexer, so a key set twice keeps its last value instead of throwing;
		/// the context argument is not read here.
		/// </summary>
		internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string, string> metadata)
		{
			metadata["DataSourceRef"] = "(w:ItemsSource,wf:ItemsSource)DataRef::object";
			metadata["LegendItemVisibility"] = "ExportedType:string:Visibility";
			metadata["LegendItemBadgeTemplateRef"] = "(w:LegendItemBadgeTemplate,wf:LegendItemBadgeTemplate)DataRef::object";
			metadata["LegendItemTemplateRef"] = "(w:LegendItemTemplate,wf:LegendItemTemplate)DataRef::object";
			metadata["DiscreteLegendItemTemplateRef"] = "(w:DiscreteLegendItemTemplate,wf:DiscreteLegendItemTemplate)DataRef::object";
			metadata["TransitionEasingFunctionRef"] = "(w:TransitionEasingFunction,wf:TransitionEasingFunction)MethodRef";
			metadata["TransitionInEasingFunctionRef"] = "(w:TransitionInEasingFunction,wf:TransitionInEasingFunction)MethodRef";
			metadata["TransitionDuration"] = "Number:int";
			metadata["Resolution"] = "Number:double";
			metadata["Brush"] = "Brush";
			metadata["ActualBrush"] = "Brush";
			metadata["Outline"] = "Brush";
			metadata["ActualOutline"] = "Brush";
			metadata["Thickness"] = "Number:double";
			metadata["IsHighlightingEnabled"] = "Boolean";
			metadata["IsDropShadowEnabled"] = "Boolean";
			metadata["ShadowBlur"] = "Number:double";
			metadata["ShadowColor"] = "Brush";
			metadata["UseSingleShadow"] = "Boolean";
			metadata["ShadowOffsetX"] = "Number:double";
			metadata["ShadowOffsetY"] = "Number:double";
			metadata["AreaFillOpacity"] = "Number:double";
			metadata["ActualAreaFillOpacity"] = "Number:double";
			metadata["IsDefaultToolTipSelected"] = "Boolean";
			metadata["ShowDefaultTooltip"] = "Boolean";
			metadata["TransitionInDuration"] = "Number:int";
			metadata["TransitionInSpeedType"] = "String";
			metadata["MouseOverEnabled"] = "Boolean";
			metadata["CoercionMethodsRef"] = "(w:CoercionMethods,wf:CoercionMethods)DataRef::object";
			metadata["ExpectFunctions"] = "Boolean";
			metadata["HitTestMode"] = "String";
			metadata["ActualHitTestMode"] = "String";
			metadata["FinalValue"] = "Number:double";
			metadata["PercentChange"] = "Number:double";
			metadata["RenderRequestedRef"] = "EventRef::renderRequested";
			metadata["TooltipTemplateRef"] = "(w:ToolTip)DataRef:String";
			metadata["Title"] = "String";
		}
		public static void Register(TypeDescriptionContext context)
		{
			// Must come first so that _metadata is non-null and filled when it is passed to the
			// context.
			EnsureMetadata(context);
			context.Register("Series", _metadata);
		}
	}
}
