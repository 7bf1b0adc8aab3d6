using System;
using System.Collections.Generic;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Undoes a deletion of records: the <see cref="UndeleteRecordsStrategy"/> puts their data items back; the reverse action deletes
	/// the restored records again.
	/// </summary>
	internal class UndeleteRecordsAction : DataPresenterAction
	{
		#region Member Variables

		private readonly DataPresenterBase _dataPresenter;
		private readonly List<UndeleteRecordsStrategy.RecordInfo> _recordInfos;
		private readonly UndeleteRecordsStrategy _strategy;

		#endregion //Member Variables

		#region Constructor

		/// <param name="dataPresenter">The presenter the records were deleted from.</param>
		/// <param name="recordInfos">The deleted records, in their original order.</param>
		/// <param name="strategy">Puts the records back.</param>
		internal UndeleteRecordsAction(DataPresenterBase dataPresenter, List<UndeleteRecordsStrategy.RecordInfo> recordInfos, UndeleteRecordsStrategy strategy)
		{
			_dataPresenter = dataPresenter;
			_recordInfos = recordInfos;
			_strategy = strategy;
		}

		#endregion //Constructor

		#region Base Class Overrides

		internal override bool CanPerform(DataPresenterBase dataPresenter)
		{
			return dataPresenter == _dataPresenter && _recordInfos.Count > 0;
		}

		internal override bool Perform(DataPresenterBase dataPresenter, out DataPresenterAction reverseAction)
		{
			reverseAction = null;

			List<Record> restoredRecords = new List<Record>();
			Dictionary<Record, Record> descendantMap = new Dictionary<Record, Record>();

			foreach (UndeleteRecordsStrategy.RecordInfo info in _recordInfos)
			{
				object dataItem = _strategy.Undelete(info);

				if (null == dataItem)
					continue;

				DataRecord record = info.FindRestoredRecord(dataPresenter, dataItem);

				if (null == record)
					continue;

				restoredRecords.Add(record);

				if (_strategy.RestoreDescendantActions)
					info.GetDescendantMap(record, descendantMap);
			}

			if (restoredRecords.Count == 0)
				return false;

			dataPresenter.History.ReplaceRecords(descendantMap);

			reverseAction = new DeleteRecordsAction(dataPresenter, restoredRecords, false);
			return true;
		}

		#endregion //Base Class Overrides
	}
}
