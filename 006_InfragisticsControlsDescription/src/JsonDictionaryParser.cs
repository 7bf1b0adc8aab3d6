/*
 * Parses one json text with a recursive descent over a shared cursor: Parse resets the text and
 * cursor, reads one item, and rejects anything but whitespace after it. ParseItem picks the kind
 * of item from its first character and calls ParseObject, ParseArray, ParseString, ParseNumber or
 * ParseWord, and the first two call ParseItem again for each member. Every helper leaves the
 * cursor just past what it consumed. Any error is a FormatException carrying the cursor position
 * at which it was raised.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Infragistics.Controls.Description
{
	/// <summary>
	/// Parses json into <see cref="JsonDictionaryItem"/> nodes. It is lenient: a comma may trail the last member or
	/// element, and keys may be unquoted (e.g. <c>refs:</c>).
	/// </summary>
	[DontObfuscate]
	public class JsonDictionaryParser
	{
		#region Members

		private string _text;
		/// <summary>
		/// Index of the next unread character; each Parse call overwrites it and the text.
		/// </summary>
		private int _pos;

		#endregion //Members

		#region Methods

		public JsonDictionaryItem Parse(string json)
		{
			_text = json;
			_pos = 0;

			JsonDictionaryItem item = ParseItem();
			SkipWhiteSpace();
			// For example, "1 2" parses 1, skips the space and throws with position 2.
			if (_pos < _text.Length)
			{
				throw Error("unexpected text after the json value");
			}
			return item;
		}

		private JsonDictionaryItem ParseItem()
		{
			SkipWhiteSpace();
			if (_pos >= _text.Length)
			{
				throw Error("unexpected end of the json");
			}

			char c = _text[_pos];
			switch (c)
			{
				case '{':
					return ParseObject();
				case '[':
					return ParseArray();
				case '"':
					return new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = ParseString() };
			}

			// A number must start with '-' or a digit; "+1" or ".5" falls through to ParseWord and
			// throws "unexpected character".
			if (c == '-' || char.IsDigit(c))
			{
				return ParseNumber();
			}

			string word = ParseWord();
			switch (word)
			{
				case "true":
					return new JsonDictionaryValue() { Type = JsonDictionaryValueType.BooleanValue, Value = true };
				case "false":
					return new JsonDictionaryValue() { Type = JsonDictionaryValueType.BooleanValue, Value = false };
				case "null":
					return new JsonDictionaryValue() { Type = JsonDictionaryValueType.NullValue, Value = null };
			}
			throw Error("unexpected value '" + word + "'");
		}

		private JsonDictionaryObject ParseObject()
		{
			JsonDictionaryObject obj = new JsonDictionaryObject();
			_pos++;
			while (true)
			{
				SkipWhiteSpace();
				if (_pos < _text.Length && _text[_pos] == '}')
				{
					_pos++;
					return obj;
				}

				string key = _pos < _text.Length && _text[_pos] == '"' ? ParseString() : ParseWord();
				SkipWhiteSpace();
				Expect(':');
				// A repeated key replaces the earlier value but keeps its first place in the key
				// order.
				obj[key] = ParseItem();

				SkipWhiteSpace();
				// After a comma the loop returns to its top, where '}' is accepted, which is how a
				// trailing comma is allowed; "{,}" still fails because ParseWord finds no key.
				if (_pos < _text.Length && _text[_pos] == ',')
				{
					_pos++;
				}
				else if (_pos >= _text.Length || _text[_pos] != '}')
				{
					throw Error("expected ',' or '}'");
				}
			}
		}

		private JsonDictionaryArray ParseArray()
		{
			List<JsonDictionaryItem> items = new List<JsonDictionaryItem>();
			_pos++;
			while (true)
			{
				SkipWhiteSpace();
				if (_pos < _text.Length && _text[_pos] == ']')
				{
					_pos++;
					return new JsonDictionaryArray() { Items = items.ToArray() };
				}

				items.Add(ParseItem());

				SkipWhiteSpace();
				if (_pos < _text.Length && _text[_pos] == ',')
				{
					_pos++;
				}
				else if (_pos >= _text.Length || _text[_pos] != ']')
				{
					throw Error("expected ',' or ']'");
				}
			}
		}

		private string ParseString()
		{
			StringBuilder sb = new StringBuilder();
			_pos++;
			// If the closing quote never comes the loop stops at the end of the text and Expect
			// throws.
			while (_pos < _text.Length && _text[_pos] != '"')
			{
				char c = _text[_pos++];
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				if (_pos >= _text.Length)
				{
					break;
				}
				char e = _text[_pos++];
				switch (e)
				{
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u':
						// Exactly four hex digits must follow; non-hex digits make int.Parse throw
						// its own FormatException, without a position.
						if (_pos + 4 > _text.Length)
						{
							throw Error("bad unicode escape");
						}
						sb.Append((char)int.Parse(_text.Substring(_pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
						_pos += 4;
						break;
					// This covers \" \\ and \/, and also turns any unknown escape such as \q into
					// the character itself.
					default: sb.Append(e); break;
				}
			}
			Expect('"');
			return sb.ToString();
		}

		private JsonDictionaryValue ParseNumber()
		{
			int start = _pos;
			// The scan is greedy over number characters, so "1-2" is taken whole and fails to
			// parse, while "12abc" yields 12 and the caller then fails on 'a'.
			while (_pos < _text.Length && "+-.eE0123456789".IndexOf(_text[_pos]) >= 0)
			{
				_pos++;
			}
			double value;
			if (!double.TryParse(_text.Substring(start, _pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				// The cursor is moved back so the error reports where the number began.
				_pos = start;
				throw Error("bad number");
			}
			return new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = value };
		}

		private string ParseWord()
		{
			int start = _pos;
			while (_pos < _text.Length && (char.IsLetterOrDigit(_text[_pos]) || _text[_pos] == '_' || _text[_pos] == '$'))
			{
				_pos++;
			}
			if (_pos == start)
			{
				throw Error("unexpected character");
			}
			return _text.Substring(start, _pos - start);
		}

		private void Expect(char c)
		{
			if (_pos >= _text.Length || _text[_pos] != c)
			{
				throw Error("expected '" + c + "'");
			}
			_pos++;
		}

		private void SkipWhiteSpace()
		{
			while (_pos < _text.Length && char.IsWhiteSpace(_text[_pos]))
			{
				_pos++;
			}
		}

		private FormatException Error(string message)
		{
			return new FormatException(message + " at position " + _pos);
		}

		#endregion //Methods
	}
}
