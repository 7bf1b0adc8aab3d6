using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Threading;
using Infragistics.Windows.DataPresenter.Internal;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Runs the exports of a <see cref="DataPresenterBase"/>, one at a time: copies the presenter into a <see cref="DataPresenterExportControl"/>,
	/// hands the copy's records to the exporter in display order (all at once, or for an asynchronous export in slices on a timer,
	/// showing the <see cref="RecordExportStatusControl"/> if asked), keeps the <see cref="DataPresenterBase.ExportStatus"/> while an
	/// export runs, and cancels it.
	/// </summary>
	internal class ExportHelper
	{
		#region Member Variables

		private readonly DataPresenterBase _dataPresenter;
		private IDataPresenterExporter _exporter;
		private IEnumerator<Record> _records;
		private Dictionary<FieldLayout, ExportLayoutInformation> _layoutInformations;
		private int _recordsExported;
		private TimeSpan _duration;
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
			if (null == _asyncTimer || (exporterOrPresenter != _exporter && exporterOrPresenter != _dataPresenter))
				return false;

			this.EndExport(true);
			return true;
		}

		#endregion //CancelExport

		#region Export

		/// <summary>
		/// Exports synchronously.
		/// </summary>
		internal void Export(IDataPresenterExporter exporter, IExportOptions options)
		{
			this.BeginExport(exporter, options);
			this.ExportRecords(TimeSpan.MaxValue);
			this.EndExport(false);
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
		/// Exports asynchronously in steps of at most <paramref name="duration"/> (a step ends after the record during which
		/// the time ran out), <paramref name="interval"/> apart.
		/// </summary>
		internal void ExportAsync(IDataPresenterExporterAsync exporter, IExportOptions options, bool showExportStatus, TimeSpan duration, TimeSpan interval)
		{
			this.BeginExport(exporter, options);

			_duration = duration;

			if (showExportStatus)
			{
				_statusControl = new RecordExportStatusControl();
				_statusControl.SetRecordsExported(0);
				_dataPresenter.AddStatusControl(_statusControl);
			}

			_asyncTimer = new DispatcherTimer(interval, DispatcherPriority.Background, this.OnAsyncTimerTick, _dataPresenter.Dispatcher);
			_asyncTimer.Start();
		}

		#endregion //ExportAsync

		#region Private Methods

		private void BeginExport(IDataPresenterExporter exporter, IExportOptions options)
		{
			if (null == exporter)
				throw new ArgumentNullException("exporter");

			if (_dataPresenter.IsExporting)
				throw new InvalidOperationException("An export of this control is already in progress.");

			DataPresenterExportControl exportControl = new DataPresenterExportControl(_dataPresenter);

			_dataPresenter.ExportStatus = RecordExportStatus.Exporting;
			_exporter = exporter;
			_layoutInformations = new Dictionary<FieldLayout, ExportLayoutInformation>();
			_recordsExported = 0;

			exporter.BeginExport(exportControl, options);

			_records = exportControl.GetRecordsInDisplayOrder(exportControl.Records.ViewableRecords, options).GetEnumerator();
		}

		private void EndExport(bool canceled)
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

			IDataPresenterExporter exporter = _exporter;

			_exporter = null;
			_records = null;
			_layoutInformations = null;
			_dataPresenter.ExportStatus = RecordExportStatus.NotExporting;

			exporter.EndExport(canceled);
		}

		// Hands the next records to the exporter, each with the layout information of its field layout, until the
		// duration is over (returns false) or no record is left (returns true).
		private bool ExportRecords(TimeSpan duration)
		{
			Stopwatch stopwatch = Stopwatch.StartNew();

			while (_records.MoveNext())
			{
				Record record = _records.Current;
				ExportLayoutInformation layoutInformation;

				if (!_layoutInformations.TryGetValue(record.FieldLayout, out layoutInformation))
				{
					layoutInformation = new ExportLayoutInformation(record.FieldLayout, false);
					_layoutInformations[record.FieldLayout] = layoutInformation;
				}

				_exporter.ProcessRecord(record, layoutInformation);
				_recordsExported++;

				if (stopwatch.Elapsed >= duration)
					return false;
			}

			return true;
		}

		private void OnAsyncTimerTick(object sender, EventArgs e)
		{
			if (this.ExportRecords(_duration))
				this.EndExport(false);
			else if (null != _statusControl)
				_statusControl.SetRecordsExported(_recordsExported);
		}

		#endregion //Private Methods

		#endregion //Methods
	}
}
