// Stand-in for NiceJson (small JSON library, not rebuilt): JsonNode/JsonObject over System.Text.Json. A
// node casts to string only when it holds a JSON string (other kinds throw InvalidCastException).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace NiceJson
{
    public abstract class JsonNode
    {
        internal static JsonNode Wrap(System.Text.Json.Nodes.JsonNode node)
        {
            System.Text.Json.Nodes.JsonObject obj = node as System.Text.Json.Nodes.JsonObject;
            return obj != null ? new JsonObject(obj) : new JsonBasic(node);
        }

        internal abstract System.Text.Json.Nodes.JsonNode Raw { get; }

        public static explicit operator string(JsonNode node)
        {
            JsonValue v = node == null ? null : node.Raw as JsonValue;
            string s;
            if (v == null || !v.TryGetValue(out s))
            {
                throw new InvalidCastException("JSON value is not a string");
            }
            return s;
        }

        public override string ToString()
        {
            return Raw == null ? "null" : Raw.ToJsonString();
        }
    }

    /// <summary>Any node that is not an object (string, number, bool, array, null).</summary>
    public class JsonBasic : JsonNode
    {
        private readonly System.Text.Json.Nodes.JsonNode raw;

        internal JsonBasic(System.Text.Json.Nodes.JsonNode raw)
        {
            this.raw = raw;
        }

        internal override System.Text.Json.Nodes.JsonNode Raw
        {
            get { return raw; }
        }
    }

    public class JsonObject : JsonNode
    {
        private readonly System.Text.Json.Nodes.JsonObject obj;

        public JsonObject() : this(new System.Text.Json.Nodes.JsonObject())
        {
        }

        internal JsonObject(System.Text.Json.Nodes.JsonObject obj)
        {
            this.obj = obj;
        }

        internal override System.Text.Json.Nodes.JsonNode Raw
        {
            get { return obj; }
        }

        public bool ContainsKey(string key)
        {
            return obj.ContainsKey(key);
        }

        public JsonNode this[string key]
        {
            get
            {
                System.Text.Json.Nodes.JsonNode n;
                if (!obj.TryGetPropertyValue(key, out n))
                {
                    throw new KeyNotFoundException(key);
                }
                return Wrap(n);
            }
            set
            {
                obj[key] = value == null || value.Raw == null ? null : value.Raw.DeepClone();
            }
        }
    }
}
