// Replacement for Boomlagoon JSON: reads parsed JSON, handing on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Boomlagoon.JSON {
    public class JSONObject {
        readonly JsonElement e;
        internal JSONObject(JsonElement e) { this.e = e; }

        public static JSONObject Parse(string text) {
            try {
                using (var d = JsonDocument.Parse(text))
                    return d.RootElement.ValueKind == JsonValueKind.Object ? new JSONObject(d.RootElement.Clone()) : null;
            }
            catch (Exception) { return null; }
        }
        JsonElement Get(string key, JsonValueKind kind) {
            return e.TryGetProperty(key, out var v) && v.ValueKind == kind ? v : default(JsonElement);
        }
        public string GetString(string key) { var v = Get(key, JsonValueKind.String); return v.ValueKind == JsonValueKind.String ? v.GetString() : null; }
        public double GetNumber(string key) { var v = Get(key, JsonValueKind.Number); return v.ValueKind == JsonValueKind.Number ? v.GetDouble() : 0; }
        public JSONArray GetArray(string key) { var v = Get(key, JsonValueKind.Array); return v.ValueKind == JsonValueKind.Array ? new JSONArray(v) : null; }
    }

    public class JSONArray : List<JSONValue> {
        internal JSONArray(JsonElement a) { foreach (var x in a.EnumerateArray()) Add(new JSONValue(x)); }
        public int Length { get { return Count; } }
    }

    public class JSONValue {
        readonly JsonElement e;
        internal JSONValue(JsonElement e) { this.e = e; }
        public JSONObject Obj { get { return e.ValueKind == JsonValueKind.Object ? new JSONObject(e) : null; } }
    }
}
