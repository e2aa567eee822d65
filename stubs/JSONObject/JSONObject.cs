// Replacement for JSONObject: a parsed JSON value (System.Text.Json) read through type, n, str and the key indexer.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
    public enum Type
    {
        NULL,
        STRING,
        NUMBER,
        OBJECT,
        ARRAY,
        BOOL,
    }

    public Type type = Type.NULL;
    public float n;
    public string str;
    readonly List<string> keys = new List<string>();
    readonly List<JSONObject> list = new List<JSONObject>();
    string mText = "null";

    // Text that is not JSON gives a NULL object (when strict, the parse error is thrown instead).
    public JSONObject(string text, bool strict)
    {
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(text ?? string.Empty))
            {
                Load(doc.RootElement);
            }
        }
        catch (JsonException)
        {
            if (strict)
            {
                throw;
            }
        }
    }

    JSONObject(JsonElement element)
    {
        Load(element);
    }

    // The value under key, or null when this is no object or has no such key.
    public JSONObject this[string key]
    {
        get
        {
            int i = keys.IndexOf(key);
            return type == Type.OBJECT && i >= 0 ? list[i] : null;
        }
    }

    public override string ToString()
    {
        return mText;
    }

    void Load(JsonElement e)
    {
        mText = e.GetRawText();
        switch (e.ValueKind)
        {
            case JsonValueKind.String:
                type = Type.STRING;
                str = e.GetString();
                break;
            case JsonValueKind.Number:
                type = Type.NUMBER;
                n = (float)e.GetDouble();
                break;
            case JsonValueKind.True:
            case JsonValueKind.False:
                type = Type.BOOL;
                break;
            case JsonValueKind.Object:
                type = Type.OBJECT;
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    keys.Add(p.Name);
                    list.Add(new JSONObject(p.Value));
                }
                break;
            case JsonValueKind.Array:
                type = Type.ARRAY;
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(new JSONObject(item));
                }
                break;
            default:
                type = Type.NULL;
                break;
        }
    }
}
