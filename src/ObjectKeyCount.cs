using System.Collections.Generic;

/// <summary>
/// The hand half of the generated message ObjectKeyCount (src/ObjectConfig.g.cs): an amount of one
/// object, built in code from a key and a count or from the server's {"key", "count"} dictionary.
/// </summary>
public sealed partial class ObjectKeyCount
{
    public ObjectKeyCount(string key, long count) : this()
    {
        RealodData(key, count);
    }

    public ObjectKeyCount(Dictionary<string, object> data) : this()
    {
        RealodData(DictionaryConvert.stringValue(data, "key", ""), DictionaryConvert.longValue(data, "count", 0));
    }

    /// <summary>A cost of no dollars: what a free action costs.</summary>
    public static ObjectKeyCount ZeroDollar
    {
        get { return new ObjectKeyCount(ShopProductType.dollar, 0); }
    }

    public int IntCount
    {
        get { return (int)Count; }
    }

    /// <summary>The config of the object the key names; null (and logged) for an unknown key.</summary>
    public ObjectConfig ObjectConfig
    {
        get { return ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(Key); }
    }

    public void RealodData(string key, long count)
    {
        Key = key;
        Count = count;
    }
}
