/*
 * Carries out the drag of a field's label (LabelPresenter.StartDragHelper creates it once the
 * mouse moved away from the pressed label; the data presenter keeps it while the drag lasts). The
 * mouse moves and the release reach it from the data presenter, which holds or routes the mouse
 * capture, or from the dragged element itself when that holds the capture (a label of a field
 * chooser is in another window). On a drop:
 * - over a registered field chooser, a field dragged from the presenter is hidden;
 * - over another label of the same field layout, the field takes that label's place (row and
 *   column; a fixed label stands for the first scrollable field shown in its row when fixed near,
 *   the last when fixed far, and when that is the dragged field nothing changes): every shown
 *   field keeps the place it is shown at, the fields of that row (column when the cells are
 *   arranged top to bottom) between the two places move over toward the field's old place, or on
 *   from the target when it comes from elsewhere, and a field dragged from a field chooser is shown;
 * - anywhere else over the presenter, a field dragged from a field chooser is shown.
 * Each change raises the presenter's FieldPositionChanging (cancelable) and FieldPositionChanged.
 * A label dropped on the group-by area groups the records by its field, a label of the group-by
 * area dropped anywhere else stops grouping them by it (see GroupByAreaBase.ChangeGroupBy).
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Infragistics.Windows.DataPresenter.Events;

namespace Infragistics.Windows.DataPresenter
{
	#region FieldDragManager Class

	/// <summary>
	/// Moves, shows or hides a field when its label is dragged and dropped.
	/// </summary>
	internal class FieldDragManager
	{
		#region Member Variables

		private readonly DataPresenterBase _dataPresenter;
		private readonly FieldItem _dragField;
		private readonly FrameworkElement _dragElement;
		private readonly bool _isInFieldChooser;
		private readonly Action _onDragEnded;

		private bool _isHookedToDragElement;
		private bool _hasEnded;

		/// <summary>
		/// The last mouse move the data presenter passed on as the selection host; it is handed back when the drag ends.
		/// </summary>
		internal MouseEventArgs _selectionHost_LastDragMoveEventArgs;

		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Creates the manager of the drag of the field (or field group) whose label is the drag element.
		/// </summary>
		internal FieldDragManager(DataPresenterBase dataPresenter, FieldItem dragField, FrameworkElement dragElement, bool isInFieldChooser, Action onDragEnded)
		{
			GridUtilities.ValidateNotNull(dataPresenter);
			GridUtilities.ValidateNotNull(dragField);
			GridUtilities.ValidateNotNull(dragElement);

			_dataPresenter = dataPresenter;
			_dragField = dragField;
			_dragElement = dragElement;
			_isInFieldChooser = isInFieldChooser;
			_onDragEnded = onDragEnded;
		}

		#endregion //Constructor

		#region Properties

		#region DragField

		/// <summary>
		/// Returns the field or field group being dragged.
		/// </summary>
		internal FieldItem DragField
		{
			get { return _dragField; }
		}

		#endregion //DragField

		#endregion //Properties

		#region Methods

		#region Internal Methods

		#region OnDragEnd

		/// <summary>
		/// Ends the drag: unless canceled, the field is dropped at the position of the mouse event.
		/// </summary>
		internal void OnDragEnd(MouseEventArgs e, bool canceled)
		{
			if (_hasEnded)
				return;

			_hasEnded = true;

			this.UnhookDragElement();

			if (_dragElement.IsMouseCaptured)
				_dragElement.ReleaseMouseCapture();

			LabelPresenter lp = _dragElement as LabelPresenter;

			if (null != lp)
				lp.IsDragSource = false;

			_dataPresenter.SetFieldDragManagerHelper(null);

			if (!canceled && null != e)
				this.Drop(e);

			if (null != _onDragEnded)
				_onDragEnded();
		}

		#endregion //OnDragEnd

		#region OnMouseMove

		/// <summary>
		/// Called while the mouse moves during the drag; a move without the left button ends the drag as canceled.
		/// </summary>
		internal void OnMouseMove(MouseEventArgs e)
		{
			if (!_hasEnded && e.LeftButton != MouseButtonState.Pressed)
				this.OnDragEnd(e, true);
		}

		#endregion //OnMouseMove

		#region StartDrag

		/// <summary>
		/// Starts the drag; with captureMouse the drag element takes the mouse capture and passes its mouse events on.
		/// Returns false if the drag can't start.
		/// </summary>
		internal bool StartDrag(MouseEventArgs e, bool captureMouse)
		{
			if (null == e || e.LeftButton != MouseButtonState.Pressed)
				return false;

			if (captureMouse)
			{
				if (!_dragElement.IsMouseCaptured && !_dragElement.CaptureMouse())
					return false;

				_dragElement.MouseMove += new MouseEventHandler(OnDragElementMouseMove);
				_dragElement.MouseLeftButtonUp += new MouseButtonEventHandler(OnDragElementMouseLeftButtonUp);
				_dragElement.LostMouseCapture += new MouseEventHandler(OnDragElementLostMouseCapture);
				_isHookedToDragElement = true;
			}

			LabelPresenter lp = _dragElement as LabelPresenter;

			if (null != lp)
				lp.IsDragSource = true;

			return true;
		}

		#endregion //StartDrag

		#endregion //Internal Methods

		#region Private Methods

		#region ChangeField

		// Raises FieldPositionChanging, makes the change unless canceled and raises FieldPositionChanged.
		private void ChangeField(FieldPositionChangeReason reason, Action change)
		{
			Field field = _dragField as Field;
			FieldPositionChangingEventArgs args = new FieldPositionChangingEventArgs(field, reason);

			_dataPresenter.RaiseFieldPositionChanging(args);

			if (args.Cancel)
				return;

			change();

			_dataPresenter.RaiseFieldPositionChanged(new FieldPositionChangedEventArgs(field, reason));
		}

		#endregion //ChangeField

		#region Drop

		private void Drop(MouseEventArgs e)
		{
			// dropped on a field chooser: hide the field
			if (!_isInFieldChooser && null != _dataPresenter._registeredFieldChoosers)
			{
				foreach (FieldChooser fc in _dataPresenter._registeredFieldChoosers)
				{
					if (!fc.IsVisible || !new Rect(fc.RenderSize).Contains(e.GetPosition(fc)))
						continue;

					if (_dragField.Visibility == Visibility.Visible)
						fc.ToggleVisibility(_dragField);

					return;
				}
			}

			Point point = e.GetPosition(_dataPresenter);
			bool isOverPresenter = new Rect(_dataPresenter.RenderSize).Contains(point);
			DependencyObject over = isOverPresenter ? _dataPresenter.InputHitTest(point) as DependencyObject : null;

			if (this.DropGroupBy(over))
				return;

			if (!isOverPresenter)
				return;

			// a field dragged from a field chooser is shown
			if (_isInFieldChooser && _dragField.Visibility != Visibility.Visible)
				this.ChangeField(FieldPositionChangeReason.Displayed, delegate { _dragField.Visibility = Visibility.Visible; });

			// dropped on the label of another field of the layout: take its place
			LabelPresenter target = null != over ? Utilities.GetAncestorFromType(over, typeof(LabelPresenter), true, _dataPresenter) as LabelPresenter : null;
			FieldItem targetField = null != target ? target.Field : null;

			if (null == targetField || targetField == _dragField || targetField.Owner != _dragField.Owner
				|| target.IsInFieldChooser || target.IsInGroupByArea)
				return;

			// a fixed target stands for the scrollable field shown next to it in its row: the first one for near, the last one for far
			if (targetField.FixedLocation != FixedFieldLocation.Scrollable)
			{
				bool leftToRight = targetField.Owner.AutoArrangeCellsResolved != AutoArrangeCells.TopToBottom;
				Field.FieldGridPosition shown = targetField.CellPositionInternal;
				FieldItem[] row = targetField.Owner.GetAllFieldItems(false, false, true)
					.Where(item => item.FixedLocation == FixedFieldLocation.Scrollable
						&& (leftToRight ? item.CellPositionInternal.Row == shown.Row : item.CellPositionInternal.Column == shown.Column))
					.OrderBy(item => leftToRight ? item.CellPositionInternal.Column : item.CellPositionInternal.Row)
					.ToArray();
				FieldItem neighbour = targetField.FixedLocation == FixedFieldLocation.FixedToNearEdge ? row.FirstOrDefault() : row.LastOrDefault();

				if (neighbour == _dragField)
					return;

				targetField = neighbour ?? targetField;
			}

			this.ChangeField(FieldPositionChangeReason.Moved, delegate
			{
				// the shown fields keep their places, those between the dragged field's place and the target's move over
				LayoutInfo li = _dragField.Owner.StyleGenerator.StoreShownPositions();
				FieldPosition from = _dragField.ActualPosition;
				FieldPosition to = targetField.ActualPosition;
				FieldPosition position = new FieldPosition(to.Column, to.Row, from.ColumnSpan, from.RowSpan);

				li.MakeRoom(_dragField, position);
				_dragField.SetActualPosition(position, true);
			});
		}

		#endregion //Drop

		#region DropGroupBy

		// A field's label dropped on the group-by area groups the records by the field; a label of the group-by area
		// dropped anywhere else ungroups them. Returns true if the drop was one of these. over is the element of the
		// presenter under the mouse, null outside the presenter.
		private bool DropGroupBy(DependencyObject over)
		{
			Field field = _dragField as Field;
			LabelPresenter lp = _dragElement as LabelPresenter;
			bool fromGroupByArea = null != lp && lp.IsInGroupByArea;
			bool onGroupByArea = null != over && null != Utilities.GetAncestorFromType(over, typeof(GroupByAreaBase), true, _dataPresenter);

			if (null == field || _isInFieldChooser || (!fromGroupByArea && !onGroupByArea))
				return false;

			if (fromGroupByArea != onGroupByArea)
				GroupByAreaBase.ChangeGroupBy(field, onGroupByArea);

			return true;
		}

		#endregion //DropGroupBy

		#region Drag element events

		private void OnDragElementLostMouseCapture(object sender, MouseEventArgs e)
		{
			this.OnDragEnd(e, true);
		}

		private void OnDragElementMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			this.OnDragEnd(e, false);
		}

		private void OnDragElementMouseMove(object sender, MouseEventArgs e)
		{
			this.OnMouseMove(e);
		}

		private void UnhookDragElement()
		{
			if (!_isHookedToDragElement)
				return;

			_isHookedToDragElement = false;

			_dragElement.MouseMove -= new MouseEventHandler(OnDragElementMouseMove);
			_dragElement.MouseLeftButtonUp -= new MouseButtonEventHandler(OnDragElementMouseLeftButtonUp);
			_dragElement.LostMouseCapture -= new MouseEventHandler(OnDragElementLostMouseCapture);
		}

		#endregion //Drag element events

		#endregion //Private Methods

		#endregion //Methods
	}

	#endregion //FieldDragManager Class
}
