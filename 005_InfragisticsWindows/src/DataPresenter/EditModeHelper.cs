using System;
using System.Windows;
using System.Windows.Input;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Keeps which <see cref="CellValuePresenter"/> of a <see cref="DataPresenterBase"/> is in edit mode (at most one), and starts
	/// and ends edit mode with the presenter's EditMode events: the element hosts the field's editor meanwhile, and the value
	/// edited is written to the record when edit mode ends.
	/// </summary>
	internal class EditModeHelper
	{
		#region Member Variables

		private readonly DataPresenterBase _dataPresenter;
		private CellValuePresenter _cellValuePresenter;
		private object _originalValue;
		private bool _isEndingEditMode;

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
			CellValuePresenter cvp = _cellValuePresenter;

			_cellValuePresenter = null;

			if (null != cvp)
				cvp.RemoveEditor();
		}

		#endregion //ClearCellValuePresenter

		#region EndEditMode

		/// <summary>
		/// Ends edit mode, if a cell is in it: raises EditModeEnding, writes an accepted value the editor changed to the record
		/// (<see cref="DataRecord.SetCellValue(Field, object)"/> between CellUpdating and CellUpdated, and
		/// <see cref="DataRecord.Update"/> when the presenter's UpdateMode commits on each cell), takes the editor out of the
		/// element and raises EditModeEnded.
		/// </summary>
		/// <param name="acceptChanges">True to keep the edited value, false to discard it.</param>
		/// <param name="force">True if edit mode must end even if the value is invalid (it is then discarded). Otherwise an
		/// invalid value, or one the record refuses, raises DataError and keeps the cell in edit mode, unless the field's
		/// InvalidValueBehavior is RevertValue.</param>
		internal void EndEditMode(bool acceptChanges, bool force)
		{
			CellValuePresenter cvp = _cellValuePresenter;

			if (null == cvp || _isEndingEditMode)
				return;

			Cell cell = cvp.Cell;

			_dataPresenter.RaiseEditModeEnding(new EditModeEndingEventArgs(cell));

			// a handler may have ended edit mode already
			if (cvp != _cellValuePresenter)
				return;

			_isEndingEditMode = true;

			try
			{
				if (acceptChanges && !this.CommitEditorValue(cvp, cell, force))
					return;
			}
			finally
			{
				_isEndingEditMode = false;
			}

			_cellValuePresenter = null;
			cvp.RemoveEditor();

			_dataPresenter.RaiseEditModeEnded(new EditModeEndedEventArgs(cell));

			if (cvp.IsKeyboardFocusWithin)
				cvp.FocusIfAppropriate(true);
		}

		/// <summary>
		/// Writes the editor's value when the user changed it; false keeps the cell in edit mode. A value the editor can't
		/// take, or the record can't write, raises DataError (the record raises its own) and is kept unless forced or the
		/// field reverts invalid values; a canceled CellUpdating drops the value.
		/// </summary>
		private bool CommitEditorValue(CellValuePresenter cvp, Cell cell, bool force)
		{
			ValueEditor editor = cvp.Editor;
			Field field = cell.Field;
			bool keepInEditMode = !force && field.InvalidValueBehaviorResolved != InvalidValueBehavior.RevertValue;

			if (null == editor)
				return true;

			if (!editor.IsValueValid)
			{
				_dataPresenter.RaiseDataError(cell.Record, field, new FormatException(editor.InvalidValueMessage), DataErrorOperation.CellUpdate, editor.InvalidValueMessage);
				return !keepInEditMode;
			}

			object value = editor.Value;

			if (object.Equals(value, _originalValue))
				return true;

			CellUpdatingEventArgs updating = new CellUpdatingEventArgs(cell);
			_dataPresenter.RaiseCellUpdating(updating);

			if (updating.Cancel)
				return true;

			FilterCell filterCell = cell as FilterCell;

			if (null != filterCell)
				filterCell.Value = value;
			else if (!cell.Record.SetCellValue(field, value))
				return !keepInEditMode;

			_dataPresenter.RaiseCellUpdated(new CellUpdatedEventArgs(cell));

			if (_dataPresenter.UpdateMode == UpdateMode.OnCellChangeOrLostFocus)
				cell.Record.Update();

			return true;
		}

		#endregion //EndEditMode

		#region StartEditMode

		/// <summary>
		/// Puts the cell of the element in edit mode, ending the edit mode of another cell first: raises EditModeStarting (which
		/// can cancel), hosts the editor of the field in the element and raises EditModeStarted, then focuses the editor.
		/// Returns true if the cell is in edit mode afterwards.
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

			EditModeStartingEventArgs args = new EditModeStartingEventArgs(cvp.Cell);
			_dataPresenter.RaiseEditModeStarting(args);

			if (args.Cancel || null != _cellValuePresenter)
				return false;

			_cellValuePresenter = cvp;
			_originalValue = cvp.HostEditor().Value;

			_dataPresenter.RaiseEditModeStarted(new EditModeStartedEventArgs(cvp.Cell));

			// a handler may have ended edit mode again
			if (cvp != _cellValuePresenter)
				return false;

			cvp.FocusIfAppropriate(false);
			return true;
		}

		#endregion //StartEditMode

		#region ForwardTextInput

		/// <summary>
		/// Hands text typed while it started edit mode to the editor that has the focus now: the text input was routed to the
		/// element focused before, outside the editor.
		/// </summary>
		internal void ForwardTextInput(TextCompositionEventArgs e)
		{
			ValueEditor editor = null != _cellValuePresenter ? _cellValuePresenter.Editor : null;

			if (e.Handled || null == editor || !editor.IsKeyboardFocusWithin || Utilities.IsDescendantOf(editor, e.OriginalSource as DependencyObject))
				return;

			e.Handled = true;
			TextCompositionManager.StartComposition(new TextComposition(InputManager.Current, Keyboard.FocusedElement, e.Text));
		}

		#endregion //ForwardTextInput

		#endregion //Methods
	}
}
