// Stand-in of Prime31's JSON helpers (namespace Prime31): reads a JSON object into a dictionary, over the framework's JSON reader.
using System.Collections.Generic;
using System.Text.Json;

namespace Prime31
{
	public static class JsonExtensions
	{
		// Objects become Dictionary<string, object>, arrays List<object>, numbers double; null when the text is no JSON object.
		public static Dictionary<string, object> dictionaryFromJson(this string json)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
					return Convert(doc.RootElement) as Dictionary<string, object>;
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Convert(p.Value);
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
					return list;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
