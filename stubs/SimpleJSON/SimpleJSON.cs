// Stand-in for SimpleJSON (JSONNode, JSONObject, JSONArray, JSON.Parse), over System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string json) => JSONNode.Wrap(JsonNode.Parse(json));
    }

    // a missing key or a JSON null reads as a node equal to null, with Value "" and AsInt 0
    public class JSONNode
    {
        internal readonly JsonNode node;

        internal JSONNode(JsonNode node) { this.node = node; }

        internal static JSONNode Wrap(JsonNode n) =>
            n is JsonObject o ? new JSONObject(o) : n is JsonArray a ? new JSONArray(a) : new JSONNode(n);

        // a node already inside another tree is copied in, as System.Text.Json allows one parent
        internal static JsonNode Take(JSONNode n) => n?.node?.Parent == null ? n?.node : n.node.DeepClone();

        public JSONNode this[string key]
        {
            get => Wrap(node is JsonObject o && o.TryGetPropertyValue(key, out JsonNode v) ? v : null);
            set { if (node is JsonObject o) o[key] = Take(value); }
        }

        public string Value => node is JsonValue v ? (v.TryGetValue(out string s) ? s : v.ToJsonString()) : "";
        private double AsDouble => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
        public int AsInt => (int)AsDouble;
        public float AsFloat => (float)AsDouble;
        /// <summary>
        /// A node that is not an array gives a new empty array here, where SimpleJSON's AsArray
        /// gives null.
        /// </summary>
        public JSONArray AsArray => this as JSONArray ?? new JSONArray();

        public override string ToString() => node?.ToJsonString() ?? "null";

        public static implicit operator JSONNode(string s) => new JSONNode(JsonValue.Create(s));
        public static implicit operator JSONNode(int i) => new JSONNode(JsonValue.Create(i));
        public static implicit operator JSONNode(float f) => new JSONNode(JsonValue.Create(f));
        public static implicit operator float(JSONNode n) => n == null ? 0 : n.AsFloat;

        public static bool operator ==(JSONNode a, object b)
        {
            bool aNull = a is null || a.node == null;
            bool bNull = b is null || b is JSONNode c && c.node == null;
            return aNull || bNull ? aNull && bNull : b is JSONNode d && d.node == a.node;
        }

        public static bool operator !=(JSONNode a, object b) => !(a == b);
        public override bool Equals(object obj) => this == obj;
        public override int GetHashCode() => node?.GetHashCode() ?? 0;
    }

    public class JSONObject : JSONNode
    {
        public JSONObject() : base(new JsonObject()) { }
        internal JSONObject(JsonObject o) : base(o) { }

        public void Add(string key, JSONNode item) => this[key] = item;
    }

    public class JSONArray : JSONNode
    {
        public JSONArray() : base(new JsonArray()) { }
        internal JSONArray(JsonArray a) : base(a) { }

        private JsonArray Items => (JsonArray)node;
        public int Count => Items.Count;
        public JSONNode this[int index] => Wrap(index >= 0 && index < Count ? Items[index] : null);

        public void Add(JSONNode item) => Items.Add(Take(item));

        public IEnumerator<JSONNode> GetEnumerator()
        {
            foreach (JsonNode n in Items) yield return Wrap(n);
        }
    }
}
