/*
 * Keeps string values under string names in a Hashtable and converts them to and from a flat text
 * form. In that form each name and each value is written as its hex length, a dot, the text, and a
 * dot. Indexed helpers map arrays to names made of a prefix plus a position.
 */
using System;
using System.Collections;
using System.Globalization;


namespace JalvaTec.DCS.BaseServices
{
	public class DCSParameterCollection
	{
		private const char FINALIZADOR = '.';
		private Hashtable _items;

		public DCSParameterCollection()
		{
			_items = new Hashtable();
		}

		public void Add(string name, object _value)
		{
			// Values are stored as their ToString text, so a null value throws, and Get later
			// hands back strings.
			_items[name] = _value.ToString();
		}

		public void Add(ref DCSParameterCollection anotherCollection)
		{
			if (anotherCollection == null || anotherCollection == this)
			{
				return;
			}
			IDictionaryEnumerator en = anotherCollection._items.GetEnumerator();
			while (en.MoveNext())
			{
				_items[en.Key] = en.Value;
			}
		}

		public void Remove(string name)
		{
			_items.Remove(name);
		}

		public bool Get(string name, ref object _value)
		{
			_value = _items[name];
			if (_value != null)
			{
				return true;
			}
			return false;
		}

		public bool CompareValue(string name, object _value)
		{
			object current = _items[name];
			if (current != null && current.ToString() == _value.ToString())
			{
				return true;
			}
			return false;
		}

		public void Clear()
		{
			_items.Clear();
		}

		public int Count()
		{
			return _items.Count;
		}

		/// <summary>
		/// Example: name "p0" with value "abc" becomes "2.p0.3.abc.", and a 10-character value gets
		/// length "A". Pairs come out in Hashtable enumeration order, not insertion order.
		/// </summary>
		public void Serialize(ref string outString)
		{
			IDictionaryEnumerator en = _items.GetEnumerator();
			outString = "";
			while (en.MoveNext())
			{
				outString = outString + en.Key.ToString().Length.ToString("X");
				outString = outString + FINALIZADOR;
				outString = outString + en.Key.ToString();
				outString = outString + FINALIZADOR;
				outString = outString + en.Value.ToString().Length.ToString("X");
				outString = outString + FINALIZADOR;
				outString = outString + en.Value.ToString();
				outString = outString + FINALIZADOR;
			}
		}

		private string GetNextName(ref string s, ref int position)
		{
			// Reads the hex length up to the next dot, then takes exactly that many characters, so
			// names and values may contain dots. The position ends just past the trailing dot.
			string lengthText = s.Substring(position, s.IndexOf(FINALIZADOR, position) - position);
			int length = int.Parse(lengthText, NumberStyles.AllowHexSpecifier);
			position = position + (lengthText.Length + 1);
			string name = s.Substring(position, length);
			position = position + (length + 1);
			return name;
		}

		public void DeSerialize(ref string inString)
		{
			int position = 0;
			_items.Clear();
			while (position < inString.Length)
			{
				string name = GetNextName(ref inString, ref position);
				string value = GetNextName(ref inString, ref position);
				// Hashtable.Add throws ArgumentException if the same name appears twice in the
				// input.
				_items.Add(name, value);
			}
		}

		public string[] ValuesToArray(string prefix)
		{
			// Reads prefix0, prefix1, … until the first missing index. The array is sized to the
			// whole collection, so slots past that point stay null.
			string[] values = new string[_items.Count];
			int index = 0;
			string current = (string)_items[prefix + index.ToString()];
			while (current != null)
			{
				values[index] = current;
				index++;
				current = (string)_items[prefix + index.ToString()];
			}
			return values;
		}

		public void ArrayToValues(string[] values, string prefix)
		{
			_items.Clear();
			for (int t = 0; t < values.Length; t++)
			{
				if (values[t] != null)
				{
					_items.Add(prefix + t.ToString(), values[t]);
				}
			}
		}

		public void ArrayToValues(string[][] values, string prefix)
		{
			_items.Clear();
			for (int t = 0; t < values.Length; t++)
			{
				if (values[t] != null)
				{
					_items.Add(prefix + t.ToString(), values[t][0]);
				}
			}
		}
	}
}
