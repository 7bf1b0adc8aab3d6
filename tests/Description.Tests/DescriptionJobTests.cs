/*
 * Exercises the description framework's four jobs end to end. It registers metadata into a
 * TypeDescriptionContext, serializes descriptions to json, deserializes json back with warnings,
 * and diffs two description trees into actions. Shared helpers build a fully registered context
 * and sample descriptions that several tests reuse, so a serialize check and its round-trip check
 * see the same input. Registration fills static metadata, which is why the assembly turns off
 * parallel test runs. Describe turns each tree action into a short string, so a whole action
 * sequence can be compared as one array.
 */
using System.Collections.Generic;
using System.Linq;
using Infragistics.Controls.Description;
using Xunit;

// The metadata classes keep their metadata in statics that registration fills, as one program thread does: no parallel runs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DescriptionFramework.Tests
{
	// The four jobs of the description framework, each through the classes as a program joins them.
	public class DescriptionJobTests
	{
		/// <summary>
		/// Registers every metadata class the samples need, then maps the two abstract library type
		/// names to the local subclasses. This mapping is what lets deserializing PieChartBase and
		/// ScatterTriangulationSeries yield PieChartDescription and HeatSeriesDescription, as the
		/// deserialize test asserts.
		/// </summary>
		internal static TypeDescriptionContext CreateContext()
		{
			var context = new TypeDescriptionContext();
			LiveGridDescriptionMetadata.Register(context);
			TextColumnDescriptionMetadata.Register(context);
			TemplateColumnDescriptionMetadata.Register(context);
			DataChartFinancialIndicatorsDescriptionModule.Register(context);
			ShapeDataSourceDescriptionMetadata.Register(context);
			PieChartBaseDescriptionMetadata.Register(context);
			ScatterTriangulationSeriesDescriptionMetadata.Register(context);
			context.RegisterDescriptionConstructor("PieChartBase", () => new PieChartDescription());
			context.RegisterDescriptionConstructor("ScatterTriangulationSeries", () => new HeatSeriesDescription());
			return context;
		}

		/// <summary>
		/// The first column's name holds a backslash, double quotes and a newline so the serialize
		/// test can check json escaping. HeaderHeight is left unset so its absence from the output
		/// can be asserted.
		/// </summary>
		internal static LiveGridDescription CreateGrid()
		{
			var grid = new LiveGridDescription();
			grid.RowHeight = 30;
			grid.DefaultColumnMinWidth = 12.5;
			grid.AutoGenerateColumns = false;
			grid.HeaderBackground = "#336699";
			grid.PrimaryKey = new[] { "Id" };
			grid.Columns = new ColumnDescription[]
			{
				new TextColumnDescription { Name = "dept\\sales \"id\"\n" },
				new TemplateColumnDescription { Name = "action", CellUpdatingRef = "onActionCell" },
			};
			return grid;
		}

		// No chart description that holds series exists in the library (DataChart is registered by its module with
		// no class behind it), so the series is serialized on its own.
		internal static ChaikinOscillatorIndicatorDescription CreateSeries()
		{
			return new ChaikinOscillatorIndicatorDescription { Name = "chaikin", ShortPeriod = 3, LongPeriod = 10 };
		}

		// The library's pie chart and triangulation series descriptions are abstract: a program describes its own.
		internal class PieChartDescription : PieChartBaseDescription
		{
		}

		/// <summary>
		/// Adds no members; it exists only so a concrete type can be created for the abstract
		/// series type.
		/// </summary>
		internal class HeatSeriesDescription : ScatterTriangulationSeriesDescription
		{
		}

		/// <summary>
		/// ExplodedSlices is an int array, used to check that arrays are written inline as "[1,
		/// 3]".
		/// </summary>
		internal static PieChartDescription CreatePieChart()
		{
			return new PieChartDescription { ExplodedSlices = new[] { 1, 3 } };
		}

		internal static HeatSeriesDescription CreateHeatSeries()
		{
			// Mixes a fractional double, an int, a bool and a string, so one serialized series
			// covers each scalar json form.
			return new HeatSeriesDescription { Thickness = 2.5, Brush = "red", TransitionDuration = 500, IsHighlightingEnabled = true, XMemberPath = "X" };
		}

		/// <summary>
		/// Uses a fresh context with only two modules registered and reads the metadata back: known
		/// type, specific external type, collection element type and a WPF platform name. Unknown
		/// property or type names give null rather than throwing.
		/// </summary>
		[Fact]
		public void RegisterMetadata_ModuleFillsContextWithEachTypesProperties()
		{
			var context = new TypeDescriptionContext();

			DataChartFinancialIndicatorsDescriptionModule.Register(context);
			LiveGridDescriptionMetadata.Register(context);

			var shortPeriod = context.GetMetadata("ChaikinOscillatorIndicator", "ShortPeriod");
			Assert.Equal(TypeDescriptionWellKnownType.Number, shortPeriod.KnownType);
			Assert.Equal("int", shortPeriod.SpecificExternalType);
			Assert.Equal(TypeDescriptionWellKnownType.Number, context.GetMetadata("DetrendedPriceOscillatorIndicator", "Period").KnownType);
			Assert.IsType<ChaikinOscillatorIndicatorDescription>(context.CreateDescriptionForType("ChaikinOscillatorIndicator"));
			var columns = context.GetMetadata("LiveGrid", "Columns");
			Assert.Equal(TypeDescriptionWellKnownType.Collection, columns.KnownType);
			Assert.Equal("Column", columns.CollectionElementType);
			// DataSourceRef has a WPF override, so its platform name differs from the property
			// name.
			Assert.Equal("ItemsSource", context.GetMetadata("LiveGrid", "DataSourceRef").GetPlatformName(TypeDescriptionPlatform.WPF));
			Assert.Null(context.GetMetadata("LiveGrid", "NoSuchProperty"));
			Assert.Null(context.CreateDescriptionForType("NoSuchType"));
		}

		/// <summary>
		/// Checks the serialized text literally, so the expected strings fix the writer's layout: a
		/// space after each colon, a comma directly after a value that another property follows,
		/// and arrays on one line.
		/// </summary>
		[Fact]
		public void Serialize_GridWithColumnsAndSeries_WritesTheirProperties()
		{
			var context = CreateContext();
			var serializer = new DescriptionSerializer();

			string grid = serializer.Serialize(context, CreateGrid());
			string series = serializer.Serialize(context, CreateSeries());
			string pie = serializer.Serialize(context, CreatePieChart());
			string heat = serializer.Serialize(context, CreateHeatSeries());

			var parsed = System.Text.Json.JsonDocument.Parse(grid).RootElement;
			Assert.Equal("dept\\sales \"id\"\n", parsed.GetProperty("columns")[0].GetProperty("name").GetString());
			Assert.Contains("\"name\": \"dept\\\\sales \\\"id\\\"\\u000a\"", grid);
			Assert.Contains("\"explodedSlices\": [1, 3]", pie);
			Assert.Contains("\"transitionDuration\": 500", heat);
			Assert.Contains("\"isHighlightingEnabled\": true", heat);
			Assert.Contains("\"thickness\": 2.5", heat);
			Assert.Contains("\"type\": \"LiveGrid\"", grid);
			// The trailing commas in these expectations show that another property follows each
			// one.
			Assert.Contains("\"rowHeight\": 30,", grid);
			Assert.Contains("\"defaultColumnMinWidth\": 12.5,", grid);
			Assert.Contains("\"autoGenerateColumns\": false,", grid);
			Assert.Contains("\"headerBackground\": \"#336699\",", grid);
			Assert.Contains("\"primaryKey\": [\"Id\"]", grid);
			Assert.Contains("\"type\": \"TextColumn\"", grid);
			Assert.Contains("\"type\": \"TemplateColumn\"", grid);
			Assert.Contains("\"cellUpdatingRef\": \"onActionCell\",", grid);
			Assert.Contains("\"name\": \"action\"", grid);
			// HeaderHeight was never set on the sample grid, so it must not appear in the output.
			Assert.DoesNotContain("headerHeight", grid);

			Assert.Contains("\"type\": \"ChaikinOscillatorIndicator\"", series);
			Assert.Contains("\"shortPeriod\": 3,", series);
			Assert.Contains("\"longPeriod\": 10", series);
		}

		/// <summary>
		/// Round-trips each sample. Deserializing must give no warnings and the right subclasses,
		/// and serializing the result again must give text identical to the first output, so
		/// reading loses nothing the writer emits.
		/// </summary>
		[Fact]
		public void Deserialize_SerializedJson_GivesEqualDescription_AndReportsUnknownType()
		{
			var context = CreateContext();
			var serializer = new DescriptionSerializer();
			string gridJson = serializer.Serialize(context, CreateGrid());
			string seriesJson = serializer.Serialize(context, CreateSeries());
			string pieJson = serializer.Serialize(context, CreatePieChart());
			string heatJson = serializer.Serialize(context, CreateHeatSeries());

			var gridResult = serializer.Deserialize(context, gridJson);
			var seriesResult = serializer.Deserialize(context, seriesJson);
			var pieResult = serializer.Deserialize(context, pieJson);
			var heatResult = serializer.Deserialize(context, heatJson);

			Assert.Empty(gridResult.Warnings);
			Assert.Empty(seriesResult.Warnings);
			Assert.Empty(pieResult.Warnings);
			Assert.Empty(heatResult.Warnings);
			Assert.Equal(new[] { 1, 3 }, Assert.IsType<PieChartDescription>(pieResult.Result).ExplodedSlices);
			Assert.Equal(2.5, Assert.IsType<HeatSeriesDescription>(heatResult.Result).Thickness);
			Assert.Equal(heatJson, serializer.Serialize(context, heatResult.Result));
			var grid = Assert.IsType<LiveGridDescription>(gridResult.Result);
			Assert.Equal(30, grid.RowHeight);
			Assert.Equal("dept\\sales \"id\"\n", grid.Columns[0].Name);
			Assert.Equal("onActionCell", Assert.IsType<TemplateColumnDescription>(grid.Columns[1]).CellUpdatingRef);
			Assert.Equal(gridJson, serializer.Serialize(context, grid));
			Assert.Equal(seriesJson, serializer.Serialize(context, seriesResult.Result));

			// A column type with no registration produces a warning that names it and leaves a
			// null slot in the column array, so the index of the remaining columns is unchanged.
			// An unknown root type gives a null result.
			var unknown = serializer.Deserialize(context,
				"{ \"type\": \"LiveGrid\", \"columns\": [ { \"type\": \"SparkColumn\", \"name\": \"x\" } ] }");
			Assert.Contains(unknown.Warnings, w => w.Contains("SparkColumn"));
			Assert.Null(((LiveGridDescription)unknown.Result).Columns[0]);
			Assert.Null(serializer.Deserialize(context, "{ \"type\": \"SparkGrid\" }").Result);
		}

		/// <summary>
		/// Before has RowHeight 30, HeaderBackground red and columns a, b; after has RowHeight 40,
		/// no background and columns a, c. The expected sequence resets HeaderBackground with a
		/// null new value (hence "red&gt;") and updates RowHeight. It then removes b at index 1
		/// before inserting c at index 1, while a, kept at index 0, gives no action.
		/// </summary>
		[Fact]
		public void Diff_TwoTrees_GiveInsertUpdateRemoveAndResetActions()
		{
			var context = CreateContext();
			var before = new LiveGridDescription();
			before.RowHeight = 30;
			before.HeaderBackground = "red";
			before.Columns = new ColumnDescription[] { new TextColumnDescription { Name = "a" }, new TextColumnDescription { Name = "b" } };
			var after = new LiveGridDescription();
			after.RowHeight = 40;
			after.Columns = new ColumnDescription[] { new TextColumnDescription { Name = "a" }, new TextColumnDescription { Name = "c" } };

			var actions = DescriptionTreeReconciler.DiffTrees(
				DescriptionTreeBuilder.CreateTree(context, before),
				DescriptionTreeBuilder.CreateTree(context, after));

			Assert.Equal(
				new[]
				{
					"ResetProperty HeaderBackground red>",
					"UpdateProperty RowHeight 30>40",
					"RemoveItem Columns b@1",
					"InsertItem Columns c@1",
				},
				actions.Select(Describe).ToArray());
		}

		/// <summary>
		/// Before has columns a, a and after has a, a, b. The expected actions remove the second a
		/// and insert a new a at 1 plus b at 2, so the second duplicate is not matched as kept.
		/// PrimaryKey holds a null element in both trees and produces no action.
		/// </summary>
		[Fact]
		public void Diff_DuplicateNamesNullNamesAndNullElements_AreReconciled()
		{
			var context = CreateContext();
			var before = new LiveGridDescription();
			before.PrimaryKey = new string[] { null };
			before.Columns = new ColumnDescription[] { new TextColumnDescription { Name = "a" }, new TextColumnDescription { Name = "a" } };
			var after = new LiveGridDescription();
			after.PrimaryKey = new string[] { null };
			after.Columns = new ColumnDescription[] { new TextColumnDescription { Name = "a" }, new TextColumnDescription { Name = "a" }, new TextColumnDescription { Name = "b" } };

			var actions = DescriptionTreeReconciler.DiffTrees(
				DescriptionTreeBuilder.CreateTree(context, before),
				DescriptionTreeBuilder.CreateTree(context, after));

			Assert.Equal(new[] { "RemoveItem Columns a@1", "InsertItem Columns a@1", "InsertItem Columns b@2" }, actions.Select(Describe).ToArray());

			// With null names, the single before column is matched to the first after column, so
			// its CellUpdatingRef change becomes an update inside it. The extra column is an
			// insert at 1, and Describe prints its null name as empty.
			before.Columns = new ColumnDescription[] { new TemplateColumnDescription { Name = null, CellUpdatingRef = "x" } };
			after.Columns = new ColumnDescription[] { new TemplateColumnDescription { Name = null, CellUpdatingRef = "y" }, new TemplateColumnDescription { Name = null } };
			actions = DescriptionTreeReconciler.DiffTrees(
				DescriptionTreeBuilder.CreateTree(context, before),
				DescriptionTreeBuilder.CreateTree(context, after));

			Assert.Equal(new[] { "UpdateProperty CellUpdatingRef x>y", "InsertItem Columns @1" }, actions.Select(Describe).ToArray());
		}

		/// <summary>
		/// Insert and remove actions carry whole tree nodes, so the column name is read from the
		/// node's Name entry. Every other action prints its old and new values around '&gt;', where
		/// a null prints as nothing.
		/// </summary>
		static string Describe(DescriptionTreeAction action)
		{
			switch (action.ActionType)
			{
				case DescriptionTreeActionType.RemoveItem:
					return "RemoveItem " + action.PropertyName + " " + ((DescriptionTreeNode)action.OldValue).Get("Name").Value + "@" + action.OldIndex;
				case DescriptionTreeActionType.InsertItem:
					return "InsertItem " + action.PropertyName + " " + ((DescriptionTreeNode)action.NewValue).Get("Name").Value + "@" + action.NewIndex;
			}
			return action.ActionType + " " + action.PropertyName + " " + action.OldValue + ">" + action.NewValue;
		}
	}
}
