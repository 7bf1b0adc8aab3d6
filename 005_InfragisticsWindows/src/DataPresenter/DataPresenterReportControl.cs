/*
 * The copy of a data presenter that prints its records (the presenter creates one as its embedded
 * visual paginator). The records are laid out by the source's ReportView, or else by a report view
 * made from the source's view: a tree report when the source shows a tree, else a tabular report.
 * A report section paginates the control: BeginPagination gives it the section, initializes it
 * (it is in no element tree that would) and has its records take the settings of the source's
 * records as the report view's export options say; each MoveToNextPage has the report view's panel
 * show the next page of records.
 */
using System.ComponentModel;
using System.Linq;
using Infragistics.Windows.Reporting;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The control that prints the records of a <see cref="DataPresenterBase"/>.
	/// </summary>
	[DesignTimeVisible(false)]
	public class DataPresenterReportControl : DataPresenterExportControlBase, IEmbeddedVisualPaginator
	{
		#region Member Variables

		private bool _isFirstPage;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="DataPresenterReportControl"/> printing the data and the field layouts of the source.
		/// </summary>
		/// <param name="sourceDataPresenter">The data presenter whose records are printed.</param>
		public DataPresenterReportControl(DataPresenterBase sourceDataPresenter)
			: base(sourceDataPresenter)
		{
			ReportViewBase view = sourceDataPresenter.ReportView;

			if (null == view)
				view = sourceDataPresenter.IsTreeView ? (ReportViewBase)new TreeReportView() : new TabularReportView();

			view.UiView = sourceDataPresenter.CurrentViewInternal;

			this.CurrentViewInternal = view;
		}

		#endregion //Constructor

		#region Properties

		#region Section

		/// <summary>
		/// Gets/sets the section of the report the records are printed in, or null while the control is not printed.
		/// </summary>
		public ReportSection Section
		{
			get;
			set;
		}

		#endregion //Section

		#endregion //Properties

		#region IEmbeddedVisualPaginator Members

		void IEmbeddedVisualPaginator.BeginPagination(ReportSection section)
		{
			this.Section = section;
			_isFirstPage = true;

			if (!this.IsInitialized)
			{
				this.BeginInit();
				this.EndInit();
			}

			// going through the records has each take the settings of the source's record
			this.GetRecordsInDisplayOrder(this.Records.ViewableRecords, (ReportViewBase)this.CurrentViewInternal).Count();
		}

		bool IEmbeddedVisualPaginator.MoveToNextPage()
		{
			TabularReportViewPanelBase panel = this.CurrentPanel as TabularReportViewPanelBase;
			bool isFirstPage = _isFirstPage;

			_isFirstPage = false;

			// without a panel there are no records: one empty page
			return null != panel ? panel.MoveToNextPage(isFirstPage) : isFirstPage;
		}

		#endregion //IEmbeddedVisualPaginator Members
	}
}
