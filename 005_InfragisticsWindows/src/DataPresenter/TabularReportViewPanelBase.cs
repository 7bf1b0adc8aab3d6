/*
 * Base of the panels of the report views (TabularReportViewPanel, TreeReportViewPanel): the records
 * of a report are laid out like those of a grid, one under the other.
 */
namespace Infragistics.Windows.DataPresenter
{
	#region TabularReportViewPanelBase Class

	/// <summary>
	/// Abstract base class of the panels that lay out the records of a report view.
	/// </summary>
	public abstract class TabularReportViewPanelBase : GridViewPanel
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="TabularReportViewPanelBase"/>.
		/// </summary>
		protected TabularReportViewPanelBase()
		{
		}

		#endregion //Constructor
	}

	#endregion //TabularReportViewPanelBase Class
}
