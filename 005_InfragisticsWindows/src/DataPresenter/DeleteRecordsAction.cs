using System;
using System.Collections.Generic;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Deletes records; the reverse action puts them back if the <see cref="Events.RecordsDeletingEventArgs.UndeleteStrategy"/>
	/// of the deletion allows it.
	/// </summary>
	internal class DeleteRecordsAction : DataPresenterAction
	{
		#region Member Variables

		private readonly DataPresenterBase _dataPresenter;
		private readonly bool _displayPromptMessage;

		#endregion //Member Variables

		#region Constructor

		/// <param name="dataPresenter">The presenter the records belong to.</param>
		/// <param name="records">The records to delete.</param>
		/// <param name="displayPromptMessage">True to ask the user to confirm the deletion.</param>
		internal DeleteRecordsAction(DataPresenterBase dataPresenter, IList<Record> records, bool displayPromptMessage)
			: base(records)
		{
			_dataPresenter = dataPresenter;
			_displayPromptMessage = displayPromptMessage;
		}

		#endregion //Constructor

		#region Base Class Overrides

		internal override bool CanPerform(DataPresenterBase dataPresenter)
		{
			return dataPresenter == _dataPresenter && this.Records.Exists(record => IsRecordValid(record, dataPresenter));
		}

		internal override bool Perform(DataPresenterBase dataPresenter, out DataPresenterAction reverseAction)
		{
			List<Record> records = this.Records.FindAll(record => IsRecordValid(record, dataPresenter));
			UndeleteRecordsAction undeleteAction;
			int deletionCount;

			bool result = dataPresenter.DeleteRecords(records, _displayPromptMessage, true, out undeleteAction, out deletionCount);

			reverseAction = undeleteAction;
			return result;
		}

		#endregion //Base Class Overrides
	}
}
