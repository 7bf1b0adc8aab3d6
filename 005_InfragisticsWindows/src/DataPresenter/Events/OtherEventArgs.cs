using System;
using System.Windows;
using Infragistics.Windows.Controls.Events;

namespace Infragistics.Windows.DataPresenter.Events
{
	#region ClipboardCopyingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.ClipboardCopying"/> event, raised before values are copied to the clipboard; setting Cancel stops the copy.
	/// </summary>
	public class ClipboardCopyingEventArgs : CancelableRoutedEventArgs
	{
	}

	#endregion //ClipboardCopyingEventArgs

	#region ClipboardPastingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.ClipboardPasting"/> event, raised before values are pasted from the clipboard; setting Cancel stops the paste.
	/// </summary>
	public class ClipboardPastingEventArgs : CancelableRoutedEventArgs
	{
	}

	#endregion //ClipboardPastingEventArgs

	#region ClipboardOperationErrorEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.ClipboardOperationError"/> event, raised when a clipboard operation fails.
	/// </summary>
	public class ClipboardOperationErrorEventArgs : RoutedEventArgs
	{
	}

	#endregion //ClipboardOperationErrorEventArgs

	#region QuerySummaryResultEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.QuerySummaryResult"/> event, raised while summary results are calculated.
	/// </summary>
	public class QuerySummaryResultEventArgs : RoutedEventArgs
	{
	}

	#endregion //QuerySummaryResultEventArgs

	#region SelectedItemsChangingEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.SelectedItemsChanging"/> event, raised before the selection changes; setting Cancel keeps the old selection.
	/// </summary>
	public class SelectedItemsChangingEventArgs : CancelableRoutedEventArgs
	{
		private Type _type;
		private DataPresenterBase.SelectedItemHolder _newSelection;

		/// <summary>
		/// Initializes a new <see cref="SelectedItemsChangingEventArgs"/>.
		/// </summary>
		public SelectedItemsChangingEventArgs(Type type, DataPresenterBase.SelectedItemHolder newSelection)
		{
			this._type = type;
			this._newSelection = newSelection;
		}

		/// <summary>
		/// Returns the type of the items being selected (cells, records or fields).
		/// </summary>
		public Type Type
		{
			get { return this._type; }
		}

		/// <summary>
		/// Returns the items that will be selected.
		/// </summary>
		public DataPresenterBase.SelectedItemHolder NewSelection
		{
			get { return this._newSelection; }
		}
	}

	#endregion //SelectedItemsChangingEventArgs

	#region SelectedItemsChangedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.SelectedItemsChanged"/> event, raised after the selection changed.
	/// </summary>
	public class SelectedItemsChangedEventArgs : RoutedEventArgs
	{
		private Type _type;

		/// <summary>
		/// Initializes a new <see cref="SelectedItemsChangedEventArgs"/>.
		/// </summary>
		public SelectedItemsChangedEventArgs(Type type)
		{
			this._type = type;
		}

		/// <summary>
		/// Returns the type of the items whose selection changed (cells, records or fields).
		/// </summary>
		public Type Type
		{
			get { return this._type; }
		}
	}

	#endregion //SelectedItemsChangedEventArgs

	#region SummaryResultChangedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.SummaryResultChanged"/> event, raised when a summary result changes.
	/// </summary>
	public class SummaryResultChangedEventArgs : RoutedEventArgs
	{
	}

	#endregion //SummaryResultChangedEventArgs

	#region SummarySelectionControlOpeningEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.SummarySelectionControlOpening"/> event, raised before the summary selection control opens; setting Cancel keeps it closed.
	/// </summary>
	public class SummarySelectionControlOpeningEventArgs : CancelableRoutedEventArgs
	{
	}

	#endregion //SummarySelectionControlOpeningEventArgs

	#region SummarySelectionControlClosedEventArgs

	/// <summary>
	/// Event arguments for the <see cref="DataPresenterBase.SummarySelectionControlClosed"/> event, raised after the summary selection control closed.
	/// </summary>
	public class SummarySelectionControlClosedEventArgs : RoutedEventArgs
	{
	}

	#endregion //SummarySelectionControlClosedEventArgs
}
