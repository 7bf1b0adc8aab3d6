/*
 * The copy of a data presenter that prints its records (the presenter creates one as its embedded
 * visual paginator). The records are laid out by a report view: a tree report when the source shows
 * a tree, else a tabular report, made from the source's view. The report's section is set by the
 * report the control is printed in; while there is none, the records are not split across pages.
 */
using System.ComponentModel;
using Infragistics.Windows.Reporting;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The control that prints the records of a <see cref="DataPresenterBase"/>.
	/// </summary>
	[DesignTimeVisible(false)]
	public class DataPresenterReportControl : DataPresenterExportControlBase, IEmbeddedVisualPaginator
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="DataPresenterReportControl"/> printing the data and the field layouts of the source.
		/// </summary>
		/// <param name="sourceDataPresenter">The data presenter whose records are printed.</param>
		public DataPresenterReportControl(DataPresenterBase sourceDataPresenter)
			: base(sourceDataPresenter)
		{
			ReportViewBase view = sourceDataPresenter.IsTreeView ? (ReportViewBase)new TreeReportView() : new TabularReportView();

			view.UiView = sourceDataPresenter.CurrentViewInternal;

			this.CurrentViewInternal = view;
		}

		#endregion //Constructor

		#region Properties

		#region Section

		/// <summary>
		/// Gets/sets the section of the report the records are printed in, or null.
		/// </summary>
		public ReportSection Section
		{
			get;
			set;
		}

		#endregion //Section

		#endregion //Properties
	}
}
