// Stand-in for the SimpleJSON library: the members the game calls, handing on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text) { return new JSONNode(JsonDocument.Parse(text).RootElement); }
	}

	public class JSONNode
	{
		JsonElement element;
		internal JSONNode(JsonElement element) { this.element = element; }

		/// <summary>
		/// A missing key gives an empty node, whose Value is "".
		/// </summary>
		public JSONNode this[string key]
		{
			get
			{
				JsonElement value;
				return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out value) ? new JSONNode(value) : new JSONNode(default(JsonElement));
			}
		}

		public string Value
		{
			get
			{
				switch(element.ValueKind)
				{
					case JsonValueKind.String: return element.GetString();
					case JsonValueKind.Undefined:
					case JsonValueKind.Null: return "";
					default: return element.GetRawText();
				}
			}
		}

		public IEnumerable<string> Keys
		{
			get
			{
				if(element.ValueKind == JsonValueKind.Object)
					foreach(JsonProperty p in element.EnumerateObject()) yield return p.Name;
			}
		}
	}
}
