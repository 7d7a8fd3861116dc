// Stand-in for MiniJSON (the game's customised copy): JSON text to and from plain objects.
// Deserialize_custom gives Dictionary<string, object> for objects, List<object> for arrays, long
// for whole numbers, double for the rest, string, bool and null; it gives null for empty or
// malformed text. Serialize writes dictionaries, lists, strings, bools, numbers and null; anything
// else (enums and the like) as its ToString() text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize_custom(string json)
		{
			if (string.IsNullOrEmpty(json))
			{
				return null;
			}
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					return to_object(doc.RootElement);
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object to_object(JsonElement e)
		{
			switch (e.ValueKind)
			{
			case JsonValueKind.Object:
				Dictionary<string, object> dic = new Dictionary<string, object>();
				foreach (JsonProperty p in e.EnumerateObject())
				{
					dic[p.Name] = to_object(p.Value);
				}
				return dic;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in e.EnumerateArray())
				{
					list.Add(to_object(item));
				}
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long l;
				if (-1 == e.GetRawText().IndexOfAny(new char[] { '.', 'e', 'E' }) && e.TryGetInt64(out l))
				{
					return l;
				}
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			StringBuilder sb = new StringBuilder();
			write(sb, obj);
			return sb.ToString();
		}

		static void write(StringBuilder sb, object value)
		{
			if (null == value)
			{
				sb.Append("null");
			}
			else if (value is string || value is char)
			{
				write_string(sb, value.ToString());
			}
			else if (value is bool)
			{
				sb.Append((bool)value ? "true" : "false");
			}
			else if (value is IDictionary)
			{
				IDictionary dic = (IDictionary)value;
				sb.Append('{');
				bool first = true;
				foreach (DictionaryEntry entry in dic)
				{
					if (!first)
					{
						sb.Append(',');
					}
					write_string(sb, entry.Key.ToString());
					sb.Append(':');
					write(sb, entry.Value);
					first = false;
				}
				sb.Append('}');
			}
			else if (value is IList)
			{
				sb.Append('[');
				bool first = true;
				foreach (object item in (IList)value)
				{
					if (!first)
					{
						sb.Append(',');
					}
					write(sb, item);
					first = false;
				}
				sb.Append(']');
			}
			else if (value is float || value is double)
			{
				sb.Append(((IFormattable)value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value is int || value is uint || value is long || value is ulong
				|| value is short || value is ushort || value is byte || value is sbyte || value is decimal)
			{
				sb.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
			}
			else
			{
				write_string(sb, value.ToString());
			}
		}

		static void write_string(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
				case '"': sb.Append("\\\""); break;
				case '\\': sb.Append("\\\\"); break;
				case '\b': sb.Append("\\b"); break;
				case '\f': sb.Append("\\f"); break;
				case '\n': sb.Append("\\n"); break;
				case '\r': sb.Append("\\r"); break;
				case '\t': sb.Append("\\t"); break;
				default:
					if (c < ' ')
					{
						sb.Append("\\u").Append(((int)c).ToString("x4"));
					}
					else
					{
						sb.Append(c);
					}
					break;
				}
			}
			sb.Append('"');
		}
	}
}
