/*
 * Pins the lower-level rules the description jobs rest on. These are how a metadata string becomes
 * a known type, specific types, an element type and per-platform names and transforms, and what
 * the dictionary json parser accepts and rejects. They also cover how numbers in any json form
 * reach int and double properties, and how a rectangle is written and read. The serializer tests
 * reuse DescriptionJobTests.CreateContext, so they see the same registrations as the job tests.
 */
using System;
using Infragistics.Controls.Description;
using Xunit;

namespace DescriptionFramework.Tests
{
	// The rules the jobs rest on: the metadata mini-language, the json the serializers write, numbers and rectangles.
	public class DescriptionRuleTests
	{
		/// <summary>
		/// Each row gives a property name, its metadata text and the expected results. An optional
		/// parenthesised prefix lists platform overrides: w sets the WPF name, web sets the Web
		/// name, and a /Name suffix adds a transform. Without an override, the WPF name is the
		/// property name and the Web name is the same name with a lower-case first letter. After
		/// the prefix come the kind and colon-separated types; for example,
		/// Collection:Column:GridColumnsCollection:Column gives element Column and specific type
		/// GridColumnsCollection. An unknown kind such as Gizmo still yields its type.
		/// </summary>
		[Theory]
		[InlineData("LeaderLineMargin", "Number:double", TypeDescriptionWellKnownType.Number, "double", "double", null, "LeaderLineMargin", null, "leaderLineMargin")]
		[InlineData("Width", "(w:Width/DimensionTransform)String", TypeDescriptionWellKnownType.String, null, null, null, "Width", "DimensionTransform", "width")]
		[InlineData("OthersCategoryFill", "(w:OthersCategoryStyle.Fill,wf:OthersCategoryFill)String", TypeDescriptionWellKnownType.String, null, null, null, "OthersCategoryStyle.Fill", null, "othersCategoryFill")]
		[InlineData("Background", "(wf:BackColor/ColorTransform)Brush", TypeDescriptionWellKnownType.Brush, null, null, null, "Background", null, "background")]
		[InlineData("CellFontSize", "(w:CellFontSize,wf:CellFontSize,web:cellTextStyle/FontSizeTransform)Number:double", TypeDescriptionWellKnownType.Number, "double", "double", null, "CellFontSize", null, "cellTextStyle")]
		[InlineData("Columns", "Collection:Column:GridColumnsCollection:Column", TypeDescriptionWellKnownType.Collection, "Column", "GridColumnsCollection", "Column", "Columns", null, "columns")]
		[InlineData("DataSourceRef", "(w:ItemsSource,wf:ItemsSource)DataRef::object", TypeDescriptionWellKnownType.DataRef, null, "object", null, "ItemsSource", null, "dataSourceRef")]
		[InlineData("LabelsPosition", "ExportedType:string:LabelsPosition", TypeDescriptionWellKnownType.ExportedType, "string", "LabelsPosition", null, "LabelsPosition", null, "labelsPosition")]
		[InlineData("PrimaryKey", "Array:string", TypeDescriptionWellKnownType.Array, "string", "string", "string", "PrimaryKey", null, "primaryKey")]
		[InlineData("Gadget", "Gizmo:thing", TypeDescriptionWellKnownType.Unknown, "thing", "thing", null, "Gadget", null, "gadget")]
		public void Metadata_IsParsedFromItsMiniLanguage(string property, string text, TypeDescriptionWellKnownType knownType,
			string externalType, string specificType, string elementType, string wpfName, string wpfTransform, string webName)
		{
			var metadata = new TypeDescriptionMetadata(property, text);

			Assert.Equal(knownType, metadata.KnownType);
			Assert.Equal(externalType, metadata.SpecificExternalType);
			Assert.Equal(specificType, metadata.SpecificType);
			Assert.Equal(elementType, metadata.CollectionElementType);
			Assert.Equal(wpfName, metadata.GetPlatformName(TypeDescriptionPlatform.WPF));
			Assert.Equal(wpfTransform, metadata.GetPlatformTransform(TypeDescriptionPlatform.WPF));
			Assert.Equal(webName, metadata.GetPlatformName(TypeDescriptionPlatform.Web));
		}

		/// <summary>
		/// The input has trailing commas in objects and arrays, an unquoted key, tabs and newlines,
		/// and escaped characters. The parser must keep key order and keep the empty object as an
		/// array item, so columns holds two items and items holds four values. -2e3 is read as the
		/// double -2000.
		/// </summary>
		[Fact]
		public void JsonParser_ReadsTrailingCommasUnquotedKeysAndEscapes()
		{
			string json = "{\n\t\"descriptions\": {\n\t\t\"root\": {\n\t\t\t\"type\": \"LiveGrid\",\n\t\t\t\"columns\": [{\n\t\t\t\t\"name\": \"say \\\"hi\\\"\\u0021\",\n\t\t\t}\n\t\t\t, {\n\t\t\t}\n\t\t\t],\n\t\t}\n\t},\n\trefs: {\n\t\t\"items\": [1.5, -2e3, true, null,],\n\t}\n}\n";

			var root = (JsonDictionaryObject)new JsonDictionaryParser().Parse(json);

			Assert.Equal(new[] { "descriptions", "refs" }, root.GetKeys());
			var grid = (JsonDictionaryObject)((JsonDictionaryObject)root["descriptions"])["root"];
			Assert.Equal(new[] { "type", "columns" }, grid.GetKeys());
			var columns = (JsonDictionaryArray)grid["columns"];
			Assert.Equal(2, columns.Items.Length);
			Assert.Equal("say \"hi\"!", (string)((JsonDictionaryValue)((JsonDictionaryObject)columns.Items[0])["name"]).Value);
			var items = ((JsonDictionaryArray)((JsonDictionaryObject)root["refs"])["items"]).Items;
			Assert.Equal(4, items.Length);
			Assert.Equal(JsonDictionaryValueType.NumberValue, ((JsonDictionaryValue)items[1]).Type);
			Assert.Equal(-2000.0, (double)((JsonDictionaryValue)items[1]).Value);
			Assert.Equal(JsonDictionaryValueType.BooleanValue, ((JsonDictionaryValue)items[2]).Type);
			Assert.Equal(JsonDictionaryValueType.NullValue, ((JsonDictionaryValue)items[3]).Type);
		}

		/// <summary>
		/// The rows cover a missing colon, a missing comma between array items, a misspelled
		/// literal, an unclosed object, text after the value and a number with two dots. Each one
		/// must throw FormatException rather than return a partial result.
		/// </summary>
		[Theory]
		[InlineData("{\"a\" 1}")]
		[InlineData("[1 2]")]
		[InlineData("{\"a\": tru}")]
		[InlineData("{\"a\": 1")]
		[InlineData("{} x")]
		[InlineData("{\"a\": 1..2}")]
		public void JsonParser_RejectsMalformedJson(string json)
		{
			Assert.Throws<FormatException>(() => new JsonDictionaryParser().Parse(json));
		}

		/// <summary>
		/// The values 4.0e1, -3 and 1e-1 must arrive as 40, -3 and 0.1 without warnings. This shows
		/// that an exponent or a .0 fraction does not stop a value from being set on an int
		/// property.
		/// </summary>
		[Fact]
		public void Numbers_InAnyJsonForm_ReachIntAndDoubleProperties()
		{
			var context = DescriptionJobTests.CreateContext();

			var result = new DescriptionSerializer().Deserialize(context,
				"{ \"type\": \"LiveGrid\", \"rowHeight\": 4.0e1, \"headerHeight\": -3, \"defaultColumnMinWidth\": 1e-1 }");

			Assert.Empty(result.Warnings);
			var grid = (LiveGridDescription)result.Result;
			Assert.Equal(40, grid.RowHeight);
			Assert.Equal(-3, grid.HeaderHeight);
			Assert.Equal(0.1, grid.DefaultColumnMinWidth);
		}

		/// <summary>
		/// WorldRect is written as a compact nested object with no spaces, unlike the spaced outer
		/// properties. Whole numbers are printed without a fraction (-180, 360) and 180.5 keeps its
		/// fraction. Reading it back must restore all four sides.
		/// </summary>
		[Fact]
		public void Rect_IsWrittenAsObjectAndReadBack()
		{
			var context = DescriptionJobTests.CreateContext();
			var serializer = new DescriptionSerializer();
			var source = new ShapeDataSourceDescription();
			source.WorldRect = new RectDescription { Left = -180, Top = -90, Width = 360, Height = 180.5 };

			string json = serializer.Serialize(context, source);
			var result = serializer.Deserialize(context, json);

			Assert.Contains("\"worldRect\": {\"left\":-180,\"top\":-90,\"width\":360,\"height\":180.5}", json);
			Assert.Empty(result.Warnings);
			var rect = ((ShapeDataSourceDescription)result.Result).WorldRect;
			Assert.Equal(new[] { -180.0, -90.0, 360.0, 180.5 }, new[] { rect.Left, rect.Top, rect.Width, rect.Height });
		}
	}
}
