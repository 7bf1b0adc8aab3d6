using System;
using System.Collections.Generic;

namespace Infragistics.Controls.Description
{
	/// <summary>
	/// Called before the renderer sets a property, with the property's name, the target and the new value.
	/// </summary>
	public delegate void ComponentRendererPropertyUpdatingHandler(string propertyName, object target, object value);

	/// <summary>
	/// Called when the value behind a named reference changes.
	/// </summary>
	internal delegate void DescriptionRefValueChangedEventHandler(object sender, DescriptionRefValueChangedEventArgs args);

	/// <summary>
	/// The old and the new value behind a named reference.
	/// </summary>
	internal class DescriptionRefValueChangedEventArgs : EventArgs
	{
		public DescriptionRefValueChangedEventArgs(object oldValue, object newValue)
		{
			this.OldValue = oldValue;
			this.NewValue = newValue;
		}

		public object OldValue { get; private set; }

		public object NewValue { get; private set; }
	}

	/// <summary>
	/// A named reference (data, event or method) that rendered properties are bound to: each binding of a target's
	/// property registers a handler that is called when the value provided for the name changes.
	/// </summary>
	internal class DescriptionRef
	{
		#region Members

		private class Binding
		{
			public object Target;
			public string PropertyName;
			public DescriptionRefValueChangedEventHandler Handler;
		}

		private List<Binding> _bindings = new List<Binding>();

		#endregion //Members

		#region Constructor
		public DescriptionRef(string name)
		{
			this.Name = name;
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets the name of the reference.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Gets the number of properties bound to the reference.
		/// </summary>
		public int RefCount
		{
			get
			{
				return _bindings.Count;
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Binds a property of a target to the reference; a former binding of the same property is replaced.
		/// </summary>
		public void RegisterValueChanged(object target, string propertyName, DescriptionRefValueChangedEventHandler handler)
		{
			this.UnregisterValueChanged(target, propertyName);
			_bindings.Add(new Binding() { Target = target, PropertyName = propertyName, Handler = handler });
		}

		/// <summary>
		/// Unbinds a property of a target.
		/// </summary>
		public void UnregisterValueChanged(object target, string propertyName)
		{
			_bindings.RemoveAll(b => ReferenceEquals(b.Target, target) && b.PropertyName == propertyName);
		}

		/// <summary>
		/// Unbinds every property of a target.
		/// </summary>
		public void UnregisterAllValueChanged(object target)
		{
			_bindings.RemoveAll(b => ReferenceEquals(b.Target, target));
		}

		/// <summary>
		/// Unbinds everything.
		/// </summary>
		public void UnregisterAll()
		{
			_bindings.Clear();
		}

		/// <summary>
		/// Tells every bound property that the value behind the reference changed.
		/// </summary>
		public void NotifyChanged(object oldValue, object newValue)
		{
			DescriptionRefValueChangedEventArgs args = new DescriptionRefValueChangedEventArgs(oldValue, newValue);
			foreach (Binding binding in _bindings.ToArray())
			{
				binding.Handler(this, args);
			}
		}

		#endregion //Methods
	}
}
