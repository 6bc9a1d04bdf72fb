/*
 * Tracks a held count of one food. ReloadData folds incoming entries into a dictionary kept for
 * the object's lifetime, reads id and count back from it, then uses the id to fetch the matching
 * FoodConfig and ObjectConfig; CheckEnough and GetLackCount compare a cost against that count.
 */
using System.Collections.Generic;

public class FoodData : IObjectCount, IReloadData, IObject
{
    private Dictionary<string, object> _data = new Dictionary<string, object>();

    public int Id { get; private set; }

    /// <summary>
    /// A count beyond the int range is cut to its low 32 bits in an unchecked context.
    /// </summary>
    public int IntCount => (int) Count;

    public long Count { get; private set; }

    public FoodConfig Config { get; private set; }

    public Dictionary<string, object> Data => _data;

    /// <summary>
    /// 临时花费的数量
    /// </summary>
    public long TempCostCount;

    private ObjectConfig _objectConfig;

    /// <summary>
    /// 获取对应此物体的配表数据
    /// </summary>
    public ObjectConfig GetObjectData => _objectConfig;

    public long count => Count;


    public void ReloadData(Dictionary<string, object> data)
    {
        if (DictionaryConvert.isEmpty(data)) return;
        DictionaryConvert.addEntriesFromDictionary(_data, data);

        // Id and Count come from the accumulated _data, not from the argument, and Id must be set
        // before the two lookups below use it.
        Id = DictionaryConvert.intValue(_data, "id");
        Count = DictionaryConvert.longValue(_data, "count");
        Config = DataHandler<FoodDataHandler>.Instance.GetConfigData(Id);

        _objectConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("food", Id);
    }

    public bool CheckEnough(long cost)
    {
        return (GetLackCount(cost) <= 0);
    }

    public long GetLackCount(long cost)
    {
        // The shortfall never goes below zero: with Count 7, a cost of 10 gives 3 and a cost of 5
        // gives 0, which CheckEnough treats as enough.
        return Mathl.Max(0, cost - Count);
    }
}
