// Stand-in for SimpleJSON (JSONNode): a JSON node handing on to System.Text.Json. A missing key or index
// gives an empty node whose Value is "".
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		JsonNode node;

		JSONNode(JsonNode node) { this.node = node; }

		public static JSONNode Parse(string json) { return new JSONNode(JsonNode.Parse(json)); }

		public JSONNode this[string key]
		{
			get { return new JSONNode(node is JsonObject obj && obj.TryGetPropertyValue(key, out var child) ? child : null); }
		}

		public JSONNode this[int index]
		{
			get { return new JSONNode(node is JsonArray arr && index >= 0 && index < arr.Count ? arr[index] : null); }
		}

		public int Count
		{
			get { return node is JsonArray arr ? arr.Count : node is JsonObject obj ? obj.Count : 0; }
		}

		public string Value
		{
			get {
				if (node == null) return "";
				if (node is JsonValue v && v.TryGetValue(out string s)) return s;
				return node.ToJsonString();
			}
		}

		public override string ToString() { return node == null ? "" : node.ToJsonString(); }

		public static implicit operator string(JSONNode n) { return n == null ? null : n.Value; }
	}
}
