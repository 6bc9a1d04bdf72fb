/*
 * Manages speed-up props. It parses protobuf config from speedUpProps.bytes, builds one
 * SpeedUpPropsData per config entry from the user's "main" data, and builds one
 * SpeedUpAnimationData per ore; it then answers rate and list queries over these. OnInit creates
 * the collections, OnLoadConfig fills SpeedUpPropsConfigRoot, and OnLoadUserData needs both, plus
 * OreDataHandler's ores. Server updates arrive through SetCacheData, which reloads the affected
 * entries, writes them back into _userData, saves, and reschedules the completion notification.
 * CleanCacheData stops timers, disposes animation data and empties the caches so that user data
 * can be loaded again.
 */
using System.Collections.Generic;
using GameHTTP;
using GameLib.NotificationCenter;
using UnityEngine;

internal sealed class SpeedUpPropsDataHandler : DataHandler<SpeedUpPropsDataHandler>
{
    public const string WebSocketModuleSpeedUpProps = "SpeedUpProps";
    public const string WebSocketActionUse = "use";

    public const string SpeedUpProps2Key = "speedUpProps2";
    public const string SpeedUpProps3Key = "speedUpProps3";
    public const string SpeedUpProps4Key = "speedUpProps4";
    public const string SpeedUpProps5Key = "speedUpProps5";

    /// <summary>
    /// Grade keys from highest to lowest; GetMantoForemanGradeCountList seeds each one with zero.
    /// </summary>
    public static readonly string[] StarKeyList = {"6", "5", "4", "3", "2"};
    /// <summary>
    /// Reused on every call; GetMantoForemanGradeCountList clears and returns this same instance,
    /// so a previously returned result changes on the next call.
    /// </summary>
    private Dictionary<string, int> _listDic = new Dictionary<string, int>();

    private Dictionary<int, SpeedUpPropsData> _speedUpPropsDatas;
    private List<SpeedUpPropsData> _speedUpPropsDataList;
    private List<SpeedUpPropsConfig> _speedUpPropsConfigList;
    private Dictionary<int, SpeedUpAnimationData> _speedUpAnimationDatas;

    public SpeedUpPropsConfigRoot SpeedUpPropsConfigRoot;

    /// <summary>
    /// Starts at a base of 1 and adds the Rate of each global prop (TargetOreId 0) whose window
    /// includes now, both ends inclusive. With active rates 2 and 3 it gives 1+2+3 = 6, and with
    /// none active it gives 1.
    /// </summary>
    public int AllOreSpeed {
        get {
            int now = NTPManger.Instance.time;
            int rate = 1;
            foreach (var propsData in _speedUpPropsDataList)
            {
                if (propsData.Config.TargetOreId != 0)
                    continue;
                if (propsData.Config.Id == 6) //阿里兰娜加速快捷按钮屏蔽
                    continue;
                if (propsData.StartTime <= now && now <= propsData.EndTime)
                {
                    rate += propsData.Config.Rate;
                }
            }
            return rate;
        }
    }

    /// <summary>
    /// Unlike AllOreSpeed, it starts at 0 and adds Rate+1 for each active prop; the same rates 2
    /// and 3 give 3+4 = 7, and with none active it gives 0.
    /// </summary>
    public int ShowAllSpeed {
        get {
            int now = NTPManger.Instance.time;
            int rate = 0;
            foreach (var propsData in _speedUpPropsDataList)
            {
                if (propsData.Config.TargetOreId != 0)
                    continue;
                if (propsData.Config.Id == 6) //阿里兰娜加速快捷按钮屏蔽
                    continue;
                if (propsData.StartTime <= now && now <= propsData.EndTime)
                {
                    rate += propsData.Config.Rate + 1;
                }
            }
            return rate;
        }
    }

    protected override void OnInit ()
    {
        _configRelativeURL = "speedUpProps.bytes";
        _tableName = "speedUpProps";
        _speedUpPropsDatas = new Dictionary<int, SpeedUpPropsData>();
        _speedUpPropsDataList = new List<SpeedUpPropsData>();
        _speedUpPropsConfigList = new List<SpeedUpPropsConfig>();
        _speedUpAnimationDatas = new Dictionary<int, SpeedUpAnimationData>();
        // Marks the config as binary; OnLoadConfig parses textAsset.bytes with the protobuf parser
        // instead of reading a dictionary.
        isProtobuf = true;
    }

    /// <summary>
    /// Each end timer is stopped before the dictionary is cleared, since afterwards no reference to
    /// the data remains to stop it. Clearing is also required before OnLoadUserData runs again,
    /// because that method uses Add.
    /// </summary>
    public override void CleanCacheData()
    {
        foreach (var data in _speedUpPropsDatas)
        {
            data.Value.RemoveEndTimer();
        }
        _speedUpPropsDatas.Clear();
        _speedUpPropsDataList.Clear();
        foreach (var data in _speedUpAnimationDatas)
        {
            data.Value.Dispose();
        }
        _speedUpAnimationDatas.Clear();
        ConfigHandler<ObjectDataHandler>.Instance.CleanDataByType("speedUpProps");
    }

    protected override void OnLoadConfig (TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        // The protobuf parser throws on malformed bytes, leaving the previous config in place.
        SpeedUpPropsConfigRoot = global::SpeedUpPropsConfigRoot.Parser.ParseFrom(textAsset.bytes);

        // Cleared so a reload does not append duplicates.
        _speedUpPropsConfigList.Clear();
        foreach (KeyValuePair<int, SpeedUpPropsConfig> configKV in SpeedUpPropsConfigRoot.Config)
        {
            configKV.Value.ReloadConfig();
            _speedUpPropsConfigList.Add(configKV.Value);
        }
    }

    protected override void OnLoadUserData ()
    {
        var mainData = this._userData.dictionaryValue<string, object>("main", null);
        if (mainData == null)
        {
            mainData = new Dictionary<string, object>();
        }
        // Driven by the config, not the user data: every configured prop gets a data entry, with
        // count 0 when the user has none, and user entries without a config are ignored.
        foreach (KeyValuePair<int, SpeedUpPropsConfig> configKV in SpeedUpPropsConfigRoot.Config)
        {
            var data = new SpeedUpPropsData();
            object obj = null;
            // User data stores each prop under its id as a string.
            if (mainData.TryGetValue(configKV.Key.toString(), out obj))
            {
                data.ReloadData(obj.toDictionary());
            }
            else
            {
                data.ReloadData(new Dictionary<string, object>() {
                    {"id", configKV.Key},
                    {"count", 0},
                });
            }
            // Keyed by the id that ReloadData parsed; Add throws if that id is already present.
            _speedUpPropsDatas.Add(data.Id, data);
        }
        // Replaces the list with a new one built from the dictionary values, so lists handed out
        // earlier keep the old entries.
        _speedUpPropsDataList = _speedUpPropsDatas.getValuesList();
        // One animation data per ore, keyed by ore id.
        ExtendDictionary<int, OreData> ores = DataHandler<OreDataHandler>.Instance.Ores;
        foreach (var ore in ores)
        {
            int oreId = ore.Value.id;

            var speedUpAnimationData = new SpeedUpAnimationData();
            speedUpAnimationData.oreId = oreId;
            speedUpAnimationData.Init();
            speedUpAnimationData.ReloadData();
            _speedUpAnimationDatas.Add(oreId, speedUpAnimationData);
        }
    }

    #region Propertys
    /// <summary>
    /// Returns the latest RecoverTime among unlocked props, or 0 when none is unlocked or all times
    /// are 0 or lower.
    /// </summary>
    public int GetLastPropRecoverTime()
    {
        int time = 0;
        foreach (var propsData in _speedUpPropsDataList)
        {
            if (!propsData.Config.isUnlocked)
                continue;
            if (propsData.RecoverTime > time)
                time = propsData.RecoverTime;
        }
        return time;
    }

    public SpeedUpPropsConfig GetCacheConfig(int id)
    {
        return SpeedUpPropsConfigRoot.Config.objectValue(id, null);
    }

    public SpeedUpPropsData GetCacheData(int id)
    {
        return _speedUpPropsDatas.objectValue(id, null);
    }

    public List<SpeedUpPropsData> GetDataList()
    {
        return GetDataListByPredicate();
    }

    /// <summary>
    /// Returns the first prop that targets this ore, or null when none does.
    /// </summary>
    public SpeedUpPropsData GetSingleOrePropsData(int oreId)
    {
        return _speedUpPropsDataList.Find(x =>
        {
            return x.Config.TargetOreId == oreId;
        });
    }

    public List<SpeedUpPropsData> GetRecoverDataList()
    {
        return GetDataListByPredicate(x => {
            return x.Config.CanRecover;
        });
    }

    public List<SpeedUpPropsData> GetRecoverDataListWithCount()
    {
        return GetDataListByPredicate(x => {
            return x.Count > 0 && x.Config.CanRecover;
        });
    }

    /// <summary>
    /// Props that target a single ore and whose RemainTime is zero or more.
    /// </summary>
    public List<SpeedUpPropsData> GetSingleOrePropDataListInEffect()
    {
        return GetDataListByPredicate(x => 
        {
            return x.RemainTime >= 0 && x.Config.TargetOreId != 0;
        });
    }

    /// <summary>
    /// Without a predicate it returns the internal list itself, so a caller that changes it changes
    /// this handler's state; with a predicate, FindAll returns a new list.
    /// </summary>
    public List<SpeedUpPropsData> GetDataListByPredicate(System.Predicate<SpeedUpPropsData> match = null)
    {
        if (match == null)
        {
            return _speedUpPropsDataList;
        }
        return _speedUpPropsDataList.FindAll(match);
    }

    public List<SpeedUpPropsConfig> GetConfigList()
    {
        return GetConfigListByPredicate();
    }

    public List<SpeedUpPropsConfig> GetRecoverConfigList()
    {
        return GetConfigListByPredicate(x => {
            return x.CanRecover;
        });
    }

    /// <summary>
    /// Same contract as GetDataListByPredicate: the internal list without a predicate, a new list
    /// with one.
    /// </summary>
    public List<SpeedUpPropsConfig> GetConfigListByPredicate(System.Predicate<SpeedUpPropsConfig> match = null)
    {
        if (match == null)
        {
            return _speedUpPropsConfigList;
        }
        return _speedUpPropsConfigList.FindAll(match);
    }

    public SpeedUpAnimationData GetSpeedUpAnimationData(int oreId)
    {
        return _speedUpAnimationDatas.objectValue(oreId, null);
    }
    #endregion

    #region Other
    public Dictionary<string, int> GetMantoForemanGradeCountList()
    {
        List<ForemanData> foremanList = DataHandler<ForemanDataHandler>.Instance.getInMantoForemans();
        _listDic.Clear();
        foreach (string key in StarKeyList)
        {
            _listDic[key] = 0;
        }

        foreach (ForemanData foremanData in foremanList)
        {
            string key = foremanData.Grade.toString();

            //1级和2级在界面显示上都先统一按2级算
            if (foremanData.Grade <= 2)
            {
                key = "2";
            }
            // Missing keys count from 0; foremen with grades 1, 2 and 5 give "2" = 2 and "5" = 1,
            // while "6", "4" and "3" stay 0.
            int count = _listDic.intValue(key, 0);
            ++count;
            _listDic[key] = count;
        }
        return _listDic;
    }
    #endregion

    #region Http
    /// <summary>
    /// Each of these rate getters delegates to the ore's SpeedUpAnimationData.
    /// </summary>
    public int GetSpeedRate(int oreId)
    {
        var speedUpAnimationData = GetSpeedUpAnimationData(oreId);
        return speedUpAnimationData.SpeedRate;
    }

    

    public int GetShowSpeedRate(int oreId)
    {
        var speedUpAnimationData = GetSpeedUpAnimationData(oreId);
        return speedUpAnimationData.ShowSpeedRate;
    }
    
    public int GetMantoSpeedRate(int oreId, int mantoId)
    {
        var speedUpAnimationData = GetSpeedUpAnimationData(oreId);
        return speedUpAnimationData.GetMantoSpeedRate(mantoId);
    }
    
    /// <summary>
    /// Returns early only for empty input. Otherwise it reloads each listed prop from the server's
    /// "main" entry and writes the prop's Data back into _userData["main"] under the same key,
    /// creating that section when it is missing. It then posts DataReload for each prop. Saving and
    /// rescheduling happen even when no "main" section is present.
    /// </summary>
    public override void SetCacheData(object userData)
    {
        var result = userData.toDictionary();
        if (result.isEmpty())
            return;
        Dictionary<string, object> mainData = result.dictionaryValue<string, object>("main", null);
        if (mainData != null)
        {
            Dictionary<string, object> selfUserData = _userData.dictionaryValue<string, object>("main", null);
            if (selfUserData == null)
            {
                selfUserData = new Dictionary<string, object>();
                _userData["main"] = selfUserData;
            }
            foreach (var item in mainData)
            {
                string key = item.Key;
                Dictionary<string, object> itemData = item.Value.toDictionary();
                var data = GetCacheData(key.toInt());
                data.ReloadData(itemData);
                selfUserData[key] = data.Data;
                NotificationCenter.Default.Post(SpeedUpPropsNotification.DataReload, null, data);
            }
        }
        SaveUserData();
        SingletonData<NotificationManager>.Instance.ScheduleSpeedUpPropsComplete();
    }
    #endregion

    #region WebSocket
    /// <summary>
    /// Returns NO_ERROR once the request is sent; the outcome arrives in WebUseHandler.
    /// </summary>
    public ServerErrorCode WebUse(int speedUpPropsId)
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(
            WebSocketModuleSpeedUpProps,
            WebSocketActionUse,
            WebUseHandler
        );
        request.SetParams("speedUpPropsId", speedUpPropsId);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebUseHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> reply = response.Data.toDictionary();
            Dictionary<string, object> changeObject = reply.dictionaryValue("changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            // Module data comes from the reply's "redisData" sub-dictionary, not from the whole
            // reply as in the share and shop handlers.
            Dictionary<string, object> redisData = reply.dictionaryValue("redisData");
            ConfigHandler<ModuleManager>.Instance.SetRedisData(redisData);
        }

        // Posted on failure too, so listeners must check response.ErrorCode.
        NotificationCenter.Default.Post(SpeedUpPropsNotification.UseResult, request, response);
    }
    #endregion
}
