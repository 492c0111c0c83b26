// Stand-in for MiniJSON (namespace MiniJSON): Json.Deserialize/Serialize over System.Text.Json, giving
// Dictionary<string,object>, List<object>, long, double, string, bool and null as MiniJSON does (null for text that
// does not parse). Not MiniJSON's code; written from the game's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try { using var doc = JsonDocument.Parse(json); return Value(doc.RootElement); }
            catch (JsonException) { return null; }
        }

        /// <summary>
        /// For a number, digits with no '.', 'e' or 'E' that fit a long give a long, and every
        /// other number gives a double, so "1e3" gives 1000.0; MiniJSON tests only for '.' and
        /// gives 0 for integer text that Int64.TryParse rejects.
        /// </summary>
        static object Value(JsonElement e) => e.ValueKind switch
        {
            JsonValueKind.Object => e.EnumerateObject().Aggregate(new Dictionary<string, object>(), (d, p) => { d[p.Name] = Value(p.Value); return d; }),
            JsonValueKind.Array => e.EnumerateArray().Select(Value).ToList(),
            JsonValueKind.String => e.GetString(),
            JsonValueKind.Number => e.GetRawText().IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && e.TryGetInt64(out var l) ? (object)l : e.GetDouble(),
            JsonValueKind.True => true,
            JsonValueKind.False => false,
            _ => null
        };

        public static string Serialize(object obj)
        {
            var b = new StringBuilder();
            Write(b, obj);
            return b.ToString();
        }

        static void Write(StringBuilder b, object v)
        {
            switch (v)
            {
                case null: b.Append("null"); break;
                case string s: Str(b, s); break;
                case bool t: b.Append(t ? "true" : "false"); break;
                case char c: Str(b, c.ToString()); break;
                case IDictionary d:
                    b.Append('{');
                    bool first = true;
                    foreach (DictionaryEntry p in d) { if (!first) b.Append(','); first = false; Str(b, p.Key.ToString()); b.Append(':'); Write(b, p.Value); }
                    b.Append('}');
                    break;
                case IList l:
                    b.Append('[');
                    for (int i = 0; i < l.Count; i++) { if (i > 0) b.Append(','); Write(b, l[i]); }
                    b.Append(']');
                    break;
                case float f: b.Append(f.ToString("R", CultureInfo.InvariantCulture)); break;
                case double or decimal: b.Append(Convert.ToDouble(v).ToString("R", CultureInfo.InvariantCulture)); break;
                case sbyte or byte or short or ushort or int or uint or long or ulong: b.Append(Convert.ToString(v, CultureInfo.InvariantCulture)); break;
                default: Str(b, v.ToString()); break;
            }
        }

        static void Str(StringBuilder b, string s)
        {
            b.Append('"');
            foreach (var c in s)
                b.Append(c switch
                {
                    '"' => "\\\"", '\\' => "\\\\", '\b' => "\\b", '\f' => "\\f", '\n' => "\\n", '\r' => "\\r", '\t' => "\\t",
                    _ when c < 32 || c > 126 => "\\u" + ((int)c).ToString("x4"),
                    _ => c.ToString()
                });
            b.Append('"');
        }
    }
}
