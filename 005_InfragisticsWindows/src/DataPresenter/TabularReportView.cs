/*
 * The report view that prints the records as the rows of a grid (a TabularReportViewPanel), child
 * and grouped records indented by LevelIndentation per level.
 */
using System;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	#region TabularReportView Class

	/// <summary>
	/// A report view that prints the records in a tabular format.
	/// </summary>
	public class TabularReportView : ReportViewBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TabularReportView"/>.
		/// </summary>
		public TabularReportView()
		{
		}

		#endregion //Constructor

		#region Base Class Overrides

		#region CellPresentation

		/// <summary>
		/// Returns GridView.
		/// </summary>
		protected internal override CellPresentation CellPresentation
		{
			get { return CellPresentation.GridView; }
		}

		#endregion //CellPresentation

		#region DefaultAutoArrangeCells

		/// <summary>
		/// Returns LeftToRight: the cells of a record form a row.
		/// </summary>
		protected internal override AutoArrangeCells DefaultAutoArrangeCells
		{
			get { return AutoArrangeCells.LeftToRight; }
		}

		#endregion //DefaultAutoArrangeCells

		#region GetFieldLayoutTemplateGenerator

		/// <summary>
		/// Returns a vertical grid view generator.
		/// </summary>
		protected internal override FieldLayoutTemplateGenerator GetFieldLayoutTemplateGenerator(FieldLayout fieldLayout)
		{
			return new GridViewFieldLayoutTemplateGenerator(fieldLayout, this.LogicalOrientation);
		}

		#endregion //GetFieldLayoutTemplateGenerator

		#region HasLogicalOrientation

		/// <summary>
		/// Returns true: the records run top to bottom.
		/// </summary>
		protected internal override bool HasLogicalOrientation
		{
			get { return true; }
		}

		#endregion //HasLogicalOrientation

		#region ItemsPanelType

		/// <summary>
		/// Returns the type of <see cref="TabularReportViewPanel"/>.
		/// </summary>
		protected internal override Type ItemsPanelType
		{
			get { return typeof(TabularReportViewPanel); }
		}

		#endregion //ItemsPanelType

		#region LevelIndentationResolved

		internal override double LevelIndentationResolved
		{
			get { return this.LevelIndentation; }
		}

		#endregion //LevelIndentationResolved

		#endregion //Base Class Overrides

		#region Properties

		#region LevelIndentation

		/// <summary>
		/// Identifies the <see cref="LevelIndentation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LevelIndentationProperty = DependencyProperty.Register("LevelIndentation",
			typeof(double), typeof(TabularReportView), new FrameworkPropertyMetadata(10d));

		/// <summary>
		/// Gets/sets the indentation of each level of child or grouped records.
		/// </summary>
		public double LevelIndentation
		{
			get { return (double)this.GetValue(TabularReportView.LevelIndentationProperty); }
			set { this.SetValue(TabularReportView.LevelIndentationProperty, value); }
		}

		#endregion //LevelIndentation

		#endregion //Properties
	}

	#endregion //TabularReportView Class
}
