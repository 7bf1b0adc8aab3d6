// Stand-in for the vendor's Infragistics.Windows.Selection library (outside code): only the members part 005 calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Infragistics.Windows.Controls;

namespace Infragistics.Windows.Selection
{
	#region ISelectableItem

	/// <summary>
	/// An item (record, cell, field) that a selection host can select.
	/// </summary>
	public interface ISelectableItem
	{
		/// <summary>True when the item can be dragged.</summary>
		bool IsDraggable { get; }

		/// <summary>True when the item can be selected.</summary>
		bool IsSelectable { get; }

		/// <summary>True when the item is selected.</summary>
		bool IsSelected { get; }

		/// <summary>True when the item takes part in tab navigation.</summary>
		bool IsTabStop { get; }
	}

	#endregion //ISelectableItem

	#region ISelectionHost

	/// <summary>
	/// The control that owns the selection; the strategies call back into it.
	/// </summary>
	public interface ISelectionHost
	{
		/// <summary>The element the selection works in.</summary>
		FrameworkElement RootElement { get; }

		/// <summary>Makes the item the active one.</summary>
		bool ActivateItem(ISelectableItem item, bool preventScrollItemIntoView);

		/// <summary>Drops the selection snapshot.</summary>
		void ClearSnapshot();

		/// <summary>Removes the item from the selection.</summary>
		bool DeselectItem(ISelectableItem item);

		/// <summary>Removes the range up to the item from the selection.</summary>
		bool DeselectRange(ISelectableItem item);

		/// <summary>Scrolls horizontally while a selection is dragged.</summary>
		void DoAutoScrollHorizontal(ISelectableItem item, ScrollDirection direction, ScrollSpeed speed);

		/// <summary>Scrolls vertically while a selection is dragged.</summary>
		void DoAutoScrollVertical(ISelectableItem item, ScrollDirection direction, ScrollSpeed speed);

		/// <summary>Starts snaking range selection from the item.</summary>
		void EnterSnakingMode(ISelectableItem item);

		/// <summary>Returns how dragging near the edges scrolls.</summary>
		AutoScrollInfo GetAutoScrollInfo(ISelectableItem item);

		/// <summary>Returns the item under the mouse that fits with the item.</summary>
		ISelectableItem GetNearestCompatibleItem(ISelectableItem item, MouseEventArgs e);

		/// <summary>Returns the pivot for range selection of items like the item.</summary>
		ISelectableItem GetPivotItem(ISelectableItem item);

		/// <summary>Returns the strategy that selects the item.</summary>
		SelectionStrategyBase GetSelectionStrategyForItem(ISelectableItem item);

		/// <summary>True when the item may join the current selection.</summary>
		bool IsItemSelectableWithCurrentSelection(ISelectableItem item);

		/// <summary>True when no more items like the item may be selected.</summary>
		bool IsMaxSelectedItemsReached(ISelectableItem item);

		/// <summary>Called when a drag starts on the item; false refuses the drag.</summary>
		bool OnDragStart(ISelectableItem item, MouseEventArgs e);

		/// <summary>Called while a drag moves.</summary>
		void OnDragMove(MouseEventArgs e);

		/// <summary>Called when a drag ends.</summary>
		void OnDragEnd(bool canceled);

		/// <summary>Called when the mouse button is released.</summary>
		void OnMouseUp(MouseEventArgs e, bool preventScrollItemIntoView);

		/// <summary>Scrolls the item waiting for it into view.</summary>
		void ScrollPendingItemIntoView();

		/// <summary>Selects the item.</summary>
		bool SelectItem(ISelectableItem item, bool clearExistingSelection);

		/// <summary>Selects the range from the pivot to the item.</summary>
		bool SelectRange(ISelectableItem item, bool clearExistingSelection);

		/// <summary>Sets the pivot for range selection.</summary>
		void SetPivotItem(ISelectableItem item, bool isRangeSelect);

		/// <summary>Keeps a copy of the selection.</summary>
		void SnapshotSelection(ISelectableItem item);

		/// <summary>Returns the item that is really selected when the item is clicked.</summary>
		ISelectableItem TranslateItem(ISelectableItem item);
	}

	#endregion //ISelectionHost

	#region SelectionStrategyBase

	/// <summary>
	/// Decides how keyboard and mouse input changes the selection of a host.
	/// </summary>
	public abstract class SelectionStrategyBase
	{
		private readonly ISelectionHost _selectionHost;

		/// <summary>
		/// Creates a strategy working on the host.
		/// </summary>
		protected SelectionStrategyBase(ISelectionHost selectionHost)
		{
			_selectionHost = selectionHost;
		}

		/// <summary>The host the strategy works on.</summary>
		protected ISelectionHost SelectionHost
		{
			get { return _selectionHost; }
		}

		/// <summary>True when more than one item can be selected.</summary>
		public abstract bool IsMultiSelect { get; }

		/// <summary>True when exactly one item can be selected.</summary>
		public abstract bool IsSingleSelect { get; }

		/// <summary>True while the strategy releases the mouse capture it took.</summary>
		public bool IsReleasingMouseCapture { get; protected set; }

		/// <summary>
		/// True when the keyboard may move to the item: a range move (shift) with a multi-select
		/// strategy needs an item that fits with the current selection.
		/// </summary>
		public virtual bool CanItemBeNavigatedTo(ISelectableItem item, bool shiftKeyDown, bool ctlKeyDown)
		{
			if (item == null)
				return false;

			if (shiftKeyDown && this.IsMultiSelect)
				return _selectionHost.IsItemSelectableWithCurrentSelection(item);

			return true;
		}

		/// <summary>
		/// Activates the item the keyboard moved to and selects it as the strategy says; returns
		/// true when the selection or the active item changed.
		/// </summary>
		public bool SelectItemViaKeyboard(ISelectableItem item, bool shiftKeyDown, bool ctlKeyDown, bool forceToggle)
		{
			if (item == null || !_selectionHost.ActivateItem(item, false))
				return false;

			return !item.IsSelectable || this.SelectActiveItem(item, shiftKeyDown, ctlKeyDown, forceToggle);
		}

		/// <summary>
		/// Selects the item that was just activated: shift selects the range from the pivot, ctrl
		/// keeps the rest of the selection and forceToggle toggles the item. Returns true when the
		/// selection changed.
		/// </summary>
		protected abstract bool SelectActiveItem(ISelectableItem item, bool shiftKeyDown, bool ctlKeyDown, bool forceToggle);

		/// <summary>
		/// Returns the strategy for the selection type (None selects nothing, Single one item,
		/// Extended and Default several), keeping the old one when it already is of that kind.
		/// </summary>
		public static SelectionStrategyBase GetSelectionStrategy(SelectionType selectionType, ISelectionHost selectionHost, SelectionStrategyBase oldStrategy)
		{
			Type strategyType = selectionType == SelectionType.None ? typeof(SelectionStrategyNone)
				: selectionType == SelectionType.Single ? typeof(SingleSelectionStrategy)
				: typeof(ExtendedSelectionStrategy);

			if (oldStrategy != null && oldStrategy.GetType() == strategyType && oldStrategy._selectionHost == selectionHost)
				return oldStrategy;

			if (strategyType == typeof(SelectionStrategyNone))
				return new SelectionStrategyNone(selectionHost);

			if (strategyType == typeof(SingleSelectionStrategy))
				return new SingleSelectionStrategy(selectionHost);

			return new ExtendedSelectionStrategy(selectionHost);
		}

		#region Mouse

		/// <summary>
		/// Handles a left button press that reached the host's root element unhandled: the item of
		/// the selectable element pressed (as the host translates it) is activated and selected by
		/// the host's strategy for it, the element takes the keyboard focus when the focus is in the
		/// root, and the root captures the mouse so that a drag extends the selection until the
		/// button is released. Returns true when a strategy took the press.
		/// </summary>
		public static bool ProcessMouseLeftButtonDown(ISelectionHost selectionHost, MouseButtonEventArgs e)
		{
			FrameworkElement root = selectionHost.RootElement;
			DependencyObject source = e.OriginalSource as DependencyObject;
			ISelectableElement element = source as ISelectableElement
				?? Utilities.GetAncestorFromType(source, typeof(ISelectableElement), true, root) as ISelectableElement;
			ISelectableItem item = null != element && null != element.SelectableItem ? selectionHost.TranslateItem(element.SelectableItem) : null;
			SelectionStrategyBase strategy = null != item ? selectionHost.GetSelectionStrategyForItem(item) : null;

			if (null == strategy || !strategy.OnMouseLeftButtonDown(item, e))
				return false;

			UIElement elementToFocus = element as UIElement;

			if (null != elementToFocus && elementToFocus.Focusable && root.IsKeyboardFocusWithin && !elementToFocus.IsKeyboardFocusWithin)
				elementToFocus.Focus();

			return true;
		}

		private ISelectableItem _pressedItem;
		private ISelectableItem _lastItemUnderMouse;
		private Point _pressedPoint;
		private bool _ctlKeyDownOnPress;
		private bool _isDragging;
		private bool _isDraggingItem;

		/// <summary>
		/// Activates the pressed item (its scrolling into view waits for the release) and selects it
		/// like the keyboard does, ctrl toggling it; a ctrl press keeps a snapshot of the selection
		/// so that a drag adds its range to it.
		/// </summary>
		private bool OnMouseLeftButtonDown(ISelectableItem item, MouseButtonEventArgs e)
		{
			ISelectionHost host = _selectionHost;
			FrameworkElement root = host.RootElement;
			bool shiftKeyDown = (Keyboard.Modifiers & ModifierKeys.Shift) != 0;

			_ctlKeyDownOnPress = (Keyboard.Modifiers & ModifierKeys.Control) != 0;

			if (!host.ActivateItem(item, true))
				return false;

			if (item.IsSelectable)
			{
				host.ClearSnapshot();

				if (_ctlKeyDownOnPress)
					host.SnapshotSelection(item);

				this.SelectActiveItem(item, shiftKeyDown, _ctlKeyDownOnPress, _ctlKeyDownOnPress);
			}

			_pressedItem = item;
			_lastItemUnderMouse = item;
			_pressedPoint = e.GetPosition(root);
			_isDragging = false;
			_isDraggingItem = false;

			if (root.CaptureMouse())
			{
				root.AddHandler(UIElement.MouseMoveEvent, new MouseEventHandler(this.OnRootMouseMove), true);
				root.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.OnRootMouseLeftButtonUp), true);
				root.AddHandler(Mouse.LostMouseCaptureEvent, new MouseEventHandler(this.OnRootLostMouseCapture), true);
			}

			return true;
		}

		/// <summary>
		/// Once the mouse moved past the drag distance: a draggable item the host agrees to drag is
		/// handed to the host's drag; otherwise the item under the mouse compatible with the pressed
		/// one is activated and the selection extended to it (a range for a multi-select strategy).
		/// </summary>
		private void OnRootMouseMove(object sender, MouseEventArgs e)
		{
			ISelectionHost host = _selectionHost;

			if (!_isDragging)
			{
				Vector distance = e.GetPosition(host.RootElement) - _pressedPoint;

				if (Math.Abs(distance.X) < SystemParameters.MinimumHorizontalDragDistance
					&& Math.Abs(distance.Y) < SystemParameters.MinimumVerticalDragDistance)
					return;

				_isDragging = true;
				_isDraggingItem = _pressedItem.IsDraggable && host.OnDragStart(_pressedItem, e);
			}

			if (_isDraggingItem)
			{
				host.OnDragMove(e);
				return;
			}

			ISelectableItem item = host.GetNearestCompatibleItem(_pressedItem, e);

			if (null == item || item == _lastItemUnderMouse)
				return;

			_lastItemUnderMouse = item;

			if (host.ActivateItem(item, true) && item.IsSelectable)
				this.SelectActiveItem(item, this.IsMultiSelect, _ctlKeyDownOnPress, false);
		}

		private void OnRootMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			this.EndMouseTracking(e, false);
		}

		private void OnRootLostMouseCapture(object sender, MouseEventArgs e)
		{
			if (!this.IsReleasingMouseCapture)
				this.EndMouseTracking(e, true);
		}

		/// <summary>
		/// Stops following the mouse and releases the capture; ends an item drag, drops the
		/// snapshot and, when the button was released, lets the host scroll the item it activated
		/// into view.
		/// </summary>
		private void EndMouseTracking(MouseEventArgs e, bool canceled)
		{
			ISelectionHost host = _selectionHost;
			FrameworkElement root = host.RootElement;

			root.RemoveHandler(UIElement.MouseMoveEvent, new MouseEventHandler(this.OnRootMouseMove));
			root.RemoveHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.OnRootMouseLeftButtonUp));
			root.RemoveHandler(Mouse.LostMouseCaptureEvent, new MouseEventHandler(this.OnRootLostMouseCapture));

			if (root.IsMouseCaptured)
			{
				this.IsReleasingMouseCapture = true;

				try
				{
					root.ReleaseMouseCapture();
				}
				finally
				{
					this.IsReleasingMouseCapture = false;
				}
			}

			if (_isDraggingItem)
				host.OnDragEnd(canceled);

			_pressedItem = null;
			_lastItemUnderMouse = null;
			_isDragging = false;
			_isDraggingItem = false;

			host.ClearSnapshot();

			if (!canceled)
				host.OnMouseUp(e, false);
		}

		#endregion //Mouse

		#region ExtendedSelectionStrategy

		/// <summary>
		/// Multi-select: a plain move selects only the item, shift selects the range from the
		/// pivot, ctrl moves without selecting, and forceToggle toggles the item (keeping the
		/// rest of the selection with ctrl).
		/// </summary>
		private class ExtendedSelectionStrategy : SelectionStrategyBase
		{
			internal ExtendedSelectionStrategy(ISelectionHost selectionHost) : base(selectionHost)
			{
			}

			public override bool IsMultiSelect
			{
				get { return true; }
			}

			public override bool IsSingleSelect
			{
				get { return false; }
			}

			protected override bool SelectActiveItem(ISelectableItem item, bool shiftKeyDown, bool ctlKeyDown, bool forceToggle)
			{
				ISelectionHost host = this.SelectionHost;

				if (shiftKeyDown && this.IsMultiSelect)
					return host.SelectRange(item, !ctlKeyDown);

				if (forceToggle)
				{
					host.SetPivotItem(item, false);
					return item.IsSelected ? host.DeselectItem(item) : host.SelectItem(item, !ctlKeyDown || !this.IsMultiSelect);
				}

				if (ctlKeyDown)
					return true;

				host.SetPivotItem(item, false);
				return host.SelectItem(item, true);
			}
		}

		#endregion //ExtendedSelectionStrategy

		#region SingleSelectionStrategy

		/// <summary>
		/// Single select: selects as Extended does, except that shift has no range to extend and
		/// ctrl keeps no other item selected.
		/// </summary>
		private sealed class SingleSelectionStrategy : ExtendedSelectionStrategy
		{
			internal SingleSelectionStrategy(ISelectionHost selectionHost) : base(selectionHost)
			{
			}

			public override bool IsMultiSelect
			{
				get { return false; }
			}

			public override bool IsSingleSelect
			{
				get { return true; }
			}
		}

		#endregion //SingleSelectionStrategy
	}

	#endregion //SelectionStrategyBase

	#region SelectionStrategyNone

	/// <summary>
	/// Selects nothing: the keyboard and the mouse only move the active item.
	/// </summary>
	public class SelectionStrategyNone : SelectionStrategyBase
	{
		/// <summary>
		/// Creates the strategy for the host.
		/// </summary>
		public SelectionStrategyNone(ISelectionHost selectionHost) : base(selectionHost)
		{
		}

		/// <summary>Always false.</summary>
		public override bool IsMultiSelect
		{
			get { return false; }
		}

		/// <summary>Always false.</summary>
		public override bool IsSingleSelect
		{
			get { return false; }
		}

		/// <summary>
		/// Selects nothing; the activation was the change.
		/// </summary>
		protected override bool SelectActiveItem(ISelectableItem item, bool shiftKeyDown, bool ctlKeyDown, bool forceToggle)
		{
			return true;
		}
	}

	#endregion //SelectionStrategyNone

	#region EqualityComparerWrapper

	/// <summary>
	/// Presents a non-generic equality comparer as an IEqualityComparer&lt;object&gt;.
	/// </summary>
	public class EqualityComparerWrapper : IEqualityComparer<object>
	{
		private readonly IEqualityComparer _comparer;

		/// <summary>
		/// Wraps the comparer.
		/// </summary>
		public EqualityComparerWrapper(IEqualityComparer comparer)
		{
			CoreUtilities.ValidateNotNull(comparer, "comparer");

			_comparer = comparer;
		}

		/// <summary>Compares through the wrapped comparer.</summary>
		public new bool Equals(object x, object y)
		{
			return _comparer.Equals(x, y);
		}

		/// <summary>Hashes through the wrapped comparer.</summary>
		public int GetHashCode(object obj)
		{
			return _comparer.GetHashCode(obj);
		}
	}

	#endregion //EqualityComparerWrapper

	#region PanelSiblingNavigationStyle

	/// <summary>
	/// How navigation moves past the first or last item among siblings.
	/// </summary>
	public enum PanelSiblingNavigationStyle
	{
		/// <summary>Moves on into the next parent's items and stops at the ends.</summary>
		AcrossParentsNoWrap,

		/// <summary>Stays with the parent's items and wraps around.</summary>
		StayWithinParentAndWrap,

		/// <summary>Stays with the parent's items and stops at the ends.</summary>
		StayWithinParentNoWrap
	}

	#endregion //PanelSiblingNavigationStyle

	#region ViewStateChangedAction

	/// <summary>
	/// What a change of a view's state asks the control to do.
	/// </summary>
	public enum ViewStateChangedAction
	{
		/// <summary>Arrange again.</summary>
		InvalidateArrange,

		/// <summary>Rebuild the field layouts.</summary>
		InvalidateFieldLayouts,

		/// <summary>Measure again.</summary>
		InvalidateMeasure,

		/// <summary>Render again.</summary>
		InvalidateRender
	}

	#endregion //ViewStateChangedAction

	#region ViewStateChangedEventArgs

	/// <summary>
	/// Arguments of a view's state change.
	/// </summary>
	public class ViewStateChangedEventArgs : EventArgs
	{
		private readonly ViewStateChangedAction _action;

		/// <summary>
		/// Creates the arguments for the action.
		/// </summary>
		public ViewStateChangedEventArgs(ViewStateChangedAction action)
		{
			_action = action;
		}

		/// <summary>What the control has to do.</summary>
		public ViewStateChangedAction Action
		{
			get { return _action; }
		}
	}

	#endregion //ViewStateChangedEventArgs
}
