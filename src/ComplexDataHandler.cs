/*
 * Tracks complex items: a ComplexConfig per id from complex.json and a ComplexData per id for the
 * user's holdings. OnLoadUserData creates a data entry for every configured id, filled from the
 * user's "main" data or from a bare id. Query methods filter configs by ComplexLevel, by unlock
 * state from UnlockSystemDataHandler and by user level. GetCanUnlockList adds view markers stored
 * in MessageDataHandler under "UnlockComplex". SetCacheData applies server updates only to ids
 * already cached, posting DataReload for each one, and then saves.
 */
using System;
using GameLib.NotificationCenter;
using System.Collections.Generic;
using GameHTTP;

public class ComplexNotification
{
    public const string DataReload = "ComplexDataReload";
}

internal sealed class ComplexDataHandler : DataHandler<ComplexDataHandler>
{
    public const string WebSocketModuleComplex = "Complex";

    private Dictionary<int, ComplexConfig> _complexConfigs;
    private ExtendDictionary<int, ComplexData> _complexDatas;

    /// <summary>
    /// Maps tab level to action name; being sorted, GetCanUnlockList checks levels 1, 2, 3 in that
    /// order.
    /// </summary>
    private SortedDictionary<int, string> _complexMap;
    /// <summary>
    /// One list reused by GetFusibleList; each call clears it, so a list returned earlier changes
    /// on the next call, and items GetCanUnlockList adds to its result go into this same list.
    /// </summary>
    private List<ComplexConfig> _fusibleList;

    public ExtendDictionary<int, ComplexData> Complexs
    {
        get { return _complexDatas; }
    }

    public ComplexDataHandler()
    {
        SortedDictionary<int, string> Map = new SortedDictionary<int, string>();
        Map.Add(1, "Junior");
        Map.Add(2, "Senior");
        Map.Add(3, "Master");
        this._complexMap = Map;
        this._fusibleList = new List<ComplexConfig>();
    }

    protected override void OnInit()
    {
        _complexConfigs = new Dictionary<int, ComplexConfig>();
        _complexDatas = new ExtendDictionary<int, ComplexData>();

        _configRelativeURL = "complex.json";
        _tableName = "complex";
    }

    /// <summary>
    /// Clears both the local entries and ObjectDataHandler's data of type "complex".
    /// </summary>
    public override void CleanCacheData()
    {
        _complexDatas.Clear();
        ConfigHandler<ObjectDataHandler>.Instance.CleanDataByType("complex");
    }

    protected override void OnLoadConfig(UnityEngine.TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        _complexConfigs.Clear();
        var dataSource = DictionaryConvert.dictionaryValue(_config, "config");
        // Config keys are id strings converted to int for lookup by GetConfigData.
        foreach (KeyValuePair<string, object> keyValuePair in dataSource)
        {
            ComplexConfig complexConfig = new ComplexConfig();
            _complexConfigs.Add(ObjectConvert.toInt(keyValuePair.Key), complexConfig);
            complexConfig.ReloadConfig(ObjectConvert.toDictionary(keyValuePair.Value));
        }
    }

    protected override void OnLoadUserData()
    {
        _complexDatas.Clear();
        Dictionary<string, object> config = DictionaryConvert.dictionaryValue(_config, "config");
        Dictionary<string, object> mainData = DictionaryConvert.dictionaryValue(_userData, "main");
        // Iterates the config rather than the user data, so every configured id gets an entry and
        // ids present only in user data are ignored.
        foreach (KeyValuePair<string, object> complexConfig in config)
        {
            ComplexData data = new ComplexData();
            _complexDatas.Add(ObjectConvert.toInt(complexConfig.Key), data);
            object rData;
            if (mainData.TryGetValue(complexConfig.Key, out rData))
            {
                data.ReloadData(ObjectConvert.toDictionary(rData));
            }
            else
            {
                // Ids with no saved data start from a dictionary holding only their id.
                data.ReloadData(new Dictionary<string, object>
                {
                    {"id",complexConfig.Key}
                });
            }
        }
    }

    public ComplexConfig GetConfigData(int complexId)
    {
        // Unknown ids yield null.
        return DictionaryConvert.objectValue(_complexConfigs, complexId, default(ComplexConfig));
    }

    public ComplexData GetCacheData(int complexId)
    {
        return _complexDatas.objectValue(complexId, null);
    }

    /// <summary>
    /// Sums count over every cached entry into a long.
    /// </summary>
    public long GetTotalCount()
    {
        long totalCount = 0;
        foreach (ComplexData data in _complexDatas.ToValues)
        {
            totalCount += data.count;
        }
        return totalCount;
    }

    public List<ComplexConfig> GetFusibleList(int complexLevel)
    {
        _fusibleList.Clear();
        foreach (KeyValuePair<int, ComplexConfig> keyValuePair in _complexConfigs)
        {
            var level = keyValuePair.Value.ComplexLevel;
            var isSystemUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("complex", ObjectConvert.toString(keyValuePair.Value.Id));
            if (isSystemUnlocked && level == complexLevel)
            {
                _fusibleList.Add(keyValuePair.Value);
            }
        }
        // Ascending by UnlockUserLevel, so the last element is the one with the highest unlock
        // level, which GetCanUnlockList relies on.
        _fusibleList.Sort((x, y)=>{return x.UnlockUserLevel.CompareTo(y.UnlockUserLevel);});
        return _fusibleList;
    }

    public int GetAllComplexCountByComplexLevel( int complexLevel)
    {
        int result = 0;
        foreach (KeyValuePair<int, ComplexConfig> keyValuePair in _complexConfigs)
        {
            var level = keyValuePair.Value.ComplexLevel;
            if (level == complexLevel)
            {
                result++;
            }
        }
        return result;
    }

    /// <summary>
    /// Picks the config at this level, still system-locked, with the smallest unlock level above
    /// the user's level. With the user at level 10 and configs unlocking at 8, 12 and 15, 8 is
    /// skipped and 12 wins if locked. When nothing qualifies, minUnlockLevel stays Int32.MaxValue
    /// and the MaxUserLevel check returns null.
    /// </summary>
    public ComplexConfig GetPreviewComplex(int complexLevel)
    {
        int currentLevel = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
        int minUnlockLevel = Int32.MaxValue;
        ComplexConfig complexConfig = null;
        foreach (KeyValuePair<int, ComplexConfig> keyValuePair in _complexConfigs)
        {
            var unlockLevel = keyValuePair.Value.UnlockUserLevel;
            if (unlockLevel > currentLevel && unlockLevel < minUnlockLevel && complexLevel == keyValuePair.Value.ComplexLevel)
            {
                var isSystemUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("complex", ObjectConvert.toString(keyValuePair.Value.Id));
                if (!isSystemUnlocked)
                {
                    minUnlockLevel = unlockLevel;
                    complexConfig = keyValuePair.Value;
                }
            }
        }
        if (minUnlockLevel > DataHandler<UserDataHandler>.Instance.GameUserData.MaxUserLevel)
        {
            return null;
        }

        return complexConfig;
    }

    /// <summary>
    /// Yields a list only when exactly one config is fusible at this level; it registers a view
    /// message keyed by action if missing, and returns the list only when GetViewData reports true.
    /// </summary>
    public List<ComplexConfig> GetUnlockTabList(int complexLevel, string action)
    {
        string messageType = "UnlockComplex";
        MessageData messageData = DataHandler<MessageDataHandler>.Instance.GetMessageData(messageType, null);
        List<ComplexConfig> fusibleList = GetFusibleList(complexLevel);
        if (fusibleList.Count == 1)
        {
            if (!messageData.HasMessageData(action))
            {
                UnityEngine.Debug.LogWarningFormat("AddViewMessage {0}: {1}", messageType, action);
                DataHandler<MessageDataHandler>.Instance.AddViewMessage(messageType, action);
            }
            bool isView = messageData.GetMessageData(action).GetViewData();
            if (isView)
            {
                return fusibleList;
            }
        }
        return null;
    }

    public List<ComplexConfig> GetCanUnlockList(int complexLevel, out ComplexConfig configData, out string action)
    {
        action = string.Empty;
        // The first tab level, in key order, whose GetUnlockTabList is non-null supplies the
        // action.
        foreach (KeyValuePair<int, string> keyValuePair in _complexMap)
        {
            var data = GetUnlockTabList(keyValuePair.Key, keyValuePair.Value);
            if (data != null)
            {
                action = keyValuePair.Value;
                break;
            }
        }

        // While guide 46 runs, only the "Junior" action is kept; any other is cleared.
        var isGuide = DataHandler<GuideDataHandler>.Instance.IsGuiding && DataHandler<GuideDataHandler>.Instance.CurrentGuideData.GuideConfig.Id == 46;
        if(isGuide && action != "Junior")
        {
            action = string.Empty;
        }

        List<ComplexConfig> fusibleList = GetFusibleList(complexLevel);
        string messageType = "UnlockComplex";
        MessageData messageData = DataHandler<MessageDataHandler>.Instance.GetMessageData(messageType, null);
        // Uses the last fusible config, the one with the highest unlock level; if its view marker
        // is set, it becomes configData and its id string the default action.
        if (fusibleList.Count > 0)
        {
            ComplexConfig lastConfigData = fusibleList[fusibleList.Count - 1];
            var lastIdString = ObjectConvert.toString(lastConfigData.Id);
            if (!messageData.HasMessageData(lastIdString))
            {
                UnityEngine.Debug.LogWarningFormat("AddViewMessage {0}: {1}", messageType, lastIdString);
                DataHandler<MessageDataHandler>.Instance.AddViewMessage(messageType, lastIdString);
            }
            bool isView = messageData.GetMessageData(lastIdString).GetViewData();
            if (isView)
            {
                configData = lastConfigData;
                if (string.IsNullOrEmpty(action))
                {
                    action = lastIdString;
                }
                return fusibleList;
            }
        }
        // Otherwise configData is the preview config, appended only to a non-empty list; with no
        // fusible configs an empty list is returned while configData may still be set.
        configData = GetPreviewComplex(complexLevel);
        if (fusibleList.Count > 0 && configData != null)
        {
            fusibleList.Add(configData);
        }
        return fusibleList;
    }

    /// <summary>
    /// Returns the preview's unlock level only when nothing is fusible at this level; 0 when
    /// something is fusible or no preview exists.
    /// </summary>
    public int GetTabUnlockUserLevel(int complexLevel)
    {
        List<ComplexConfig> fusibleList = GetFusibleList(complexLevel);
        if (fusibleList.Count == 0)
        {
            ComplexConfig previewConfig = GetPreviewComplex(complexLevel);
            if (previewConfig != null)
            {
                return previewConfig.UnlockUserLevel;
            }
        }
        return 0;
    }

    /// <summary>
    /// True as soon as any config's UnlockUserLevel is at or below the user's level;
    /// UnlockSystemDataHandler is not consulted here.
    /// </summary>
    public bool isSystemUnlocked()
    {
        foreach (KeyValuePair<int, ComplexConfig> keyValuePair in _complexConfigs)
        {
            var currentLevel = DataHandler<UserDataHandler>.Instance.GameUserData.userLevel;
            if (keyValuePair.Value.UnlockUserLevel <= currentLevel)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// complexId must exist in the loaded data, as GetCacheData returns null for unknown ids and
    /// the result is used directly.
    /// </summary>
    public bool CheckEnough(int complexId, int cost)
    {
        ComplexData data = GetCacheData(complexId);
        return data.CheckEnough(cost);
    }

    public long GetLackCount(int complexId, long cost)
    {
        ComplexData data = GetCacheData(complexId);
        return data.GetLackCount(cost);
    }

    public override void SetCacheData(object userData)
    {
        Dictionary<string, object> dataSource = ObjectConvert.toDictionary(userData, null);
        if (DictionaryConvert.isEmpty(dataSource))
        {
            return;
        }
        Dictionary<string, object> mainData = DictionaryConvert.dictionaryValue(dataSource, "main");
        Dictionary<string, object> cachedMainData = DictionaryConvert.dictionaryValue(_userData, "main");
        // Keys with no cached entry are skipped; for the rest the new Data is written back into
        // _userData's "main" so SaveUserData persists it.
        foreach (KeyValuePair<string, object> keyValuePair in mainData)
        {
            string matchStr = keyValuePair.Key;
            var data = ObjectConvert.toDictionary(keyValuePair.Value);
            var cachedData = GetCacheData(ObjectConvert.toInt(matchStr));
            if (cachedData == null)
            {
                continue;
            }
            cachedData.ReloadData(data);
            cachedMainData[matchStr] = cachedData.Data;

            NotificationCenter.Default.Post(ComplexNotification.DataReload, null, cachedData);
        }
        SaveUserData();
    }
}
