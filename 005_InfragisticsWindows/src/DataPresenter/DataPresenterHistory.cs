using System;
using System.Collections.Generic;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The undo and redo stacks of a <see cref="DataPresenterBase"/>: the presenter performs user operations through it
	/// (or adds the reversing action of an operation it performed itself), and the Undo and Redo commands pop and perform them.
	/// </summary>
	internal class DataPresenterHistory
	{
		#region Member Variables

		private readonly DataPresenterBase _dataPresenter;

		// the last item of each list is the top of the stack
		private readonly List<DataPresenterAction> _undoStack = new List<DataPresenterAction>();
		private readonly List<DataPresenterAction> _redoStack = new List<DataPresenterAction>();

		private int _undoLimit;
		private bool _isPerformingUndoRedo;

		#endregion //Member Variables

		#region Constructor

		internal DataPresenterHistory(DataPresenterBase dataPresenter)
		{
			_dataPresenter = dataPresenter;
			_undoLimit = dataPresenter.UndoLimit;
		}

		#endregion //Constructor

		#region Properties

		#region UndoLimit

		/// <summary>
		/// Returns or sets the most actions kept on the undo stack; 0 for no limit. Lowering it drops the oldest actions.
		/// </summary>
		internal int UndoLimit
		{
			get { return _undoLimit; }
			set
			{
				_undoLimit = Math.Max(0, value);
				TrimToLimit(_undoStack, _undoLimit);
				TrimToLimit(_redoStack, _undoLimit);
			}
		}

		#endregion //UndoLimit

		#endregion //Properties

		#region Methods

		#region AddUndoActionInternal

		/// <summary>
		/// Records the action that reverses an operation the presenter just performed; the redo stack is cleared.
		/// </summary>
		internal void AddUndoActionInternal(DataPresenterAction action)
		{
			// an operation performed while undoing or redoing is part of that action
			if (null == action || _isPerformingUndoRedo)
				return;

			_redoStack.Clear();
			this.Push(_undoStack, action);
		}

		#endregion //AddUndoActionInternal

		#region CanRedo / CanUndo

		/// <summary>
		/// Returns true if there is an action to redo.
		/// </summary>
		internal bool CanRedo()
		{
			return null != this.PeekValid(_redoStack);
		}

		/// <summary>
		/// Returns true if there is an action to undo.
		/// </summary>
		internal bool CanUndo()
		{
			return null != this.PeekValid(_undoStack);
		}

		#endregion //CanRedo / CanUndo

		#region Clear

		/// <summary>
		/// Empties the undo and redo stacks.
		/// </summary>
		internal void Clear()
		{
			_undoStack.Clear();
			_redoStack.Clear();
		}

		#endregion //Clear

		#region CreateUndeleteDescendantInfo

		/// <summary>
		/// Takes note of the descendants of the records about to be deleted that the recorded actions refer to, so that undeleting
		/// the records can make those actions refer to the restored descendants.
		/// </summary>
		internal DescendantRecordInfo CreateUndeleteDescendantInfo(DataRecord[] records)
		{
			DescendantRecordInfo info = new DescendantRecordInfo();

			foreach (List<DataPresenterAction> stack in new List<DataPresenterAction>[] { _undoStack, _redoStack })
			{
				foreach (DataPresenterAction action in stack)
				{
					foreach (Record descendant in action.Records)
					{
						foreach (DataRecord record in records)
						{
							if (record.IsAncestorOf(descendant))
							{
								info.Add(record, descendant);
								break;
							}
						}
					}
				}
			}

			return info;
		}

		#endregion //CreateUndeleteDescendantInfo

		#region OnCustomizationsChanged

		/// <summary>
		/// Called after customizations of the field layout were cleared: the recorded actions that depended on them are dropped.
		/// </summary>
		internal void OnCustomizationsChanged(FieldLayout fieldLayout, CustomizationType customizations)
		{
			_undoStack.RemoveAll(action => action.IsAffectedByCustomizations(fieldLayout, customizations));
			_redoStack.RemoveAll(action => action.IsAffectedByCustomizations(fieldLayout, customizations));
		}

		#endregion //OnCustomizationsChanged

		#region PerformAction

		/// <summary>
		/// Performs a user operation; if undo is enabled, the action that reverses it goes on the undo stack.
		/// Returns false if the operation was not performed.
		/// </summary>
		/// <param name="action">The operation.</param>
		/// <param name="context">Not used by the actions; the callers pass null.</param>
		internal bool PerformAction(DataPresenterAction action, object context)
		{
			DataPresenterAction reverseAction;

			if (!action.Perform(_dataPresenter, out reverseAction))
				return false;

			if (null != reverseAction && _dataPresenter.IsUndoEnabled)
				this.AddUndoActionInternal(reverseAction);

			return true;
		}

		#endregion //PerformAction

		#region PerformUndoRedo

		/// <summary>
		/// Performs the top action of the undo (or redo) stack; its reverse goes on the other stack. Actions that no longer apply
		/// are dropped. Returns false if there was nothing to perform or the action was not performed (it leaves its stack all the same,
		/// so the next request performs the action before it).
		/// </summary>
		internal bool PerformUndoRedo(bool undo)
		{
			List<DataPresenterAction> stack = undo ? _undoStack : _redoStack;
			DataPresenterAction action = this.PeekValid(stack);

			if (null == action)
				return false;

			DataPresenterAction reverseAction;
			bool performed;

			_isPerformingUndoRedo = true;

			try
			{
				performed = action.Perform(_dataPresenter, out reverseAction);
			}
			finally
			{
				_isPerformingUndoRedo = false;
			}

			stack.Remove(action);

			if (!performed)
				return false;

			if (null != reverseAction)
				this.Push(undo ? _redoStack : _undoStack, reverseAction);

			return true;
		}

		#endregion //PerformUndoRedo

		#region ReplaceRecords

		/// <summary>
		/// Makes the recorded actions refer to the records the map gives for the records they refer to.
		/// </summary>
		internal void ReplaceRecords(IDictionary<Record, Record> map)
		{
			if (map.Count == 0)
				return;

			foreach (DataPresenterAction action in _undoStack)
				action.ReplaceRecords(map);

			foreach (DataPresenterAction action in _redoStack)
				action.ReplaceRecords(map);
		}

		#endregion //ReplaceRecords

		#region Private Methods

		private DataPresenterAction PeekValid(List<DataPresenterAction> stack)
		{
			while (stack.Count > 0)
			{
				DataPresenterAction action = stack[stack.Count - 1];

				if (action.CanPerform(_dataPresenter))
					return action;

				stack.RemoveAt(stack.Count - 1);
			}

			return null;
		}

		private void Push(List<DataPresenterAction> stack, DataPresenterAction action)
		{
			stack.Add(action);
			TrimToLimit(stack, _undoLimit);
		}

		private static void TrimToLimit(List<DataPresenterAction> stack, int limit)
		{
			if (limit > 0 && stack.Count > limit)
				stack.RemoveRange(0, stack.Count - limit);
		}

		#endregion //Private Methods

		#endregion //Methods
	}
}
