// Stand-in for the vendor's Infragistics.Windows.Reporting library (outside code): only the members part 005 calls, and a
// report that hands its pages to WPF's own printing (a DocumentPaginator through PrintDialog, or an XPS file).
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps.Packaging;

namespace Infragistics.Windows.Reporting
{
	#region IEmbeddedVisualPaginator

	/// <summary>
	/// A visual that lays itself out page by page inside a report: after <see cref="BeginPagination"/> the section gives it the
	/// page size, and each <see cref="MoveToNextPage"/> makes it show the next page.
	/// </summary>
	public interface IEmbeddedVisualPaginator
	{
		/// <summary>Called before the first page (again when the report starts over).</summary>
		/// <param name="section">The section the visual is printed in.</param>
		void BeginPagination(ReportSection section);

		/// <summary>Shows the next page; returns false when every page has been shown.</summary>
		bool MoveToNextPage();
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
	/// A report made of sections, printed one after the other, each starting on a new page.
	/// </summary>
	public class Report
	{
		private readonly ReportSettings _reportSettings = new ReportSettings();
		private readonly Collection<ReportSection> _sections = new Collection<ReportSection>();

		/// <summary>The report's settings.</summary>
		public ReportSettings ReportSettings
		{
			get { return _reportSettings; }
		}

		/// <summary>The sections of the report.</summary>
		public Collection<ReportSection> Sections
		{
			get { return _sections; }
		}

		/// <summary>
		/// Prints the report on the printer of a print dialog, with pages the size of its printable area.
		/// </summary>
		/// <param name="showPrintDialog">True to let the user choose the printer first; false prints on the default printer.</param>
		/// <returns>False if the user canceled the print dialog.</returns>
		public bool Print(bool showPrintDialog)
		{
			PrintDialog printDialog = new PrintDialog();

			if (showPrintDialog && printDialog.ShowDialog() != true)
				return false;

			printDialog.PrintDocument(new ReportPaginator(this, new Size(printDialog.PrintableAreaWidth, printDialog.PrintableAreaHeight)), null);
			return true;
		}

		/// <summary>
		/// Writes the report to an XPS file.
		/// </summary>
		/// <param name="fileName">The file written.</param>
		/// <param name="pageSize">The size of a page, in device independent units (1/96 inch).</param>
		public void Export(string fileName, Size pageSize)
		{
			using (XpsDocument document = new XpsDocument(fileName, FileAccess.ReadWrite))
				XpsDocument.CreateXpsDocumentWriter(document).Write(new ReportPaginator(this, pageSize));
		}
	}

	#endregion //Report

	#region ReportSection

	/// <summary>
	/// A section of a report; elements printed in a report inherit IsInReport.
	/// </summary>
	public abstract class ReportSection
	{
		/// <summary>
		/// Identifies the inherited IsInReport attached property.
		/// </summary>
		public static readonly DependencyProperty IsInReportProperty = DependencyProperty.RegisterAttached("IsInReport",
			typeof(bool), typeof(ReportSection), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

		/// <summary>The report the section is printed in, once its printing started.</summary>
		public Report Report
		{
			get;
			internal set;
		}

		/// <summary>True when the element is being printed in a report.</summary>
		public static bool GetIsInReport(DependencyObject d)
		{
			return (bool)d.GetValue(IsInReportProperty);
		}

		/// <summary>Lays the section out for pages of the size, from its first page on.</summary>
		internal abstract void BeginPagination(Size pageSize);

		/// <summary>Returns the visual of the section's next page, or null after the last page.</summary>
		internal abstract Visual GetNextPage();
	}

	#endregion //ReportSection

	#region EmbeddedVisualReportSection

	/// <summary>
	/// A section that prints a control that paginates itself (e.g. a data presenter, whose paginator prints its records).
	/// </summary>
	public class EmbeddedVisualReportSection : ReportSection
	{
		private readonly IEmbeddedVisualPaginatorFactory _source;
		private IEmbeddedVisualPaginator _paginator;

		/// <summary>
		/// Creates a section printing the control.
		/// </summary>
		/// <param name="source">The control printed; its paginator is created when the section is first printed.</param>
		public EmbeddedVisualReportSection(IEmbeddedVisualPaginatorFactory source)
		{
			if (null == source)
				throw new ArgumentNullException("source");

			_source = source;
		}

		internal override void BeginPagination(Size pageSize)
		{
			if (null == _paginator)
				_paginator = _source.Create();

			UIElement element = (UIElement)_paginator;

			element.SetValue(IsInReportProperty, true);
			_paginator.BeginPagination(this);

			element.Measure(pageSize);
			element.Arrange(new Rect(pageSize));
			element.UpdateLayout();
		}

		internal override Visual GetNextPage()
		{
			if (!_paginator.MoveToNextPage())
				return null;

			// the page's offset and clip reach the visual only when it is laid out again
			UIElement element = (UIElement)_paginator;
			element.UpdateLayout();
			return element;
		}
	}

	#endregion //EmbeddedVisualReportSection

	#region ReportPaginator

	/// <summary>
	/// Hands the pages of a report's sections to WPF's printing. The visual of a section is laid out for one page at a time,
	/// so the pages are formed in order: asking for an earlier page than the last one starts over from the first section.
	/// </summary>
	internal sealed class ReportPaginator : DocumentPaginator
	{
		private readonly Report _report;
		private Size _pageSize;
		private int _sectionIndex = -1;
		private int _pageIndex = -1;
		private int _pageCount = -1;

		internal ReportPaginator(Report report, Size pageSize)
		{
			_report = report;
			_pageSize = pageSize;
		}

		public override bool IsPageCountValid
		{
			get { return true; }
		}

		public override int PageCount
		{
			get
			{
				if (_pageCount < 0)
				{
					_sectionIndex = _pageIndex = -1;

					while (null != this.MoveToNextPage())
					{
					}

					_pageCount = _pageIndex + 1;
				}

				return _pageCount;
			}
		}

		public override Size PageSize
		{
			get { return _pageSize; }
			set
			{
				_pageSize = value;
				_pageCount = _sectionIndex = _pageIndex = -1;
			}
		}

		public override IDocumentPaginatorSource Source
		{
			get { return null; }
		}

		public override DocumentPage GetPage(int pageNumber)
		{
			Visual visual = null;

			if (pageNumber <= _pageIndex)
				_sectionIndex = _pageIndex = -1;

			while (_pageIndex < pageNumber)
			{
				visual = this.MoveToNextPage();

				if (null == visual)
					return DocumentPage.Missing;
			}

			Rect page = new Rect(_pageSize);

			return new DocumentPage(visual, _pageSize, page, page);
		}

		// The visual of the next page, going on to the next section when a section has no page left; null after the last.
		private Visual MoveToNextPage()
		{
			Collection<ReportSection> sections = _report.Sections;

			while (_sectionIndex < sections.Count)
			{
				Visual visual = _sectionIndex >= 0 ? sections[_sectionIndex].GetNextPage() : null;

				if (null != visual)
				{
					_pageIndex++;
					return visual;
				}

				if (++_sectionIndex < sections.Count)
				{
					sections[_sectionIndex].Report = _report;
					sections[_sectionIndex].BeginPagination(_pageSize);
				}
			}

			return null;
		}
	}

	#endregion //ReportPaginator
}
