/*
 * Holds a player's mine state and drives the collection of its output. MantoData merges server
 * data, looks up its MantoConfig and production lines, and groups the displayed, effecting lines
 * into one MantoAnimationData per product object key. ProductAnimationData is a single display
 * slot inside those groups. Collect walks the groups, clips each one to the free storage space,
 * empties the lines and raises collectEvent with reused result lists. MantoVisitData is a separate
 * flat record read from its own dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProductAnimationData
{
    public int index;
    public long originCount;
    public long _count;
    public Vector2 pos = Vector2.zero;

    /// <summary>
    /// Every assignment copies the previous value into originCount. So activated tells whether the
    /// slot held items before the last change, and visible whether it holds any now. A negative
    /// value is logged but still stored.
    /// </summary>
    public long count
    {
        get { return _count; }
        set
        {
            originCount = _count;
            _count = value;
            if (_count < 0) Debug.LogError("product count set < 0");
        }
    }

    public bool activated
    {
        get { return originCount > 0; }
    }

    public bool visible
    {
        get { return _count > 0; }
    }
}

public delegate void MantoDataCollectEvent(List<MantoAnimationData> mantoDatas, List<ProductAnimationData> productDatas, List<ObjectKeyCount> showProductLines, bool mineStorageFull, string resourceType, bool automatic = false);

public class MantoData : IReloadData
{
    public const int NewbieGuideMantoId = 1;

    List<ProductAnimationData> _productAniDatas = new List<ProductAnimationData>();
    List<ObjectKeyCount> _showProductLines = new List<ObjectKeyCount>();
    List<MantoAnimationData> _mantoAniDatas = new List<MantoAnimationData>();
    /// <summary>
    /// Lazily filled cache of the mine with the previous id. ReloadData resets it to null so that
    /// it is looked up again.
    /// </summary>
    public MantoData _previewMantoData = null;

    Dictionary<string, object> _data = new Dictionary<string, object>();
    public struct Keys
    {
        public const string id = "id";
        public const string status = "status";
        public const string unlockTime = "unlockTime";
        public const string decorationId = "decorationId";
        public const string viewAdCount = "viewAdCount";
        public const string minusGoldViewAdCount = "minusGoldViewAdCount";
    }

    public MantoData()
    {
        aniDatas = new ExtendDictionary<string, MantoAnimationData>();
        lineCollectData = new List<object>();
        mantoCollectData = new Dictionary<string, object>
        {
            { "lines", lineCollectData }
        };
    }

    #region Property
    /// <summary>
    /// 矿场编号
    /// </summary>
    public int id { get; private set; }
    public MantoConfig config { get; private set; }
    public MantoData previewMantoData
    {
        get
        {
            // Ids of 1 or less keep null, so their Status is not gated by a previous mine.
            if (_previewMantoData == null && id > 1)
            {
                _previewMantoData = DataHandler<MantoDataHandler>.Instance.GetCacheData(id - 1);
            }
            return _previewMantoData;
        }
    }

    public Dictionary<string, object> Data
    {
        get { return _data; }
    }

    public string name
    {
        get { return config.Name; }
    }

    public MantoStatus Status
    {
        get
        {
            // A mine reports None until the previous mine is activated. An unlock in progress
            // whose timestamp has passed on the NTP clock is reported as Unlocked.
            if (previewMantoData != null && previewMantoData.Status != MantoStatus.Activate) return MantoStatus.None;
            if (status == MantoStatus.Unlocking && unlockTimestamp <= NTPManger.Instance.time)
                return MantoStatus.Unlocked;
            return status;
        }
    }

    MantoStatus status { get; set; }
    public int unlockTimestamp { get; private set; }
    public int unlockCostId { get { return config.UnlockCostId; } }
    public int unlockCostTime { get { return config.UnlockCostTime; } }
    public int unlockUserLevel { get { return config.UnlockUserLevel; } }

    public bool canUnlockByUserLevel
    {
        get { return unlockUserLevel <= DataHandler<UserDataHandler>.Instance.GameUserData.userLevel; }
    }

    public int decorationId { get; private set; }
    public int unlockRemainingTime { get { return Mathf.Max(0, unlockTimestamp - NTPManger.Instance.time); } }
    public int viewAdCount { get; private set; }
    public int minusGoldViewAdCount { get; private set; }
    public long UnlockRemainingCostCount
    {
        get
        {
            var unit = ConfigHandler<CommonDataHandler>.Instance.GetTimeCostConfig().IntCount;
            // Remaining time is rounded up to whole steps of the configured time and then priced
            // per step. For example, 150 remaining with a step of 60 gives ceil(2.5) = 3 steps,
            // times IntCount.
            var unlockMinutes = Mathf.CeilToInt(unlockRemainingTime / (float)ConfigHandler<CommonDataHandler>.Instance.time);
            return unit * unlockMinutes;
        }
    }

    public int goldLine { get { return config.GoldLine; } }
    public int oreLine { get { return config.OreLine; } }
    public ObjectConfig productObjectConfig
    {
        get
        {
            // Only mines with an ore line have a product object, taken from the ore line's
            // ObjectKey; all other mines return null.
            if (oreLine > 0)
            {
                var objectKeyCount = config.OreLineConfig.ObjectKey;
                var objectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(objectKeyCount);
                return objectData;
            }
            return null;
        }
    }

    public OreData productOreData
    {
        get
        {
            var objectData = productObjectConfig;
            return objectData != null ? objectData.Inst as OreData : null;
        }
    }

    public List<ProductLineData> goldLineDatas { get; private set; }
    public List<ProductLineData> oreLineDatas { get; private set; }

    /// <summary>
    /// 所有产线数据
    /// </summary>
    public List<ProductLineData> productLineDatas { get; private set; }

    /// <summary>
    /// 会显示的产线数据
    /// </summary>
    public List<ProductLineData> displayProductLineDatas { get; private set; }

    public ExtendDictionary<string, MantoAnimationData> aniDatas { get; private set; }
    public event MantoDataCollectEvent collectEvent;

    public bool collecting { get; set; }
    public Dictionary<string, object> mantoCollectData { get; private set; }
    public List<object> lineCollectData { get; private set; }

    public bool reachOreLimit
    {
        get
        {
            // No limit applies when the mine has no ore line or OreLimit is 0. Otherwise only
            // lines whose object type is ore are summed against the limit.
            if (oreLine == 0) return false;
            if (config.OreLimit == 0) return false;
            long total = 0;
            foreach (var lineData in productLineDatas)
            {
                if (lineData.ObjectData.Type != "ore") continue;
                total += lineData.ProductCount;
            }
            return total >= config.OreLimit;
        }
    }
    #endregion

    public MantoAnimationData getAnimationData(string objectKey)
    {
        return aniDatas.objectValue(objectKey);
    }

    public void ReloadData(Dictionary<string, object> data)
    {
        if (data.isEmpty())
            return;

        // Incoming keys are merged into the stored data, so a partial update keeps earlier fields.
        // Every property is then re-read from the merged result.
        _data.addEntriesFromDictionary(data);

        id = _data.intValue(Keys.id);
        // The collect payload carries this id next to lineCollectData under "lines".
        mantoCollectData["mantoId"] = id;

        config = DataHandler<MantoDataHandler>.Instance.GetCacheConfig(id);
        status = (MantoStatus)_data.intValue(Keys.status);
        unlockTimestamp = _data.intValue(Keys.unlockTime);
        decorationId = _data.intValue(Keys.decorationId);
        viewAdCount = _data.intValue(Keys.viewAdCount);
        minusGoldViewAdCount = _data.intValue(Keys.minusGoldViewAdCount);
        _previewMantoData = null;
        // Runs last because the line lookups need id and config (goldLine, oreLine) already set.
        ReloadProductLineData();
    }

    public void ReloadProductLineData()
    {
        goldLineDatas = DataHandler<ProductLineDataHandler>.Instance.GetProductLineData(id, goldLine);
        oreLineDatas = DataHandler<ProductLineDataHandler>.Instance.GetProductLineData(id, oreLine);
        productLineDatas = DataHandler<ProductLineDataHandler>.Instance.GetProductLineData(id);
        displayProductLineDatas = DataHandler<ProductLineDataHandler>.Instance.GetDisplayProductLineData(id);
        ReloadAnimationData();
    }

    /// <summary>
    /// Keeps one MantoAnimationData per object key, created on first use and reused after that.
    /// AddProductLineData skips a line already present, so reloading does not double the totals.
    /// </summary>
    public MantoAnimationData CreateAnimationData(ProductLineData lineData)
    {
        var key = lineData.ObjectKey;
        MantoAnimationData aniData;
        if (!aniDatas.TryGetValue(key, out aniData))
        {
            aniData = new MantoAnimationData(key, this);
            aniDatas.Add(key, aniData);
        }
        aniData.AddProductLineData(lineData);
        return aniData;
    }

    /// <summary>
    /// Only displayed lines that are Effecting get animation data. Existing entries are not removed
    /// here, so groups from earlier loads stay in aniDatas.
    /// </summary>
    public void ReloadAnimationData()
    {
        foreach (var productLineData in displayProductLineDatas)
        {
            if (!productLineData.Effecting) continue;

            CreateAnimationData(productLineData);
        }
    }
    /// <param name="automatic">是否自动</param>
    /// <param name="objectType">指定收取类型 null 代表收取所有类型</param>
    public bool Collect(bool automatic,string objectType = null)
    {
        // While a previous collection is still flagged, nothing is done and false is returned. The
        // flag is public and is cleared by other code.
        if (collecting) return false;
        _productAniDatas.Clear();
        _mantoAniDatas.Clear();
        _showProductLines.Clear();
        // Stashing comes first because the free space below subtracts StashCurrent.
        DataHandler<StorageDataHandler>.Instance.StashCurrentCount();
        string resourceType = "ore";
        bool mineStorageFull = false;
        foreach (var mantoAniData in aniDatas.ToValues)
        {
            var ad = mantoAniData;
            var productType = ad.productObjectData.Type;
            if (objectType != null && productType != objectType) continue;
            // Automatic collection refreshes the group's total first. A manual one tests the
            // cached total, though CleanProductLineCount reloads it before taking items.
            if (automatic)
                ad.ReloadProduct();
            if (ad.totalProductCount <= 0)
                continue;
            var storageData = DataHandler<StorageDataHandler>.Instance.GetStorageData(productType);
            // Storage id 1 is treated as gold. The event receives the value set by the last group
            // that reached this line, or "ore" if no group did.
            resourceType = storageData.Id == 1 ? "gold" : "ore";

            //仓库满了，不能收矿
            var availableSpace = storageData.Limit - (storageData.CollectCount + storageData.StashCurrent);
            if (availableSpace <= 0)
            {
                mineStorageFull = true;
                continue;
            }

            // Takes up to the free space from the group's lines and appends the group's visible
            // gold slots to _productAniDatas.
            var canCollectCount = ad.CleanProductLineCount(availableSpace, _productAniDatas);
            if (canCollectCount == 0)
                continue;
            _mantoAniDatas.Add(ad);
            storageData.AddMantoCollect(id, canCollectCount);
            _showProductLines.Add(ad.productObjectKeyCount);
        }

        // collecting becomes true only if some product was taken. The event fires even when
        // nothing was collected, so listeners also learn of full storage; its lists are cleared
        // and refilled on the next call.
        if (_showProductLines.Count > 0) collecting = true;
        if (collectEvent != null) collectEvent(_mantoAniDatas, _productAniDatas, _showProductLines, mineStorageFull, resourceType, automatic);
        return collecting;
    }
    
}

/// <summary>
/// 矿场 访问数据
/// </summary>
public class MantoVisitData
{
    public struct Keys
    {
        public const string id = "id";
        public const string status = "status";
        public const string unlockTime = "unlockTime";
        public const string decorationId = "decorationId";
        public const string decorationConfigId = "decorationConfigId";
        public const string foremanConfigId = "foremanConfigId";
    }

    public MantoVisitData()
    {
    }

    #region Property
    /// <summary>
    /// 矿场编号
    /// </summary>
    public int id { get; private set; }
    public MantoStatus status { get; private set; }
    public int unlockTime { get; private set; }
    public int decorationId { get; private set; }
    public int decorationConfigId { get; private set; }
    public int foremanConfigId { get; private set; }
    #endregion

    /// <summary>
    /// Unlike MantoData, the fields are read straight from the given dictionary with no merge. An
    /// empty dictionary leaves them unchanged.
    /// </summary>
    public void ReloadData(Dictionary<string, object> data)
    {
        if (data.isEmpty()) return;

        id = data.intValue(Keys.id);
        status = (MantoStatus)data.intValue(Keys.status);
        unlockTime = data.intValue(Keys.unlockTime);
        decorationId = data.intValue(Keys.decorationId);
        decorationConfigId = data.intValue(Keys.decorationConfigId);
        foremanConfigId = data.intValue(Keys.foremanConfigId);
    }
}
