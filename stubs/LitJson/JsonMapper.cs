// Stand-in for LitJson's JsonMapper: ToObject(string) parses JSON text (by System.Text.Json) into a JsonData tree.
using System.Collections.Generic;
using System.Text.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            // System.Text.Json rejects comments and single-quoted strings, which LitJson's reader
            // accepts by default, and bad input throws System.Text.Json.JsonException rather than
            // LitJson.JsonException.
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return Convert(doc.RootElement);
            }
        }

        private static JsonData Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var members = new Dictionary<string, JsonData>();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        members[p.Name] = Convert(p.Value);
                    }
                    return JsonData.NewObject(members);
                case JsonValueKind.Array:
                    var elements = new List<JsonData>();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        elements.Add(Convert(item));
                    }
                    return JsonData.NewArray(elements);
                case JsonValueKind.String:
                    return JsonData.NewString(e.GetString());
                case JsonValueKind.Number:
                    long n;
                    if (e.TryGetInt64(out n))
                    {
                        return JsonData.NewInteger(n);
                    }
                    return JsonData.NewDouble(e.GetDouble());
                case JsonValueKind.True:
                    return JsonData.NewBoolean(true);
                case JsonValueKind.False:
                    return JsonData.NewBoolean(false);
                default:
                    return JsonData.NewNull();
            }
        }
    }
}
