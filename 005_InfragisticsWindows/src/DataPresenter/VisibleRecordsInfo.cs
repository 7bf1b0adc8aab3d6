using System;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Tells whether a record of a <see cref="DataPresenterBase"/> is shown in its list of records: the record is not hidden
	/// (nor filtered out and hidden) and each of its ancestors is expanded and not hidden.
	/// </summary>
	internal class VisibleRecordsInfo
	{
		#region Member Variables

		private readonly DataPresenterBase _dataPresenter;

		#endregion //Member Variables

		#region Constructor

		internal VisibleRecordsInfo(DataPresenterBase dataPresenter)
		{
			_dataPresenter = dataPresenter;
		}

		#endregion //Constructor

		#region Methods

		#region IsRecordVisible

		/// <summary>
		/// Returns true if the record belongs to the presenter and is shown in its list of records.
		/// </summary>
		internal bool IsRecordVisible(Record record)
		{
			if (null == record || null == record.ParentCollection || record.DataPresenter != _dataPresenter)
				return false;

			if (record.VisibilityResolved == Visibility.Collapsed)
				return false;

			for (Record parent = record.ParentRecord; null != parent; parent = parent.ParentRecord)
			{
				if (!parent.IsExpanded || parent.VisibilityResolved == Visibility.Collapsed)
					return false;
			}

			return true;
		}

		#endregion //IsRecordVisible

		#endregion //Methods
	}
}
