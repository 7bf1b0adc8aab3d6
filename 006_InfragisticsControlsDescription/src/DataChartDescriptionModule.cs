/*
 * Groups chart description metadata into static registration entry points; each takes one
 * TypeDescriptionContext and calls the Register method of a fixed list of metadata classes on it.
 * Core modules register the chart metadata through DataChartDescriptionCoreModule, plus the axis
 * metadata that a family of series is registered alongside. The fuller modules call a core module
 * first and then add their series or scale types. The extended axes, financial indicator,
 * financial overlay, annotation layer and legend modules call no core module and add only their
 * own entries. No state is kept between calls; the passed context is the only input.
 */
namespace Infragistics.Controls.Description
{
    /// <summary>
    /// Lowest layer: registers only DataChartDescriptionMetadata. The category, scatter, polar and
    /// radial core modules and the financial module each call it, so a context set up with several
    /// modules runs this Register once for each such path.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartDescriptionCoreModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DataChartDescriptionMetadata.Register(context);
        }
    }


    /// <summary>
    /// Base for the category series families: the chart core,
    /// HorizontalAnchoredCategorySeriesDescriptionMetadata, and the CategoryXAxis/NumericYAxis
    /// pair. The category, vertical category and stacked modules all start with it, so calling two
    /// of them on one context repeats every Register made here.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartCategorySeriesDescriptionCoreModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DataChartDescriptionCoreModule.Register(context);

            HorizontalAnchoredCategorySeriesDescriptionMetadata.Register(context);
            CategoryXAxisDescriptionMetadata.Register(context);
            NumericYAxisDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Horizontal category series: runs the category core first, then registers nine series types
    /// (area, spline area, line, spline, point, column, step line, step area and waterfall)
    /// alongside the CategoryX/NumericY axes that core adds.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartCategorySeriesDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DataChartCategorySeriesDescriptionCoreModule.Register(context);

            AreaSeriesDescriptionMetadata.Register(context);
            SplineAreaSeriesDescriptionMetadata.Register(context);
            LineSeriesDescriptionMetadata.Register(context);
            SplineSeriesDescriptionMetadata.Register(context);
            PointSeriesDescriptionMetadata.Register(context);
            ColumnSeriesDescriptionMetadata.Register(context);
            StepLineSeriesDescriptionMetadata.Register(context);
            StepAreaSeriesDescriptionMetadata.Register(context);
            WaterfallSeriesDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Vertical series: after the category core, adds CategoryYAxis and NumericXAxis, so the
    /// context ends with both axis pairs (CategoryX/NumericY from the core and CategoryY/NumericX
    /// from here), then registers BarSeries.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartVerticalCategorySeriesDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DataChartCategorySeriesDescriptionCoreModule.Register(context);

            CategoryYAxisDescriptionMetadata.Register(context);
            NumericXAxisDescriptionMetadata.Register(context);

            BarSeriesDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Scatter base: the chart core plus both numeric axes, NumericXAxis and NumericYAxis, with no
    /// category axis.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartScatterSeriesDescriptionCoreModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DataChartDescriptionCoreModule.Register(context);

            NumericXAxisDescriptionMetadata.Register(context);
            NumericYAxisDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Full scatter set: the scatter core, then the scatter, scatter line, scatter spline and
    /// bubble series. It also registers three scale types (size, color and custom palette color),
    /// which only this module adds.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartScatterSeriesDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DataChartScatterSeriesDescriptionCoreModule.Register(context);
            ScatterSeriesDescriptionMetadata.Register(context);
            ScatterLineSeriesDescriptionMetadata.Register(context);
            ScatterSplineSeriesDescriptionMetadata.Register(context);
            BubbleSeriesDescriptionMetadata.Register(context);
            SizeScaleDescriptionMetadata.Register(context);
            ColorScaleDescriptionMetadata.Register(context);
            CustomPaletteColorScaleDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Financial price series: calls the chart core directly rather than the category core, then
    /// registers the same CategoryX/NumericY axes itself, so HorizontalAnchoredCategorySeries
    /// metadata is not added by this module.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartFinancialSeriesDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DataChartDescriptionCoreModule.Register(context);

            CategoryXAxisDescriptionMetadata.Register(context);
            NumericYAxisDescriptionMetadata.Register(context);

            FinancialPriceSeriesDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Adds only the date-based X axes CategoryDateTimeXAxis and TimeXAxis; the chart core and any
    /// series are registered only if another module is also run on the same context.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartExtendedAxesDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            CategoryDateTimeXAxisDescriptionMetadata.Register(context);
            TimeXAxisDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Registers thirty-five indicator types, ending with CustomIndicator, as one flat list with no
    /// core module; the chart core, axes and price series are not registered here.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartFinancialIndicatorsDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            AbsoluteVolumeOscillatorIndicatorDescriptionMetadata.Register(context);
            AccumulationDistributionIndicatorDescriptionMetadata.Register(context);
            AverageDirectionalIndexIndicatorDescriptionMetadata.Register(context);
            AverageTrueRangeIndicatorDescriptionMetadata.Register(context);
            BollingerBandWidthIndicatorDescriptionMetadata.Register(context);
            ChaikinOscillatorIndicatorDescriptionMetadata.Register(context);
            ChaikinVolatilityIndicatorDescriptionMetadata.Register(context);
            CommodityChannelIndexIndicatorDescriptionMetadata.Register(context);
            DetrendedPriceOscillatorIndicatorDescriptionMetadata.Register(context);
            EaseOfMovementIndicatorDescriptionMetadata.Register(context);
            FastStochasticOscillatorIndicatorDescriptionMetadata.Register(context);
            ForceIndexIndicatorDescriptionMetadata.Register(context);
            FullStochasticOscillatorIndicatorDescriptionMetadata.Register(context);
            MarketFacilitationIndexIndicatorDescriptionMetadata.Register(context);
            MassIndexIndicatorDescriptionMetadata.Register(context);
            MedianPriceIndicatorDescriptionMetadata.Register(context);
            MoneyFlowIndexIndicatorDescriptionMetadata.Register(context);
            MovingAverageConvergenceDivergenceIndicatorDescriptionMetadata.Register(context);
            NegativeVolumeIndexIndicatorDescriptionMetadata.Register(context);
            OnBalanceVolumeIndicatorDescriptionMetadata.Register(context);
            PercentagePriceOscillatorIndicatorDescriptionMetadata.Register(context);
            PercentageVolumeOscillatorIndicatorDescriptionMetadata.Register(context);
            PositiveVolumeIndexIndicatorDescriptionMetadata.Register(context);
            PriceVolumeTrendIndicatorDescriptionMetadata.Register(context);
            RateOfChangeAndMomentumIndicatorDescriptionMetadata.Register(context);
            RelativeStrengthIndexIndicatorDescriptionMetadata.Register(context);
            SlowStochasticOscillatorIndicatorDescriptionMetadata.Register(context);
            StandardDeviationIndicatorDescriptionMetadata.Register(context);
            StochRSIIndicatorDescriptionMetadata.Register(context);
            TRIXIndicatorDescriptionMetadata.Register(context);
            TypicalPriceIndicatorDescriptionMetadata.Register(context);
            UltimateOscillatorIndicatorDescriptionMetadata.Register(context);
            WeightedCloseIndicatorDescriptionMetadata.Register(context);
            WilliamsPercentRIndicatorDescriptionMetadata.Register(context);
            CustomIndicatorDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Registers the two financial overlays, price channel and Bollinger bands, without any core or
    /// axis metadata.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartFinancialOverlaysDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            PriceChannelOverlayDescriptionMetadata.Register(context);
            BollingerBandsOverlayDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Registers seven annotation layer types (crosshair, category tooltip, item tooltip, category
    /// item highlight, category highlight, final value and callout) and nothing else.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartAnnotationLayersDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            CrosshairLayerDescriptionMetadata.Register(context);
            CategoryToolTipLayerDescriptionMetadata.Register(context);
            ItemToolTipLayerDescriptionMetadata.Register(context);
            CategoryItemHighlightLayerDescriptionMetadata.Register(context);
            CategoryHighlightLayerDescriptionMetadata.Register(context);
            FinalValueLayerDescriptionMetadata.Register(context);
            CalloutLayerDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Polar base: the chart core plus the numeric angle and numeric radius axes. The radial core
    /// also registers NumericRadiusAxis, so running both modules registers it twice.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartPolarSeriesDescriptionCoreModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DataChartDescriptionCoreModule.Register(context);

            NumericAngleAxisDescriptionMetadata.Register(context);
            NumericRadiusAxisDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Polar series: the polar core first, then five series types: scatter, line, area, spline area
    /// and spline.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartPolarSeriesDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DataChartPolarSeriesDescriptionCoreModule.Register(context);

            PolarScatterSeriesDescriptionMetadata.Register(context);
            PolarLineSeriesDescriptionMetadata.Register(context);
            PolarAreaSeriesDescriptionMetadata.Register(context);
            PolarSplineAreaSeriesDescriptionMetadata.Register(context);
            PolarSplineSeriesDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Radial base: the chart core plus CategoryAngleAxis and NumericRadiusAxis, a category angle
    /// where the polar core uses a numeric one.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartRadialSeriesDescriptionCoreModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DataChartDescriptionCoreModule.Register(context);

            CategoryAngleAxisDescriptionMetadata.Register(context);
            NumericRadiusAxisDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Radial series: the radial core, then the line, column, area and pie series.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartRadialSeriesDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DataChartRadialSeriesDescriptionCoreModule.Register(context);
            
            RadialLineSeriesDescriptionMetadata.Register(context);
            RadialColumnSeriesDescriptionMetadata.Register(context);
            RadialAreaSeriesDescriptionMetadata.Register(context);
            RadialPieSeriesDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Stacked series: reuses the category core, so the only axes it adds are CategoryX and
    /// NumericY. It then registers six stacked types, their six 100-percent counterparts, and
    /// StackedFragmentSeries.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataChartStackedSeriesDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DataChartCategorySeriesDescriptionCoreModule.Register(context);
            
            StackedColumnSeriesDescriptionMetadata.Register(context);
            StackedAreaSeriesDescriptionMetadata.Register(context);
            StackedLineSeriesDescriptionMetadata.Register(context);
            StackedBarSeriesDescriptionMetadata.Register(context);
            StackedSplineSeriesDescriptionMetadata.Register(context);
            StackedSplineAreaSeriesDescriptionMetadata.Register(context);

            Stacked100ColumnSeriesDescriptionMetadata.Register(context);
            Stacked100AreaSeriesDescriptionMetadata.Register(context);
            Stacked100LineSeriesDescriptionMetadata.Register(context);
            Stacked100BarSeriesDescriptionMetadata.Register(context);
            Stacked100SplineSeriesDescriptionMetadata.Register(context);
            Stacked100SplineAreaSeriesDescriptionMetadata.Register(context);

            StackedFragmentSeriesDescriptionMetadata.Register(context);
        }
    }

    /// <summary>
    /// Registers the legend and item legend metadata, independent of any chart module.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class LegendDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            LegendDescriptionMetadata.Register(context);
            ItemLegendDescriptionMetadata.Register(context);
        }
    }
}
