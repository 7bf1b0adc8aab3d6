using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Infragistics.Controls.Description
{
	/// <summary>
	/// The registry of described types: the metadata of each type's properties and a constructor for each concrete
	/// description. It also builds descriptions and sets their properties from parsed json values.
	/// The render side (object creation on the platform) is in TypeDescriptionContext.Render.cs.
	/// </summary>
	[DontObfuscate]
	public partial class TypeDescriptionContext
	{
		#region Members

		private Dictionary<string, Dictionary<string, TypeDescriptionMetadata>> _typeMetadata = new Dictionary<string, Dictionary<string, TypeDescriptionMetadata>>();
		private Dictionary<string, Func<object>> _descriptionConstructors = new Dictionary<string, Func<object>>();

		#endregion //Members

		#region Constructor
		/// <summary>
		/// Creates an empty context, for callers that do not render (register, serialize, deserialize, diff).
		/// </summary>
		public TypeDescriptionContext()
		{
		}
		#endregion //Constructor

		#region Registry

		/// <summary>
		/// Registers (or replaces) the metadata of a type: property name to metadata string.
		/// </summary>
		public void Register(string type, Dictionary<string, string> metadata)
		{
			Dictionary<string, TypeDescriptionMetadata> parsed = new Dictionary<string, TypeDescriptionMetadata>();
			foreach (KeyValuePair<string, string> entry in metadata)
			{
				parsed[entry.Key] = new TypeDescriptionMetadata(entry.Key, entry.Value);
			}
			_typeMetadata[type] = parsed;
		}

		/// <summary>
		/// Registers the constructor of the description of a type.
		/// </summary>
		public void RegisterDescriptionConstructor(string type, Func<object> constructor)
		{
			_descriptionConstructors[type] = constructor;
		}

		/// <summary>
		/// Gets the metadata of a property of a type, or null if the type or the property is not registered.
		/// </summary>
		public TypeDescriptionMetadata GetMetadata(string type, string propertyName)
		{
			Dictionary<string, TypeDescriptionMetadata> properties;
			TypeDescriptionMetadata metadata;
			if (type == null || propertyName == null ||
				!_typeMetadata.TryGetValue(type, out properties) ||
				!properties.TryGetValue(propertyName, out metadata))
			{
				return null;
			}
			return metadata;
		}

		/// <summary>
		/// Creates the description of a registered type, or returns null if no constructor is registered for it.
		/// </summary>
		public object CreateDescriptionForType(string type)
		{
			Func<object> constructor;
			if (type == null || !_descriptionConstructors.TryGetValue(type, out constructor))
			{
				return null;
			}
			return constructor();
		}

		/// <summary>
		/// Gets the class that holds descriptions of a type (e.g. ColumnDescription for Column), to type arrays of them.
		/// Any other type name, value types included, gives object.
		/// </summary>
		public Type GetDescriptionObjectType(string type)
		{
			if (type != null)
			{
				Type t = typeof(Description).Assembly.GetType(typeof(Description).Namespace + "." + type + "Description");
				if (t != null && typeof(Description).IsAssignableFrom(t))
				{
					return t;
				}
			}
			return typeof(object);
		}

		#endregion //Registry

		#region Property setting

		/// <summary>
		/// Upper cases the first letter of a name.
		/// </summary>
		public static string ToPascal(string key)
		{
			if (string.IsNullOrEmpty(key))
			{
				return key;
			}
			return key.Substring(0, 1).ToUpperInvariant() + key.Substring(1);
		}

		/// <summary>
		/// Sets a property of a description from a deserialized value (key in json or property case), converting the
		/// value to the property's type. Keys that name no writable property are ignored.
		/// </summary>
		public void SetDescriptionProperty(Description description, string key, object value)
		{
			PropertyInfo info = description.GetType().GetProperty(ToPascal(key));
			if (info == null || !info.CanWrite)
			{
				return;
			}
			info.SetValue(description, CoerceValue(value, info.PropertyType), null);
		}

		private static object CoerceValue(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
			{
				return value;
			}

			if (value is JsonDictionaryObject)
			{
				// a native value such as a RectDescription, written as an object of its properties
				JsonDictionaryObject obj = (JsonDictionaryObject)value;
				object native = Activator.CreateInstance(type);
				foreach (string key in obj.GetKeys())
				{
					PropertyInfo info = type.GetProperty(ToPascal(key));
					JsonDictionaryValue item = obj[key] as JsonDictionaryValue;
					if (info != null && info.CanWrite && item != null)
					{
						info.SetValue(native, CoerceValue((object)item.Value, info.PropertyType), null);
					}
				}
				return native;
			}

			if (type.IsArray && value is Array)
			{
				Array source = (Array)value;
				Array target = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					target.SetValue(CoerceValue(source.GetValue(i), type.GetElementType()), i);
				}
				return target;
			}

			Type underlying = Nullable.GetUnderlyingType(type) ?? type;
			if (underlying == typeof(DateTime) && value is string)
			{
				return DateTime.Parse((string)value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			}
			return Convert.ChangeType(value, underlying, CultureInfo.InvariantCulture);
		}

		#endregion //Property setting
	}
}
