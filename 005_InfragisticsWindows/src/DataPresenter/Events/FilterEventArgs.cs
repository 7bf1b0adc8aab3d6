using System;
using System.Windows;
using Infragistics.Windows.Controls.Events;

namespace Infragistics.Windows.DataPresenter.Events
{
	#region CrossFieldRecordFilterChangingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.CrossFieldRecordFilterChanging"/> event, raised before the cross-field record filters change; setting Cancel keeps them.
	/// </summary>
	public class CrossFieldRecordFilterChangingEventArgs : CancelableRoutedEventArgs
	{
	}

	#endregion //CrossFieldRecordFilterChangingEventArgs

	#region CrossFieldRecordFilterChangedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.CrossFieldRecordFilterChanged"/> event, raised after the cross-field record filters changed.
	/// </summary>
	public class CrossFieldRecordFilterChangedEventArgs : RoutedEventArgs
	{
	}

	#endregion //CrossFieldRecordFilterChangedEventArgs

	#region CustomFilterSelectionControlOpeningEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.CustomFilterSelectionControlOpening"/> event, raised before the control used to enter a custom filter is shown; setting Cancel keeps it hidden.
	/// </summary>
	public class CustomFilterSelectionControlOpeningEventArgs : CancelableRoutedEventArgs
	{
		private RecordFilter _recordFilter;
		private CustomFilterSelectionControl _control;
		private Type _filterType;
		private FieldLayout _fieldLayout;
		private RecordManager _recordManager;

		/// <summary>
		/// Initializes a new <see cref="CustomFilterSelectionControlOpeningEventArgs"/>.
		/// </summary>
		public CustomFilterSelectionControlOpeningEventArgs(RecordFilter recordFilter, CustomFilterSelectionControl control, Type filterType, FieldLayout fieldLayout, RecordManager recordManager)
		{
			this._recordFilter = recordFilter;
			this._control = control;
			this._filterType = filterType;
			this._fieldLayout = fieldLayout;
			this._recordManager = recordManager;
		}

		/// <summary>
		/// Returns the record filter being edited, or null when the control edits the filters of the whole field layout.
		/// </summary>
		public RecordFilter RecordFilter
		{
			get { return this._recordFilter; }
		}

		/// <summary>
		/// Returns the control about to be shown.
		/// </summary>
		public CustomFilterSelectionControl Control
		{
			get { return this._control; }
		}

		/// <summary>
		/// Returns the control's filter type.
		/// </summary>
		public Type FilterType
		{
			get { return this._filterType; }
		}

		/// <summary>
		/// Returns the field layout whose records are filtered.
		/// </summary>
		public FieldLayout FieldLayout
		{
			get { return this._fieldLayout; }
		}

		/// <summary>
		/// Returns the record manager whose record filters are edited.
		/// </summary>
		public RecordManager RecordManager
		{
			get { return this._recordManager; }
		}
	}

	#endregion //CustomFilterSelectionControlOpeningEventArgs

	#region RecordFilterChangingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordFilterChanging"/> event, raised before a record filter changes; setting Cancel keeps it.
	/// </summary>
	public class RecordFilterChangingEventArgs : CancelableRoutedEventArgs
	{
	}

	#endregion //RecordFilterChangingEventArgs

	#region RecordFilterChangedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordFilterChanged"/> event, raised after a record filter changed.
	/// </summary>
	public class RecordFilterChangedEventArgs : RoutedEventArgs
	{
	}

	#endregion //RecordFilterChangedEventArgs

	#region RecordFilterDropDownOpeningEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordFilterDropDownOpening"/> event, raised before a filter drop-down opens.
	/// </summary>
	public class RecordFilterDropDownOpeningEventArgs : RoutedEventArgs
	{
	}

	#endregion //RecordFilterDropDownOpeningEventArgs

	#region RecordFilterDropDownPopulatingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordFilterDropDownPopulating"/> event, raised before a filter drop-down's items are built.
	/// </summary>
	public class RecordFilterDropDownPopulatingEventArgs : RoutedEventArgs
	{
	}

	#endregion //RecordFilterDropDownPopulatingEventArgs

	#region RecordFilterDropDownPopulatedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordFilterDropDownPopulated"/> event, raised after a filter drop-down's items were built.
	/// </summary>
	public class RecordFilterDropDownPopulatedEventArgs : RoutedEventArgs
	{
	}

	#endregion //RecordFilterDropDownPopulatedEventArgs

	#region RecordFilterDropDownItemInitializingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.RecordFilterDropDownItemInitializing"/> event, raised when an item of a filter drop-down is initialized.
	/// </summary>
	public class RecordFilterDropDownItemInitializingEventArgs : RoutedEventArgs
	{
	}

	#endregion //RecordFilterDropDownItemInitializingEventArgs
}
