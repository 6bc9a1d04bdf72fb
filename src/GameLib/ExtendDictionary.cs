using System.Collections.Generic;

/// <summary>
/// The maker's dictionary type: a Dictionary&lt;K, V&gt; that also gives its values as an
/// array.
/// </summary>
public class ExtendDictionary<K, V> : Dictionary<K, V>
{
    /// <summary>
    /// A new array of the values in enumeration order.
    /// </summary>
    public V[] ToValues
    {
        get
        {
            var values = new V[Count];
            Values.CopyTo(values, 0);
            return values;
        }
    }
}
