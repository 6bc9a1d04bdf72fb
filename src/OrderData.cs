/*
 * Turns one server order record into the figures the order screen works with. ReloadData merges
 * the record into the stored dictionary and reads the ore id and sequence id from it. It looks up
 * the order config and the quantity the current sequence requires, then builds the per-order
 * rewards (config rewards plus an "orderPoint" entry) and the required ore. It then builds
 * multiplied copies of the rewards and the request, scaled by SelectCount. The SelectCount setter
 * keeps those copies in step afterwards, so ReloadData must run before SelectCount or
 * ReloadSelectCount is used.
 */
using System.Collections.Generic;
using ImperialDefault.Configs;

public class OrderData : IReloadData
{
    private Dictionary<string, object> _data;

    /// <summary>
    /// 订单Id==订单矿Id
    /// </summary>
    public int Id
    {
        get
        {
            return OreId;
        }
    }

    /// <summary>
    /// 订单矿Id
    /// </summary>
    public int OreId { get; private set; }
    
    public OrderConfig OrderConfig { get; private set; }

    /// <summary>
    /// 解锁等级
    /// </summary>
    public int UnlockLevel { get; private set; }

    /// <summary>
    /// 次序Id
    /// </summary>
    public int SequenceId { get; private set; }

    /// <summary>
    /// 有效的次序Id
    /// </summary>
    public int ValidSequenceId { get; private set; }
    
    /// <summary>
    /// 次序所需个数
    /// </summary>
    public long Count { get; private set; }
    
    /// <summary>
    /// Starts at 1 so the multiplied lists built by the first ReloadData equal the base lists; the
    /// value is kept across later reloads.
    /// </summary>
    private long _selectCount = 1;
    /// <summary>
    /// 倍率
    /// 总价值=价值*SelectCount=总价值
    /// 这里
    /// Rewards 价值列表
    /// MultiplyRewards 总价值列表
    /// Request 需求量
    /// </summary>
    public long SelectCount
    {
        get
        {
            return _selectCount;
        }
        set
        {
            // Setting the same value skips the recompute.
            if (_selectCount == value)
            {
                return;
            }

            _selectCount = value;

            // Walks the multiplied list and reads the base entry at the same index, relying on
            // ReloadData having built both lists with equal length and order; e.g. base 15 with
            // SelectCount 2 gives 30.
            for (int i = 0; i < _multiplyRewards.Count; i++)
            {
                ObjectKeyCount v = _multiplyRewards[i];
                v.Count = _rewards[i].Count * _selectCount;
            }

            // Request 5 with SelectCount 2 makes the multiplied request 10.
            _multiplyRequest.Count = _request.Count * _selectCount;
        }
    }

    private List<ObjectKeyCount> _rewards = new List<ObjectKeyCount>();
    /// <summary>
    /// 价值奖励物件列表
    /// </summary>
    public List<ObjectKeyCount> Rewards
    {
        get
        {
            return _rewards;
        }
    }
    
    private List<ObjectKeyCount> _multiplyRewards = new List<ObjectKeyCount>();
    /// <summary>
    /// 总价值奖励物件列表
    /// </summary>
    public List<ObjectKeyCount> MultiplyRewards
    {
        get
        {
            return _multiplyRewards;
        }
    }

    private ObjectKeyCount _request = new ObjectKeyCount();
    /// <summary>
    /// 需求
    /// </summary>
    public ObjectKeyCount Request
    {
        get
        {
            return _request;
        }
    }
    
    private ObjectKeyCount _multiplyRequest = new ObjectKeyCount();
    
    /// <summary>
    /// 倍率需求
    /// </summary>
    public ObjectKeyCount MultiplyRequest
    {
        get
        {
            return _multiplyRequest;
        }
    }


    public int UnlockMantoId
    {
        get
        {
            // Returns the manto id from the ore's unlock condition while the ore is still locked,
            // and 0 once it is unlocked.
            if (!DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("ore", Id.ToString()))
            {
                UnlockConditionConfig unlockSystemConfig = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockConditionConfig("ore", OreId);
                return unlockSystemConfig.MantoId;
            }

            return 0;
        }
    }

    public ServerErrorCode CanCompelte
    {
        get
        {
            return ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(_request);
        }
    }
    
    public Dictionary<string, object> Data
    {
        get
        {
            return _data;
        }
    }

    public void ReloadData(Dictionary<string, object> data)
    {
        // An empty payload leaves every field as it was.
        if (DictionaryConvert.isEmpty(data))
        {
            return;
        }

        // The first payload is kept as the stored dictionary, and later ones are merged into it,
        // so a partial update keeps keys it does not carry; all fields below are then re-derived
        // from the merged result.
        if (ObjectConvert.isNull(Data))
        {
            _data = data;
        }
        else
        {
            DictionaryConvert.addEntriesFromDictionary(Data, data);
        }
        OreId = DictionaryConvert.intValue(Data, "id");
        OrderConfig = DataHandler<OrderDataHandler>.Instance.GetCacheConfig(OreId);
        SequenceId = DictionaryConvert.intValue(Data, "sequenceId");
        // The raw sequence id is mapped through the order config, and the mapped id is what
        // selects the required quantity from the config's sequence table.
        ValidSequenceId = OrderConfig.GetSequenceId(SequenceId);
        Count = MapFieldConvert.objectValue(OrderConfig.Sequence, ValidSequenceId);
        // Both lists are cleared so repeated reloads rebuild them instead of appending.
        _rewards.Clear();
        _multiplyRewards.Clear();
        UnitTradeRewardIdConfig unitTradeRewardIdConfig = DataHandler<OrderDataHandler>.Instance.GetOreRewardId(OreId);
        RewardConfig rewardConfig = ConfigHandler<RewardDataHandler>.Instance.GetRewardConfig(unitTradeRewardIdConfig.RewardId);
        for (int i = 0; i < rewardConfig.List.Count; i++)
        {
            ObjectKeyCount component = rewardConfig.List[i];
            // Each config reward is per unit, so it is scaled by the required quantity; e.g. 3 per
            // unit with Count 5 gives 15.
            _rewards.Add(new ObjectKeyCount(component.Key, component.Count * Count));
        }
        //  计算订单奖励点
        long points = unitTradeRewardIdConfig.RewardPoints * Count;
        ObjectKeyCount orderPoint = new ObjectKeyCount("orderPoint", points);
        // The order-point entry is appended after the config rewards, so it is always the last
        // element of both lists.
        _rewards.Add(orderPoint);
        
        //  根据倍率计算
        for (int i = 0; i < _rewards.Count; i++)
        {
            ObjectKeyCount v = _rewards[i];
            // Uses the current _selectCount, so a multiplier chosen before this reload carries
            // over.
            _multiplyRewards.Add(new ObjectKeyCount(v.Key, v.Count * _selectCount));
        }
        
        //  计算所需
        _request.Key = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("ore", OreId).Key;
        _request.Count = Count;
        _multiplyRequest.Key = _request.Key;
        _multiplyRequest.Count = _request.Count * _selectCount;
    }
    
    /// <summary>
    /// 加载解锁数据
    /// </summary>
    public void ReloadUnlockData()
    {
        UnlockSystemConfig systemConfig = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockSystemConfig("ore");
        UnlockSystemConfig locals = systemConfig.GetChildSystemConfig(OreId.ToString());
        UnlockSystemConfig mantoSystem = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockSystemConfig("manto");
        UnlockSystemConfig mantoUnlcokConfig = mantoSystem.GetChildSystemConfig(locals.UnlockConditionConfig.MantoId.ToString());
        if (mantoUnlcokConfig != null)
        {
            UnlockLevel = mantoUnlcokConfig.UnlockConditionConfig.Level;
        }
    }

    /// <summary>
    /// With count 0, the largest multiple the held ore covers is chosen; e.g. 23 ore with Count 5
    /// gives 4. Count must be non-zero, so ReloadData has to run first.
    /// </summary>
    public void ReloadSelectCount(int count = 0)
    {
        //  选择数量最大化
        long reqCount = Count;
        if (count == 0)
        {
            OreData oreDetail = DataHandler<OreDataHandler>.Instance.GetCacheData(OreId);
            SelectCount = oreDetail.count / reqCount;
        }
        else
        {
            SelectCount = count;
        }

        // Holding less ore than one order (e.g. 3 with Count 5 gives 0) still selects 1, so the
        // multiplier is never left at 0.
        if (SelectCount == 0)
        {
            SelectCount = 1;
        }
    }
}
