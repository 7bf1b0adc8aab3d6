// Stand-in for the vendor's Infragistics.Windows.Internal library (outside code): only the members part 005 calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Threading;

namespace Infragistics.Windows.Internal
{
	#region AdornerEx

	/// <summary>
	/// Base of the adorners the controls draw over their panels.
	/// </summary>
	public abstract class AdornerEx : Adorner
	{
		/// <summary>
		/// Creates the adorner over the element.
		/// </summary>
		protected AdornerEx(UIElement adornedElement) : base(adornedElement)
		{
		}
	}

	#endregion //AdornerEx

	#region CloneBehavior

	/// <summary>
	/// How a property's value is carried over when its owner is cloned.
	/// </summary>
	public enum CloneBehavior
	{
		/// <summary>The value is not copied.</summary>
		IgnoreValue,

		/// <summary>The reference is copied as it is.</summary>
		ReferenceCopy
	}

	#endregion //CloneBehavior

	#region CloneBehaviorAttribute

	/// <summary>
	/// Marks how a property's value is carried over when its owner is cloned.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class CloneBehaviorAttribute : Attribute
	{
		/// <summary>
		/// Creates the attribute.
		/// </summary>
		public CloneBehaviorAttribute(CloneBehavior behavior)
		{
		}
	}

	#endregion //CloneBehaviorAttribute

	#region DataBindingUtilities

	/// <summary>
	/// Helpers for bound data items.
	/// </summary>
	public static class DataBindingUtilities
	{
		private static IEnumerable _sampleData;

		/// <summary>
		/// Returns the object to compare a data item by: the row of a DataRowView (a view hands
		/// out new DataRowView objects for the same row), else the item itself.
		/// </summary>
		public static object GetObjectForComparison(object dataItem)
		{
			DataRowView rowView = dataItem as DataRowView;

			return rowView != null ? rowView.Row : dataItem;
		}

		/// <summary>
		/// Returns the sample data shown at design time; always the same list.
		/// </summary>
		public static IEnumerable GetSampleData()
		{
			if (_sampleData == null)
			{
				List<SampleItem> items = new List<SampleItem>();

				for (int i = 1; i <= 5; i++)
					items.Add(new SampleItem("Item " + i, i * 10, new DateTime(2000, 1, i), i % 2 == 0));

				_sampleData = items;
			}

			return _sampleData;
		}

		#region SampleItem

		/// <summary>
		/// One row of the sample data.
		/// </summary>
		public sealed class SampleItem
		{
			internal SampleItem(string name, int quantity, DateTime date, bool isActive)
			{
				this.Name = name;
				this.Quantity = quantity;
				this.Date = date;
				this.IsActive = isActive;
			}

			/// <summary>A text column.</summary>
			public string Name { get; set; }

			/// <summary>A number column.</summary>
			public int Quantity { get; set; }

			/// <summary>A date column.</summary>
			public DateTime Date { get; set; }

			/// <summary>A boolean column.</summary>
			public bool IsActive { get; set; }
		}

		#endregion //SampleItem
	}

	#endregion //DataBindingUtilities

	#region PropertyDescriptorProvider

	/// <summary>
	/// Supplies the property descriptors of a kind of data item.
	/// </summary>
	public abstract class PropertyDescriptorProvider
	{
		/// <summary>The item (or list) the descriptors describe.</summary>
		public abstract object Source { get; }

		/// <summary>What a field layout is matched by: by default the source's type.</summary>
		public virtual object Key
		{
			get { return this.Source != null ? this.Source.GetType() : null; }
		}

		/// <summary>A name a field layout key can match, or null.</summary>
		public virtual string Name
		{
			get { return null; }
		}

		/// <summary>Returns the property descriptors.</summary>
		public abstract PropertyDescriptorCollection GetProperties();

		/// <summary>
		/// True when the provider describes the same kind of item: by default a provider of the
		/// same class with an equal key.
		/// </summary>
		public virtual bool IsCompatibleProvider(PropertyDescriptorProvider provider)
		{
			return provider != null && provider.GetType() == this.GetType() && object.Equals(provider.Key, this.Key);
		}
	}

	#endregion //PropertyDescriptorProvider

	#region PropertyValueTracker

	/// <summary>
	/// Calls a handler each time a property of an object changes (through a one-way binding).
	/// </summary>
	public class PropertyValueTracker : DependencyObject
	{
		/// <summary>
		/// The handler called on each change.
		/// </summary>
		public delegate void PropertyValueChangedHandler();

		private static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
			typeof(object), typeof(PropertyValueTracker), new PropertyMetadata(null, OnValueChanged));

		private PropertyValueChangedHandler _handler;
		private readonly bool _callAsynchronously;
		private bool _isInitializing;
		private DispatcherOperation _pendingCall;

		/// <summary>
		/// Tracks the property named by the path.
		/// </summary>
		public PropertyValueTracker(object source, string propertyPath, PropertyValueChangedHandler handler)
			: this(source, new PropertyPath(propertyPath), handler, false)
		{
		}

		/// <summary>
		/// Tracks the property named by the path; with callAsynchronously the handler runs later
		/// on the dispatcher, once for several changes.
		/// </summary>
		public PropertyValueTracker(object source, string propertyPath, PropertyValueChangedHandler handler, bool callAsynchronously)
			: this(source, new PropertyPath(propertyPath), handler, callAsynchronously)
		{
		}

		/// <summary>
		/// Tracks the dependency property.
		/// </summary>
		public PropertyValueTracker(object source, DependencyProperty property, PropertyValueChangedHandler handler)
			: this(source, new PropertyPath(property), handler, false)
		{
		}

		/// <summary>
		/// Tracks the dependency property; with callAsynchronously the handler runs later on the
		/// dispatcher, once for several changes.
		/// </summary>
		public PropertyValueTracker(object source, DependencyProperty property, PropertyValueChangedHandler handler, bool callAsynchronously)
			: this(source, new PropertyPath(property), handler, callAsynchronously)
		{
		}

		private PropertyValueTracker(object source, PropertyPath path, PropertyValueChangedHandler handler, bool callAsynchronously)
		{
			CoreUtilities.ValidateNotNull(handler, "handler");

			_handler = handler;
			_callAsynchronously = callAsynchronously;

			Binding binding = new Binding();
			binding.Source = source;
			binding.Path = path;
			binding.Mode = BindingMode.OneWay;

			_isInitializing = true;
			try
			{
				BindingOperations.SetBinding(this, ValueProperty, binding);
			}
			finally
			{
				_isInitializing = false;
			}
		}

		/// <summary>
		/// Stops tracking: the handler is not called any more.
		/// </summary>
		public void Deactivate()
		{
			_handler = null;

			if (_pendingCall != null)
			{
				_pendingCall.Abort();
				_pendingCall = null;
			}

			BindingOperations.ClearBinding(this, ValueProperty);
		}

		private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			PropertyValueTracker tracker = (PropertyValueTracker)d;

			if (tracker._isInitializing || tracker._handler == null)
				return;

			if (!tracker._callAsynchronously)
			{
				tracker._handler();
				return;
			}

			if (tracker._pendingCall == null)
				tracker._pendingCall = tracker.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(tracker.CallHandler));
		}

		private void CallHandler()
		{
			_pendingCall = null;

			if (_handler != null)
				_handler();
		}
	}

	#endregion //PropertyValueTracker

	#region SimpleValueHolder

	/// <summary>
	/// Holds a value and notifies changes of it.
	/// </summary>
	public class SimpleValueHolder<T> : INotifyPropertyChanged
	{
		private T _value;

		/// <summary>
		/// Creates the holder with its first value.
		/// </summary>
		public SimpleValueHolder(T value)
		{
			_value = value;
		}

		/// <summary>Raised when Value changes.</summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>The value.</summary>
		public T Value
		{
			get { return _value; }
			set
			{
				if (EqualityComparer<T>.Default.Equals(_value, value))
					return;

				_value = value;

				PropertyChangedEventHandler handler = this.PropertyChanged;

				if (handler != null)
					handler(this, new PropertyChangedEventArgs("Value"));
			}
		}
	}

	#endregion //SimpleValueHolder
}
