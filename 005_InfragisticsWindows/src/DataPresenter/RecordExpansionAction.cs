using System;
using System.Collections.Generic;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Expands or collapses records (as the presenter does on a user request, with its events); the reverse action puts the
	/// records that changed back into the other state.
	/// </summary>
	internal class RecordExpansionAction : DataPresenterAction
	{
		#region Member Variables

		private readonly List<Record> _records;
		private readonly bool _isExpanded;

		#endregion //Member Variables

		#region Constructor

		/// <param name="records">The records to expand or collapse.</param>
		/// <param name="isExpanded">True to expand the records, false to collapse them.</param>
		internal RecordExpansionAction(IList<Record> records, bool isExpanded)
		{
			_records = new List<Record>(records);
			_isExpanded = isExpanded;
		}

		#endregion //Constructor

		#region Base Class Overrides

		internal override bool CanPerform(DataPresenterBase dataPresenter)
		{
			return _records.Exists(record => IsRecordValid(record, dataPresenter) && record.IsExpanded != _isExpanded);
		}

		internal override bool Perform(DataPresenterBase dataPresenter, out DataPresenterAction reverseAction)
		{
			List<Record> recordsChanged = new List<Record>();

			foreach (Record record in _records)
			{
				if (IsRecordValid(record, dataPresenter) && record.IsExpanded != _isExpanded)
					dataPresenter.OnRecordExpandStateChanged(record, _isExpanded, recordsChanged);
			}

			reverseAction = recordsChanged.Count > 0 ? new RecordExpansionAction(recordsChanged, !_isExpanded) : null;
			return recordsChanged.Count > 0;
		}

		internal override IEnumerable<Record> Records
		{
			get { return _records; }
		}

		internal override void ReplaceRecords(IDictionary<Record, Record> map)
		{
			ReplaceRecords(_records, map);
		}

		#endregion //Base Class Overrides
	}
}
