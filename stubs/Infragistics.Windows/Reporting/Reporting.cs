// Stand-in for the vendor's Infragistics.Windows.Reporting library (outside code): only the members part 005 calls.
using System.Windows;

namespace Infragistics.Windows.Reporting
{
	#region IEmbeddedVisualPaginator

	/// <summary>
	/// A visual that lays itself out page by page inside a report.
	/// </summary>
	public interface IEmbeddedVisualPaginator
	{
	}

	#endregion //IEmbeddedVisualPaginator

	#region IEmbeddedVisualPaginatorFactory

	/// <summary>
	/// A control that creates the paginator printing it in a report.
	/// </summary>
	public interface IEmbeddedVisualPaginatorFactory
	{
		/// <summary>Creates a new paginator.</summary>
		IEmbeddedVisualPaginator Create();
	}

	#endregion //IEmbeddedVisualPaginatorFactory

	#region HorizontalPaginationMode

	/// <summary>
	/// How content wider than a page is paginated.
	/// </summary>
	public enum HorizontalPaginationMode
	{
		/// <summary>No horizontal pagination.</summary>
		None
	}

	#endregion //HorizontalPaginationMode

	#region ReportSettings

	/// <summary>
	/// Settings of a report.
	/// </summary>
	public class ReportSettings
	{
		/// <summary>How content wider than a page is paginated.</summary>
		public HorizontalPaginationMode HorizontalPaginationMode { get; set; }
	}

	#endregion //ReportSettings

	#region Report

	/// <summary>
	/// A report made of sections.
	/// </summary>
	public class Report
	{
		private readonly ReportSettings _reportSettings = new ReportSettings();

		/// <summary>The report's settings.</summary>
		public ReportSettings ReportSettings
		{
			get { return _reportSettings; }
		}
	}

	#endregion //Report

	#region ReportSection

	/// <summary>
	/// A section of a report; elements printed in a report inherit IsInReport.
	/// </summary>
	public class ReportSection
	{
		private readonly Report _report;

		/// <summary>
		/// Identifies the inherited IsInReport attached property.
		/// </summary>
		public static readonly DependencyProperty IsInReportProperty = DependencyProperty.RegisterAttached("IsInReport",
			typeof(bool), typeof(ReportSection), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

		/// <summary>
		/// Creates a section of the report.
		/// </summary>
		public ReportSection(Report report)
		{
			_report = report;
		}

		/// <summary>The report the section belongs to.</summary>
		public Report Report
		{
			get { return _report; }
		}

		/// <summary>True when the element is being printed in a report.</summary>
		public static bool GetIsInReport(DependencyObject d)
		{
			return (bool)d.GetValue(IsInReportProperty);
		}
	}

	#endregion //ReportSection
}
