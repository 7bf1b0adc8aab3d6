// Stand-in for the vendor's Infragistics.Windows.Helpers library (outside code): its small collections and
// holders, only the members part 005 calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Infragistics.Collections;
using Infragistics.Windows.Controls;

namespace Infragistics.Windows.Helpers
{
	#region HashSet

	/// <summary>
	/// A non-generic set of objects.
	/// </summary>
	public class HashSet : IEnumerable
	{
		private readonly HashSet<object> _items = new HashSet<object>();

		/// <summary>The number of items.</summary>
		public int Count
		{
			get { return _items.Count; }
		}

		/// <summary>Adds the item; false when it was there already.</summary>
		public bool Add(object item)
		{
			return _items.Add(item);
		}

		/// <summary>Adds every item of the list.</summary>
		public void AddItems(IEnumerable items)
		{
			foreach (object item in items)
				_items.Add(item);
		}

		/// <summary>Removes all items.</summary>
		public void Clear()
		{
			_items.Clear();
		}

		/// <summary>True when the item is in the set.</summary>
		public bool Exists(object item)
		{
			return _items.Contains(item);
		}

		/// <summary>Enumerates the items.</summary>
		public IEnumerator GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		/// <summary>True when both sets hold the same items (two null sets are equal).</summary>
		public static bool AreEqual(HashSet x, HashSet y)
		{
			if (x == null || y == null)
				return x == y;

			return x._items.SetEquals(y._items);
		}
	}

	#endregion //HashSet

	#region ISparseArrayItem

	/// <summary>
	/// An item of a sparse array that keeps the array's data about it.
	/// </summary>
	public interface ISparseArrayItem
	{
		/// <summary>Returns the data the array keeps on the item.</summary>
		object GetOwnerData(SparseArray context);

		/// <summary>Stores the data the array keeps on the item.</summary>
		void SetOwnerData(object ownerData, SparseArray context);
	}

	#endregion //ISparseArrayItem

	#region ISparseArrayMultiItem

	/// <summary>
	/// An item of a sparse array that takes up several scroll positions.
	/// </summary>
	public interface ISparseArrayMultiItem
	{
		/// <summary>The number of scroll positions the item takes up.</summary>
		int ScrollCount { get; }

		/// <summary>Returns the object at a scroll position within the item.</summary>
		object GetItemAtScrollIndex(int scrollIndex);
	}

	#endregion //ISparseArrayMultiItem

	#region ConditionGroup

	/// <summary>
	/// The conditions of a filter, combined with <see cref="LogicalOperator"/>; a group is a condition itself.
	/// </summary>
	public class ConditionGroup : ObservableCollection<ICondition>, ICondition
	{
		/// <summary>How the conditions are combined.</summary>
		public LogicalOperator LogicalOperator { get; set; }

		/// <summary>
		/// Returns whether the value meets all the conditions (And) or any of them; an empty group matches.
		/// </summary>
		public bool IsMatch( object value, System.Globalization.CultureInfo culture )
		{
			bool matchAll = LogicalOperator.And == this.LogicalOperator;

			foreach ( ICondition condition in this )
			{
				if ( condition.IsMatch( value, culture ) != matchAll )
					return !matchAll;
			}

			return matchAll || this.Count == 0;
		}
	}

	#endregion //ConditionGroup

	#region EnumerableObjectWrapper

	/// <summary>
	/// Shows one of several child lists of a data source as an item of its own.
	/// </summary>
	public class EnumerableObjectWrapper
	{
		private readonly IEnumerable _items;
		private readonly string _name;

		/// <summary>
		/// Wraps the list found under the property name.
		/// </summary>
		public EnumerableObjectWrapper(IEnumerable items, string name)
		{
			_items = items;
			_name = name;
		}

		/// <summary>The wrapped list.</summary>
		public IEnumerable Items
		{
			get { return _items; }
		}

		/// <summary>The name of the property the list came from.</summary>
		public string Name
		{
			get { return _name; }
		}

		/// <summary>The name.</summary>
		public override string ToString()
		{
			return _name;
		}
	}

	#endregion //EnumerableObjectWrapper

	#region Disposable

	/// <summary>
	/// Tells the objects sharing it whether their owner has been disposed.
	/// </summary>
	public class Disposable : IDisposable
	{
		/// <summary>True once Dispose has been called.</summary>
		public bool IsDisposed { get; private set; }

		/// <summary>Marks the owner disposed.</summary>
		public void Dispose()
		{
			this.IsDisposed = true;
		}
	}

	#endregion //Disposable

	#region RoutedEventWrapper

	/// <summary>
	/// Names a routed event in a list (for example the events a control suppresses).
	/// </summary>
	public class RoutedEventWrapper
	{
		/// <summary>The routed event.</summary>
		public RoutedEvent RoutedEvent { get; set; }
	}

	#endregion //RoutedEventWrapper

	#region SuppressedEventsCollection

	/// <summary>
	/// The routed events a control does not raise.
	/// </summary>
	public class SuppressedEventsCollection
	{
		private readonly ObservableCollection<RoutedEventWrapper> _collection = new ObservableCollection<RoutedEventWrapper>();

		/// <summary>
		/// Creates the list for the control.
		/// </summary>
		public SuppressedEventsCollection(DependencyObject owner)
		{
		}

		/// <summary>The wrappers naming the suppressed events.</summary>
		public ObservableCollection<RoutedEventWrapper> Collection
		{
			get { return _collection; }
		}

		/// <summary>True when the event is in the list.</summary>
		public bool IsEventSuppressed(RoutedEvent routedEvent)
		{
			if (routedEvent == null)
				return false;

			foreach (RoutedEventWrapper wrapper in _collection)
			{
				if (wrapper != null && wrapper.RoutedEvent == routedEvent)
					return true;
			}

			return false;
		}
	}

	#endregion //SuppressedEventsCollection
}
