// Stand-in for System.Json, which NuGet does not serve here: only the members that
// LinkPreviewViewModel calls. The parsing is handed on to System.Text.Json.
using System.Text.Json.Nodes;
using Nodes = System.Text.Json.Nodes;

namespace System.Json
{
    public class JsonValue
    {
        readonly JsonNode node;

        internal JsonValue(JsonNode node)
        {
            this.node = node;
        }

        static JsonValue From(JsonNode node)
        {
            if (node is Nodes.JsonObject)
            {
                return new JsonObject(node);
            }
            if (node is Nodes.JsonArray)
            {
                return new JsonArray(node);
            }
            return node == null ? null : new JsonValue(node);
        }

        static public JsonValue Parse(string jsonString)
        {
            return From(JsonNode.Parse(jsonString));
        }

        public int Count
        {
            get
            {
                if (node is Nodes.JsonObject jsonObject)
                {
                    return jsonObject.Count;
                }
                if (node is Nodes.JsonArray jsonArray)
                {
                    return jsonArray.Count;
                }
                throw new InvalidOperationException("A primitive JSON value has no count.");
            }
        }

        public bool ContainsKey(string key)
        {
            return node is Nodes.JsonObject jsonObject && jsonObject.ContainsKey(key);
        }

        public JsonValue this[string key]
        {
            // A key the object lacks gives null in this stub, unlike System.Json, whose JsonObject
            // indexer throws KeyNotFoundException.
            get { return From(node.AsObject()[key]); }
        }

        static public explicit operator string(JsonValue value)
        {
            return value == null ? null : value.node.GetValue<string>();
        }
    }

    public class JsonObject : JsonValue
    {
        public JsonObject() : base(new Nodes.JsonObject())
        {
        }

        internal JsonObject(JsonNode node) : base(node)
        {
        }
    }

    public class JsonArray : JsonValue
    {
        public JsonArray() : base(new Nodes.JsonArray())
        {
        }

        internal JsonArray(JsonNode node) : base(node)
        {
        }
    }
}
