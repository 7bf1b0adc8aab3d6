using System;
using System.Windows;
using Infragistics.Windows.Controls.Events;

namespace Infragistics.Windows.DataPresenter.Events
{
	#region CellActivatedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.CellActivated"/> event, raised after a <see cref="Cell"/> became the active cell.
	/// </summary>
	public class CellActivatedEventArgs : RoutedEventArgs
	{
		private Cell _cell;

		/// <summary>
		/// Initializes a new <see cref="CellActivatedEventArgs"/> for the cell that was activated.
		/// </summary>
		public CellActivatedEventArgs(Cell cell)
		{
			this._cell = cell;
		}

		/// <summary>
		/// Returns the cell that was activated.
		/// </summary>
		public Cell Cell
		{
			get { return this._cell; }
		}
	}

	#endregion //CellActivatedEventArgs

	#region CellActivatingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.CellActivating"/> event, raised before a <see cref="Cell"/> is activated; setting Cancel keeps it from being activated.
	/// </summary>
	public class CellActivatingEventArgs : CancelableRoutedEventArgs
	{
		private Cell _cell;

		/// <summary>
		/// Initializes a new <see cref="CellActivatingEventArgs"/> for the cell about to be activated.
		/// </summary>
		public CellActivatingEventArgs(Cell cell)
		{
			this._cell = cell;
		}

		/// <summary>
		/// Returns the cell about to be activated.
		/// </summary>
		public Cell Cell
		{
			get { return this._cell; }
		}
	}

	#endregion //CellActivatingEventArgs

	#region CellDeactivatingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.CellDeactivating"/> event, raised before the active <see cref="Cell"/> is deactivated; setting Cancel keeps it active.
	/// </summary>
	public class CellDeactivatingEventArgs : CancelableRoutedEventArgs
	{
		private Cell _cell;

		/// <summary>
		/// Initializes a new <see cref="CellDeactivatingEventArgs"/> for the cell about to be deactivated.
		/// </summary>
		public CellDeactivatingEventArgs(Cell cell)
		{
			this._cell = cell;
		}

		/// <summary>
		/// Returns the cell about to be deactivated.
		/// </summary>
		public Cell Cell
		{
			get { return this._cell; }
		}
	}

	#endregion //CellDeactivatingEventArgs

	#region CellChangedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.CellChanged"/> event, raised when the value of a cell changes.
	/// </summary>
	public class CellChangedEventArgs : RoutedEventArgs
	{
	}

	#endregion //CellChangedEventArgs

	#region CellUpdatingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.CellUpdating"/> event, raised before a cell's value is updated; setting Cancel keeps the old value.
	/// </summary>
	public class CellUpdatingEventArgs : CancelableRoutedEventArgs
	{
		private Cell _cell;

		/// <summary>
		/// Initializes a new <see cref="CellUpdatingEventArgs"/> for the cell whose value is about to be updated.
		/// </summary>
		public CellUpdatingEventArgs(Cell cell)
		{
			this._cell = cell;
		}

		/// <summary>
		/// Returns the cell whose value is about to be updated.
		/// </summary>
		public Cell Cell
		{
			get { return this._cell; }
		}
	}

	#endregion //CellUpdatingEventArgs

	#region CellUpdatedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.CellUpdated"/> event, raised after a cell's value has been updated.
	/// </summary>
	public class CellUpdatedEventArgs : RoutedEventArgs
	{
		private Cell _cell;

		/// <summary>
		/// Initializes a new <see cref="CellUpdatedEventArgs"/> for the cell whose value was updated.
		/// </summary>
		public CellUpdatedEventArgs(Cell cell)
		{
			this._cell = cell;
		}

		/// <summary>
		/// Returns the cell whose value was updated.
		/// </summary>
		public Cell Cell
		{
			get { return this._cell; }
		}
	}

	#endregion //CellUpdatedEventArgs

	#region CellsInViewChangedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.CellsInViewChanged"/> event, raised when the logical first and last cells in view change.
	/// </summary>
	public class CellsInViewChangedEventArgs : EventArgs
	{
	}

	#endregion //CellsInViewChangedEventArgs

	#region DataValueChangedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.DataValueChanged"/> event, raised when a value in the underlying data changes.
	/// </summary>
	public class DataValueChangedEventArgs : RoutedEventArgs
	{
	}

	#endregion //DataValueChangedEventArgs

	#region EditModeStartingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.EditModeStarting"/> event, raised before a cell enters edit mode; setting <see cref="Cancel"/> keeps it out of edit mode.
	/// </summary>
	public class EditModeStartingEventArgs : RoutedEventArgs
	{
		private Cell _cell;

		/// <summary>
		/// Initializes a new <see cref="EditModeStartingEventArgs"/> for the cell about to enter edit mode.
		/// </summary>
		public EditModeStartingEventArgs(Cell cell)
		{
			this._cell = cell;
		}

		/// <summary>
		/// Returns the cell about to enter edit mode.
		/// </summary>
		public Cell Cell
		{
			get { return this._cell; }
		}

		/// <summary>
		/// Gets or sets whether the cell is kept from entering edit mode.
		/// </summary>
		public bool Cancel { get; set; }
	}

	#endregion //EditModeStartingEventArgs

	#region EditModeStartedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.EditModeStarted"/> event, raised after a cell entered edit mode.
	/// </summary>
	public class EditModeStartedEventArgs : RoutedEventArgs
	{
		private Cell _cell;

		/// <summary>
		/// Initializes a new <see cref="EditModeStartedEventArgs"/> for the cell that entered edit mode.
		/// </summary>
		public EditModeStartedEventArgs(Cell cell)
		{
			this._cell = cell;
		}

		/// <summary>
		/// Returns the cell that entered edit mode.
		/// </summary>
		public Cell Cell
		{
			get { return this._cell; }
		}
	}

	#endregion //EditModeStartedEventArgs

	#region EditModeEndingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.EditModeEnding"/> event, raised before a cell leaves edit mode.
	/// </summary>
	public class EditModeEndingEventArgs : RoutedEventArgs
	{
		private Cell _cell;

		/// <summary>
		/// Initializes a new <see cref="EditModeEndingEventArgs"/> for the cell about to leave edit mode.
		/// </summary>
		public EditModeEndingEventArgs(Cell cell)
		{
			this._cell = cell;
		}

		/// <summary>
		/// Returns the cell about to leave edit mode.
		/// </summary>
		public Cell Cell
		{
			get { return this._cell; }
		}
	}

	#endregion //EditModeEndingEventArgs

	#region EditModeEndedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.EditModeEnded"/> event, raised after a cell left edit mode.
	/// </summary>
	public class EditModeEndedEventArgs : RoutedEventArgs
	{
		private Cell _cell;

		/// <summary>
		/// Initializes a new <see cref="EditModeEndedEventArgs"/> for the cell that left edit mode.
		/// </summary>
		public EditModeEndedEventArgs(Cell cell)
		{
			this._cell = cell;
		}

		/// <summary>
		/// Returns the cell that left edit mode.
		/// </summary>
		public Cell Cell
		{
			get { return this._cell; }
		}
	}

	#endregion //EditModeEndedEventArgs

	#region EditModeValidationErrorEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.EditModeValidationError"/> event, raised when the value being edited fails validation.
	/// </summary>
	public class EditModeValidationErrorEventArgs : RoutedEventArgs
	{
	}

	#endregion //EditModeValidationErrorEventArgs

	#region InitializeCellValuePresenterEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.InitializeCellValuePresenter"/> event, raised when a cell value presenter is initialized.
	/// </summary>
	public class InitializeCellValuePresenterEventArgs : RoutedEventArgs
	{
	}

	#endregion //InitializeCellValuePresenterEventArgs
}
