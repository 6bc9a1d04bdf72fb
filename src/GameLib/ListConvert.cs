using System.Collections.Generic;

/// <summary>
/// Null-safe readers of lists by index: each returns the default when the list is null, the
/// index is out of range or the item cannot be read as the wanted type.
/// </summary>
public static class ListConvert
{
    public static bool isEmpty<T>(this IList<T> list)
    {
        return list == null || list.Count == 0;
    }

    /// <summary>
    /// True when an item reads as the number, whatever its numeric type (a parsed 7L matches 7).
    /// </summary>
    public static bool containsInt<T>(this IList<T> list, int value)
    {
        if (list == null)
        {
            return false;
        }
        foreach (T item in list)
        {
            if (ObjectConvert.toDouble(item, double.NaN) == value)
            {
                return true;
            }
        }
        return false;
    }

    public static T objectValue<T>(this IList<T> list, int index, T defaultValue = default(T))
    {
        if (list == null || index < 0 || index >= list.Count)
        {
            return defaultValue;
        }
        return list[index];
    }

    public static int intValue<T>(this IList<T> list, int index, int defaultValue = 0)
    {
        if (list == null || index < 0 || index >= list.Count)
        {
            return defaultValue;
        }
        return ObjectConvert.toInt(list[index], defaultValue);
    }

    public static float floatValue<T>(this IList<T> list, int index)
    {
        if (list == null || index < 0 || index >= list.Count)
        {
            return 0f;
        }
        return ObjectConvert.toFloat(list[index]);
    }

    public static string stringValue<T>(this IList<T> list, int index)
    {
        if (list == null || index < 0 || index >= list.Count)
        {
            return null;
        }
        return ObjectConvert.toString(list[index]);
    }

    public static Dictionary<string, object> dictionaryValue<T>(this IList<T> list, int index)
    {
        if (list == null || index < 0 || index >= list.Count)
        {
            return null;
        }
        return ObjectConvert.toDictionary(list[index]);
    }

    public static List<T> copy<T>(this List<T> list)
    {
        if (list == null)
        {
            return null;
        }
        return new List<T>(list);
    }

    /// <summary>
    /// A copy in which every nested dictionary and list is copied too.
    /// </summary>
    public static List<object> deepCopy(this List<object> list)
    {
        if (list == null)
        {
            return null;
        }
        var result = new List<object>(list.Count);
        foreach (var item in list)
        {
            result.Add(DictionaryConvert.DeepCopyValue(item));
        }
        return result;
    }
}
