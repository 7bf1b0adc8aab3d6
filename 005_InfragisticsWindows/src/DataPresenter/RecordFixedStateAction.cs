using System;
using System.Collections.Generic;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Fixes records at the top or bottom, or makes them scrollable again; the reverse action restores the location the records had.
	/// </summary>
	internal class RecordFixedStateAction : DataPresenterAction
	{
		#region Member Variables

		private readonly FixedRecordLocation _fixedLocation;

		#endregion //Member Variables

		#region Constructor

		/// <param name="records">The records whose location is set.</param>
		/// <param name="fixedLocation">The location the records get.</param>
		internal RecordFixedStateAction(IList<Record> records, FixedRecordLocation fixedLocation)
			: base(records)
		{
			_fixedLocation = fixedLocation;
		}

		#endregion //Constructor

		#region Base Class Overrides

		internal override bool CanPerform(DataPresenterBase dataPresenter)
		{
			return this.Records.Exists(record => this.CanChange(record, dataPresenter));
		}

		internal override bool Perform(DataPresenterBase dataPresenter, out DataPresenterAction reverseAction)
		{
			List<Record> recordsChanged = new List<Record>();
			FixedRecordLocation previousLocation = FixedRecordLocation.Scrollable;

			foreach (Record record in this.Records)
			{
				if (!this.CanChange(record, dataPresenter))
					continue;

				// the records of one action share one location (the fix commands act on one record)
				if (recordsChanged.Count == 0)
					previousLocation = record.FixedLocation;

				record.FixedLocation = _fixedLocation;
				recordsChanged.Add(record);
			}

			reverseAction = recordsChanged.Count > 0 ? new RecordFixedStateAction(recordsChanged, previousLocation) : null;
			return recordsChanged.Count > 0;
		}

		#endregion //Base Class Overrides

		#region Private Methods

		private bool CanChange(Record record, DataPresenterBase dataPresenter)
		{
			return IsRecordValid(record, dataPresenter)
				&& record.FixedLocation != _fixedLocation
				&& record.IsFixedLocationAllowed(_fixedLocation);
		}

		#endregion //Private Methods
	}
}
