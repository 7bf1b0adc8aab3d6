using System;
using System.ComponentModel;
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// The value of one <see cref="Field"/> in one <see cref="DataRecord"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body"><see cref="Value"/> is read from and written to the record's data item through the record (an
	/// <see cref="UnboundCell"/> without a source property and a <see cref="FilterCell"/> hold theirs). Cells are created on
	/// demand by the record's <see cref="CellCollection"/>.</p>
	/// </remarks>
	/// <seealso cref="DataRecord.Cells"/>
	/// <seealso cref="DataPresenterBase.ActiveCell"/>
	/// <seealso cref="DataPresenterBase.SelectedItems"/>
	public class Cell : PropertyChangeNotifier, ISelectableItem
	{
		#region Member Vars

		private DataRecord _record;
		private Field _field;
		private bool _selected;
		private WeakReference _associatedCellValuePresenter;

		#endregion //Member Vars

		#region Constructor

		internal Cell(DataRecord record, Field field)
		{
			CoreUtilities.ValidateNotNull(record, "record");
			CoreUtilities.ValidateNotNull(field, "field");

			this._record = record;
			this._field = field;
		}

		#endregion //Constructor

		#region Public Properties

		#region AssociatedCellValuePresenter

		/// <summary>
		/// Returns the <see cref="CellValuePresenter"/> showing the cell, or null when the cell is not displayed.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CellValuePresenter AssociatedCellValuePresenter
		{
			get
			{
				CellValuePresenter cvp = this.AssociatedCellValuePresenterInternal;

				if (null == cvp)
				{
					cvp = CellValuePresenter.FromRecordAndField(this._record, this._field);

					if (null != cvp)
						this.AssociatedCellValuePresenterInternal = cvp;
				}

				return cvp;
			}
		}

		#endregion //AssociatedCellValuePresenter

		#region DataPresenter

		/// <summary>
		/// Returns the <see cref="DataPresenterBase"/> of the cell's record.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataPresenterBase DataPresenter
		{
			get { return this._record.DataPresenter; }
		}

		#endregion //DataPresenter

		#region EditAsTypeResolved

		/// <summary>
		/// Returns the type the cell's value is edited as.
		/// </summary>
		public virtual Type EditAsTypeResolved
		{
			get { return this._field.EditAsTypeResolved; }
		}

		#endregion //EditAsTypeResolved

		#region Field

		/// <summary>
		/// Returns the <see cref="Field"/> of the cell.
		/// </summary>
		public Field Field
		{
			get { return this._field; }
		}

		#endregion //Field

		#region IsActive

		/// <summary>
		/// Returns true if this is the presenter's <see cref="DataPresenterBase.ActiveCell"/>.
		/// </summary>
		public bool IsActive
		{
			get
			{
				DataPresenterBase dp = this.DataPresenter;

				return null != dp && dp.ActiveCell == this;
			}
		}

		#endregion //IsActive

		#region IsEditingAllowed

		/// <summary>
		/// Returns true if the cell's value may be edited.
		/// </summary>
		public virtual bool IsEditingAllowed
		{
			get { return this._record.GetIsEditingAllowed(this._field); }
		}

		#endregion //IsEditingAllowed

		#region IsInEditMode

		/// <summary>
		/// Returns true while the cell's value is being edited.
		/// </summary>
		/// <remarks>
		/// <p class="body">A cell is in edit mode while the presenter's edit helper holds the cell value presenter of the cell.</p>
		/// </remarks>
		public bool IsInEditMode
		{
			get
			{
				DataPresenterBase dp = this.DataPresenter;
				CellValuePresenter cvp = null != dp ? dp.EditHelper.CellValuePresenter : null;

				return null != cvp && this.IsShownBy(cvp);
			}
		}

		#endregion //IsInEditMode

		#region IsSelectable

		/// <summary>
		/// Returns true if the cell can be selected: the layout's cell selection type allows it and the record is enabled.
		/// </summary>
		internal virtual bool IsSelectable
		{
			get
			{
				FieldLayout fl = this._field.Owner;
				SelectionStrategyBase strategy = null != fl ? fl.GetSelectionStrategyForItem(this) : null;

				if (null == strategy || strategy is SelectionStrategyNone)
					return false;

				return this._record.IsEnabledResolved;
			}
		}

		#endregion //IsSelectable

		#region IsSelected

		/// <summary>
		/// Returns true if the cell is in the presenter's selected cells.
		/// </summary>
		public bool IsSelected
		{
			get { return this._selected; }
		}

		#endregion //IsSelected

		#region Record

		/// <summary>
		/// Returns the <see cref="DataRecord"/> of the cell.
		/// </summary>
		public DataRecord Record
		{
			get { return this._record; }
		}

		#endregion //Record

		#region Value

		/// <summary>
		/// Gets or sets the value of the field in the record's data item.
		/// </summary>
		/// <remarks>
		/// <p class="body">The value is read and written through the record (<see cref="DataRecord.GetCellValue(Field, CellValueType)"/>
		/// and <see cref="DataRecord.SetCellValue(Field, object)"/>); once written, the record refreshes its cells.</p>
		/// </remarks>
		public virtual object Value
		{
			get { return this._record.GetCellValue(this._field, CellValueType.Raw); }
			set { this._record.SetCellValue(this._field, value); }
		}

		#endregion //Value

		#endregion //Public Properties

		#region Internal Properties

		#region AssociatedCellValuePresenterInternal

		/// <summary>
		/// The cell value presenter last known to show the cell; null once the element was released or shows another cell.
		/// </summary>
		internal CellValuePresenter AssociatedCellValuePresenterInternal
		{
			get
			{
				CellValuePresenter cvp = CoreUtilities.GetWeakReferenceTargetSafe(this._associatedCellValuePresenter) as CellValuePresenter;

				if (null != cvp && !this.IsShownBy(cvp))
				{
					this._associatedCellValuePresenter = null;
					cvp = null;
				}

				return cvp;
			}
			set
			{
				this._associatedCellValuePresenter = null != value ? new WeakReference(value) : null;
			}
		}

		#endregion //AssociatedCellValuePresenterInternal

		#endregion //Internal Properties

		#region Internal Methods

		#region AddDataValueChangedHistoryEntryForCurrentValue

		/// <summary>
		/// Nothing to record: no value history is kept, as nothing reads one (the DataValueChanged event arguments carry none).
		/// </summary>
		internal void AddDataValueChangedHistoryEntryForCurrentValue()
		{
		}

		#endregion //AddDataValueChangedHistoryEntryForCurrentValue

		#region EndEditMode

		/// <summary>
		/// Ends edit mode keeping the edited value; returns false if the cell is still in edit mode afterwards.
		/// </summary>
		internal bool EndEditMode()
		{
			return this.EndEditMode(true, false);
		}

		/// <summary>
		/// Ends edit mode, keeping or discarding the edited value; returns false if the cell is still in edit mode afterwards.
		/// </summary>
		internal bool EndEditMode(bool acceptChanges)
		{
			return this.EndEditMode(acceptChanges, false);
		}

		/// <summary>
		/// Ends edit mode, keeping or discarding the edited value; with force the edit ends even if the value is invalid.
		/// Returns false if the cell is still in edit mode afterwards.
		/// </summary>
		internal bool EndEditMode(bool acceptChanges, bool force)
		{
			if (!this.IsInEditMode)
				return true;

			this.DataPresenter.EditHelper.EndEditMode(acceptChanges, force);

			return !this.IsInEditMode;
		}

		#endregion //EndEditMode

		#region FocusIfActive

		/// <summary>
		/// Gives keyboard focus to the cell's value presenter (or, without one, to its record) if the cell is the active cell.
		/// </summary>
		internal void FocusIfActive()
		{
			if (!this.IsActive)
				return;

			CellValuePresenter cvp = this.AssociatedCellValuePresenter;

			if (null != cvp)
				cvp.FocusIfAppropriate(false == cvp.IsInEditMode);
			else
				this._record.FocusIfActive();
		}

		#endregion //FocusIfActive

		#region InternalSelect

		/// <summary>
		/// Sets the selected state; called by the presenter's selection, which keeps its selected cells in step.
		/// </summary>
		internal void InternalSelect(bool value)
		{
			if (this._selected != value)
			{
				this._selected = value;

				this.RaisePropertyChangedEvent("IsSelected");
				this._record.OnCellSelectionChange();
			}
		}

		#endregion //InternalSelect

		#region IsOnSameTier

		/// <summary>
		/// Returns true if the other cell is in the same record and shares a tier with this one: a row of the field grid when
		/// the records are laid out vertically, a column when they are laid out horizontally.
		/// </summary>
		internal bool IsOnSameTier(Cell cell, Orientation orientation)
		{
			if (null == cell || cell._record != this._record)
				return false;

			Field.FieldGridPosition position = this._field.GridPosition;
			Field.FieldGridPosition otherPosition = cell._field.GridPosition;

			if (null == position || null == otherPosition)
				return false;

			int start, span, otherStart, otherSpan;

			if (Orientation.Vertical == orientation)
			{
				start = position.Row;
				span = position.RowSpan;
				otherStart = otherPosition.Row;
				otherSpan = otherPosition.RowSpan;
			}
			else
			{
				start = position.Column;
				span = position.ColumnSpan;
				otherStart = otherPosition.Column;
				otherSpan = otherPosition.ColumnSpan;
			}

			return LayoutInfo.Intersects(start, Math.Max(1, span), otherStart, Math.Max(1, otherSpan));
		}

		#endregion //IsOnSameTier

		#region OnActiveCellChanged

		/// <summary>
		/// Called by the presenter after the cell became or stopped being the active cell.
		/// </summary>
		internal void OnActiveCellChanged()
		{
			this.RaisePropertyChangedEvent("IsActive");
			this._record.OnActiveCellChanged();
		}

		#endregion //OnActiveCellChanged

		#region RefreshCellValue

		/// <summary>
		/// Called by the record when the value changed in the data item or was written through the record. When the field's
		/// data value changed notifications are active, the presenter's
		/// <see cref="DataPresenterBase.DataValueChanged"/> is raised, with this cell as its CellRaisedDataValueChanged meanwhile.
		/// </summary>
		internal void RefreshCellValue()
		{
			this.RaisePropertyChangedEvent("Value");

			DataPresenterBase dp = this.DataPresenter;

			if (null == dp || !this._field.DataValueChangedNotificationsActiveResolved)
				return;

			dp.CellRaisedDataValueChanged = this;

			try
			{
				dp.RaiseDataValueChanged(new DataValueChangedEventArgs());
			}
			finally
			{
				dp.CellRaisedDataValueChanged = null;
			}
		}

		#endregion //RefreshCellValue

		#endregion //Internal Methods

		#region Private Methods

		#region IsShownBy

		private bool IsShownBy(CellValuePresenter cvp)
		{
			return cvp.Record == this._record && cvp.Field == this._field;
		}

		#endregion //IsShownBy

		#endregion //Private Methods

		#region ISelectableItem

		bool ISelectableItem.IsDraggable
		{
			get { return false; }
		}

		bool ISelectableItem.IsSelectable
		{
			get { return this.IsSelectable; }
		}

		bool ISelectableItem.IsSelected
		{
			get { return this.IsSelected; }
		}

		bool ISelectableItem.IsTabStop
		{
			get { return this._record.IsCellTabStop(this._field, this); }
		}

		#endregion //ISelectableItem
	}
}
