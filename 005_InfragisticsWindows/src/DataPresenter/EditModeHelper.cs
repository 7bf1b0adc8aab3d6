using System;
using Infragistics.Windows.DataPresenter.Events;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Keeps which <see cref="CellValuePresenter"/> of a <see cref="DataPresenterBase"/> is in edit mode (at most one), and starts
	/// and ends edit mode with the presenter's EditMode events.
	/// </summary>
	internal class EditModeHelper
	{
		#region Member Variables

		private readonly DataPresenterBase _dataPresenter;
		private CellValuePresenter _cellValuePresenter;

		#endregion //Member Variables

		#region Constructor

		internal EditModeHelper(DataPresenterBase dataPresenter)
		{
			_dataPresenter = dataPresenter;
		}

		#endregion //Constructor

		#region Properties

		#region CellValuePresenter

		/// <summary>
		/// Returns the element whose cell is in edit mode, or null.
		/// </summary>
		internal CellValuePresenter CellValuePresenter
		{
			get { return _cellValuePresenter; }
		}

		#endregion //CellValuePresenter

		#endregion //Properties

		#region Methods

		#region ClearCellValuePresenter

		/// <summary>
		/// Forgets the element in edit mode without raising events (the presenter is shutting down).
		/// </summary>
		internal void ClearCellValuePresenter()
		{
			_cellValuePresenter = null;
		}

		#endregion //ClearCellValuePresenter

		#region EndEditMode

		/// <summary>
		/// Ends edit mode, if a cell is in it: raises EditModeEnding and EditModeEnded and moves the focus from the editor
		/// to the element.
		/// </summary>
		/// <param name="acceptChanges">True to keep the edited value, false to discard it. The editors hold no pending value apart
		/// from the cell's, so nothing is left to commit or discard here.</param>
		/// <param name="force">True if edit mode must end even if the value is invalid. EditModeEnding can't be canceled, so edit
		/// mode always ends.</param>
		internal void EndEditMode(bool acceptChanges, bool force)
		{
			CellValuePresenter cvp = _cellValuePresenter;

			if (null == cvp)
				return;

			_dataPresenter.RaiseEditModeEnding(new EditModeEndingEventArgs());

			// a handler may have ended edit mode already
			if (cvp != _cellValuePresenter)
				return;

			_cellValuePresenter = null;

			_dataPresenter.RaiseEditModeEnded(new EditModeEndedEventArgs());

			if (cvp.IsKeyboardFocusWithin)
				cvp.FocusIfAppropriate(true);
		}

		#endregion //EndEditMode

		#region StartEditMode

		/// <summary>
		/// Puts the cell of the element in edit mode, ending the edit mode of another cell first: raises EditModeStarting (which
		/// can cancel) and EditModeStarted and focuses the element's editor. Returns true if the cell is in edit mode afterwards.
		/// </summary>
		internal bool StartEditMode(CellValuePresenter cvp)
		{
			if (cvp == _cellValuePresenter)
				return true;

			if (null != _cellValuePresenter)
			{
				this.EndEditMode(true, false);

				if (null != _cellValuePresenter)
					return false;
			}

			EditModeStartingEventArgs args = new EditModeStartingEventArgs();
			_dataPresenter.RaiseEditModeStarting(args);

			if (args.Cancel || null != _cellValuePresenter)
				return false;

			_cellValuePresenter = cvp;

			_dataPresenter.RaiseEditModeStarted(new EditModeStartedEventArgs());

			// a handler may have ended edit mode again
			if (cvp != _cellValuePresenter)
				return false;

			cvp.FocusIfAppropriate(false);
			return true;
		}

		#endregion //StartEditMode

		#endregion //Methods
	}
}
