using System.Collections.Generic;

namespace Infragistics.Controls.Description
{
	/// <summary>
	/// A node of a parsed json text: an object, an array or a value.
	/// </summary>
	[DontObfuscate]
	public abstract class JsonDictionaryItem
	{
	}

	/// <summary>
	/// A json object: its keys in the order they were written, each with its item.
	/// </summary>
	[DontObfuscate]
	public class JsonDictionaryObject : JsonDictionaryItem
	{
		private List<string> _keys = new List<string>();
		private Dictionary<string, JsonDictionaryItem> _items = new Dictionary<string, JsonDictionaryItem>();

		public JsonDictionaryItem this[string key]
		{
			get
			{
				return _items[key];
			}
			set
			{
				if (!_items.ContainsKey(key))
				{
					_keys.Add(key);
				}
				_items[key] = value;
			}
		}

		public bool ContainsKey(string key)
		{
			return _items.ContainsKey(key);
		}

		public string[] GetKeys()
		{
			return _keys.ToArray();
		}
	}

	/// <summary>
	/// A json array.
	/// </summary>
	[DontObfuscate]
	public class JsonDictionaryArray : JsonDictionaryItem
	{
		public JsonDictionaryItem[] Items { get; set; }
	}

	/// <summary>
	/// A json string, number (held as a double), boolean or null.
	/// </summary>
	[DontObfuscate]
	public class JsonDictionaryValue : JsonDictionaryItem
	{
		/// <summary>
		/// Gets or sets the value. It is dynamic so that a number converts to whichever numeric type the reader casts it to.
		/// </summary>
		public dynamic Value { get; set; }

		public JsonDictionaryValueType Type { get; set; }
	}

	/// <summary>
	/// The kinds of json value.
	/// </summary>
	[DontObfuscate]
	public enum JsonDictionaryValueType
	{
		StringValue,
		NumberValue,
		BooleanValue,
		NullValue
	}
}
