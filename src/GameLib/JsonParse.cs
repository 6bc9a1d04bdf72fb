using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// JSON through Newtonsoft.Json. Parsed objects become Dictionary&lt;string, object&gt;, arrays
/// List&lt;object&gt;, whole numbers long and other numbers double, at every depth, so the
/// DictionaryConvert and ListConvert readers can walk the result.
/// </summary>
public static class JsonParse
{
    private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
    {
        DateParseHandling = DateParseHandling.None,
    };

    /// <summary>
    /// Null or empty text gives default(T). For a target other than the plain shapes above
    /// (e.g. List&lt;int&gt;), Newtonsoft maps the parsed tree onto T.
    /// </summary>
    public static T DeserializeObject<T>(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            return default(T);
        }

        JToken token = JsonConvert.DeserializeObject<JToken>(json, _settings);
        if (token == null)
        {
            return default(T);
        }

        object plain = ToPlain(token);
        if (plain is T)
        {
            return (T)plain;
        }
        return token.ToObject<T>();
    }

    public static string SerializeObject(this object obj)
    {
        return JsonConvert.SerializeObject(obj);
    }

    private static object ToPlain(JToken token)
    {
        switch (token.Type)
        {
            case JTokenType.Object:
                var dict = new Dictionary<string, object>();
                foreach (var property in (JObject)token)
                {
                    dict[property.Key] = ToPlain(property.Value);
                }
                return dict;
            case JTokenType.Array:
                var list = new List<object>();
                foreach (var item in (JArray)token)
                {
                    list.Add(ToPlain(item));
                }
                return list;
            case JTokenType.Integer:
                return token.Value<long>();
            case JTokenType.Float:
                return token.Value<double>();
            case JTokenType.String:
                return token.Value<string>();
            case JTokenType.Boolean:
                return token.Value<bool>();
            case JTokenType.Null:
            case JTokenType.Undefined:
                return null;
            default:
                return token.ToString();
        }
    }
}
