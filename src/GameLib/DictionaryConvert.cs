using System.Collections.Generic;

/// <summary>
/// Null-safe readers of dictionaries, above all the Dictionary&lt;string, object&gt; trees of
/// parsed JSON: each returns the default when the dictionary is null, the key is missing or the
/// value cannot be read as the wanted type.
/// </summary>
public static class DictionaryConvert
{
    public static bool isEmpty<K, V>(this Dictionary<K, V> dict)
    {
        return dict == null || dict.Count == 0;
    }

    public static bool containsKey<K, V>(this Dictionary<K, V> dict, K key)
    {
        return dict != null && key != null && dict.ContainsKey(key);
    }

    public static V objectValue<K, V>(this Dictionary<K, V> dict, K key, V defaultValue = default(V))
    {
        V value;
        if (dict == null || key == null || !dict.TryGetValue(key, out value))
        {
            return defaultValue;
        }
        return value;
    }

    public static int intValue<K, V>(this Dictionary<K, V> dict, K key, int defaultValue = 0)
    {
        V value;
        if (dict == null || key == null || !dict.TryGetValue(key, out value))
        {
            return defaultValue;
        }
        return ObjectConvert.toInt(value, defaultValue);
    }

    public static long longValue<K, V>(this Dictionary<K, V> dict, K key, long defaultValue = 0)
    {
        V value;
        if (dict == null || key == null || !dict.TryGetValue(key, out value))
        {
            return defaultValue;
        }
        return ObjectConvert.toLong(value, defaultValue);
    }

    public static float floatValue<K, V>(this Dictionary<K, V> dict, K key, float defaultValue = 0f)
    {
        V value;
        if (dict == null || key == null || !dict.TryGetValue(key, out value))
        {
            return defaultValue;
        }
        return ObjectConvert.toFloat(value, defaultValue);
    }

    public static bool boolValue<K, V>(this Dictionary<K, V> dict, K key, bool defaultValue = false)
    {
        V value;
        if (dict == null || key == null || !dict.TryGetValue(key, out value))
        {
            return defaultValue;
        }
        return ObjectConvert.toBool(value, defaultValue);
    }

    /// <summary>
    /// True only when the key is there and its value reads as true.
    /// </summary>
    public static bool tryGetBoolValue<K, V>(this Dictionary<K, V> dict, K key)
    {
        return boolValue(dict, key, false);
    }

    /// <summary>
    /// A value that is not text is written out (12 gives "12"); a missing key or a null value
    /// gives the default.
    /// </summary>
    public static string stringValue<K, V>(this Dictionary<K, V> dict, K key, string defaultValue = null)
    {
        V value;
        if (dict == null || key == null || !dict.TryGetValue(key, out value))
        {
            return defaultValue;
        }
        return ObjectConvert.toString(value, defaultValue);
    }

    /// <summary>
    /// The nested dictionary itself (not a copy), so changes to it reach the tree.
    /// </summary>
    public static Dictionary<string, object> dictionaryValue<K, V>(this Dictionary<K, V> dict, K key, Dictionary<string, object> defaultValue = null)
    {
        V value;
        if (dict == null || key == null || !dict.TryGetValue(key, out value))
        {
            return defaultValue;
        }
        return ObjectConvert.toDictionary(value, defaultValue);
    }

    /// <summary>
    /// The nested list itself (not a copy), so changes to it reach the tree.
    /// </summary>
    public static List<object> listValue<K, V>(this Dictionary<K, V> dict, K key, List<object> defaultValue = null)
    {
        V value;
        if (dict == null || key == null || !dict.TryGetValue(key, out value))
        {
            return defaultValue;
        }
        return ObjectConvert.toList(value, defaultValue);
    }

    /// <summary>
    /// The nested list with each item read as T (e.g. the longs of parsed JSON as int). The
    /// default is taken as an IList so that a List&lt;object&gt; default picks the reader above.
    /// </summary>
    public static List<T> listValue<T>(this Dictionary<string, object> dict, string key, IList<T> defaultValue = null)
    {
        List<T> typedDefault = defaultValue as List<T>;
        object value;
        if (dict == null || key == null || !dict.TryGetValue(key, out value))
        {
            return typedDefault;
        }
        return ObjectConvert.toList<T>(value, typedDefault);
    }

    /// <summary>
    /// Copies every entry of other into dict; an entry already in dict is overwritten.
    /// </summary>
    public static void addEntriesFromDictionary<K, V>(this Dictionary<K, V> dict, Dictionary<K, V> other)
    {
        if (dict == null || other == null || ReferenceEquals(dict, other))
        {
            return;
        }
        foreach (var pair in other)
        {
            dict[pair.Key] = pair.Value;
        }
    }

    /// <summary>
    /// Removes from dict every key that other holds.
    /// </summary>
    public static void filterBy<K, V>(this Dictionary<K, V> dict, Dictionary<K, V> other)
    {
        if (dict == null || other == null)
        {
            return;
        }
        foreach (var key in other.Keys)
        {
            dict.Remove(key);
        }
    }

    public static Dictionary<K, V> copy<K, V>(this Dictionary<K, V> dict)
    {
        if (dict == null)
        {
            return null;
        }
        return new Dictionary<K, V>(dict);
    }

    /// <summary>
    /// A copy in which every nested dictionary and list is copied too, so nothing of the copy is
    /// shared with the original.
    /// </summary>
    public static Dictionary<string, object> deepCopy(this Dictionary<string, object> dict)
    {
        if (dict == null)
        {
            return null;
        }
        var result = new Dictionary<string, object>(dict.Count);
        foreach (var pair in dict)
        {
            result[pair.Key] = DeepCopyValue(pair.Value);
        }
        return result;
    }

    public static List<K> getKeysList<K, V>(this Dictionary<K, V> dict)
    {
        if (dict == null)
        {
            return new List<K>();
        }
        return new List<K>(dict.Keys);
    }

    public static List<V> getValuesList<K, V>(this Dictionary<K, V> dict)
    {
        if (dict == null)
        {
            return new List<V>();
        }
        return new List<V>(dict.Values);
    }

    public static V[] getValues<K, V>(this Dictionary<K, V> dict)
    {
        if (dict == null)
        {
            return new V[0];
        }
        var values = new V[dict.Count];
        dict.Values.CopyTo(values, 0);
        return values;
    }

    internal static object DeepCopyValue(object value)
    {
        var dict = value as Dictionary<string, object>;
        if (dict != null)
        {
            return deepCopy(dict);
        }
        var list = value as List<object>;
        if (list != null)
        {
            return ListConvert.deepCopy(list);
        }
        return value;
    }
}
