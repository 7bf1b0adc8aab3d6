/*
 * The copy of a data presenter its records are exported from: a data presenter made from the
 * source (see DataPresenterExportControlBase) that shows the source's data with a copy of the
 * source's view marked as used for export (so that, e.g., no filter record is among the records).
 */
using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The control the records of a <see cref="DataPresenterBase"/> are exported from.
	/// </summary>
	[DesignTimeVisible(false)]
	public class DataPresenterExportControl : DataPresenterExportControlBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="DataPresenterExportControl"/> showing the data and the field layouts of the source.
		/// </summary>
		/// <param name="sourceDataPresenter">The data presenter whose records are exported.</param>
		public DataPresenterExportControl(DataPresenterBase sourceDataPresenter)
			: base(sourceDataPresenter)
		{
			ViewBase view = (ViewBase)CloneHelper(sourceDataPresenter.CurrentViewInternal, true);

			view.IsForExport = true;

			this.CurrentViewInternal = view;
		}

		#endregion //Constructor
	}
}
