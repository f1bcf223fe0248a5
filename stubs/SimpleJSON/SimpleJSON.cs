// Stand-in for the SimpleJSON library (not its code): JSON.Parse and JSONNode with the members the
// game's scripts call. Parsing is handed on to System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
				return new JSONNode(doc.RootElement.Clone());
		}
	}

	/// <summary>A value, or a missing one: indexing a missing key gives a node that converts to null.</summary>
	public class JSONNode
	{
		readonly JsonElement? element;
		internal JSONNode(JsonElement? element) { this.element = element; }

		public JSONNode this[string key]
		{
			get
			{
				return element?.ValueKind == JsonValueKind.Object && element.Value.TryGetProperty(key, out JsonElement child)
					? new JSONNode(child) : new JSONNode(null);
			}
		}

		public JSONNode this[int index]
		{
			get
			{
				return element?.ValueKind == JsonValueKind.Array && index >= 0 && index < element.Value.GetArrayLength()
					? new JSONNode(element.Value[index]) : new JSONNode(null);
			}
		}

		public int Count
		{
			get
			{
				switch (element?.ValueKind)
				{
					case JsonValueKind.Array: return element.Value.GetArrayLength();
					case JsonValueKind.Object: int n = 0; foreach (var _ in element.Value.EnumerateObject()) n++; return n;
					default: return 0;
				}
			}
		}

		/// <summary>A string gives its text, a number or literal its JSON text, a missing value null.</summary>
		public static implicit operator string(JSONNode node)
		{
			if (node?.element == null) return null;
			JsonElement e = node.element.Value;
			return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
		}

		public override string ToString() { return this; }
	}
}
