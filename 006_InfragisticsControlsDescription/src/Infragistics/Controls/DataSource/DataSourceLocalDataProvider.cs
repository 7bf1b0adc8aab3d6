/*
 * Copies the items of a local enumerable into a list and serves them by index, reading a named
 * value from a dictionary item by key and from any other item by reflection. The schema is built
 * lazily from the first item alone and cached until ItemsSource is set again. Each value's type
 * maps to one schema type: a nullable type is unwrapped first, and any type without a match
 * becomes ObjectValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Infragistics.Controls.DataSource
{
	/// <summary>
	/// The types of the values of a schema property.
	/// </summary>
	[DontObfuscate]
	public enum DataSourceSchemaPropertyType
	{
		StringValue,
		IntValue,
		LongValue,
		ShortValue,
		DoubleValue,
		DecimalValue,
		SingleValue,
		ByteValue,
		BooleanValue,
		DateTimeValue,
		DateTimeOffsetValue,
		ObjectValue
	}

	/// <summary>
	/// The property names of the items of a data provider, each with the type of its values.
	/// </summary>
	[DontObfuscate]
	public class DataSourceSchema
	{
		public DataSourceSchema(string[] propertyNames, DataSourceSchemaPropertyType[] propertyTypes)
		{
			this.PropertyNames = propertyNames;
			this.PropertyTypes = propertyTypes;
		}

		public string[] PropertyNames { get; private set; }

		public DataSourceSchemaPropertyType[] PropertyTypes { get; private set; }
	}

	/// <summary>
	/// Gives index access to the items of a local collection and reads their property values, taking the schema from the
	/// first item: the keys of a dictionary item, else the public properties of the item's class.
	/// </summary>
	[DontObfuscate]
	public class DataSourceLocalDataProvider
	{
		#region Members

		private IEnumerable _itemsSource;
		private List<object> _items = new List<object>();
		private DataSourceSchema _schema;

		#endregion //Members

		#region Properties

		public IEnumerable ItemsSource
		{
			get
			{
				return _itemsSource;
			}
			set
			{
				// The items are copied once, here, so later changes to the enumerable are not seen
				// until ItemsSource is set again; clearing the schema makes the next ActualSchema
				// read rebuild it from the new first item.
				_itemsSource = value;
				_items = new List<object>();
				_schema = null;
				if (value != null)
				{
					foreach (object item in value)
					{
						_items.Add(item);
					}
				}
			}
		}

		public int ActualCount
		{
			get
			{
				return _items.Count;
			}
		}

		public DataSourceSchema ActualSchema
		{
			get
			{
				if (_schema == null)
				{
					// An empty source gives a schema with no names. Keys or properties that only
					// later items have never enter the schema.
					_schema = CreateSchema(_items.Count > 0 ? _items[0] : null);
				}
				return _schema;
			}
		}

		#endregion //Properties

		#region Methods

		public object GetItemAtIndex(int index)
		{
			// An index outside 0 to ActualCount - 1 throws from the list indexer.
			return _items[index];
		}

		public object GetItemValue(object item, string propertyName)
		{
			if (item == null)
			{
				return null;
			}
			IDictionary<string, object> dictionary = item as IDictionary<string, object>;
			if (dictionary != null)
			{
				object value;
				// A missing key leaves value at its default, so the result is null rather than an
				// exception.
				dictionary.TryGetValue(propertyName, out value);
				return value;
			}
			PropertyInfo info = item.GetType().GetProperty(propertyName);
			return info == null ? null : info.GetValue(item, null);
		}

		private static DataSourceSchema CreateSchema(object item)
		{
			List<string> names = new List<string>();
			List<DataSourceSchemaPropertyType> types = new List<DataSourceSchemaPropertyType>();
			IDictionary<string, object> dictionary = item as IDictionary<string, object>;
			if (dictionary != null)
			{
				foreach (KeyValuePair<string, object> entry in dictionary)
				{
					names.Add(entry.Key);
					// A null value gives typeof(object) and so ObjectValue, even if other items
					// hold, say, numbers under that key.
					types.Add(GetPropertyType(entry.Value == null ? typeof(object) : entry.Value.GetType()));
				}
			}
			else if (item != null)
			{
				foreach (PropertyInfo info in item.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
				{
					// Write-only properties and indexers are skipped, since they cannot be read
					// without arguments.
					if (info.CanRead && info.GetIndexParameters().Length == 0)
					{
						names.Add(info.Name);
						types.Add(GetPropertyType(info.PropertyType));
					}
				}
			}
			return new DataSourceSchema(names.ToArray(), types.ToArray());
		}

		private static DataSourceSchemaPropertyType GetPropertyType(Type type)
		{
			// For example, int? becomes int here and so maps to IntValue.
			type = Nullable.GetUnderlyingType(type) ?? type;
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.String: return DataSourceSchemaPropertyType.StringValue;
				case TypeCode.Int32: return DataSourceSchemaPropertyType.IntValue;
				case TypeCode.Int64: return DataSourceSchemaPropertyType.LongValue;
				case TypeCode.Int16: return DataSourceSchemaPropertyType.ShortValue;
				case TypeCode.Double: return DataSourceSchemaPropertyType.DoubleValue;
				case TypeCode.Decimal: return DataSourceSchemaPropertyType.DecimalValue;
				case TypeCode.Single: return DataSourceSchemaPropertyType.SingleValue;
				case TypeCode.Byte: return DataSourceSchemaPropertyType.ByteValue;
				case TypeCode.Boolean: return DataSourceSchemaPropertyType.BooleanValue;
				case TypeCode.DateTime: return DataSourceSchemaPropertyType.DateTimeValue;
			}
			// DateTimeOffset has no TypeCode of its own (it reports Object), so it needs this
			// separate check.
			if (type == typeof(DateTimeOffset))
			{
				return DataSourceSchemaPropertyType.DateTimeOffsetValue;
			}
			return DataSourceSchemaPropertyType.ObjectValue;
		}

		#endregion //Methods
	}
}
