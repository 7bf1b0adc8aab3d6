// Stand-in for the vendor's Infragistics.Windows.Helpers library (outside code): its event managers, converters
// and element helpers, only the members part 005 calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Shared;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.Helpers
{
	#region BindingListChangedEventManager

	/// <summary>
	/// Weak event manager for IBindingList.ListChanged.
	/// </summary>
	public class BindingListChangedEventManager : WeakEventManager
	{
		private BindingListChangedEventManager()
		{
		}

		/// <summary>
		/// Delivers the list's ListChanged events to the listener without the list holding it.
		/// </summary>
		public static void AddListener(IBindingList source, IWeakEventListener listener)
		{
			CoreUtilities.ValidateNotNull(source, "source");

			CurrentManager.ProtectedAddListener(source, listener);
		}

		/// <summary>
		/// Stops delivering the list's ListChanged events to the listener.
		/// </summary>
		public static void RemoveListener(IBindingList source, IWeakEventListener listener)
		{
			CoreUtilities.ValidateNotNull(source, "source");

			CurrentManager.ProtectedRemoveListener(source, listener);
		}

		/// <summary>Hooks the list's event.</summary>
		protected override void StartListening(object source)
		{
			((IBindingList)source).ListChanged += this.OnListChanged;
		}

		/// <summary>Unhooks the list's event.</summary>
		protected override void StopListening(object source)
		{
			((IBindingList)source).ListChanged -= this.OnListChanged;
		}

		private void OnListChanged(object sender, ListChangedEventArgs e)
		{
			this.DeliverEvent(sender, e);
		}

		private static BindingListChangedEventManager CurrentManager
		{
			get
			{
				Type managerType = typeof(BindingListChangedEventManager);
				BindingListChangedEventManager manager = (BindingListChangedEventManager)GetCurrentManager(managerType);

				if (manager == null)
				{
					manager = new BindingListChangedEventManager();
					SetCurrentManager(managerType, manager);
				}

				return manager;
			}
		}
	}

	#endregion //BindingListChangedEventManager

	#region CommandsBase

	/// <summary>
	/// Base of a control's set of commands.
	/// </summary>
	public abstract class CommandsBase
	{
		/// <summary>
		/// Executes on the host the command whose key gesture the key event matches; true when
		/// a command was executed.
		/// </summary>
		public abstract bool ProcessKeyboardInput(KeyEventArgs e, ICommandHost commandHost);
	}

	#endregion //CommandsBase

	#region DynamicResourceTracker

	/// <summary>
	/// Calls back with a property name each time a dynamic resource string changes.
	/// </summary>
	public class DynamicResourceTracker : IWeakEventListener
	{
		/// <summary>
		/// The callback, given the name of the property that depends on the string.
		/// </summary>
		public delegate void RaisePropertyValueChanged(string propertyName);

		private readonly RaisePropertyValueChanged _callback;
		private readonly string _propertyName;

		/// <summary>
		/// Starts tracking the string (weakly: the string does not keep the tracker alive).
		/// </summary>
		public DynamicResourceTracker(DynamicResourceString resourceString, RaisePropertyValueChanged callback, string propertyName)
		{
			CoreUtilities.ValidateNotNull(callback, "callback");

			_callback = callback;
			_propertyName = propertyName;

			if (resourceString != null)
				PropertyChangedEventManager.AddListener(resourceString, this, string.Empty);
		}

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (managerType != typeof(PropertyChangedEventManager))
				return false;

			_callback(_propertyName);
			return true;
		}
	}

	#endregion //DynamicResourceTracker

	#region FocusWithinManager

	/// <summary>
	/// Keeps the IsFocusWithin property of registered element types: true while the keyboard
	/// focus is on the element or inside it.
	/// </summary>
	public static class FocusWithinManager
	{
		private static readonly DependencyPropertyKey IsFocusWithinPropertyKey = DependencyProperty.RegisterAttachedReadOnly("IsFocusWithin",
			typeof(bool), typeof(FocusWithinManager), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Identifies the read-only IsFocusWithin attached property.
		/// </summary>
		public static readonly DependencyProperty IsFocusWithinProperty = IsFocusWithinPropertyKey.DependencyProperty;

		/// <summary>
		/// Makes IsFocusWithin follow the keyboard focus on elements of the type.
		/// </summary>
		public static void RegisterType(Type type)
		{
			KeyboardFocusChangedEventHandler handler = new KeyboardFocusChangedEventHandler(OnKeyboardFocusChanged);

			EventManager.RegisterClassHandler(type, Keyboard.GotKeyboardFocusEvent, handler, true);
			EventManager.RegisterClassHandler(type, Keyboard.LostKeyboardFocusEvent, handler, true);
		}

		private static void OnKeyboardFocusChanged(object sender, KeyboardFocusChangedEventArgs e)
		{
			UIElement element = sender as UIElement;

			if (element == null)
				return;

			DependencyObject newFocus = e.NewFocus as DependencyObject;
			bool isFocusWithin = newFocus != null
				&& (newFocus == element || (newFocus is Visual && element.IsAncestorOf(newFocus)));

			if (isFocusWithin != (bool)element.GetValue(IsFocusWithinProperty))
				element.SetValue(IsFocusWithinPropertyKey, isFocusWithin);
		}
	}

	#endregion //FocusWithinManager

	#region ListAutomationPeerHelper

	/// <summary>
	/// Raises the UI automation selection events of list items.
	/// </summary>
	public static class ListAutomationPeerHelper
	{
		/// <summary>
		/// For each changed item that has an automation peer, raises "selected" when it is in
		/// the selection and "removed from selection" otherwise.
		/// </summary>
		public static void RaiseAutomationSelectionEvents(IEnumerable<ISelectableItem> changedItems, IEnumerable<ISelectableItem> selectedItems)
		{
			if (changedItems == null
				|| (!AutomationPeer.ListenerExists(AutomationEvents.SelectionItemPatternOnElementSelected)
					&& !AutomationPeer.ListenerExists(AutomationEvents.SelectionItemPatternOnElementRemovedFromSelection)))
				return;

			HashSet<ISelectableItem> selected = new HashSet<ISelectableItem>();

			if (selectedItems != null)
				selected.UnionWith(selectedItems);

			foreach (ISelectableItem item in changedItems)
			{
				UIElement element = item as UIElement;
				AutomationPeer peer = element != null ? UIElementAutomationPeer.FromElement(element) : null;

				if (peer != null)
					peer.RaiseAutomationEvent(selected.Contains(item)
						? AutomationEvents.SelectionItemPatternOnElementSelected
						: AutomationEvents.SelectionItemPatternOnElementRemovedFromSelection);
			}
		}
	}

	#endregion //ListAutomationPeerHelper

	#region NullableConverter

	/// <summary>
	/// Converts to and from T? (an empty string is null).
	/// </summary>
	public class NullableConverter<T> : System.ComponentModel.NullableConverter where T : struct
	{
		/// <summary>
		/// Creates the converter for T?.
		/// </summary>
		public NullableConverter() : base(typeof(T?))
		{
		}
	}

	#endregion //NullableConverter

	#region VisualStateUtilities

	/// <summary>
	/// Helpers for the visual states of controls.
	/// </summary>
	public static class VisualStateUtilities
	{
		/// <summary>
		/// True when the element's template root defines visual state groups.
		/// </summary>
		public static bool GetHasVisualStateGroups(FrameworkElement element)
		{
			if (element == null || VisualTreeHelper.GetChildrenCount(element) == 0)
				return false;

			FrameworkElement root = VisualTreeHelper.GetChild(element, 0) as FrameworkElement;

			return root != null && VisualStateManager.GetVisualStateGroups(root).Count > 0;
		}

		/// <summary>
		/// Goes to the first of the states that the control's template defines; false when it
		/// defines none of them.
		/// </summary>
		public static bool GoToState(Control control, bool useTransitions, params string[] stateNames)
		{
			foreach (string stateName in stateNames)
			{
				if (VisualStateManager.GoToState(control, stateName, useTransitions))
					return true;
			}

			return false;
		}
	}

	#endregion //VisualStateUtilities
}
