// Stands in for MiniJSON: Json.Deserialize gives Dictionary<string,object>/List<object>/string/long/double/bool/null; parsing by System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        static readonly JsonDocumentOptions Options = new JsonDocumentOptions
        {
            AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip,
        };

        // Like MiniJSON, null or unparsable text gives null instead of an exception.
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                // Nesting deeper than 64 levels, the JsonDocumentOptions default, fails to parse
                // and so gives null, whereas MiniJSON's recursive parser has no such limit.
                using (var doc = JsonDocument.Parse(json, Options)) return Convert(doc.RootElement);
            }
            catch (JsonException) { return null; }
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (var p in e.EnumerateObject()) dict[p.Name] = Convert(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var item in e.EnumerateArray()) list.Add(Convert(item));
                    return list;
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Number:
                    // MiniJSON: a number without a fraction or exponent is a long, any other a double.
                    string raw = e.GetRawText();
                    long l;
                    if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
                    return e.GetDouble();
                default: return null;
            }
        }
    }
}
