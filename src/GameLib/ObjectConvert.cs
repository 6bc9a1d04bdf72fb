using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Reads loosely typed values (parsed JSON, request user data, notification payloads) as the type
/// the caller wants. Every reader takes a default that is returned for null or for a value that
/// cannot be read as that type, so a missing or malformed entry never throws.
/// </summary>
public static class ObjectConvert
{
    static readonly string[] MPUnits = { "K", "M", "B", "T" };

    /// <summary>
    /// True for null and for an engine object that has been destroyed.
    /// </summary>
    public static bool isNull(this object obj)
    {
        if (obj == null)
        {
            return true;
        }
        UnityEngine.Object engineObject = obj as UnityEngine.Object;
        if (!ReferenceEquals(engineObject, null))
        {
            return engineObject == null;
        }
        return false;
    }

    public static bool isNotNull(this object obj)
    {
        return !isNull(obj);
    }

    /// <summary>
    /// Booleans as they are; numbers are true when not zero; strings "true"/"false" (any case)
    /// or a number in text.
    /// </summary>
    public static bool toBool(this object obj, bool defaultValue = false)
    {
        if (obj == null)
        {
            return defaultValue;
        }
        if (obj is bool)
        {
            return (bool)obj;
        }
        string text = obj as string;
        if (text != null)
        {
            bool result;
            if (bool.TryParse(text, out result))
            {
                return result;
            }
            double number;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number != 0;
            }
            return defaultValue;
        }
        if (obj is IConvertible)
        {
            try
            {
                return Convert.ToDouble(obj, CultureInfo.InvariantCulture) != 0;
            }
            catch
            {
                return defaultValue;
            }
        }
        return defaultValue;
    }

    public static bool ToBool(this object obj)
    {
        return toBool(obj);
    }

    /// <summary>
    /// Whole numbers as they are; fractions round to the nearest (7.4 gives 7, 7.6 gives 8);
    /// numeric text is parsed.
    /// </summary>
    public static int toInt(this object obj, int defaultValue = 0)
    {
        if (obj == null)
        {
            return defaultValue;
        }
        if (obj is int)
        {
            return (int)obj;
        }
        try
        {
            return Convert.ToInt32(ToNumber(obj), CultureInfo.InvariantCulture);
        }
        catch
        {
            return defaultValue;
        }
    }

    public static int ToInt(this object obj)
    {
        return toInt(obj);
    }

    public static long toLong(this object obj, long defaultValue = 0)
    {
        if (obj == null)
        {
            return defaultValue;
        }
        if (obj is long)
        {
            return (long)obj;
        }
        try
        {
            return Convert.ToInt64(ToNumber(obj), CultureInfo.InvariantCulture);
        }
        catch
        {
            return defaultValue;
        }
    }

    public static float toFloat(this object obj, float defaultValue = 0f)
    {
        if (obj == null)
        {
            return defaultValue;
        }
        try
        {
            return Convert.ToSingle(ToNumber(obj), CultureInfo.InvariantCulture);
        }
        catch
        {
            return defaultValue;
        }
    }

    public static double toDouble(this object obj, double defaultValue = 0)
    {
        if (obj == null)
        {
            return defaultValue;
        }
        try
        {
            return Convert.ToDouble(ToNumber(obj), CultureInfo.InvariantCulture);
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>
    /// Text with the invariant culture (1.5f gives "1.5"); null gives the default.
    /// </summary>
    public static string toString(this object obj, string defaultValue = null)
    {
        if (obj == null)
        {
            return defaultValue;
        }
        string text = obj as string;
        if (text != null)
        {
            return text;
        }
        return Convert.ToString(obj, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The same dictionary when the value is a Dictionary&lt;string, object&gt;, so writes reach
    /// the original; another dictionary is copied with its keys as text; anything else gives the
    /// default.
    /// </summary>
    public static Dictionary<string, object> toDictionary(this object obj, Dictionary<string, object> defaultValue = null)
    {
        if (obj == null)
        {
            return defaultValue;
        }
        Dictionary<string, object> dict = obj as Dictionary<string, object>;
        if (dict != null)
        {
            return dict;
        }
        IDictionary other = obj as IDictionary;
        if (other != null)
        {
            dict = new Dictionary<string, object>();
            foreach (DictionaryEntry entry in other)
            {
                dict[toString(entry.Key, string.Empty)] = entry.Value;
            }
            return dict;
        }
        return defaultValue;
    }

    public static Dictionary<string, object> ToDictionary(this object obj)
    {
        return toDictionary(obj);
    }

    /// <summary>
    /// The same list when the value is a List&lt;object&gt;; another sequence (not text) is
    /// copied; anything else gives the default.
    /// </summary>
    public static List<object> toList(this object obj, List<object> defaultValue = null)
    {
        if (obj == null)
        {
            return defaultValue;
        }
        List<object> list = obj as List<object>;
        if (list != null)
        {
            return list;
        }
        IEnumerable items = obj as IEnumerable;
        if (items != null && !(obj is string) && !(obj is IDictionary))
        {
            list = new List<object>();
            foreach (object item in items)
            {
                list.Add(item);
            }
            return list;
        }
        return defaultValue;
    }

    public static List<object> ToList(this object obj)
    {
        return toList(obj);
    }

    /// <summary>
    /// The same list when it already is a List&lt;T&gt;; otherwise each item of the sequence is
    /// converted to T (e.g. the longs of parsed JSON to int). A sequence with an item that
    /// cannot be converted gives the default.
    /// </summary>
    public static List<T> toList<T>(this object obj, List<T> defaultValue = null)
    {
        if (obj == null)
        {
            return defaultValue;
        }
        List<T> typed = obj as List<T>;
        if (typed != null)
        {
            return typed;
        }
        IEnumerable items = obj as IEnumerable;
        if (items == null || obj is string || obj is IDictionary)
        {
            return defaultValue;
        }
        typed = new List<T>();
        foreach (object item in items)
        {
            object value;
            if (!TryConvert(item, typeof(T), out value))
            {
                return defaultValue;
            }
            typed.Add((T)value);
        }
        return typed;
    }

    /// <summary>
    /// Amounts for display: below 1000 as the whole number, then K, M, B and T with at most two
    /// decimals, cut rather than rounded (12345 gives "12.34K", 1500000 gives "1.5M").
    /// </summary>
    public static string toMPString(this object obj)
    {
        double value = toDouble(obj, 0);
        double abs = Math.Abs(value);
        if (abs < 1000)
        {
            return Math.Truncate(value).ToString("0", CultureInfo.InvariantCulture);
        }
        int unit = -1;
        while (abs >= 1000 && unit < MPUnits.Length - 1)
        {
            abs /= 1000;
            unit++;
        }
        double cut = Math.Floor(abs * 100 + 1e-9) / 100;
        string sign = value < 0 ? "-" : string.Empty;
        return sign + cut.ToString("0.##", CultureInfo.InvariantCulture) + MPUnits[unit];
    }

    /// <summary>
    /// Combat power with thousands separators: 1234567 gives "1,234,567".
    /// </summary>
    public static string toPowerString(this object obj)
    {
        long value = toLong(obj, 0);
        return value.ToString("N0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Calls the named instance method of the object (public or not); one without parameters is
    /// called with none, one with a single parameter gets param. A missing name does nothing.
    /// </summary>
    public static object invokeMethod(this object obj, string methodName, object param = null)
    {
        if (obj == null || string.IsNullOrEmpty(methodName))
        {
            return null;
        }
        MethodInfo method = obj.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
        if (method == null)
        {
            return null;
        }
        ParameterInfo[] parameters = method.GetParameters();
        if (parameters.Length == 0)
        {
            return method.Invoke(obj, null);
        }
        return method.Invoke(obj, new object[] { param });
    }

    /// <summary>
    /// The value of a public static property of the type (found on its base classes too), e.g.
    /// the Instance of a handler named in module.json; default when missing.
    /// </summary>
    public static T getStaticProperty<T>(this Type type, string propertyName)
    {
        PropertyInfo property = type.GetProperty(propertyName, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
        if (property == null)
        {
            return default(T);
        }
        object value = property.GetValue(null, null);
        if (value is T)
        {
            return (T)value;
        }
        return default(T);
    }

    internal static bool TryConvert(object item, Type type, out object value)
    {
        value = null;
        if (item == null)
        {
            return !type.IsValueType;
        }
        if (type.IsInstanceOfType(item))
        {
            value = item;
            return true;
        }
        try
        {
            value = Convert.ChangeType(ToNumber(item), type, CultureInfo.InvariantCulture);
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Numeric text becomes a double so that "12" reads as 12 for every numeric type.
    /// </summary>
    private static object ToNumber(object obj)
    {
        string text = obj as string;
        if (text != null)
        {
            double number;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
        }
        return obj;
    }
}
