using System.Collections.Generic;

/// <summary>
/// The maker's list type: a List&lt;T&gt; that also gives its items as an array through a
/// property, which callers use to walk a snapshot while the list changes.
/// </summary>
public class ExtendList<T> : List<T>
{
    /// <summary>
    /// A new array of the items in order.
    /// </summary>
    public new T[] ToArray
    {
        get { return base.ToArray(); }
    }
}
