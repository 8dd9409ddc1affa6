// Stands in for SimpleJSON's JSONNode: Parse and read-only access (key and index lookups, Count, Value, As*), parsing by System.Text.Json.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        readonly JsonElement element;
        JSONNode(JsonElement e) { element = e; }

        public static JSONNode Parse(string aJSON)
        {
            using (var doc = JsonDocument.Parse(aJSON, new JsonDocumentOptions { AllowTrailingCommas = true }))
                return new JSONNode(doc.RootElement.Clone());
        }

        // A missing key or index gives null.
        public JSONNode this[string aKey]
        {
            get
            {
                JsonElement v;
                return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out v) ? new JSONNode(v) : null;
            }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                return element.ValueKind == JsonValueKind.Array && aIndex >= 0 && aIndex < element.GetArrayLength()
                    ? new JSONNode(element[aIndex]) : null;
            }
        }

        public int Count
        {
            get
            {
                if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
                if (element.ValueKind != JsonValueKind.Object) return 0;
                int n = 0;
                foreach (var p in element.EnumerateObject()) n++;
                return n;
            }
        }

        // The text of a string, the literal of a number or bool; "" for others.
        public string Value
        {
            get
            {
                switch (element.ValueKind)
                {
                    case JsonValueKind.String: return element.GetString();
                    case JsonValueKind.Number: case JsonValueKind.True: case JsonValueKind.False: return element.GetRawText();
                    // A JSON null also gives "" here, whereas SimpleJSON's JSONNull gives "null".
                    default: return "";
                }
            }
        }

        public double AsDouble { get { double d; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0.0; } }
        public float AsFloat { get { return (float)AsDouble; } }
        public int AsInt { get { return (int)AsDouble; } }
        public bool AsBool { get { bool b; return bool.TryParse(Value, out b) ? b : !string.IsNullOrEmpty(Value); } }

        /// <summary>
        /// Gives the node's source text with its spacing, whereas SimpleJSON writes the node out
        /// again in its own compact form.
        /// </summary>
        public override string ToString() { return element.GetRawText(); }
    }
}
