/*
 * Holds a player's stock of one material, merged from server data, looks up its object config by
 * id, and tells whether a cost can be paid.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialId
{
    public const int wood = 1;
    public const int soil = 2;
    public const int metal = 3;
}


public class MaterialData : IObjectCount, IReloadData, IObject
{
    private ObjectConfig _objectData;

    public struct Keys
    {
        public const string id = "id";
        public const string count = "count";

    }
    private Dictionary<string, object> _data = new Dictionary<string, object>();

    public Dictionary<string, object> Data
    {
        get { return _data; }
    }

    public ObjectConfig GetObjectData
    {
        get
        {
            return _objectData;
        }
    }

    #region
    public int id { get; private set; }
    public long count { get; private set; }

    #endregion
    public void ReloadData(Dictionary<string, object> data)
    {
        if (data.isEmpty()) return;

        _data.addEntriesFromDictionary(data);
        id = _data.intValue(Keys.id);
        count = _data.longValue(Keys.count);
        // Looked up under the material object type, after id has been set.
        _objectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("material", id);
    }
    /// <summary>
    /// 是否足够，判断值是否大于cost
    /// </summary>
    public bool CheckEnough(long cost)
    {
        return GetLackCount(cost) <= 0L;
    }
    /// <summary>
    /// Returns the shortfall, which is never negative: cost 50 with count 30 gives 20. CheckEnough
    /// is true only when the shortfall is 0.
    /// </summary>
    public long GetLackCount(long cost)
    {
        return Mathl.Max(0L, cost - count);
    }


}
