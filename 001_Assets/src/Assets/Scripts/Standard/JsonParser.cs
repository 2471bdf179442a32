using System;
using System.Collections;
using System.Globalization;
using System.Text;

// JSON to and from Hashtable (objects), ArrayList (arrays), string, double, bool and null.
// jsonDecode returns null when the text is not valid JSON.
public static class JsonParser
{
	public static object jsonDecode(string json)
	{
		if (json == null)
			return null;
		int index = 0;
		bool success = true;
		object value = ParseValue(json, ref index, ref success);
		SkipWhitespace(json, ref index);
		if (!success || index != json.Length)
			return null;
		return value;
	}

	public static string jsonEncode(object json)
	{
		StringBuilder builder = new StringBuilder();
		return SerializeValue(json, builder) ? builder.ToString() : null;
	}

	#region Decoding

	private static void SkipWhitespace(string json, ref int index)
	{
		while (index < json.Length && char.IsWhiteSpace(json[index]))
			index++;
	}

	private static object ParseValue(string json, ref int index, ref bool success)
	{
		SkipWhitespace(json, ref index);
		if (index >= json.Length)
		{
			success = false;
			return null;
		}
		char c = json[index];
		if (c == '{')
			return ParseObject(json, ref index, ref success);
		if (c == '[')
			return ParseArray(json, ref index, ref success);
		if (c == '"')
			return ParseString(json, ref index, ref success);
		if (c == '-' || char.IsDigit(c))
			return ParseNumber(json, ref index, ref success);
		if (string.CompareOrdinal(json, index, "true", 0, 4) == 0)
		{
			index += 4;
			return true;
		}
		if (string.CompareOrdinal(json, index, "false", 0, 5) == 0)
		{
			index += 5;
			return false;
		}
		if (string.CompareOrdinal(json, index, "null", 0, 4) == 0)
		{
			index += 4;
			return null;
		}
		success = false;
		return null;
	}

	private static Hashtable ParseObject(string json, ref int index, ref bool success)
	{
		Hashtable table = new Hashtable();
		index++; // {
		SkipWhitespace(json, ref index);
		if (index < json.Length && json[index] == '}')
		{
			index++;
			return table;
		}
		while (success)
		{
			SkipWhitespace(json, ref index);
			if (index >= json.Length || json[index] != '"')
				break;
			string name = ParseString(json, ref index, ref success);
			SkipWhitespace(json, ref index);
			if (!success || index >= json.Length || json[index] != ':')
				break;
			index++;
			object value = ParseValue(json, ref index, ref success);
			if (!success)
				break;
			table[name] = value;
			SkipWhitespace(json, ref index);
			if (index < json.Length && json[index] == ',')
			{
				index++;
				continue;
			}
			if (index < json.Length && json[index] == '}')
			{
				index++;
				return table;
			}
			break;
		}
		success = false;
		return null;
	}

	private static ArrayList ParseArray(string json, ref int index, ref bool success)
	{
		ArrayList array = new ArrayList();
		index++; // [
		SkipWhitespace(json, ref index);
		if (index < json.Length && json[index] == ']')
		{
			index++;
			return array;
		}
		while (success)
		{
			object value = ParseValue(json, ref index, ref success);
			if (!success)
				break;
			array.Add(value);
			SkipWhitespace(json, ref index);
			if (index < json.Length && json[index] == ',')
			{
				index++;
				continue;
			}
			if (index < json.Length && json[index] == ']')
			{
				index++;
				return array;
			}
			break;
		}
		success = false;
		return null;
	}

	private static string ParseString(string json, ref int index, ref bool success)
	{
		StringBuilder builder = new StringBuilder();
		index++; // "
		while (index < json.Length)
		{
			char c = json[index++];
			if (c == '"')
				return builder.ToString();
			if (c != '\\')
			{
				builder.Append(c);
				continue;
			}
			if (index >= json.Length)
				break;
			c = json[index++];
			switch (c)
			{
				case 'b': builder.Append('\b'); break;
				case 'f': builder.Append('\f'); break;
				case 'n': builder.Append('\n'); break;
				case 'r': builder.Append('\r'); break;
				case 't': builder.Append('\t'); break;
				case 'u':
					if (index + 4 > json.Length)
					{
						success = false;
						return null;
					}
					builder.Append((char)int.Parse(json.Substring(index, 4), NumberStyles.HexNumber));
					index += 4;
					break;
				default: builder.Append(c); break;
			}
		}
		success = false;
		return null;
	}

	private static object ParseNumber(string json, ref int index, ref bool success)
	{
		int start = index;
		while (index < json.Length && "0123456789+-.eE".IndexOf(json[index]) >= 0)
			index++;
		double number;
		success = double.TryParse(json.Substring(start, index - start), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		return number;
	}

	#endregion

	#region Encoding

	private static bool SerializeValue(object value, StringBuilder builder)
	{
		if (value == null)
		{
			builder.Append("null");
		}
		else if (value is string)
		{
			SerializeString((string)value, builder);
		}
		else if (value is bool)
		{
			builder.Append((bool)value ? "true" : "false");
		}
		else if (value is IDictionary)
		{
			IDictionary table = (IDictionary)value;
			builder.Append('{');
			bool first = true;
			foreach (DictionaryEntry entry in table)
			{
				if (!first)
					builder.Append(',');
				SerializeString(entry.Key.ToString(), builder);
				builder.Append(':');
				if (!SerializeValue(entry.Value, builder))
					return false;
				first = false;
			}
			builder.Append('}');
		}
		else if (value is IList)
		{
			builder.Append('[');
			bool first = true;
			foreach (object item in (IList)value)
			{
				if (!first)
					builder.Append(',');
				if (!SerializeValue(item, builder))
					return false;
				first = false;
			}
			builder.Append(']');
		}
		else if (value is IConvertible && value.GetType().IsPrimitive)
		{
			builder.Append(Convert.ToDouble(value).ToString("R", CultureInfo.InvariantCulture));
		}
		else
		{
			return false;
		}
		return true;
	}

	private static void SerializeString(string s, StringBuilder builder)
	{
		builder.Append('"');
		foreach (char c in s)
		{
			switch (c)
			{
				case '"': builder.Append("\\\""); break;
				case '\\': builder.Append("\\\\"); break;
				case '\b': builder.Append("\\b"); break;
				case '\f': builder.Append("\\f"); break;
				case '\n': builder.Append("\\n"); break;
				case '\r': builder.Append("\\r"); break;
				case '\t': builder.Append("\\t"); break;
				default:
					if (c < ' ')
						builder.Append("\\u" + ((int)c).ToString("x4"));
					else
						builder.Append(c);
					break;
			}
		}
		builder.Append('"');
	}

	#endregion
}
