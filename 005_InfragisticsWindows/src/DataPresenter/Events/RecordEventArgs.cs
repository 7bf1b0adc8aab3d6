using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Infragistics.Windows.Controls.Events;

namespace Infragistics.Windows.DataPresenter.Events
{
	#region AssigningFieldLayoutToItemEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.AssigningFieldLayoutToItem"/> event, raised before a <see cref="FieldLayout"/> is assigned to a record; setting Cancel stops the assignment.
	/// </summary>
	public class AssigningFieldLayoutToItemEventArgs : CancelableRoutedEventArgs
	{
	}

	#endregion //AssigningFieldLayoutToItemEventArgs

	#region DataErrorEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.DataError"/> event, raised when the data presenter receives an error from the underlying data; setting Cancel suppresses the message box.
	/// </summary>
	public class DataErrorEventArgs : CancelableRoutedEventArgs
	{
		private DataErrorInfo _info;

		/// <summary>
		/// Initializes a new <see cref="DataErrorEventArgs"/> with the error's information.
		/// </summary>
		public DataErrorEventArgs(DataErrorInfo info)
		{
			this._info = info;
		}

		/// <summary>
		/// Returns the record, field, exception, operation and message of the error.
		/// </summary>
		public DataErrorInfo DataErrorInfo
		{
			get { return this._info; }
		}

		/// <summary>
		/// Returns the message shown for the error.
		/// </summary>
		public string Message
		{
			get { return this._info.Message; }
		}
	}

	#endregion //DataErrorEventArgs

	#region InitializeRecordEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.InitializeRecord"/> event, raised when a record is initialized or re-initialized.
	/// </summary>
	public class InitializeRecordEventArgs : RoutedEventArgs
	{
		private Record _record;
		private bool _reInitialize;
		private bool _sortValueChanged;

		/// <summary>
		/// Initializes a new <see cref="InitializeRecordEventArgs"/>.
		/// </summary>
		public InitializeRecordEventArgs(Record record, bool reInitialize, bool sortValueChanged)
		{
			this._record = record;
			this._reInitialize = reInitialize;
			this._sortValueChanged = sortValueChanged;
		}

		/// <summary>
		/// Returns the record being initialized.
		/// </summary>
		public Record Record
		{
			get { return this._record; }
		}

		/// <summary>
		/// Returns true if the record was initialized before.
		/// </summary>
		public bool ReInitialize
		{
			get { return this._reInitialize; }
		}

		/// <summary>
		/// Returns true if the value the record is sorted by has changed.
		/// </summary>
		public bool SortValueChanged
		{
			get { return this._sortValueChanged; }
		}
	}

	#endregion //InitializeRecordEventArgs

	#region InitializeTemplateAddRecordEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.InitializeTemplateAddRecord"/> event, raised when the template add record is initialized.
	/// </summary>
	public class InitializeTemplateAddRecordEventArgs : RoutedEventArgs
	{
		private DataRecord _record;

		/// <summary>
		/// Initializes a new <see cref="InitializeTemplateAddRecordEventArgs"/>.
		/// </summary>
		public InitializeTemplateAddRecordEventArgs(DataRecord record)
		{
			this._record = record;
		}

		/// <summary>
		/// Returns the template add record.
		/// </summary>
		public DataRecord TemplateAddRecord
		{
			get { return this._record; }
		}
	}

	#endregion //InitializeTemplateAddRecordEventArgs

	#region RecordActivatingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordActivating"/> event, raised before a record is activated; setting Cancel keeps it from being activated.
	/// </summary>
	public class RecordActivatingEventArgs : CancelableRoutedEventArgs
	{
		private Record _record;

		/// <summary>
		/// Initializes a new <see cref="RecordActivatingEventArgs"/>.
		/// </summary>
		public RecordActivatingEventArgs(Record record)
		{
			this._record = record;
		}

		/// <summary>
		/// Returns the record about to be activated.
		/// </summary>
		public Record Record
		{
			get { return this._record; }
		}
	}

	#endregion //RecordActivatingEventArgs

	#region RecordActivatedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordActivated"/> event, raised after a record was activated.
	/// </summary>
	public class RecordActivatedEventArgs : RoutedEventArgs
	{
		private Record _record;

		/// <summary>
		/// Initializes a new <see cref="RecordActivatedEventArgs"/>.
		/// </summary>
		public RecordActivatedEventArgs(Record record)
		{
			this._record = record;
		}

		/// <summary>
		/// Returns the record that was activated.
		/// </summary>
		public Record Record
		{
			get { return this._record; }
		}
	}

	#endregion //RecordActivatedEventArgs

	#region RecordDeactivatingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordDeactivating"/> event, raised before the active record is deactivated; setting Cancel keeps it active.
	/// </summary>
	public class RecordDeactivatingEventArgs : CancelableRoutedEventArgs
	{
		private Record _record;

		/// <summary>
		/// Initializes a new <see cref="RecordDeactivatingEventArgs"/>.
		/// </summary>
		public RecordDeactivatingEventArgs(Record record)
		{
			this._record = record;
		}

		/// <summary>
		/// Returns the record about to be deactivated.
		/// </summary>
		public Record Record
		{
			get { return this._record; }
		}
	}

	#endregion //RecordDeactivatingEventArgs

	#region RecordAddingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordAdding"/> event, raised before a record is added.
	/// </summary>
	public class RecordAddingEventArgs : RoutedEventArgs
	{
	}

	#endregion //RecordAddingEventArgs

	#region RecordAddedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordAdded"/> event, raised after a record was added.
	/// </summary>
	public class RecordAddedEventArgs : RoutedEventArgs
	{
	}

	#endregion //RecordAddedEventArgs

	#region RecordExpandingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordExpanding"/> event, raised before a record expands; setting Cancel keeps it collapsed.
	/// </summary>
	public class RecordExpandingEventArgs : CancelableRoutedEventArgs
	{
		private Record _record;

		/// <summary>
		/// Initializes a new <see cref="RecordExpandingEventArgs"/>.
		/// </summary>
		public RecordExpandingEventArgs(Record record)
		{
			this._record = record;
		}

		/// <summary>
		/// Returns the record about to expand.
		/// </summary>
		public Record Record
		{
			get { return this._record; }
		}
	}

	#endregion //RecordExpandingEventArgs

	#region RecordExpandedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordExpanded"/> event, raised after a record expanded.
	/// </summary>
	public class RecordExpandedEventArgs : RoutedEventArgs
	{
		private Record _record;

		/// <summary>
		/// Initializes a new <see cref="RecordExpandedEventArgs"/>.
		/// </summary>
		public RecordExpandedEventArgs(Record record)
		{
			this._record = record;
		}

		/// <summary>
		/// Returns the record that expanded.
		/// </summary>
		public Record Record
		{
			get { return this._record; }
		}
	}

	#endregion //RecordExpandedEventArgs

	#region RecordCollapsingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordCollapsing"/> event, raised before a record collapses; setting Cancel keeps it expanded.
	/// </summary>
	public class RecordCollapsingEventArgs : CancelableRoutedEventArgs
	{
		private Record _record;

		/// <summary>
		/// Initializes a new <see cref="RecordCollapsingEventArgs"/>.
		/// </summary>
		public RecordCollapsingEventArgs(Record record)
		{
			this._record = record;
		}

		/// <summary>
		/// Returns the record about to collapse.
		/// </summary>
		public Record Record
		{
			get { return this._record; }
		}
	}

	#endregion //RecordCollapsingEventArgs

	#region RecordCollapsedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordCollapsed"/> event, raised after a record collapsed.
	/// </summary>
	public class RecordCollapsedEventArgs : RoutedEventArgs
	{
		private Record _record;

		/// <summary>
		/// Initializes a new <see cref="RecordCollapsedEventArgs"/>.
		/// </summary>
		public RecordCollapsedEventArgs(Record record)
		{
			this._record = record;
		}

		/// <summary>
		/// Returns the record that collapsed.
		/// </summary>
		public Record Record
		{
			get { return this._record; }
		}
	}

	#endregion //RecordCollapsedEventArgs

	#region RecordFixedLocationChangingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordFixedLocationChanging"/> event, raised before a record is fixed or unfixed; setting Cancel keeps its location.
	/// </summary>
	public class RecordFixedLocationChangingEventArgs : CancelableRoutedEventArgs
	{
		private Record _record;
		private FixedRecordLocation _fixedLocation;

		/// <summary>
		/// Initializes a new <see cref="RecordFixedLocationChangingEventArgs"/>.
		/// </summary>
		public RecordFixedLocationChangingEventArgs(Record record, FixedRecordLocation fixedLocation)
		{
			this._record = record;
			this._fixedLocation = fixedLocation;
		}

		/// <summary>
		/// Returns the record whose fixed location is changing.
		/// </summary>
		public Record Record
		{
			get { return this._record; }
		}

		/// <summary>
		/// Returns the location the record is moving to.
		/// </summary>
		public FixedRecordLocation FixedLocation
		{
			get { return this._fixedLocation; }
		}
	}

	#endregion //RecordFixedLocationChangingEventArgs

	#region RecordFixedLocationChangedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordFixedLocationChanged"/> event, raised after a record was fixed or unfixed.
	/// </summary>
	public class RecordFixedLocationChangedEventArgs : RoutedEventArgs
	{
		private Record _record;

		/// <summary>
		/// Initializes a new <see cref="RecordFixedLocationChangedEventArgs"/>.
		/// </summary>
		public RecordFixedLocationChangedEventArgs(Record record)
		{
			this._record = record;
		}

		/// <summary>
		/// Returns the record whose fixed location changed.
		/// </summary>
		public Record Record
		{
			get { return this._record; }
		}
	}

	#endregion //RecordFixedLocationChangedEventArgs

	#region RecordsDeletingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordsDeleting"/> event, raised before records are deleted; setting Cancel keeps them.
	/// </summary>
	public class RecordsDeletingEventArgs : CancelableRoutedEventArgs
	{
		private ReadOnlyCollection<DataRecord> _records;

		/// <summary>
		/// Initializes a new <see cref="RecordsDeletingEventArgs"/> for the records about to be deleted.
		/// </summary>
		public RecordsDeletingEventArgs(IList<DataRecord> records, bool displayPromptMessage)
		{
			this._records = new ReadOnlyCollection<DataRecord>(records);
			this.DisplayPromptMessage = displayPromptMessage;
		}

		/// <summary>
		/// Gets or sets whether the user is asked to confirm the deletion.
		/// </summary>
		public bool DisplayPromptMessage { get; set; }

		/// <summary>
		/// Returns the records about to be deleted.
		/// </summary>
		public ReadOnlyCollection<DataRecord> Records
		{
			get { return this._records; }
		}

		/// <summary>
		/// Gets or sets the strategy used to undo the deletion; null when the deletion cannot be undone.
		/// </summary>
		public UndeleteRecordsStrategy UndeleteStrategy { get; set; }
	}

	#endregion //RecordsDeletingEventArgs

	#region RecordsDeletedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordsDeleted"/> event, raised after records were deleted.
	/// </summary>
	public class RecordsDeletedEventArgs : RoutedEventArgs
	{
	}

	#endregion //RecordsDeletedEventArgs

	#region RecordsInViewChangedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordsInViewChanged"/> event, raised when the records in view change.
	/// </summary>
	public class RecordsInViewChangedEventArgs : RoutedEventArgs
	{
	}

	#endregion //RecordsInViewChangedEventArgs

	#region RecordUpdatingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordUpdating"/> event, raised before a record's changes are committed.
	/// </summary>
	public class RecordUpdatingEventArgs : RoutedEventArgs
	{
	}

	#endregion //RecordUpdatingEventArgs

	#region RecordUpdatedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordUpdated"/> event, raised after a record's changes were committed.
	/// </summary>
	public class RecordUpdatedEventArgs : RoutedEventArgs
	{
	}

	#endregion //RecordUpdatedEventArgs

	#region RecordUpdateCancelingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordUpdateCanceling"/> event, raised before a record's pending changes are discarded.
	/// </summary>
	public class RecordUpdateCancelingEventArgs : RoutedEventArgs
	{
	}

	#endregion //RecordUpdateCancelingEventArgs

	#region RecordUpdateCanceledEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordUpdateCanceled"/> event, raised after a record's pending changes were discarded.
	/// </summary>
	public class RecordUpdateCanceledEventArgs : RoutedEventArgs
	{
	}

	#endregion //RecordUpdateCanceledEventArgs
}
