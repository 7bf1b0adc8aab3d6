// Stand-in for the vendor's Infragistics.Windows.Helpers library (outside code): its property descriptors and
// providers, only the members part 005 calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using Infragistics.Windows.Internal;

namespace Infragistics.Windows.Helpers
{
	#region PropertyDescriptorsChangedEventArgs

	/// <summary>
	/// The property descriptors a provider added, changed and removed.
	/// </summary>
	public class PropertyDescriptorsChangedEventArgs : EventArgs
	{
		private readonly PropertyDescriptorProvider _provider;
		private readonly PropertyDescriptor[] _propertiesAdded;
		private readonly PropertyDescriptor[] _propertiesChanged;
		private readonly PropertyDescriptor[] _propertiesRemoved;

		/// <summary>
		/// Creates the arguments; any of the arrays may be null.
		/// </summary>
		public PropertyDescriptorsChangedEventArgs(PropertyDescriptorProvider provider,
			PropertyDescriptor[] propertiesAdded, PropertyDescriptor[] propertiesChanged, PropertyDescriptor[] propertiesRemoved)
		{
			_provider = provider;
			_propertiesAdded = propertiesAdded;
			_propertiesChanged = propertiesChanged;
			_propertiesRemoved = propertiesRemoved;
		}

		/// <summary>The provider whose descriptors changed.</summary>
		public PropertyDescriptorProvider Provider
		{
			get { return _provider; }
		}

		/// <summary>The descriptors added.</summary>
		public PropertyDescriptor[] PropertiesAdded
		{
			get { return _propertiesAdded; }
		}

		/// <summary>The descriptors changed.</summary>
		public PropertyDescriptor[] PropertiesChanged
		{
			get { return _propertiesChanged; }
		}

		/// <summary>The descriptors removed.</summary>
		public PropertyDescriptor[] PropertiesRemoved
		{
			get { return _propertiesRemoved; }
		}
	}

	#endregion //PropertyDescriptorsChangedEventArgs

	#region ValuePropertyDescriptor

	/// <summary>
	/// The one property of an item that has none of its own (a string, a number): its value is
	/// the item itself.
	/// </summary>
	public class ValuePropertyDescriptor : PropertyDescriptor
	{
		private readonly Type _valueType;

		/// <summary>
		/// Creates the descriptor for items of the type.
		/// </summary>
		public ValuePropertyDescriptor(Type valueType, string name) : base(name, null)
		{
			_valueType = valueType ?? typeof(object);
		}

		/// <summary>The item's type.</summary>
		public override Type ComponentType
		{
			get { return _valueType; }
		}

		/// <summary>Always true: the item is not replaced through the descriptor.</summary>
		public override bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>The item's type.</summary>
		public override Type PropertyType
		{
			get { return _valueType; }
		}

		/// <summary>False.</summary>
		public override bool CanResetValue(object component)
		{
			return false;
		}

		/// <summary>Returns the item.</summary>
		public override object GetValue(object component)
		{
			return component;
		}

		/// <summary>Not supported: the descriptor is read-only.</summary>
		public override void ResetValue(object component)
		{
			throw new NotSupportedException();
		}

		/// <summary>Not supported: the descriptor is read-only.</summary>
		public override void SetValue(object component, object value)
		{
			throw new NotSupportedException();
		}

		/// <summary>False.</summary>
		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
	}

	#endregion //ValuePropertyDescriptor

	#region XmlNodePropertyDescriptorProvider

	/// <summary>
	/// Provides one property per attribute and per child element name of an XML element.
	/// </summary>
	public class XmlNodePropertyDescriptorProvider : PropertyDescriptorProvider
	{
		private readonly XmlNode _node;

		/// <summary>
		/// Creates the provider for the node.
		/// </summary>
		public XmlNodePropertyDescriptorProvider(XmlNode node)
		{
			CoreUtilities.ValidateNotNull(node, "node");

			_node = node;
		}

		/// <summary>The node's name.</summary>
		public override object Key
		{
			get { return _node.Name; }
		}

		/// <summary>The node's name.</summary>
		public override string Name
		{
			get { return _node.Name; }
		}

		/// <summary>The node.</summary>
		public override object Source
		{
			get { return _node; }
		}

		/// <summary>
		/// One string property per attribute, then one per distinct child element name.
		/// </summary>
		public override PropertyDescriptorCollection GetProperties()
		{
			List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
			HashSet<string> names = new HashSet<string>();

			if (_node.Attributes != null)
			{
				foreach (XmlAttribute attribute in _node.Attributes)
				{
					if (names.Add(attribute.Name))
						properties.Add(new XmlNodePropertyDescriptor(attribute.Name, true));
				}
			}

			foreach (XmlNode child in _node.ChildNodes)
			{
				if (child.NodeType == XmlNodeType.Element && names.Add(child.Name))
					properties.Add(new XmlNodePropertyDescriptor(child.Name, false));
			}

			return new PropertyDescriptorCollection(properties.ToArray());
		}

		/// <summary>
		/// Compatible with another XML provider for elements of the same name.
		/// </summary>
		public override bool IsCompatibleProvider(PropertyDescriptorProvider provider)
		{
			XmlNodePropertyDescriptorProvider other = provider as XmlNodePropertyDescriptorProvider;

			return other != null && other._node.Name == _node.Name;
		}

		#region XmlNodePropertyDescriptor

		/// <summary>
		/// Reads and writes an attribute, or the text of the first child element of the name.
		/// </summary>
		private sealed class XmlNodePropertyDescriptor : PropertyDescriptor
		{
			private readonly bool _isAttribute;

			internal XmlNodePropertyDescriptor(string name, bool isAttribute) : base(name, null)
			{
				_isAttribute = isAttribute;
			}

			public override Type ComponentType
			{
				get { return typeof(XmlNode); }
			}

			public override bool IsReadOnly
			{
				get { return false; }
			}

			public override Type PropertyType
			{
				get { return typeof(string); }
			}

			public override bool CanResetValue(object component)
			{
				return false;
			}

			public override object GetValue(object component)
			{
				XmlNode node = this.GetTargetNode(component as XmlNode);

				if (node == null)
					return null;

				return _isAttribute ? node.Value : node.InnerText;
			}

			public override void ResetValue(object component)
			{
			}

			public override void SetValue(object component, object value)
			{
				XmlNode node = this.GetTargetNode(component as XmlNode);

				if (node == null)
					return;

				string text = value == null ? string.Empty : value.ToString();

				if (_isAttribute)
					node.Value = text;
				else
					node.InnerText = text;

				this.OnValueChanged(component, EventArgs.Empty);
			}

			public override bool ShouldSerializeValue(object component)
			{
				return false;
			}

			private XmlNode GetTargetNode(XmlNode owner)
			{
				if (owner == null)
					return null;

				if (_isAttribute)
					return owner.Attributes != null ? owner.Attributes[this.Name] : null;

				return owner[this.Name];
			}
		}

		#endregion //XmlNodePropertyDescriptor
	}

	#endregion //XmlNodePropertyDescriptorProvider
}
