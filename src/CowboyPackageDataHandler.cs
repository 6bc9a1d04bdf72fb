/*
 * Keeps the player's cowboy packages in a cache built from a JSON config and from the user data
 * under "main", and sends use, buy and reward requests over the websocket. Config entries are read
 * in OnLoadConfig and the player's packages in OnLoadUserData. SetCacheData then merges server
 * updates into both the cache and _userData["main"] and saves them. Each request method checks
 * locally first and returns at once. The matching handler later applies the server's
 * "changeObject", and the outcome reaches listeners only through a posted notification.
 */
using System.Collections.Generic;
using UnityEngine;
using GameHTTP;
using GameLib.NotificationCenter;

internal sealed class CowboyPackageDataHandler: DataHandler<CowboyPackageDataHandler>
{
    /// <summary>
    /// Module name passed to every WebSocketRequest this handler creates; the three action names
    /// below select the server operation.
    /// </summary>
    public const string WebSocketModuleCowboyPackage = "CowboyPackage";

    public const string WebSocketActionUse = "useCowboyPackage";
    public const string WebSocketActionBuy = "buyCowboyPackage";
    public const string WebSocketActionGetReward = "getSiphonCountReward";

    /// <summary>
    /// Static package settings keyed by the integer form of the config's string keys; OnLoadConfig
    /// fills it and CleanCacheData leaves it alone.
    /// </summary>
    private Dictionary<int, CowboyPackageConfig> _cowboyPackageConfigDatas;
    /// <summary>
    /// The player's packages keyed by package id; OnLoadUserData rebuilds it and SetCacheData
    /// updates it in place.
    /// </summary>
    private Dictionary<int, CowboyPackageData> _cowboyPackageDatas;

    /// <summary>
    /// Reused by GetShowPackDatas, so every call hands back this same list instance after refilling
    /// it.
    /// </summary>
    private List<CowboyPackageData> _showPackDatas;

    public Dictionary<int, CowboyPackageData> cowboyPackageDatas
    {
        get { return _cowboyPackageDatas; }
    }

    protected override void OnInit()
    {
        _cowboyPackageDatas = new Dictionary<int, CowboyPackageData>();

        _cowboyPackageConfigDatas = new Dictionary<int, CowboyPackageConfig>();
        // Config file name and table name stored in inherited fields.
        _configRelativeURL = "cowboyPackage.json";
        _tableName = "cowboyPackage";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        // Called before _config is read below.
        base.OnLoadConfig(textAsset);

        // Cleared first so a reload replaces entries rather than adding to them; Add would throw
        // on an id already present.
        _cowboyPackageConfigDatas.Clear();
        Dictionary<string, object> configArray = DictionaryConvert.dictionaryValue(_config, "config", null);
        foreach (var pair in configArray)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(pair.Value);
            CowboyPackageConfig config = new CowboyPackageConfig();
            config.ReloadConfig(data);
            _cowboyPackageConfigDatas.Add(ObjectConvert.toInt(pair.Key), config);
        }
    }

    public override void CleanCacheData()
    {
        // Only player data is dropped; config entries stay loaded. Objects of type "cowboyPackage"
        // held by ObjectDataHandler are cleared as well.
        _cowboyPackageDatas.Clear();
        ConfigHandler<ObjectDataHandler>.Instance.CleanDataByType("cowboyPackage");
    }

    protected override void OnLoadUserData()
    {
        // Rebuilds the cache from scratch from the "main" section of _userData, with each string
        // key converted to an int id.
        _cowboyPackageDatas.Clear();

        Dictionary<string, object> dataArray = DictionaryConvert.dictionaryValue(_userData, "main", null);
        foreach (var pair in dataArray)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(pair.Value);
            CowboyPackageData cowboyPackageData = new CowboyPackageData();
            cowboyPackageData.ReloadData(data);
            _cowboyPackageDatas.Add(ObjectConvert.toInt(pair.Key), cowboyPackageData);
        }
    }

    public CowboyPackageData GetCacheData(int cowboyPackageId)
    {
        return DictionaryConvert.objectValue(_cowboyPackageDatas, cowboyPackageId, null);
    }

    public CowboyPackageConfig GetConfigData(int cowboyPackageId)
    {
        return DictionaryConvert.objectValue(_cowboyPackageConfigDatas, cowboyPackageId, null);
    }

    /// <summary>
    /// Returns the cached packages in dictionary order, leaving out package id 3 while the
    /// "matesTab" system is still locked.
    /// </summary>
    public List<CowboyPackageData> GetShowPackDatas()
    {
        if(ObjectConvert.isNull(_showPackDatas))
        {
            _showPackDatas = new List<CowboyPackageData>();
        }
        // Clearing the shared list means a list returned by an earlier call changes too.
        _showPackDatas.Clear();
        var isUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("matesTab");
        foreach (var packData in _cowboyPackageDatas.Values)
        {
            if(packData.Id == 3 && !isUnlocked)
            {
                continue;
            }
            _showPackDatas.Add(packData);
        }
        return _showPackDatas;
    }

    //得到牛仔礼包某一项（星星最小或星星最大）
    public int GetPackStarInfo(int cowboyPackageId, bool isMax)
    {
        var packageConfig = GetConfigData(cowboyPackageId);
        int min = int.MaxValue;
        int max = 0;
        foreach(var pair in packageConfig.GradeWeightConfig)
        {
            int grade = ObjectConvert.toInt(pair.Key);
            min = Mathf.Min(grade, min);
            max = Mathf.Max(grade, max);
        }

        return isMax ? max : min;
    }

    /// <summary>
    /// True as soon as any cached package has a positive Count; an empty cache gives false.
    /// </summary>
    public bool HasCowboyPackage()
    {
        foreach (CowboyPackageData data in _cowboyPackageDatas.Values)
        {
            if (data.Count > 0)
            {
                return true;
            }
        }

        return false;
    }

    //record all package siphonCount
    public int AllPackageSiphonCount()
    {
        int siphon = 0;
        foreach (CowboyPackageData data in _cowboyPackageDatas.Values)
        {
            siphon += data.SiphonCount;
        }

        return siphon;
    }

    /// <summary>
    /// Merges a server push into the cache. An empty payload is ignored without saving or
    /// notifying.
    /// </summary>
    public override void SetCacheData(object userData)
    {
        Dictionary<string, object> socketData = ObjectConvert.toDictionary(userData);
        if (DictionaryConvert.isEmpty(socketData))
        {
            return;
        }

        Dictionary<string, object> dataArray = DictionaryConvert.dictionaryValue(socketData, "main", null);
        Dictionary<string, object> mainDict = DictionaryConvert.dictionaryValue(_userData, "main", null);

        foreach (var pair in dataArray)
        {
            string key = pair.Key;
            Dictionary<string, object> data = ObjectConvert.toDictionary(pair.Value);
            // This is the count the server sends, not the cached one. It is compared with the
            // cached Count before ReloadData overwrites it.
            int oldCount = DictionaryConvert.intValue(data, "count", 0);
            // An id not yet cached gets a new empty package added to the cache.
            CowboyPackageData cowboyPackageData = GetCacheData(ObjectConvert.toInt(key));
            if (ObjectConvert.isNull(cowboyPackageData))
            {
                cowboyPackageData = new CowboyPackageData();
                _cowboyPackageDatas.Add(ObjectConvert.toInt(key), cowboyPackageData);
            }
            // Posts HasNewPackageResult only when the incoming count is greater than the cached
            // one. For example, going from 2 to 3 posts it, while 3 to 3 or 3 to 1 does not.
            if (oldCount > cowboyPackageData.Count)
            {
                NotificationCenter.Default.Post("HasNewPackageResult");
            }
            cowboyPackageData.ReloadData(data);
            // Writes the package's Data back into _userData["main"] under the same string key, so
            // SaveUserData stores the merged state.
            mainDict[key] = cowboyPackageData.Data;
        }

        // Saves once and posts CowboyPackageDataReload once for the whole batch, after every entry
        // has been merged.
        SaveUserData();

        NotificationCenter.Default.Post("CowboyPackageDataReload");
    }

    #region websocket

    public ServerErrorCode CheckPackage(int cowboyPackageId)
    {
        // Looks only at the cached Count; the server makes its own check when the request arrives.
        int count = GetCacheData(cowboyPackageId).Count;
        if (count <= 0)
        {
            //牛仔包不足
            return ServerErrorCode.COWBOY_PACKAGE_NOT_ENOUGH;
        }

        return ServerErrorCode.NO_ERROR;
    }
		
    /// <summary>
    /// Returns NO_ERROR as soon as the request is sent. Success or failure of the use arrives later
    /// through "CowboyPackageUseResult".
    /// </summary>
    public ServerErrorCode WebUse(int cowboyPackageId)
    {
        var ret = CheckPackage(cowboyPackageId);
        // CheckPackage returns only NO_ERROR or this code, so every other case goes on to send the
        // request.
        if(ret == ServerErrorCode.COWBOY_PACKAGE_NOT_ENOUGH)
        {
            return ret;
        }

        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleCowboyPackage, WebSocketActionUse, WebUseHandler);
        request.SetParams("cowboyPackageId", cowboyPackageId);
        request.RequestStart();

        return ret;
    }

    /// <summary>
    /// The change set is applied only on success. The notification is posted in every case, with
    /// the request and response passed along.
    /// </summary>
    void WebUseHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> dataArray = ObjectConvert.toDictionary(response.Data);
            Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(dataArray, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
        }

        NotificationCenter.Default.Post("CowboyPackageUseResult", request, response);
    }

    public ServerErrorCode CheckBuy(int cowboyPackageId)
    {
        CowboyPackageConfig configData = GetConfigData(cowboyPackageId);
        // Looks up the cost list for the package's RealCostId and asks ObjectDataHandler whether
        // the player holds enough; its error code is returned unchanged.
        return ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(ConfigHandler<CostDataHandler>.Instance.GetCostList(configData.RealCostId));
    }

    public ServerErrorCode WebBuy(int cowboyPackageId, bool isOpenNow, int count = 1)
    {
        var ret = CheckBuy(cowboyPackageId);
        if(ret != ServerErrorCode.NO_ERROR)
        {
            return ret;
        }

        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleCowboyPackage, WebSocketActionBuy, WebBuyHandler);
        request.SetParams("cowboyPackageId", cowboyPackageId);
        request.SetParams("count", count);
        // WebBuyHandler does not read this flag. It travels on the request that is posted with
        // "CowboyPackageBuyResult", where listeners can read it.
        request.userData = isOpenNow;
        request.RequestStart();

        return ServerErrorCode.NO_ERROR;
    }

    void WebBuyHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> dataArray = ObjectConvert.toDictionary(response.Data);
            Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(dataArray, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            // Id and count are read back from the request's own parameters, not from the response.
            int cowboyPackageId = DictionaryConvert.intValue(request.Params, "cowboyPackageId", 0);
            int count = DictionaryConvert.intValue(request.Params, "count", 0);
            CowboyPackageConfig packageData = GetConfigData(cowboyPackageId);
            var realCost = packageData.RealCostId;
            var costField = ConfigHandler<CostDataHandler>.Instance.GetCostRepeatField(realCost);
            // Only the first cost entry is logged, scaled by the number bought. A cost count of 50
            // with count 2 logs 100 of that cost key.
            if (costField.Count > 0)
            {
                ObjectKeyCount costInfo = costField[0];
                DataHandler<StatisticDataHandler>.Instance.LogCowboyPackageSpendVirtualCurrencyEvent(cowboyPackageId, costInfo.Key, costInfo.Count * count);
            }
        }

        NotificationCenter.Default.Post("CowboyPackageBuyResult", request, response);
    }

    /// <summary>
    /// Always sends package id 1, whatever package the caller has in mind. The reward result
    /// arrives through "CowboyPackageGetReward".
    /// </summary>
    public ServerErrorCode WebGetReward()
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleCowboyPackage, WebSocketActionGetReward, WebGetRewardHandler);
        request.SetParams("cowboyPackageId", 1);
        request.RequestStart();

        return ServerErrorCode.NO_ERROR;
    }

    void WebGetRewardHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> dataArray = ObjectConvert.toDictionary(response.Data);
            Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(dataArray, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
        }

        NotificationCenter.Default.Post("CowboyPackageGetReward", request, response);
    }
    #endregion
}
