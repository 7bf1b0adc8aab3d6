using System;
using System.Collections.Generic;

namespace Infragistics.Controls.Description
{
	/// <summary>
	/// The objects rendered into one container, by the id of the description tree node they were made from.
	/// A named node's object is also provided as a (system) reference value under its name, so that other
	/// descriptions can refer to it.
	/// </summary>
	internal class ContainerState
	{
		#region Members

		private Dictionary<long, object> _components = new Dictionary<long, object>();
		private Dictionary<long, string> _names = new Dictionary<long, string>();

		#endregion //Members

		#region Properties

		/// <summary>
		/// Gets or sets the container (the platform's panel).
		/// </summary>
		public object Container { get; set; }

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Gets the object made from a node, or null.
		/// </summary>
		public object GetComponent(long id)
		{
			object component;
			if (_components.TryGetValue(id, out component))
			{
				return component;
			}
			return null;
		}

		/// <summary>
		/// Gets the id of the node an object was made from, or -1.
		/// </summary>
		public long GetComponentId(object component)
		{
			foreach (KeyValuePair<long, object> entry in _components)
			{
				if (ReferenceEquals(entry.Value, component))
				{
					return entry.Key;
				}
			}
			return -1;
		}

		/// <summary>
		/// Records the object made from a node and, if the node is named, provides it as a reference value.
		/// </summary>
		public void AddComponent(long id, object component, DescriptionTreeNode node, Action<string, object, bool> provideRefValue)
		{
			_components[id] = component;
			if (node != null && node.Has("Name"))
			{
				string name = node.Get("Name").Value as string;
				if (!string.IsNullOrEmpty(name))
				{
					_names[id] = name;
					provideRefValue(name, component, false);
				}
			}
		}

		/// <summary>
		/// Forgets the object made from a node and withdraws its reference value.
		/// </summary>
		public void RemoveComponent(long id, Action<string, bool> removeRefValue)
		{
			_components.Remove(id);
			string name;
			if (_names.TryGetValue(id, out name))
			{
				_names.Remove(id);
				removeRefValue(name, false);
			}
		}

		#endregion //Methods
	}
}
