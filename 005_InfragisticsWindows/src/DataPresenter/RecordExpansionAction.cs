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

		private readonly bool _isExpanded;

		#endregion //Member Variables

		#region Constructor

		/// <param name="records">The records to expand or collapse.</param>
		/// <param name="isExpanded">True to expand the records, false to collapse them.</param>
		internal RecordExpansionAction(IList<Record> records, bool isExpanded)
			: base(records)
		{
			_isExpanded = isExpanded;
		}

		#endregion //Constructor

		#region Base Class Overrides

		internal override bool CanPerform(DataPresenterBase dataPresenter)
		{
			return this.Records.Exists(record => IsRecordValid(record, dataPresenter) && record.IsExpanded != _isExpanded);
		}

		internal override bool Perform(DataPresenterBase dataPresenter, out DataPresenterAction reverseAction)
		{
			List<Record> recordsChanged = new List<Record>();

			foreach (Record record in this.Records)
			{
				if (IsRecordValid(record, dataPresenter) && record.IsExpanded != _isExpanded)
					dataPresenter.OnRecordExpandStateChanged(record, _isExpanded, recordsChanged);
			}

			reverseAction = recordsChanged.Count > 0 ? new RecordExpansionAction(recordsChanged, !_isExpanded) : null;
			return recordsChanged.Count > 0;
		}

		#endregion //Base Class Overrides
	}
}
