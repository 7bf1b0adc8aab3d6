/*
 * Base of the views a data presenter is printed or exported with. Besides the view questions it
 * answers the export options (IExportOptions): which states of the original records (expansion,
 * filters, visibility, sizes, grouping) the report's copies leave out. UiView is the on-screen
 * view the report was made from; a tree report takes its tree settings from it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	#region ReportViewBase Class

	/// <summary>
	/// Abstract base class for the views used to print or export a <see cref="DataPresenterBase"/>.
	/// </summary>
	public abstract class ReportViewBase : ViewBase, IExportOptions
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="ReportViewBase"/>.
		/// </summary>
		protected ReportViewBase()
		{
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region IsGroupBySupported

		/// <summary>
		/// Returns true unless the group-by settings are excluded.
		/// </summary>
		protected internal override bool IsGroupBySupported
		{
			get { return !this.ExcludeGroupBySettings; }
		}

		#endregion //IsGroupBySupported

		#region IsNestedPanelsSupported

		/// <summary>
		/// Returns true: child records are printed within their parent.
		/// </summary>
		protected internal override bool IsNestedPanelsSupported
		{
			get { return true; }
		}

		#endregion //IsNestedPanelsSupported

		#region HorizontalScrollBarVisibility / VerticalScrollBarVisibility

		/// <summary>
		/// Returns Hidden: a printed page shows no scroll bar.
		/// </summary>
		protected internal override ScrollBarVisibility HorizontalScrollBarVisibility
		{
			get { return ScrollBarVisibility.Hidden; }
		}

		/// <summary>
		/// Returns Hidden: a printed page shows no scroll bar (the pages move through the records).
		/// </summary>
		protected internal override ScrollBarVisibility VerticalScrollBarVisibility
		{
			get { return ScrollBarVisibility.Hidden; }
		}

		#endregion //HorizontalScrollBarVisibility / VerticalScrollBarVisibility

		#endregion //Base Class Overrides

		#region Properties

		#region CellPageSpanStrategy

		/// <summary>
		/// Identifies the <see cref="CellPageSpanStrategy"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CellPageSpanStrategyProperty = DependencyProperty.Register("CellPageSpanStrategy",
			typeof(CellPageSpanStrategy), typeof(ReportViewBase), new FrameworkPropertyMetadata(CellPageSpanStrategy.Continue));

		/// <summary>
		/// Gets/sets what the report does with a cell that does not fit on the page.
		/// </summary>
		public CellPageSpanStrategy CellPageSpanStrategy
		{
			get { return (CellPageSpanStrategy)this.GetValue(ReportViewBase.CellPageSpanStrategyProperty); }
			set { this.SetValue(ReportViewBase.CellPageSpanStrategyProperty, value); }
		}

		#endregion //CellPageSpanStrategy

		#region ExcludeExpandedState

		/// <summary>
		/// Identifies the <see cref="ExcludeExpandedState"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExcludeExpandedStateProperty = DependencyProperty.Register("ExcludeExpandedState",
			typeof(bool), typeof(ReportViewBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Gets/sets whether the report's records are expanded instead of taking the expanded state of the originals.
		/// </summary>
		public bool ExcludeExpandedState
		{
			get { return (bool)this.GetValue(ReportViewBase.ExcludeExpandedStateProperty); }
			set { this.SetValue(ReportViewBase.ExcludeExpandedStateProperty, value); }
		}

		#endregion //ExcludeExpandedState

		#region ExcludeGroupBySettings

		/// <summary>
		/// Identifies the <see cref="ExcludeGroupBySettings"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExcludeGroupBySettingsProperty = DependencyProperty.Register("ExcludeGroupBySettings",
			typeof(bool), typeof(ReportViewBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Gets/sets whether the report leaves out the grouping of the original records.
		/// </summary>
		public virtual bool ExcludeGroupBySettings
		{
			get { return (bool)this.GetValue(ReportViewBase.ExcludeGroupBySettingsProperty); }
			set { this.SetValue(ReportViewBase.ExcludeGroupBySettingsProperty, value); }
		}

		#endregion //ExcludeGroupBySettings

		#region ExcludeRecordFilters

		/// <summary>
		/// Identifies the <see cref="ExcludeRecordFilters"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExcludeRecordFiltersProperty = DependencyProperty.Register("ExcludeRecordFilters",
			typeof(bool), typeof(ReportViewBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Gets/sets whether the report's records leave out the filter state of the originals.
		/// </summary>
		public bool ExcludeRecordFilters
		{
			get { return (bool)this.GetValue(ReportViewBase.ExcludeRecordFiltersProperty); }
			set { this.SetValue(ReportViewBase.ExcludeRecordFiltersProperty, value); }
		}

		#endregion //ExcludeRecordFilters

		#region ExcludeRecordSizing

		/// <summary>
		/// Identifies the <see cref="ExcludeRecordSizing"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExcludeRecordSizingProperty = DependencyProperty.Register("ExcludeRecordSizing",
			typeof(bool), typeof(ReportViewBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Gets/sets whether the report's records leave out the sizes of the originals.
		/// </summary>
		public bool ExcludeRecordSizing
		{
			get { return (bool)this.GetValue(ReportViewBase.ExcludeRecordSizingProperty); }
			set { this.SetValue(ReportViewBase.ExcludeRecordSizingProperty, value); }
		}

		#endregion //ExcludeRecordSizing

		#region ExcludeRecordVisibility

		/// <summary>
		/// Identifies the <see cref="ExcludeRecordVisibility"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExcludeRecordVisibilityProperty = DependencyProperty.Register("ExcludeRecordVisibility",
			typeof(bool), typeof(ReportViewBase), new FrameworkPropertyMetadata(KnownBoxes.FalseBox));

		/// <summary>
		/// Gets/sets whether the report's records leave out the visibility of the originals.
		/// </summary>
		public bool ExcludeRecordVisibility
		{
			get { return (bool)this.GetValue(ReportViewBase.ExcludeRecordVisibilityProperty); }
			set { this.SetValue(ReportViewBase.ExcludeRecordVisibilityProperty, value); }
		}

		#endregion //ExcludeRecordVisibility

		#region LevelIndentationResolved

		/// <summary>
		/// Returns the indentation of each nesting level.
		/// </summary>
		internal abstract double LevelIndentationResolved { get; }

		#endregion //LevelIndentationResolved

		#region UiView

		/// <summary>
		/// The on-screen view the report was made from, or null.
		/// </summary>
		internal ViewBase UiView
		{
			get;
			set;
		}

		#endregion //UiView

		#endregion //Properties
	}

	#endregion //ReportViewBase Class
}
