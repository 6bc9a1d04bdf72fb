using System.Collections.Generic;
using Google.Protobuf.Collections;

/// <summary>
/// Null-safe readers of the repeated fields of config messages.
/// </summary>
public static class RepeatedFieldConvert
{
    public static T objectValue<T>(this RepeatedField<T> field, int index, T defaultValue = default(T))
    {
        if (field == null || index < 0 || index >= field.Count)
        {
            return defaultValue;
        }
        return field[index];
    }

    /// <summary>
    /// A new list holding the items, so changes to it leave the message as it is.
    /// </summary>
    public static List<T> toList<T>(this RepeatedField<T> field, List<T> defaultValue = null)
    {
        if (field == null)
        {
            return defaultValue;
        }
        return new List<T>(field);
    }
}
