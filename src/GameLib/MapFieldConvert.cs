/*
 * Reads protobuf map fields without throwing. A lookup gives the default for a null map, a null
 * key or a missing key, and the key and value lists are new copies, empty for a null map.
 */
using System.Collections.Generic;
using Google.Protobuf.Collections;

/// <summary>
/// Null-safe readers of the map fields of config messages.
/// </summary>
public static class MapFieldConvert
{
    public static V objectValue<K, V>(this MapField<K, V> map, K key, V defaultValue = default(V))
    {
        V value;
        // The null-key check comes first because MapField throws on a null key.
        if (map == null || key == null || !map.TryGetValue(key, out value))
        {
            return defaultValue;
        }
        return value;
    }

    public static List<K> getKeysList<K, V>(this MapField<K, V> map)
    {
        if (map == null)
        {
            return new List<K>();
        }
        return new List<K>(map.Keys);
    }

    public static List<V> getValuesList<K, V>(this MapField<K, V> map)
    {
        if (map == null)
        {
            return new List<V>();
        }
        return new List<V>(map.Values);
    }
}
