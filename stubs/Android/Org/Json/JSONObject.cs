// Stand-in for Org.Json.JSONObject of Mono.Android: a JSON object parsed from its text (the ad SDK's
// options); its ToString is the compact JSON. Quote makes a JSON string literal of a text.
using System.Text.Json;

namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
        readonly string json;

        public JSONObject(string json)
        {
            using (var doc = JsonDocument.Parse(json))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new JSONException("Value " + json + " cannot be converted to JSONObject");
                this.json = JsonSerializer.Serialize(doc.RootElement);
            }
        }

        public static string Quote(string data) => data == null ? "\"\"" : JsonSerializer.Serialize(data);

        public override string ToString() => json;
    }

    public class JSONException : System.Exception
    {
        public JSONException(string message) : base(message) { }
    }
}
