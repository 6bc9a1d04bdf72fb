/*
 * Loads ore configs from JSON and keeps one OreData per configured ore, filled from the "main"
 * user data or given only its id. A repeating timer started in OnInit calls UpdateOreData every
 * IncreaseInterval to advance each ore and post per-ore and overall reload notifications. Server
 * pushes through SetCacheData reload only the ores they name, then save. Config must be loaded
 * before user data, since OnLoadUserData iterates the config keys.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using GameLib.NotificationCenter;

/// <summary>
/// Notification names matching the literals OreDataHandler posts.
/// </summary>
public class OreNotification
{
    public const string DataReload = "OreDataReload";
    public const string SingleDataReload = "OreSingleDataReload";
}

internal sealed class OreDataHandler : DataHandler<OreDataHandler>
{
    public const string WebSocketModuleOre = "Ore";
    /// <summary>
    /// Period of the timer that advances ore data.
    /// </summary>
    public const float IncreaseInterval = 0.5f;

    private Dictionary<int, OreConfig> _oreConfigs;
    private ExtendDictionary<int, OreData> _oreDatas;

    public ExtendDictionary<int, OreData> Ores
    {
        get
        {
            return _oreDatas;
        }
    }

    ~OreDataHandler()
    {
        TimerManager.Instance.Remove(UpdateOreData);
    }

    protected override void OnInit()
    {
        _oreConfigs = new Dictionary<int, OreConfig>();
        _oreDatas = new ExtendDictionary<int, OreData>();

        _configRelativeURL = "ore.json";
        _tableName = "ore";

        // Registered once per instance and removed in the finalizer.
        TimerManager.Instance.Add(IncreaseInterval, 0, UpdateOreData);
    }

    /// <summary>
    /// Clears the ore entries and the ore-type object data; configs remain.
    /// </summary>
    public override void CleanCacheData()
    {
        _oreDatas.Clear();
        ObjectDataHandler.Instance.CleanDataByType("ore");
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        _oreConfigs.Clear();
        Dictionary<string, object> oreConfigs = _config.dictionaryValue<string, object>("config");
        foreach (var pair in oreConfigs)
        {
            OreConfig tempConfig = new OreConfig();
            _oreConfigs.Add(pair.Key.toInt(), tempConfig);
            tempConfig.ReloadConfig(pair.Value.toDictionary());
        }
    }

    /// <summary>
    /// Creates one entry per configured ore; user data for an id with no config is ignored, and an
    /// ore missing from the user data is given just its id.
    /// </summary>
    protected override void OnLoadUserData()
    {
        _oreDatas.Clear();
        Dictionary<string, object> oreConfigs = _config.dictionaryValue<string, object>("config");
        Dictionary<string, object> oreUserDatas = _userData.dictionaryValue<string, object>("main");
        foreach (var pair in oreConfigs)
        {
            OreData tempData = new OreData();
            _oreDatas.Add(pair.Key.toInt(), tempData);
            object oreUserData;
            if (oreUserDatas.TryGetValue(pair.Key, out oreUserData))
            {
                tempData.ReloadData(oreUserData.toDictionary());
            }
            else
            {
                tempData.ReloadData(new Dictionary<string, object>() { { "id", pair.Key } });
            }
        }
    }

    public OreConfig GetConfigData(int oreId)
    {
        return _oreConfigs.objectValue(oreId);
    }

    public OreData GetCacheData(int oreId)
    {
        return _oreDatas.objectValue(oreId);
    }

    /// <summary>
    /// Sums the count field of every ore; GetRealTotalCount below sums realCount instead.
    /// </summary>
    public long GetDisplayTotalCount()
    {
        long count = 0;
        foreach(var value in _oreDatas.ToValues)
        {
            count += value.count;
        }
        return count;
    }

    public long GetRealTotalCount()
    {
        long count = 0;
        foreach (var value in _oreDatas.ToValues)
        {
            count += value.realCount;
        }
        return count;
    }

    public long GetOreCount(int oreId)
    {
        var oreData = GetCacheData(oreId);
        return oreData.count;
    }

    public bool CheckEnough(int oreId, int cost)
    {
        var oreData = GetCacheData(oreId);
        return oreData.CheckEnough(cost);
    }

    public long GetLackCount(int oreId, long cost)
    {
        var oreData = GetCacheData(oreId);
        return oreData.GetLackCount(cost);
    }

    /// <summary>
    /// Updates each ore named in the push's "main" map and writes its Data back into the cached
    /// user data before saving.
    /// </summary>
    public override void SetCacheData(object userData)
    {
        Dictionary<string, object> tempData = userData.toDictionary();
        if (tempData.isEmpty())
        {
            return;
        }

        Dictionary<string, object> tempMainData = tempData.dictionaryValue<string, object>("main");
        Dictionary<string, object> mainData = _userData.dictionaryValue<string, object>("main");
        foreach (var pair in tempMainData)
        {
            string key = pair.Key;
            Dictionary<string, object> oreData = pair.Value.toDictionary();


            OreData orderSectionData = GetCacheData(key.toInt());

            orderSectionData.ReloadData(oreData);
            mainData[key] = orderSectionData.Data;

            NotificationCenter.Default.Post("OreSingleDataReload", null, orderSectionData);
        }

        NotificationCenter.Default.Post("OreDataReload");

        SaveUserData();
    }

    /// <summary>
    /// Advances every ore each tick, posting one notification per ore and then one overall.
    /// </summary>
    private void UpdateOreData(object param)
    {
        foreach (var oreData in _oreDatas.ToValues)
        {
            oreData.UpdateOreData();
            NotificationCenter.Default.Post("OreSingleDataReload", null, oreData);
        }
        NotificationCenter.Default.Post("OreDataReload");
    }
}
