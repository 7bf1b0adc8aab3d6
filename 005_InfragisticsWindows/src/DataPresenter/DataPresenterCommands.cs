/*
 * The routed commands of the data presenter. Each command carries the minimum States the presenter
 * must be in for it to run (checked by DataPresenterBase.ExecuteCommandImpl) and the States that
 * rule it out. The static constructor passes the command wrappers to Initialize: they map the keys
 * the presenter hands to ProcessKeyboardInput (arrows, Tab, Home/End, PageUp/PageDown, F2, Escape,
 * Enter, Space, Delete and the clipboard and undo shortcuts) to commands, each key applying only in
 * the States given with it; every command is in the table, so Initialize binds them all to the
 * presenter's class for buttons. Commands that act on their parameter (a field, a record, a filter cell)
 * need no state, since their target need not be active.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Command class that registers the commands of the <see cref="DataPresenterBase"/> and the keys that invoke them.
	/// </summary>
	public class DataPresenterCommands : Commands<DataPresenterBase>
	{
		static DataPresenterCommands()
		{
			// All command fields are initialized inline, before this body runs.
			Initialize(GetCommandWrappers());
		}

		/// <summary>
		/// Load the commands.
		/// </summary>
		public static void LoadCommands()
		{
		}

		#region Command Definitions

		#region Cell navigation

		/// <summary>Activates the cell above the active cell.</summary>
		public static readonly RoutedCommand CellAbove = Create("CellAbove", States.Cell);

		/// <summary>Activates the cell below the active cell.</summary>
		public static readonly RoutedCommand CellBelow = Create("CellBelow", States.Cell);

		/// <summary>Activates the cell left of the active cell.</summary>
		public static readonly RoutedCommand CellLeft = Create("CellLeft", States.Cell);

		/// <summary>Activates the cell right of the active cell.</summary>
		public static readonly RoutedCommand CellRight = Create("CellRight", States.Cell);

		/// <summary>Activates the cell after the active cell.</summary>
		public static readonly RoutedCommand CellNext = Create("CellNext", States.Cell);

		/// <summary>Activates the cell before the active cell.</summary>
		public static readonly RoutedCommand CellPrevious = Create("CellPrevious", States.Cell);

		/// <summary>Activates the cell after the active cell, as the Tab key does.</summary>
		public static readonly RoutedCommand CellNextByTab = Create("CellNextByTab", States.Cell);

		/// <summary>Activates the cell before the active cell, as Shift+Tab does.</summary>
		public static readonly RoutedCommand CellPreviousByTab = Create("CellPreviousByTab", States.Cell);

		/// <summary>Activates the first cell of the first displayed data record.</summary>
		public static readonly RoutedCommand CellFirstDisplayed = Create("CellFirstDisplayed", States.Records);

		/// <summary>Activates the last cell of the last displayed data record.</summary>
		public static readonly RoutedCommand CellLastDisplayed = Create("CellLastDisplayed", States.Records);

		/// <summary>Activates the first cell of the first data record.</summary>
		public static readonly RoutedCommand CellFirstOverall = Create("CellFirstOverall", States.Records);

		/// <summary>Activates the last cell of the last data record.</summary>
		public static readonly RoutedCommand CellLastOverall = Create("CellLastOverall", States.Records);

		/// <summary>Activates the first cell of the active record.</summary>
		public static readonly RoutedCommand CellFirstInRecord = Create("CellFirstInRecord", States.Record);

		/// <summary>Activates the last cell of the active record.</summary>
		public static readonly RoutedCommand CellLastInRecord = Create("CellLastInRecord", States.Record);

		/// <summary>Pages up from the active cell.</summary>
		public static readonly RoutedCommand CellPageAbove = Create("CellPageAbove", States.Cell);

		/// <summary>Pages down from the active cell.</summary>
		public static readonly RoutedCommand CellPageBelow = Create("CellPageBelow", States.Cell);

		/// <summary>Pages left from the active cell.</summary>
		public static readonly RoutedCommand CellPageLeft = Create("CellPageLeft", States.Cell);

		/// <summary>Pages right from the active cell.</summary>
		public static readonly RoutedCommand CellPageRight = Create("CellPageRight", States.Cell);

		#endregion //Cell navigation

		#region Record navigation

		/// <summary>Activates the record above the active record.</summary>
		public static readonly RoutedCommand RecordAbove = Create("RecordAbove", States.Record);

		/// <summary>Activates the record below the active record.</summary>
		public static readonly RoutedCommand RecordBelow = Create("RecordBelow", States.Record);

		/// <summary>Activates the record left of the active record.</summary>
		public static readonly RoutedCommand RecordLeft = Create("RecordLeft", States.Record);

		/// <summary>Activates the record right of the active record.</summary>
		public static readonly RoutedCommand RecordRight = Create("RecordRight", States.Record);

		/// <summary>Activates the record after the active record.</summary>
		public static readonly RoutedCommand RecordNext = Create("RecordNext", States.Record);

		/// <summary>Activates the record before the active record.</summary>
		public static readonly RoutedCommand RecordPrevious = Create("RecordPrevious", States.Record);

		/// <summary>Activates the first displayed record.</summary>
		public static readonly RoutedCommand RecordFirstDisplayed = Create("RecordFirstDisplayed", States.Records);

		/// <summary>Activates the last displayed record.</summary>
		public static readonly RoutedCommand RecordLastDisplayed = Create("RecordLastDisplayed", States.Records);

		/// <summary>Activates the first record.</summary>
		public static readonly RoutedCommand RecordFirstOverall = Create("RecordFirstOverall", States.Records);

		/// <summary>Activates the last record.</summary>
		public static readonly RoutedCommand RecordLastOverall = Create("RecordLastOverall", States.Records);

		/// <summary>Moves to the first displayed record, or scrolls a page up when already there.</summary>
		public static readonly RoutedCommand RecordPageAbove = Create("RecordPageAbove", States.Records);

		/// <summary>Moves to the last displayed record, or scrolls a page down when already there.</summary>
		public static readonly RoutedCommand RecordPageBelow = Create("RecordPageBelow", States.Records);

		/// <summary>Moves to the first displayed record, or scrolls a page left when already there.</summary>
		public static readonly RoutedCommand RecordPageLeft = Create("RecordPageLeft", States.Records);

		/// <summary>Moves to the last displayed record, or scrolls a page right when already there.</summary>
		public static readonly RoutedCommand RecordPageRight = Create("RecordPageRight", States.Records);

		#endregion //Record navigation

		#region Expanding

		/// <summary>Expands the active record.</summary>
		public static readonly RoutedCommand ExpandRecord = Create("ExpandRecord", States.RecordExpandable, States.RecordExpanded);

		/// <summary>Collapses the active record.</summary>
		public static readonly RoutedCommand CollapseRecord = Create("CollapseRecord", States.RecordExpanded);

		/// <summary>Toggles the expanded state of the record passed as the parameter or of the record element the command comes from.</summary>
		public static readonly RoutedCommand ToggleRecordIsExpanded = Create("ToggleRecordIsExpanded", 0);

		/// <summary>Toggles the collapsed state of the card of the record passed as the parameter or of the card the command comes from.</summary>
		public static readonly RoutedCommand ToggleCardCollapsedState = Create("ToggleCardCollapsedState", 0);

		/// <summary>Toggles whether the empty cells of a card are collapsed.</summary>
		public static readonly RoutedCommand ToggleEmptyCardCellsCollapsedState = Create("ToggleEmptyCardCellsCollapsedState", 0);

		/// <summary>Toggles the collapsed state of the field group passed as the parameter or of the group label the command comes from.</summary>
		public static readonly RoutedCommand ToggleFieldGroupIsCollapsed = Create("ToggleFieldGroupIsCollapsed", 0);

		#endregion //Expanding

		#region Editing

		/// <summary>Puts the active cell into edit mode.</summary>
		public static readonly RoutedCommand StartEditMode = Create("StartEditMode", States.Cell, States.IsInEditMode);

		/// <summary>Ends edit mode, keeping the edited value.</summary>
		public static readonly RoutedCommand EndEditModeAndAcceptChanges = Create("EndEditModeAndAcceptChanges", States.IsInEditMode);

		/// <summary>Ends edit mode, discarding the edited value.</summary>
		public static readonly RoutedCommand EndEditModeAndDiscardChanges = Create("EndEditModeAndDiscardChanges", States.IsInEditMode);

		/// <summary>Ends edit mode, keeping the edited value, and commits the record's changes.</summary>
		public static readonly RoutedCommand EndEditModeAndCommitRecord = Create("EndEditModeAndCommitRecord", States.IsInEditMode);

		/// <summary>Commits the pending changes of the active record.</summary>
		public static readonly RoutedCommand CommitChangesToActiveRecord = Create("CommitChangesToActiveRecord", States.RecordHasPendingChanges);

		/// <summary>Discards the pending changes of the active record.</summary>
		public static readonly RoutedCommand DiscardChangesToActiveRecord = Create("DiscardChangesToActiveRecord", States.RecordHasPendingChanges);

		/// <summary>Commits the pending changes of all records.</summary>
		public static readonly RoutedCommand CommitChangesToAllRecords = Create("CommitChangesToAllRecords", 0);

		/// <summary>Discards the pending changes of all records.</summary>
		public static readonly RoutedCommand DiscardChangesToAllRecords = Create("DiscardChangesToAllRecords", 0);

		/// <summary>Deletes the selected data records.</summary>
		public static readonly RoutedCommand DeleteSelectedDataRecords = Create("DeleteSelectedDataRecords", States.DataRecordsSelected);

		#endregion //Editing

		#region Selection

		/// <summary>Clears the selected cells, records and fields.</summary>
		public static readonly RoutedCommand ClearAllSelected = Create("ClearAllSelected", States.ItemsSelected);

		/// <summary>Toggles the selected state of the active cell.</summary>
		public static readonly RoutedCommand ToggleActiveCellSelectionState = Create("ToggleActiveCellSelectionState", States.Cell);

		/// <summary>Toggles the selected state of the active record.</summary>
		public static readonly RoutedCommand ToggleActiveRecordSelectionState = Create("ToggleActiveRecordSelectionState", States.Record);

		#endregion //Selection

		#region Clipboard and undo

		/// <summary>Cuts the selection to the clipboard.</summary>
		public static readonly RoutedCommand Cut = ApplicationCommands.Cut;

		/// <summary>Copies the selection to the clipboard.</summary>
		public static readonly RoutedCommand Copy = ApplicationCommands.Copy;

		/// <summary>Pastes the clipboard into the selection.</summary>
		public static readonly RoutedCommand Paste = ApplicationCommands.Paste;

		/// <summary>Clears the contents of the selected cells.</summary>
		public static readonly RoutedCommand ClearCellContents = Create("ClearCellContents", 0);

		/// <summary>Undoes the last action.</summary>
		public static readonly RoutedCommand Undo = ApplicationCommands.Undo;

		/// <summary>Redoes the last undone action.</summary>
		public static readonly RoutedCommand Redo = ApplicationCommands.Redo;

		#endregion //Clipboard and undo

		#region Filtering

		/// <summary>Clears the filters of the filter cell passed as the parameter (or of the active filter cell).</summary>
		public static readonly RoutedCommand ClearActiveCellFilters = Create("ClearActiveCellFilters", 0);

		/// <summary>Clears the filters of all cells of the filter record passed as the parameter (or of the active filter record).</summary>
		public static readonly RoutedCommand ClearActiveRecordCellFilters = Create("ClearActiveRecordCellFilters", 0);

		/// <summary>Opens or closes the operator drop-down of a filter cell.</summary>
		public static readonly RoutedCommand ToggleFilterOperatorDropDown = Create("ToggleFilterOperatorDropDown", 0);

		/// <summary>Shows the cross-field filter selection for the field layout the parameter resolves to.</summary>
		public static readonly RoutedCommand ShowCrossFieldRecordFilters = Create("ShowCrossFieldRecordFilters", 0);

		/// <summary>Clears the cross-field filters of the field layout the parameter resolves to.</summary>
		public static readonly RoutedCommand ClearCrossFieldRecordFilters = Create("ClearCrossFieldRecordFilters", 0);

		#endregion //Filtering

		#region Fields and records

		/// <summary>Fixes the field item passed as the parameter to the near edge.</summary>
		public static readonly RoutedCommand FixFieldNear = Create("FixFieldNear", 0);

		/// <summary>Fixes the field item passed as the parameter to the far edge.</summary>
		public static readonly RoutedCommand FixFieldFar = Create("FixFieldFar", 0);

		/// <summary>Makes the field item passed as the parameter scrollable again.</summary>
		public static readonly RoutedCommand UnfixField = Create("UnfixField", 0);

		/// <summary>Fixes the record passed as the parameter to the top.</summary>
		public static readonly RoutedCommand FixRecordTop = Create("FixRecordTop", 0);

		/// <summary>Fixes the record passed as the parameter to the bottom.</summary>
		public static readonly RoutedCommand FixRecordBottom = Create("FixRecordBottom", 0);

		/// <summary>Makes the record passed as the parameter scrollable again.</summary>
		public static readonly RoutedCommand UnfixRecord = Create("UnfixRecord", 0);

		/// <summary>Auto-sizes the field passed as the parameter.</summary>
		public static readonly RoutedCommand AutoSizeField = Create("AutoSizeField", 0);

		/// <summary>Shows the field chooser for the field layout passed as the parameter.</summary>
		public static readonly RoutedCommand ShowFieldChooser = Create("ShowFieldChooser", 0);

		#endregion //Fields and records

		#region View and export

		/// <summary>Flips the orientation of the grid or card view.</summary>
		public static readonly RoutedCommand FlipOrientation = Create("FlipOrientation", States.CanFlipOrientation);

		/// <summary>Cancels the running export.</summary>
		public static readonly RoutedCommand CancelExport = Create("CancelExport", States.IsExporting);

		#endregion //View and export

		#endregion // Command Definitions

		#region Private Members

		private static DataPresenterCommands g_instance;
		/// <summary>
		/// Created on first access and the same instance is returned afterwards.
		/// </summary>
		internal static DataPresenterCommands Instance
		{
			get
			{
				if (g_instance == null)
					g_instance = new DataPresenterCommands();

				return g_instance;
			}
		}

		private const States HorizontalLayouts = States.NavigationLayoutStyleGridViewHorizontal | States.NavigationLayoutStyleCardViewHorizontal;

		// The bare key and the key with Shift (extends the selection), Control or both.
		private static readonly ModifierKeys[] AnyCtrlShift = { ModifierKeys.None, ModifierKeys.Shift, ModifierKeys.Control, ModifierKeys.Control | ModifierKeys.Shift };

		private static RoutedCommand Create(string name, States minimumState, States disallowedState = 0)
		{
			return new IGRoutedCommand(name, typeof(DataPresenterCommands), (long)minimumState, (long)disallowedState);
		}

		private static CommandWrapper Wrap(RoutedCommand command, States requiredState, States disallowedState, Key key, params ModifierKeys[] modifiers)
		{
			InputGestureCollection gestures = new InputGestureCollection();

			foreach (ModifierKeys modifier in modifiers)
				gestures.Add(new KeyGesture(key, modifier));

			return new CommandWrapper(command, (long)requiredState, (long)disallowedState, gestures);
		}

		/// <summary>
		/// The key table. A key runs the first command whose required states are present, whose
		/// disallowed states are not and which reports itself handled, so the order matters where
		/// several entries share a key.
		/// </summary>
		private static CommandWrapper[] GetCommandWrappers()
		{
			List<CommandWrapper> wrappers = new List<CommandWrapper>();

			// Cell navigation: not while the editor uses the arrow keys itself.
			wrappers.Add(Wrap(CellAbove, States.Cell, States.EditorAcceptsArrowKeys, Key.Up, AnyCtrlShift));
			wrappers.Add(Wrap(CellBelow, States.Cell, States.EditorAcceptsArrowKeys, Key.Down, AnyCtrlShift));
			wrappers.Add(Wrap(CellLeft, States.Cell, States.EditorAcceptsArrowKeys, Key.Left, AnyCtrlShift));
			wrappers.Add(Wrap(CellRight, States.Cell, States.EditorAcceptsArrowKeys, Key.Right, AnyCtrlShift));
			wrappers.Add(Wrap(CellNextByTab, States.Cell, 0, Key.Tab, ModifierKeys.None));
			wrappers.Add(Wrap(CellPreviousByTab, States.Cell, 0, Key.Tab, ModifierKeys.Shift));
			wrappers.Add(Wrap(CellFirstInRecord, States.Cell, States.IsInEditMode | States.CellFirstInRecord, Key.Home, ModifierKeys.None, ModifierKeys.Shift));
			wrappers.Add(Wrap(CellLastInRecord, States.Cell, States.IsInEditMode | States.CellLastInRecord, Key.End, ModifierKeys.None, ModifierKeys.Shift));
			wrappers.Add(Wrap(CellFirstOverall, States.Cell, States.IsInEditMode | States.CellFirstOverall, Key.Home, ModifierKeys.Control, ModifierKeys.Control | ModifierKeys.Shift));
			wrappers.Add(Wrap(CellLastOverall, States.Cell, States.IsInEditMode | States.CellLastOverall, Key.End, ModifierKeys.Control, ModifierKeys.Control | ModifierKeys.Shift));
			wrappers.Add(Wrap(CellPageLeft, States.Cell | States.NavigationLayoutStyleGridViewHorizontal, 0, Key.PageUp, AnyCtrlShift));
			wrappers.Add(Wrap(CellPageLeft, States.Cell | States.NavigationLayoutStyleCardViewHorizontal, 0, Key.PageUp, AnyCtrlShift));
			wrappers.Add(Wrap(CellPageAbove, States.Cell, HorizontalLayouts, Key.PageUp, AnyCtrlShift));
			wrappers.Add(Wrap(CellPageRight, States.Cell | States.NavigationLayoutStyleGridViewHorizontal, 0, Key.PageDown, AnyCtrlShift));
			wrappers.Add(Wrap(CellPageRight, States.Cell | States.NavigationLayoutStyleCardViewHorizontal, 0, Key.PageDown, AnyCtrlShift));
			wrappers.Add(Wrap(CellPageBelow, States.Cell, HorizontalLayouts, Key.PageDown, AnyCtrlShift));

			// Record navigation, when a record but no cell is active. In a vertical grid Right and
			// Left first expand and collapse the record.
			wrappers.Add(Wrap(ExpandRecord, States.Record | States.NavigationLayoutStyleGridViewVertical, States.Cell, Key.Right, ModifierKeys.None));
			wrappers.Add(Wrap(CollapseRecord, States.Record | States.NavigationLayoutStyleGridViewVertical, States.Cell, Key.Left, ModifierKeys.None));
			wrappers.Add(Wrap(RecordAbove, States.Record, States.Cell, Key.Up, AnyCtrlShift));
			wrappers.Add(Wrap(RecordBelow, States.Record, States.Cell, Key.Down, AnyCtrlShift));
			wrappers.Add(Wrap(RecordLeft, States.Record, States.Cell, Key.Left, AnyCtrlShift));
			wrappers.Add(Wrap(RecordRight, States.Record, States.Cell, Key.Right, AnyCtrlShift));
			wrappers.Add(Wrap(RecordFirstOverall, States.Records, States.Cell, Key.Home, AnyCtrlShift));
			wrappers.Add(Wrap(RecordLastOverall, States.Records, States.Cell, Key.End, AnyCtrlShift));
			wrappers.Add(Wrap(RecordPageLeft, States.Records | States.NavigationLayoutStyleGridViewHorizontal, States.Cell, Key.PageUp, AnyCtrlShift));
			wrappers.Add(Wrap(RecordPageLeft, States.Records | States.NavigationLayoutStyleCardViewHorizontal, States.Cell, Key.PageUp, AnyCtrlShift));
			wrappers.Add(Wrap(RecordPageAbove, States.Records, States.Cell | HorizontalLayouts, Key.PageUp, AnyCtrlShift));
			wrappers.Add(Wrap(RecordPageRight, States.Records | States.NavigationLayoutStyleGridViewHorizontal, States.Cell, Key.PageDown, AnyCtrlShift));
			wrappers.Add(Wrap(RecordPageRight, States.Records | States.NavigationLayoutStyleCardViewHorizontal, States.Cell, Key.PageDown, AnyCtrlShift));
			wrappers.Add(Wrap(RecordPageBelow, States.Records, States.Cell | HorizontalLayouts, Key.PageDown, AnyCtrlShift));
			wrappers.Add(Wrap(ExpandRecord, States.Record, States.IsInEditMode, Key.Add, ModifierKeys.None));
			wrappers.Add(Wrap(CollapseRecord, States.Record, States.IsInEditMode, Key.Subtract, ModifierKeys.None));

			// Editing.
			wrappers.Add(Wrap(StartEditMode, States.Cell, States.IsInEditMode, Key.F2, ModifierKeys.None));
			wrappers.Add(Wrap(EndEditModeAndAcceptChanges, States.IsInEditMode, 0, Key.Enter, ModifierKeys.None));
			wrappers.Add(Wrap(EndEditModeAndDiscardChanges, States.IsInEditMode, 0, Key.Escape, ModifierKeys.None));
			wrappers.Add(Wrap(DiscardChangesToActiveRecord, States.RecordHasPendingChanges, States.IsInEditMode, Key.Escape, ModifierKeys.None));
			wrappers.Add(Wrap(ToggleFilterOperatorDropDown, States.FilterCell, 0, Key.F4, ModifierKeys.None));
			wrappers.Add(Wrap(ToggleFilterOperatorDropDown, States.FilterCell, 0, Key.Down, ModifierKeys.Alt));

			// Selection, deletion, clipboard and undo: not while a cell is being edited.
			wrappers.Add(Wrap(ToggleActiveCellSelectionState, States.Cell, States.IsInEditMode, Key.Space, ModifierKeys.None, ModifierKeys.Control));
			wrappers.Add(Wrap(ToggleActiveRecordSelectionState, States.Record, States.Cell, Key.Space, ModifierKeys.None, ModifierKeys.Control));
			wrappers.Add(Wrap(DeleteSelectedDataRecords, States.DataRecordsSelected, States.IsInEditMode, Key.Delete, ModifierKeys.None));
			wrappers.Add(Wrap(ClearCellContents, States.CellsSelected, States.IsInEditMode, Key.Delete, ModifierKeys.None));
			wrappers.Add(Wrap(Cut, 0, States.IsInEditMode, Key.X, ModifierKeys.Control));
			wrappers.Add(Wrap(Copy, 0, States.IsInEditMode, Key.C, ModifierKeys.Control));
			wrappers.Add(Wrap(Paste, 0, States.IsInEditMode, Key.V, ModifierKeys.Control));
			wrappers.Add(Wrap(Undo, 0, States.IsInEditMode, Key.Z, ModifierKeys.Control));
			wrappers.Add(Wrap(Redo, 0, States.IsInEditMode, Key.Y, ModifierKeys.Control));

			// Every command, with a key or without, once more without a key: Initialize binds the
			// commands of the table to the presenter's class, so that buttons can run them all.
			foreach (FieldInfo field in typeof(DataPresenterCommands).GetFields(BindingFlags.Public | BindingFlags.Static))
				wrappers.Add(new CommandWrapper((RoutedCommand)field.GetValue(null), 0, 0, null));

			return wrappers.ToArray();
		}

		#endregion // Private Members
	}
} // End Infragistics.Windows.DataPresenter
