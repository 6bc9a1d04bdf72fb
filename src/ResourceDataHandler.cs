/*
 * Keeps resource definitions from resource.json and the player's amount of each one. Config loads
 * first; OnLoadUserData then creates one ResourceData per configured id, using the saved record or
 * a seed holding only the id. SetCacheData merges server updates into those objects and into
 * _userData, then saves and posts a reload notification for each resource. Cost checks are passed
 * on to the matching ResourceData.
 */
using System.Collections.Generic;
using GameLib.NotificationCenter;
using UnityEngine;

//资源数据处理类
sealed class ResourceDataHandler : DataHandler<ResourceDataHandler>
{
    public const string WebSocketModuleResource = "Resource";

    private Dictionary<int, ResourceConfig> _resourceConfigs;
    private Dictionary<int, ResourceData> _resourceDatas;

    protected override void OnInit()
    {
        _resourceConfigs = new Dictionary<int, ResourceConfig>();
        _resourceDatas = new Dictionary<int, ResourceData>();

        _configRelativeURL = "resource.json";
        _tableName = "resource";
    }

    public Dictionary<int, ResourceData> resourceDatas
    {
        get { return _resourceDatas; }
    }

    public int ticketSpeedupTime
    {
        get;
        private set;
    }

    #region Config, UserData

    /// <summary>
    /// Clears the player resources and asks ObjectDataHandler to drop its "resource" entries; the
    /// configs are kept.
    /// </summary>
    public override void CleanCacheData()
    {
        _resourceDatas.Clear();

        ConfigHandler<ObjectDataHandler>.Instance.CleanDataByType("resource");
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        // Cleared first, so a reload replaces the old entries rather than failing in Add on
        // existing keys.
        _resourceConfigs.Clear();
        Dictionary<string, object> resources = DictionaryConvert.dictionaryValue(_config, "config");
        foreach (KeyValuePair<string, object> pair in resources)
        {
            ResourceConfig config = new ResourceConfig();
            _resourceConfigs.Add(ObjectConvert.toInt(pair.Key), config);
            config.ReloadConfig(ObjectConvert.toDictionary(pair.Value));
        }

        // speedupTime is read from the config entry whose key is the string "7", and it is 0 if
        // absent.
        ticketSpeedupTime = DictionaryConvert.intValue(
            DictionaryConvert.dictionaryValue(
                DictionaryConvert.dictionaryValue(_config, "config"),
                ObjectConvert.toString(7)), "speedupTime");
    }

    protected override void OnLoadUserData()
    {
        Dictionary<string, object> resources = DictionaryConvert.dictionaryValue(_config, "config");
        Dictionary<string, object> userDatas = DictionaryConvert.dictionaryValue(_userData, "main");
        // _resourceDatas must be empty when this runs, since Add throws on an existing key;
        // CleanCacheData empties it.
        foreach (KeyValuePair<string, object> pair in resources)
        {
            ResourceData resourceData = new ResourceData();
            _resourceDatas.Add(ObjectConvert.toInt(pair.Key), resourceData);

            object userData = null;
            if (userDatas.TryGetValue(pair.Key, out userData) == true)
            {
                resourceData.ReloadData(ObjectConvert.toDictionary(userData));
            }
            else
            {
                resourceData.ReloadData(new Dictionary<string, object>{
                    { "id", pair.Key }
                });
            }
        }
    }

    public ResourceConfig GetCacheConfig(int id)
    {
        return DictionaryConvert.objectValue(_resourceConfigs, id, (ResourceConfig)null);
    }

    public ResourceData GetCacheData(int id)
    {
        return DictionaryConvert.objectValue(_resourceDatas, id, (ResourceData)null);
    }
    #endregion

    #region Cals

    /// <summary>
    /// Both checks look up the resource by id and pass the cost to ResourceData for the comparison.
    /// </summary>
    public bool CheckEnough(int id, long cost)
    {
        ResourceData resource = GetCacheData(id);
        return resource.CheckEnough(cost);
    }

    public long GetLackCount(int id, long cost)
    {
        ResourceData resource = GetCacheData(id);
        return resource.GetLackCount(cost);
    }
    #endregion

    #region Web

    public override void SetCacheData(object userData)
    {
        Dictionary<string, object> dic = ObjectConvert.toDictionary(userData);
        if (dic.isEmpty())
        {
            return;
        }

        // Each updated resource is reloaded in place, and its Data is written back under the same
        // string key in _userData["main"] before one save.
        Dictionary<string, object> mainData = DictionaryConvert.dictionaryValue(dic, "main");
        Dictionary<string, object> resourceData = DictionaryConvert.dictionaryValue(_userData, "main");
        foreach (KeyValuePair<string, object> pair in mainData)
        {
            string key = pair.Key;
            Dictionary<string, object> vData = ObjectConvert.toDictionary(pair.Value);
            ResourceData data = GetCacheData(ObjectConvert.toInt(key));
            data.ReloadData(vData);

            resourceData[key] = data.Data;

            NotificationCenter.Default.Post(ResourceNotification.DataReload, null, data);
        }
        SaveUserData();
    }
    #endregion
}
