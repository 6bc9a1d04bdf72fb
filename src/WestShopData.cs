/*
 * Holds one west shop entry's state from server data, merged into its own dictionary on each
 * reload. Its reward and cost IDs are looked up from WestShopDataHandler by Id and BackupObjectId.
 */
using System.Collections.Generic;

public class WestShopData : IReloadData
{
    public int Id { get; private set; }
    public bool Bought { get; private set; }
    public int BackupObjectId { get; private set; }
    /// <summary>
    /// Looked up on every read, so the result follows the current Id and BackupObjectId rather than
    /// a stored value.
    /// </summary>
    public int RewardId { get { return DataHandler<WestShopDataHandler>.Instance.GetRewardId(Id, BackupObjectId); } }
    public int CostId { get { return DataHandler<WestShopDataHandler>.Instance.GetCostId(Id, BackupObjectId); } }

    private Dictionary<string, object> _data;
    public Dictionary<string, object> Data { get { return _data; } }
    
    public WeaponData WeaponData { get; private set; }
    public ArmorData ArmorData { get; private set; }

    public WestShopData() : base()
    {
        _data = new Dictionary<string, object>();
    }

    public void ReloadData(Dictionary<string, object> data)
    {     
        if(DictionaryConvert.isEmpty(data))
        {
            return;
        }

        // Fields are read back from the merged _data, so a key missing from this update keeps its
        // earlier value.
        DictionaryConvert.addEntriesFromDictionary(_data, data);
               
        Id = DictionaryConvert.intValue(_data, "id", 0);
        Bought = DictionaryConvert.boolValue(_data, "bought", false);
        BackupObjectId = DictionaryConvert.intValue(_data, "backupObjectId", 0);
    }
}
