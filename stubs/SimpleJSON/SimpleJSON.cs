// Stands in for the SimpleJSON library (JSON.Parse and JSONNode): only what the game calls.
// System.Text.Json does the parsing.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		private readonly JsonElement element;

		public JSONNode(JsonElement e)
		{
			element = e;
		}

		public bool HasKey(string aKey)
		{
			JsonElement e;
			return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out e);
		}

		// the member of an object; null when there is none
		public JSONNode this[string aKey]
		{
			get
			{
				JsonElement e;
				if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out e))
					return new JSONNode(e);
				return null;
			}
		}

		// a string's text; the JSON text of anything else
		public string Value
		{
			get { return element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText(); }
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			JsonDocumentOptions o = new JsonDocumentOptions() { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
			using (JsonDocument doc = JsonDocument.Parse(aJSON.TrimStart('\uFEFF'), o))
				return new JSONNode(doc.RootElement.Clone());
		}
	}
}
