/*
 * Builds and registers the metadata map for "CellInfo", a dictionary from each settable
 * CellInfoDescription property name to a type descriptor string. Register calls EnsureMetadata,
 * which fills the shared static dictionary only while it is still null, and then hands that
 * dictionary to the context under the "CellInfo" key. No constructor is registered, in line with
 * CellInfoDescription being abstract.
 */
using Infragistics.Controls.Description;
using System.Collections.Generic;
using System;	

namespace Infragistics.Controls.Description
{
	public class CellInfoDescriptionMetadata
	{
		/// <summary>
		/// Shared across all calls and all contexts. Once filled it is reused, so a context passed
		/// on a later call has no effect on its contents.
		/// </summary>
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata (TypeDescriptionContext context)
		{
			// Null only until the first fill. After that, later calls skip straight to returning,
			// and the existing dictionary is used as is.
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(context, _metadata);
			}

		}

	    /// <summary>
	    /// Writes one entry per property using indexer assignment, so a repeated key overwrites
	    /// instead of throwing. It never reads context, and being internal, other metadata classes
	    /// in the assembly can call it to copy these keys into their own maps.
	    /// </summary>
	    internal static void FillMetadata(TypeDescriptionContext context,  Dictionary<string, string> metadata)
		{
			
			// Keys are the PascalCase names the setters pass to MarkDirty. Numeric descriptors
			// carry the C# type after the colon: DataRow is an int and gets "Number:int", while X
			// is a double and gets "Number:double".
			metadata["StyleKey"] = "String";
			metadata["DataRow"] = "Number:int";
			metadata["IsPositionDirty"] = "Boolean";
			metadata["IsSizeDirty"] = "Boolean";
			metadata["IsContentDirty"] = "Boolean";
			metadata["IsBorderDirty"] = "Boolean";
			metadata["IsLayerDirty"] = "Boolean";
			metadata["IsStateDirty"] = "Boolean";
			metadata["IsDataDirty"] = "Boolean";
			metadata["IsPlaceholdContentNeeded"] = "Boolean";
			metadata["ActionManager"] = "ExportedType";
			metadata["IsRowPinned"] = "Boolean";
			metadata["IsRowSticky"] = "Boolean";
			metadata["IsLastStickyRow"] = "Boolean";
			metadata["Indent"] = "Number:int";
			metadata["RowItemRef"] = "(w:RowItem,wf:RowItem)DataRef";
			metadata["X"] = "Number:double";
			metadata["Y"] = "Number:double";
			metadata["SnappedX"] = "Number:int";
			metadata["SnappedY"] = "Number:int";
			metadata["ContentOpacity"] = "Number:double";
			metadata["ActualContentOpacity"] = "Number:double";
			metadata["Opacity"] = "Number:double";
			metadata["ActualOpacity"] = "Number:double";
			metadata["Height"] = "Number:int";
			metadata["Width"] = "Number:int";
			metadata["IsSelected"] = "Boolean";
			metadata["SelectedStatus"] = "Number:double";
			metadata["ActivationStatus"] = "Number:double";
			metadata["HorizontalAlignment"] = "ExportedType:string:CellContentHorizontalAlignment";
			metadata["VerticalAlignment"] = "ExportedType:string:CellContentVerticalAlignment";
			metadata["Background"] = "Brush";
			metadata["Border"] = "Brush";
			metadata["ActualBackground"] = "Brush";
			metadata["ActualBorder"] = "Brush";
			metadata["ActivationBorder"] = "Brush";
			metadata["SelectedBackground"] = "Brush";
			metadata["SortIndicatorColor"] = "Brush";
			metadata["StickyRowBackground"] = "Brush";
			metadata["PinnedRowBackground"] = "Brush";
			metadata["LastStickyRowBackground"] = "Brush";
			metadata["PinnedRowOpacity"] = "Number:double";
			metadata["OriginalValueRef"] = "(w:OriginalValue,wf:OriginalValue)DataRef";
			metadata["RenderValue"] = "String";
			metadata["TextColor"] = "Brush";
			// The four font entries, like the DataRef ones, begin with a parenthesized list. These
			// strings are stored exactly as written and passed through unchanged.
			metadata["FontFamily"] = "(w:FontFamily/FontFamilyTransform,wf:FontFamily,web:font/FontFamilyTransform)String";
			metadata["FontSize"] = "(w:FontSize,wf:FontSize,web:font/FontSizeTransform)Number:double";
			metadata["FontStyle"] = "(w:FontStyle/FontStyleTransform,wf:FontFamily/FontStyleTransform,web:font/FontStyleTransform)String";
			metadata["FontWeight"] = "(w:FontWeight/FontWeightTransform,wf:FontFamily/FontWeightTransform,web:font/FontWeightTransform)String";
			metadata["LineBreakMode"] = "ExportedType:string:TextCellLineBreakMode";
			metadata["VirtualizationPercentage"] = "Number:double";
			metadata["PaddingLeft"] = "Number:int";
			metadata["PaddingTop"] = "Number:int";
			metadata["PaddingRight"] = "Number:int";
			metadata["PaddingBottom"] = "Number:int";
			metadata["ActualPaddingLeft"] = "Number:int";
			metadata["ActualPaddingTop"] = "Number:int";
			metadata["ActualPaddingRight"] = "Number:int";
			metadata["ActualPaddingBottom"] = "Number:int";
			metadata["BorderLeftWidth"] = "Number:int";
			metadata["BorderTopWidth"] = "Number:int";
			metadata["BorderRightWidth"] = "Number:int";
			metadata["BorderBottomWidth"] = "Number:int";
			metadata["ActivationBorderLeftWidth"] = "Number:int";
			metadata["ActivationBorderTopWidth"] = "Number:int";
			metadata["ActivationBorderRightWidth"] = "Number:int";
			metadata["ActivationBorderBottomWidth"] = "Number:int";
			metadata["ActualBorderLeftWidth"] = "Number:int";
			metadata["ActualBorderTopWidth"] = "Number:int";
			metadata["ActualBorderRightWidth"] = "Number:int";
			metadata["ActualBorderBottomWidth"] = "Number:int";
			metadata["SortDirection"] = "ExportedType:string:ColumnSortDirection";
			metadata["IsExpanded"] = "Boolean";
			metadata["IsCollapsable"] = "Boolean";
			metadata["Pinned"] = "ExportedType:string:PinnedPositions";
		}

		public static void Register(TypeDescriptionContext context)
		{
			// Must run before the next line; otherwise _metadata would still be null when passed
			// to the context.
			EnsureMetadata(context);
			context.Register("CellInfo", _metadata);
		}
	}
}
