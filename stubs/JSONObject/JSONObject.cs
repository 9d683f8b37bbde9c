// Stand-in for the third-party JSON asset (JSONObject) that src/ calls; parsing is done by System.Text.Json.
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
    readonly JsonNode node;

    JSONObject(JsonNode node) { this.node = node; }

    public JSONObject(string text)
    {
        var reader = new Utf8JsonReader(Encoding.UTF8.GetBytes(text ?? ""));
        try { node = JsonNode.Parse(ref reader); } catch (JsonException) { }
    }

    static JSONObject Wrap(JsonNode n) => n == null ? null : new JSONObject(n);

    public JSONObject this[string name] => Wrap(node is JsonObject o ? o[name] : null);
    public JSONObject this[int i] => Wrap(node is JsonArray a ? a[i] : null);

    public string str => node is JsonValue v && v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : node?.ToJsonString();
    public float f => float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out float x) ? x : 0;
    public int Count => node is JsonArray a ? a.Count : node is JsonObject o ? o.Count : 0;
    public bool IsObject => node is JsonObject;
    public bool HasField(string name) => node is JsonObject o && o.ContainsKey(name);
    public override string ToString() => node?.ToJsonString() ?? "null";
}
