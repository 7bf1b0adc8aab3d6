using System;
using System.Windows.Threading;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Runs the exports of a <see cref="DataPresenterBase"/>, one at a time: keeps its <see cref="DataPresenterBase.ExportStatus"/>
	/// while an export runs, shows the <see cref="RecordExportStatusControl"/> during an asynchronous export if asked, and cancels it.
	/// </summary>
	/// <remarks>
	/// <p class="body">The exporter interfaces declare no members, so an export has nothing to hand the records to: it starts,
	/// and ends (at once, or for an asynchronous export after the interval, unless it is canceled first).</p>
	/// </remarks>
	internal class ExportHelper
	{
		#region Member Variables

		private readonly DataPresenterBase _dataPresenter;
		private IDataPresenterExporterAsync _asyncExporter;
		private DispatcherTimer _asyncTimer;
		private RecordExportStatusControl _statusControl;

		#endregion //Member Variables

		#region Constructor

		internal ExportHelper(DataPresenterBase dataPresenter)
		{
			_dataPresenter = dataPresenter;
		}

		#endregion //Constructor

		#region Properties

		#region InternalStatusControl

		/// <summary>
		/// Returns the element showing the status of the asynchronous export, or null if none is shown.
		/// </summary>
		internal RecordExportStatusControl InternalStatusControl
		{
			get { return _statusControl; }
		}

		#endregion //InternalStatusControl

		#endregion //Properties

		#region Methods

		#region CancelExport

		/// <summary>
		/// Cancels the asynchronous export of the exporter, or any asynchronous export when given the presenter.
		/// Returns true if an export was canceled.
		/// </summary>
		internal bool CancelExport(object exporterOrPresenter)
		{
			if (null == _asyncExporter || (exporterOrPresenter != _asyncExporter && exporterOrPresenter != _dataPresenter))
				return false;

			this.EndExport();
			return true;
		}

		#endregion //CancelExport

		#region Export

		/// <summary>
		/// Exports synchronously.
		/// </summary>
		internal void Export(IDataPresenterExporter exporter, IExportOptions options)
		{
			this.BeginExport(exporter);
			this.EndExport();
		}

		#endregion //Export

		#region ExportAsync

		/// <summary>
		/// Exports asynchronously in steps of at most 50 milliseconds, 50 milliseconds apart.
		/// </summary>
		internal void ExportAsync(IDataPresenterExporterAsync exporter, IExportOptions options, bool showExportStatus)
		{
			this.ExportAsync(exporter, options, showExportStatus, TimeSpan.FromMilliseconds(50), TimeSpan.FromMilliseconds(50));
		}

		/// <summary>
		/// Exports asynchronously in steps of at most <paramref name="duration"/>, <paramref name="interval"/> apart (see the remarks
		/// of the class: the first step ends the export).
		/// </summary>
		internal void ExportAsync(IDataPresenterExporterAsync exporter, IExportOptions options, bool showExportStatus, TimeSpan duration, TimeSpan interval)
		{
			this.BeginExport(exporter);

			_asyncExporter = exporter;

			if (showExportStatus)
			{
				_statusControl = new RecordExportStatusControl();
				_dataPresenter.AddStatusControl(_statusControl);
			}

			_asyncTimer = new DispatcherTimer(interval, DispatcherPriority.Background, this.OnAsyncTimerTick, _dataPresenter.Dispatcher);
			_asyncTimer.Start();
		}

		#endregion //ExportAsync

		#region Private Methods

		private void BeginExport(IDataPresenterExporter exporter)
		{
			if (null == exporter)
				throw new ArgumentNullException("exporter");

			if (_dataPresenter.IsExporting)
				throw new InvalidOperationException("An export of this control is already in progress.");

			_dataPresenter.ExportStatus = RecordExportStatus.Exporting;
		}

		private void EndExport()
		{
			if (null != _asyncTimer)
			{
				_asyncTimer.Stop();
				_asyncTimer = null;
			}

			if (null != _statusControl)
			{
				_dataPresenter.RemoveStatusControl(_statusControl);
				_statusControl = null;
			}

			_asyncExporter = null;
			_dataPresenter.ExportStatus = RecordExportStatus.NotExporting;
		}

		private void OnAsyncTimerTick(object sender, EventArgs e)
		{
			// nothing is left to hand to the exporter
			this.EndExport();
		}

		#endregion //Private Methods

		#endregion //Methods
	}
}
