/*
 * Adapts description rendering to WPF panels. Each Panel keeps one root element in _roots, which
 * is created through the context and swapped in or out. A property write first resolves a dotted
 * path to the object that owns the last segment. It then tries a dependency property, then a
 * writable CLR property, then an event, and the value is coerced to the target type first.
 * Handlers it attaches are remembered per object so the next set or reset can detach them.
 * Collections are changed in place as IList, except array properties, which get a new array. Every
 * container callback is called synchronously with false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Infragistics.Controls.Description
{
	/// <summary>
	/// Renders into WPF: the root item of a description is the single child it adds to a Panel; properties are set
	/// through dependency properties where the type has them, else through CLR properties or events; property names
	/// may be dotted paths (e.g. OthersCategoryStyle.Fill). A target that is null (its type is not loaded) is left alone.
	/// </summary>
	internal class WPFComponentRendererAdapter : IComponentRendererAdapter
	{
		#region Members

		/// <summary>
		/// One entry per panel, holding only the element this adapter added, so RemoveRoot takes
		/// out that element and leaves the panel's other children in place.
		/// </summary>
		private Dictionary<Panel, UIElement> _roots = new Dictionary<Panel, UIElement>();
		/// <summary>
		/// Per target object, maps an event name to the delegate last attached. RemoveEventHandler
		/// needs that exact instance. The weak table does not keep targets alive after the UI drops
		/// them.
		/// </summary>
		private ConditionalWeakTable<object, Dictionary<string, Delegate>> _handlers = new ConditionalWeakTable<object, Dictionary<string, Delegate>>();

		#endregion //Members

		#region Container

		/// <summary>
		/// On the panel's dispatcher thread the action runs before this returns. From any other
		/// thread it is only queued with BeginInvoke and runs later.
		/// </summary>
		public void OnUIThread(object container, Action action)
		{
			Panel panel = (Panel)container;
			if (panel.Dispatcher.CheckAccess())
			{
				action();
			}
			else
			{
				panel.Dispatcher.BeginInvoke(action);
			}
		}

		public object GetRootObject(object container)
		{
			UIElement root;
			if (_roots.TryGetValue((Panel)container, out root))
			{
				return root;
			}
			return null;
		}

		public void ReplaceRootItem(object container, string type, TypeDescriptionContext context, Action<bool> callback)
		{
			Panel panel = (Panel)container;
			// Only the root this adapter tracked is removed. If CreateObject yields null or a
			// non-UIElement, the panel has no root afterwards and GetRootObject returns null.
			this.RemoveRoot(panel);

			UIElement root = context.CreateObject(type, panel) as UIElement;
			if (root != null)
			{
				panel.Children.Add(root);
				_roots[panel] = root;
			}
			callback(false);
		}

		public void RemoveRootItem(object container, TypeDescriptionContext context, Action<bool> callback)
		{
			this.RemoveRoot((Panel)container);
			callback(false);
		}

		/// <summary>
		/// Unlike RemoveRootItem, this empties every child of the panel, including ones this
		/// adapter never added.
		/// </summary>
		public void ClearContainer(object container, TypeDescriptionContext context, Action<bool> callback)
		{
			Panel panel = (Panel)container;
			_roots.Remove(panel);
			panel.Children.Clear();
			callback(false);
		}

		private void RemoveRoot(Panel panel)
		{
			UIElement root;
			if (_roots.TryGetValue(panel, out root))
			{
				panel.Children.Remove(root);
				_roots.Remove(panel);
			}
		}

		#endregion //Container

		#region Properties

		/// <summary>
		/// The setter is chosen in this order: dependency property, writable CLR property, then
		/// event. For an event, a value that is not a Delegate becomes null, which only detaches
		/// the earlier handler.
		/// </summary>
		public void SetPropertyValue(object target, string propertyName, object value, object oldValue)
		{
			string name;
			// For example, "OthersCategoryStyle.Fill" gives the object held in OthersCategoryStyle
			// as owner and "Fill" as name. create=true builds that object when it is unset.
			object owner = this.ResolveOwner(target, propertyName, true, out name);
			if (owner == null)
			{
				return;
			}

			DependencyProperty dp = GetDependencyProperty(owner, name);
			if (dp != null)
			{
				((DependencyObject)owner).SetValue(dp, CoerceValue(value, dp.PropertyType));
				return;
			}

			PropertyInfo info = owner.GetType().GetProperty(name);
			if (info != null && info.CanWrite)
			{
				info.SetValue(owner, CoerceValue(value, info.PropertyType), null);
				return;
			}

			EventInfo ev = owner.GetType().GetEvent(name);
			if (ev != null)
			{
				this.SetEventHandler(owner, ev, value as Delegate);
			}
		}

		public object GetPropertyValue(object target, string propertyName)
		{
			string name;
			object owner = this.ResolveOwner(target, propertyName, false, out name);
			if (owner == null)
			{
				return null;
			}
			return GetValue(owner, name);
		}

		/// <summary>
		/// Reset follows the same order as set. A dependency property is cleared back to its
		/// default or inherited value. A writable CLR property gets 0/false for value types and
		/// null otherwise. A read-only property holding an IList is emptied. An event loses its
		/// handler.
		/// </summary>
		public void ResetPropertyOnTarget(object container, string propertyName, TypeDescriptionMetadata metadata, object target)
		{
			string name;
			object owner = this.ResolveOwner(target, propertyName, false, out name);
			if (owner == null)
			{
				return;
			}

			DependencyProperty dp = GetDependencyProperty(owner, name);
			if (dp != null)
			{
				((DependencyObject)owner).ClearValue(dp);
				return;
			}

			PropertyInfo info = owner.GetType().GetProperty(name);
			if (info != null && info.CanWrite)
			{
				info.SetValue(owner, info.PropertyType.IsValueType ? Activator.CreateInstance(info.PropertyType) : null, null);
				return;
			}
			if (info != null && info.GetValue(owner, null) is IList list)
			{
				list.Clear();
				return;
			}

			EventInfo ev = owner.GetType().GetEvent(name);
			if (ev != null)
			{
				this.SetEventHandler(owner, ev, null);
			}
		}

		/// <summary>
		/// Walks every segment but the last. "A.B.C" on T gives owner T.A.B and name "C", and a
		/// path without dots gives the target itself. A null segment that cannot be created makes
		/// the result null, so the callers do nothing.
		/// </summary>
		private object ResolveOwner(object target, string path, bool create, out string name)
		{
			string[] parts = path.Split('.');
			name = parts[parts.Length - 1];
			object owner = target;
			for (int i = 0; i < parts.Length - 1 && owner != null; i++)
			{
				object next = GetValue(owner, parts[i]);
				if (next == null && create)
				{
					// a dotted path through an unset object (e.g. a style) makes that object
					PropertyInfo info = owner.GetType().GetProperty(parts[i]);
					// An object is only made for a writable, concrete property type with a
					// parameterless constructor. Otherwise next stays null and the walk ends.
					if (info != null && info.CanWrite && !info.PropertyType.IsAbstract && info.PropertyType.GetConstructor(Type.EmptyTypes) != null)
					{
						next = Activator.CreateInstance(info.PropertyType);
						// Stored through SetPropertyValue so that a dependency property setter is
						// used where one exists.
						this.SetPropertyValue(owner, parts[i], next, null);
					}
				}
				owner = next;
			}
			return owner;
		}

		/// <summary>
		/// Null means an unknown name, a write-only property or a null value alike; callers cannot
		/// tell these apart.
		/// </summary>
		private static object GetValue(object owner, string name)
		{
			DependencyProperty dp = GetDependencyProperty(owner, name);
			if (dp != null)
			{
				return ((DependencyObject)owner).GetValue(dp);
			}
			PropertyInfo info = owner.GetType().GetProperty(name);
			if (info != null && info.CanRead)
			{
				return info.GetValue(owner, null);
			}
			return null;
		}

		private static DependencyProperty GetDependencyProperty(object owner, string name)
		{
			if (!(owner is DependencyObject))
			{
				return null;
			}
			// Finds the dependency property by the WPF convention of a public static field named
			// Name + "Property", inherited fields included. A field of that name holding something
			// else gives null.
			FieldInfo field = owner.GetType().GetField(name + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
			if (field == null)
			{
				return null;
			}
			return field.GetValue(null) as DependencyProperty;
		}

		/// <summary>
		/// The previous handler is removed first, so setting an event twice leaves one handler
		/// attached. The converted delegate is stored because that is the instance the event holds.
		/// </summary>
		private void SetEventHandler(object owner, EventInfo ev, Delegate handler)
		{
			Dictionary<string, Delegate> handlers = _handlers.GetOrCreateValue(owner);
			Delegate old;
			if (handlers.TryGetValue(ev.Name, out old))
			{
				ev.RemoveEventHandler(owner, old);
				handlers.Remove(ev.Name);
			}
			if (handler != null)
			{
				Delegate converted = (Delegate)CoerceValue(handler, ev.EventHandlerType);
				ev.AddEventHandler(owner, converted);
				handlers[ev.Name] = converted;
			}
		}

		/// <summary>
		/// Order of attempts: null becomes default for non-nullable value types (int gives 0), else
		/// null. A value already of the type is passed through. Strings become Brush or Color via
		/// CSSColorUtil, or an enum parsed case-insensitively. Delegates are rebound to the target
		/// delegate type. IConvertible values go through Convert.ChangeType in invariant culture
		/// ("1.5" to double gives 1.5). Anything else goes through the type's TypeConverter, or is
		/// returned unchanged.
		/// </summary>
		private static object CoerceValue(object value, Type type)
		{
			if (value == null)
			{
				return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
			}
			if (type.IsInstanceOfType(value))
			{
				return value;
			}

			// A Nullable<T> target is converted as T.
			Type underlying = Nullable.GetUnderlyingType(type) ?? type;
			if (value is string)
			{
				string s = (string)value;
				if (typeof(Brush).IsAssignableFrom(underlying))
				{
					return Infragistics.CSSColorUtil.StringToBrush(s);
				}
				if (underlying == typeof(Color))
				{
					return Infragistics.CSSColorUtil.StringToColor(s);
				}
				if (underlying.IsEnum)
				{
					return Enum.Parse(underlying, s, true);
				}
			}
			if (value is Delegate && typeof(Delegate).IsAssignableFrom(underlying))
			{
				Delegate d = (Delegate)value;
				return Delegate.CreateDelegate(underlying, d.Target, d.Method);
			}
			// Enums are excluded here because Convert.ChangeType cannot produce an enum; a
			// non-string value for an enum goes on to its TypeConverter.
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying) && !underlying.IsEnum)
			{
				return Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
			}

			TypeConverter converter = TypeDescriptor.GetConverter(underlying);
			if (converter != null && converter.CanConvertFrom(value.GetType()))
			{
				return converter.ConvertFrom(null, CultureInfo.InvariantCulture, value);
			}
			return value;
		}

		#endregion //Properties

		#region Collections

		/// <summary>
		/// A null value, or one assignable to the property, is set directly. Otherwise value must
		/// be IEnumerable, and its items replace the contents of the existing list. A missing list
		/// is created first, but only for a writable, concrete IList type with a parameterless
		/// constructor.
		/// </summary>
		public void SetOrUpdateCollectionOnTarget(object container, string propertyName, TypeDescriptionMetadata metadata, TypeDescriptionContext context, object target, object value)
		{
			string name;
			object owner = this.ResolveOwner(target, propertyName, true, out name);
			if (owner == null)
			{
				return;
			}

			PropertyInfo info = owner.GetType().GetProperty(name);
			Type propertyType = info != null ? info.PropertyType : null;
			if (value == null || (propertyType != null && info.CanWrite && propertyType.IsInstanceOfType(value)))
			{
				this.SetPropertyValue(owner, name, value, null);
				return;
			}

			IList list = GetValue(owner, name) as IList;
			if (list == null && propertyType != null && info.CanWrite && typeof(IList).IsAssignableFrom(propertyType) &&
				!propertyType.IsAbstract && propertyType.GetConstructor(Type.EmptyTypes) != null)
			{
				list = (IList)Activator.CreateInstance(propertyType);
				this.SetPropertyValue(owner, name, list, null);
			}
			if (list == null)
			{
				return;
			}
			list.Clear();
			foreach (object item in (IEnumerable)value)
			{
				list.Add(item);
			}
		}

		/// <summary>
		/// An index at or past the end appends. With 3 items and index 5, the item lands at
		/// position 3, and Math.Min clamps arrays the same way.
		/// </summary>
		public void AddItemToCollection(string propertyName, TypeDescriptionMetadata metadata, object target, int index, object item)
		{
			IList list = this.GetPropertyValue(target, propertyName) as IList;
			if (list == null)
			{
				return;
			}
			if (IsArray(metadata))
			{
				this.SetArray(target, propertyName, list, items => items.Insert(Math.Min(index, items.Count), item));
			}
			else if (index >= list.Count)
			{
				list.Add(item);
			}
			else
			{
				list.Insert(index, item);
			}
		}

		public void RemoveItemFromCollection(string propertyName, TypeDescriptionMetadata metadata, object target, int index)
		{
			IList list = this.GetPropertyValue(target, propertyName) as IList;
			// An index at or past the end is ignored.
			if (list != null && index < list.Count)
			{
				if (IsArray(metadata))
				{
					this.SetArray(target, propertyName, list, items => items.RemoveAt(index));
				}
				else
				{
					list.RemoveAt(index);
				}
			}
		}

		public void ReplaceItemInCollection(string propertyName, TypeDescriptionMetadata metadata, object target, int index, object item)
		{
			IList list = this.GetPropertyValue(target, propertyName) as IList;
			if (list != null && index < list.Count)
			{
				if (IsArray(metadata))
				{
					this.SetArray(target, propertyName, list, items => items[index] = item);
				}
				else
				{
					list[index] = item;
				}
			}
		}

		/// <summary>
		/// Array handling is decided by the metadata, not by the runtime type of the list.
		/// </summary>
		private static bool IsArray(TypeDescriptionMetadata metadata)
		{
			return metadata != null && metadata.KnownType == TypeDescriptionWellKnownType.Array;
		}

		// an array has a fixed size: the property gets a new array of the same element type holding the items as changed
		private void SetArray(object target, string propertyName, IList oldArray, Action<ArrayList> change)
		{
			// Copies the items, applies the change, then builds a new array of the old element
			// type (object when the list is not an array), coercing each item. For example,
			// double[] {1,2} with "3" inserted gives {1,2,3}.
			ArrayList items = new ArrayList(oldArray);
			change(items);
			Type elementType = oldArray.GetType().GetElementType() ?? typeof(object);
			Array array = Array.CreateInstance(elementType, items.Count);
			for (int i = 0; i < items.Count; i++)
			{
				array.SetValue(CoerceValue(items[i], elementType), i);
			}
			this.SetPropertyValue(target, propertyName, array, oldArray);
		}

		/// <summary>
		/// This clears in place. For an array, IList.Clear keeps the length and resets every
		/// element to its default.
		/// </summary>
		public void ClearCollection(object target, string propertyName, TypeDescriptionMetadata metadata)
		{
			IList list = this.GetPropertyValue(target, propertyName) as IList;
			if (list != null)
			{
				list.Clear();
			}
		}

		#endregion //Collections
	}
}
