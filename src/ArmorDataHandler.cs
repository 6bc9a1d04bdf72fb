/*
 * Keeps armor configuration and the player's armor instances in memory and sends armor upgrade
 * requests over the web socket. Config comes from a protobuf file parsed in OnLoadConfig.
 * Instances come from the "main" dictionary of the user data in OnLoadUserData and SetCacheData.
 * Changes to the instance dictionary are followed by rebuilding the flat list that the query
 * methods filter and sort. Attribute previews combine three config tables in GetAttributeValue,
 * and GetBattleAttributes and ArmorUpgradeInfo return shared objects that the next call
 * overwrites. Upgrade results arrive in handlers that apply the server's changeObject and post
 * ArmorNotification names.
 */
using System;
using System.Collections.Generic;
using GameHTTP;
using Google.Protobuf;
using Proyecto26;
using UnityEngine;
using UnityEngine.Profiling;
using Wanderer;

/// <summary>
/// Notification names posted through the notification center. DataReload is posted once per armor
/// merged in SetCacheData, with that ArmorData as payload. DataReloadList is posted after the list
/// is rebuilt. The two upgrade result names come from the web handlers, with the request and
/// response.
/// </summary>
public class ArmorNotification
{
    public const string DataReload = "ArmorDataReloadNotification";
    public const string DataReloadList = "ArmorDataReloadListNotification";
    public const string ArmorUpgradeLevelResult = "ArmorUpgradeLevelResultNotification";
    public const string ArmorUpgradeStarResult = "ArmorUpgradeStarResultNotification";
    public const string ArmorUpgradeResultEndoOfTheAnimation = "ArmorUpgradeResultEndoOfTheAnimationResultNotification";
}

sealed class ArmorDataHandler : DataHandler<ArmorDataHandler>
{
    /// <summary>
    /// Module and action names passed to WebSocketRequest.CreateRequest for the two upgrade calls.
    /// </summary>
    public const string WebSocketModuleArmor = "Armor";
    public const string WebSocketActionUpgradeLevel = "upgradeLevel";
    public const string WebSocketActionUpgradeGrade = "upgradeGrade";

    /// <summary>
    /// Parsed protobuf root; GetAttributeValue and GetGaradeSkill read its tables directly, so
    /// OnLoadConfig must have run first.
    /// </summary>
    private ArmorConfigRoot _configRoot = null;
    /// <summary>
    /// Config entries keyed by armor config id.
    /// </summary>
    private Dictionary<int, ArmorConfig> _armorDatas = null;
    /// <summary>
    /// Owned armor keyed by instance id; LoadCacheData reuses an existing entry, so other holders
    /// of that object see updated values.
    /// </summary>
    private Dictionary<int, ArmorData> _armorInstanceDatas = null;
    /// <summary>
    /// Snapshot of the dictionary values that the query methods filter; it does not follow the
    /// dictionary until it is rebuilt after an add or remove.
    /// </summary>
    private List<ArmorData> _armorInstanceDataList = null;
    /// <summary>
    /// Reused as the return value of ArmorUpgradeInfo, so each call overwrites what the previous
    /// caller received.
    /// </summary>
    private EquipmentUpgradeInfoData _equipmentUpgradeInfo = new EquipmentUpgradeInfoData();
    /// <summary>
    /// Cleared and refilled by each GetBattleAttributes call and returned directly.
    /// </summary>
    private Dictionary<string, object> _battleAttributes = new Dictionary<string, object>();
    /// <summary>
    /// Scratch collections for GetNotInThisBattleDataList; the result list is cleared at the start
    /// of every call, which empties the list a previous caller was given.
    /// </summary>
    private List<int> _getNotInThisBattleDataIds = new List<int>();
    private List<ArmorData> _getNotInThisBattleDatas = new List<ArmorData>();

    /// <summary>
    /// Creates the dictionaries that the load methods clear and refill, and sets the inherited
    /// fields that mark the config as protobuf and name its file and table.
    /// </summary>
    protected override void OnInit()
    {
        _armorDatas = new Dictionary<int, ArmorConfig>();
        _armorInstanceDatas = new Dictionary<int, ArmorData>();
        isProtobuf = true;
        _configRelativeURL = "armor.bytes";
        _tableName = "armor";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        _configRoot = ArmorConfigRoot.Parser.ParseFrom(textAsset.bytes);

        _armorDatas.Clear();
        foreach (var kvp in _configRoot.Config)
        {
            // Each config entry gets ReloadData before it is stored; clearing first drops ids
            // missing from the new file.
            kvp.Value.ReloadData();
            _armorDatas[kvp.Key] = kvp.Value;
        }
    }

    protected override void OnLoadUserData()
    {
        // Rebuilds the cache from scratch, so instances no longer present in user data disappear.
        _armorInstanceDatas.Clear();

        Dictionary<string, object> dict = _userData.dictionaryValue("main");
        foreach (var kvp in dict)
        {
            LoadCacheData(kvp);
        }

        _armorInstanceDataList = _armorInstanceDatas.getValuesList();
    }

    /// <summary>
    /// The result is the product of three lookups: the base value for grade and level, the
    /// born-grade factor for the armor's default grade, and the armor's rate. Any type other than
    /// "damage" reads Health, and any valueType other than "add" reads Multiple. Example: base Add
    /// damage 10, born-grade Add damage 1.5 and rate damage 2 give 10 × 1.5 × 2 = 30.
    /// </summary>
    public float GetAttributeValue(int armorId, int defaultGrade, int grade, int level, string type, string valueType)
    {
        ArmorRateAttributeConfig rateAttribute = _configRoot.RateAttributeConfig.objectValue(armorId, null);
        float rateAttributeValue = 0;
        if (type == "damage")
        {
            rateAttributeValue = rateAttribute.Damage;
        }
        else
        {
            rateAttributeValue = rateAttribute.Health;
        }

        ArmorBornGradeAttributeConfig bornGradeAttribute = _configRoot.BornGradeAttributeConfig.objectValue(defaultGrade, null);
        EquipmentBaseValue bornGradeBaseValueAtrribute;
        if (valueType == "add")
        {
            bornGradeBaseValueAtrribute = bornGradeAttribute.Add;
        }
        else
        {
            bornGradeBaseValueAtrribute = bornGradeAttribute.Multiple;
        }

        float bornGradeAttributeValue = 0;
        if (type == "damage")
        {
            bornGradeAttributeValue = bornGradeBaseValueAtrribute.Damage;
        }
        else
        {
            bornGradeAttributeValue = bornGradeBaseValueAtrribute.Health;
        }

        // Base values are nested by grade, then by level; both keys must exist in config.
        ArmorBaseAttributeGradeConfig baseAttributeGradeConfig = _configRoot.BaseAttributeConfig.Grades.objectValue<int, ArmorBaseAttributeGradeConfig>(grade, null);
        ArmorBaseAttributeLevelConfig baseAttributeLevelConfig = baseAttributeGradeConfig.Levels.objectValue<int, ArmorBaseAttributeLevelConfig>(level, null);
        EquipmentBaseValue baseAttributeValue;
        if (valueType == "add")
        {
            baseAttributeValue = baseAttributeLevelConfig.Add;
        }
        else
        {
            baseAttributeValue = baseAttributeLevelConfig.Multiple;
        }

        float baseAttributeIntValue = 0;
        if (type == "damage")
        {
            baseAttributeIntValue = baseAttributeValue.Damage;
        }
        else
        {
            baseAttributeIntValue = baseAttributeValue.Health;
        }
        return baseAttributeIntValue * bornGradeAttributeValue * rateAttributeValue;
    }


    /// <summary>
    /// Parses the user-data key as the instance id, creates the ArmorData only if it is not cached
    /// yet, then refreshes it from the value dictionary. The flat list is not rebuilt here, so
    /// callers do that.
    /// </summary>
    private ArmorData LoadCacheData(KeyValuePair<string, object> kvp)
    {
        int instanceId = kvp.Key.toInt();
        ArmorData data = GetCacheData(instanceId);
        if (data == null)
        {
            data = new ArmorData();
            _armorInstanceDatas[instanceId] = data;
        }
        data.ReloadData(kvp.Value.toDictionary());
        return data;
    }

    public ArmorConfig GetConfigData(int armorId)
    {
        return _armorDatas.objectValue(armorId, null);
    }

    public List<ArmorData> GetInstanceDatas()
    {
        return _armorInstanceDataList;
    }

    /// <summary>
    /// Returns armor with no foreman (ForemanInstanceId 0), excluding the given instance id. They
    /// are ordered by grade descending, then level descending, then config id ascending; negating a
    /// comparison turns ascending into descending.
    /// </summary>
    public ArmorData[] GetNotEquippedDatas(int id)
    {
        List<ArmorData> list = _armorInstanceDataList.FindAll(x => x.ForemanInstanceId == 0 && x.Id != id);
        list.Sort((x, y) =>
        {
            int _temp = x.Grade.CompareTo(y.Grade);
            if (_temp != 0) return -_temp;
            _temp = x.Level.CompareTo(y.Level);
            if (_temp != 0) return -_temp;
            return x.ConfigId.CompareTo(y.ConfigId);
        });
        return list.ToArray();
    }

    //在战斗中有指挥官或者是没有在战斗中的武器
    public ArmorData[] GetNotInBattleTeamDatasSort(int foremanInstanceId)
    {
        // Keeps an armor unless its foreman is reported in battle and is not the given foreman.
        List<ArmorData> list = _armorInstanceDataList.FindAll(obj =>
        {
            if (DataHandler<BattlePrepareDataHandler>.Instance.CheckContainsForemanInBattle(obj.ForemanInstanceId) && foremanInstanceId != obj.ForemanInstanceId)
            {
                return false;
            }
            return true;
        });
        list.Sort((x, y) =>
        {
            // Mapping the given foreman's armor to -1 and others to 0 sorts it first. Ties fall
            // back to grade and level descending, then config id ascending. If the given id is 0,
            // unequipped armor comes first.
            int _x = (x.ForemanInstanceId == foremanInstanceId) ? -1 : 0;
            int _y = (y.ForemanInstanceId == foremanInstanceId) ? -1 : 0;
            int _temp;
            _temp = _x.CompareTo(_y);
            if (_temp != 0) return _temp;
            _temp = x.Grade.CompareTo(y.Grade);
            if (_temp != 0) return -_temp;
            _temp = x.Level.CompareTo(y.Level);
            if (_temp != 0) return -_temp;
            return x.ConfigId.CompareTo(y.ConfigId);

        });
        return list.ToArray();
    }

    public ArmorData[] GetInstanceDatasSort()
    {
        // Sorts the shared list in place, so later GetInstanceDatas callers see this order too;
        // the returned array is a separate copy.
        _armorInstanceDataList.Sort((x, y) =>
        {
            int _temp = x.Grade.CompareTo(y.Grade);
            if (_temp != 0) return -_temp;
            _temp = x.Level.CompareTo(y.Level);
            if (_temp != 0) return -_temp;
            return x.ConfigId.CompareTo(y.ConfigId);
        });
        return _armorInstanceDataList.ToArray();
    }

    public int GetGaradeSkill(int weaponId, int grade)
    {
        // Looks up the grade config table by the given id, then by grade, and returns that entry's
        // SkillLevel.
        return _configRoot.GradeAttributeConfig.objectValue(weaponId, null).Grades.objectValue(grade, null).SkillLevel;
    }

    public ArmorData GetCacheData(int instanceId)
    {
        return _armorInstanceDatas.objectValue(instanceId, null);
    }
    public int getCurrentArmorCount()
    {
        return _armorInstanceDatas.Count;
    }

    void RemoveCacheData(int instanceId)
    {
        _armorInstanceDatas.Remove(instanceId);
    }

    /// <summary>
    /// Sums the experience each listed armor would provide, from its grade and level in the growth
    /// config. Ids not in the cache add nothing, and a repeated id counts each time.
    /// </summary>
    public int GetUseEquipmentExp(List<int> list)
    {
        int totalExp = 0;
        foreach (var eachInstanceId in list)
        {
            ArmorData armorData = GetCacheData(eachInstanceId);
            if (armorData != null)
            {
                int provideExp = ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetProvideExpConfig(armorData.Grade, armorData.Level);
                totalExp += provideExp;
            }
        }
        return totalExp;
    }

    /// <summary>
    /// Previews the result of feeding the listed armor into this one without sending anything;
    /// returns null for an unknown instance id.
    /// </summary>
    public EquipmentUpgradeInfoData ArmorUpgradeInfo(int equipentId, List<int> list)
    {
        ArmorData armorData = GetCacheData(equipentId);
        if (armorData == null)
        {
            return null;
        }
        int totalExp = GetUseEquipmentExp(list);
        int newExp = armorData.Exp;

        int exp = totalExp;
        int newGrade = armorData.Grade;
        int defaultGrade = armorData.Config.DefaultGrade;
        int newLevel = armorData.Level;
        int maxLevel = armorData.MaxLevel;
        // Spends the pooled experience level by level. Each time current plus pooled experience
        // reaches the level's requirement, the surplus carries over and the level rises, capped at
        // MaxLevel. Example: Exp 30 plus 100 against a level needing 50 leaves 80 and one level
        // more. If the next level needs 80, the loop ends another level higher with curExp 0; if
        // it needs 100, it ends with curExp 80. Grade never changes here.
        while (exp > 0)
        {
            int levelExp = ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetUpgradeExpConfig(newGrade, newLevel);
            // At max level of the max grade, the remaining experience is dropped and the loop
            // ends.
            if (newLevel == maxLevel && newGrade == ConfigHandler<EquipmentGrowthDataHandler>.Instance.MaxGrade)
            {
                exp = 0;
                continue;
            }

            if (newExp + exp >= levelExp)
            {
                exp = (newExp + exp) - levelExp;
                newExp = 0;
                newLevel += 1;
                newLevel = Mathf.Min(maxLevel, newLevel);
            }
            else
            {
                newExp += exp;
                exp = 0;
            }
        }


        // The config id is passed as the equipmentId argument, so the rate attribute is looked up
        // by that value.
        Dictionary<string, object> attributes = this.GetBattleAttributes(armorData.ConfigId, defaultGrade, newGrade, newLevel, armorData.Config.Damage, armorData.Config.Health);
        // Extra keys are added to the shared battle-attribute dictionary before it is loaded into
        // the reused info object. addExp is the full pooled total, even when part of it was
        // dropped.
        attributes["grade"] = newGrade;
        attributes["level"] = newLevel;
        attributes["curExp"] = newExp;
        attributes["addExp"] = totalExp;

        if (_equipmentUpgradeInfo == null)
        {
            _equipmentUpgradeInfo = new EquipmentUpgradeInfoData();
        }
        _equipmentUpgradeInfo.ReloadData(attributes);
        return _equipmentUpgradeInfo;
    }

    /// <summary>
    /// Writes either "damage" or "damageRate", and either "health" or "healthRate", depending on
    /// whether each value type is "add". The dictionary is shared, so values from an earlier call
    /// are gone after this one.
    /// </summary>
    public Dictionary<string, object> GetBattleAttributes(int equipmentId, int defaultGrade, int grade, int level, string damgeValueType, string healthValueType)
    {
        _battleAttributes.Clear();
        if (damgeValueType == "add")
        {
            _battleAttributes["damage"] = GetAttributeValue(equipmentId, defaultGrade, grade, level, "damage", damgeValueType);
        }
        else
        {
            _battleAttributes["damageRate"] = GetAttributeValue(equipmentId, defaultGrade, grade, level, "damage", damgeValueType);
        }
        if (healthValueType == "add")
        {
            _battleAttributes["health"] = GetAttributeValue(equipmentId, defaultGrade, grade, level, "health", healthValueType);
        }
        else
        {
            _battleAttributes["healthRate"] = GetAttributeValue(equipmentId, defaultGrade, grade, level, "health", healthValueType);
        }

        return _battleAttributes;
    }

    /// <summary>
    /// Expects the instance id to be cached; the config is looked up by that instance's ConfigId.
    /// </summary>
    public ArmorConfig GetConfigDataByInstanceId(int instanceId)
    {
        ArmorData cacheData = this.GetCacheData(instanceId);
        return this.GetConfigData(cacheData.ConfigId);
    }

    /// <summary>
    /// Removes the armor from the stored "main" user data and from the cache, then rebuilds the
    /// list; no request is sent.
    /// </summary>
    public void SellWeapon(int instanceId)
    {
        Dictionary<string, object> armors = _userData.dictionaryValue("main");
        armors.Remove(instanceId.ToString());

        _armorInstanceDatas.Remove(instanceId);
        _armorInstanceDataList = _armorInstanceDatas.getValuesList();
    }

    /// <summary>
    /// Copies the list into an array, so the result survives the next call clearing the shared
    /// list.
    /// </summary>
    public ArmorData[] GetNotInThisBattleDatas(List<int> battleList, int otherId = 0)
    {
        var list = GetNotInThisBattleDataList(battleList, otherId);
        return list.ToArray();
    }

    public List<ArmorData> GetNotInThisBattleDataList(List<int> battleList, int otherId = 0)
    {
        //获取组队中其他指挥官
        _getNotInThisBattleDataIds.Clear();
        _getNotInThisBattleDatas.Clear();

        // Collects armor equipped by foremen in the team. It skips foremen not found, foremen
        // without armor (id 0) and the armor equal to otherId, so that armor stays selectable.
        foreach (var foremanInstanceId in battleList)
        {
            ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetCacheData(foremanInstanceId);
            if (foremanData != null && foremanData.ArmorInstanceId != 0 && foremanData.ArmorInstanceId != otherId)
            {
                _getNotInThisBattleDataIds.Add(foremanData.ArmorInstanceId);
            }
        }

        // FindAll gives a fresh list that replaces the field; the filter scans the id list once
        // for each armor.
        _getNotInThisBattleDatas = _armorInstanceDataList.FindAll(obj => { return !_getNotInThisBattleDataIds.Contains(obj.Id); });
        _getNotInThisBattleDatas.Sort((x, y) =>
        {
            int _temp;
            // Order: the otherId armor first, then unequipped before equipped (0 sorts before 1),
            // then grade and level descending, then config id ascending.
            int _x = x.Id == otherId ? 1 : 0;
            int _y = y.Id == otherId ? 1 : 0;
            _temp = _x.CompareTo(_y);
            if (_temp != 0) return -_temp;
            _x = x.ForemanInstanceId != 0 ? 1 : 0;
            _y = y.ForemanInstanceId != 0 ? 1 : 0;
            _temp = _x.CompareTo(_y);
            if (_temp != 0) return _temp;
            _temp = x.Grade.CompareTo(y.Grade);
            if (_temp != 0) return -_temp;
            _temp = x.Level.CompareTo(y.Level);
            if (_temp != 0) return -_temp;
            return x.ConfigId.CompareTo(y.ConfigId);
        });

        return _getNotInThisBattleDatas;
    }

    /// <summary>
    /// Merges server data into user data. An empty payload changes nothing, and maxId is copied
    /// when present. Each entry under "main" is loaded into the cache and written back as the
    /// ArmorData's Data; entries absent from the payload are kept. DataReload is posted per armor
    /// before saving, and DataReloadList only after the list is rebuilt.
    /// </summary>
    public override void SetCacheData(object userData)
    {
        Dictionary<string, object> newUserData = userData.toDictionary();
        if (newUserData.isEmpty())
        {
            return;
        }

        object maxId;
        if (newUserData.TryGetValue("maxId", out maxId))
        {
            _userData["maxId"] = maxId;
        }

        Dictionary<string, object> newMain = newUserData.dictionaryValue("main");
        Dictionary<string, object> main = _userData.dictionaryValue("main");
        foreach (var kvp in newMain)
        {
            ArmorData armorData = LoadCacheData(kvp);
            main[kvp.Key] = armorData.Data;
            GameLib.NotificationCenter.NotificationCenter.Default.Post(ArmorNotification.DataReload, null, armorData);
        }

        SaveUserData();
        _armorInstanceDataList = _armorInstanceDatas.getValuesList();
        GameLib.NotificationCenter.NotificationCenter.Default.Post(ArmorNotification.DataReloadList);
    }

    /// <summary>
    /// Returns ARMOR_IS_MAX_LEVEL without sending when the armor is at max level. Otherwise
    /// NO_ERROR only means the request was started, and the outcome comes through
    /// ArmorUpgradeLevelResult.
    /// </summary>
    public ServerErrorCode WebUpgradeLevel(int instanceId, List<int> consumeArmors)
    {
        ArmorData data = GetCacheData(instanceId);
        if (data.IsMaxLevel)
        {
            return ServerErrorCode.ARMOR_IS_MAX_LEVEL;
        }

        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleArmor, WebSocketActionUpgradeLevel, WebUpgradeLevelHandler);
        request.SetParams("armorId", instanceId);
        request.SetParams("consumeArmors", JsonParse.SerializeObject(consumeArmors));
        // The consumed ids ride on the request, so the handler can remove exactly those armor once
        // the server answers.
        request.userData = consumeArmors;
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebUpgradeLevelHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> responseData = response.Data.toDictionary();
            Dictionary<string, object> changeObject = responseData.dictionaryValue("changeObject");
            // Applies the server's changeObject through ModuleManager before the consumed armor is
            // removed.
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            List<int> consumeArmors = request.userData.toList<int>();
            foreach (var instance in consumeArmors)
            {
                // Consumed armor is removed from the stored user data and the cache only after
                // the server confirms, and the list is rebuilt.
                _userData.dictionaryValue("main").Remove(instance.ToString());
                this.RemoveCacheData(instance);
            }
            _armorInstanceDataList = _armorInstanceDatas.getValuesList();
        }

        // Posted on both success and failure with the request and response, so listeners check the
        // error code.
        GameLib.NotificationCenter.NotificationCenter.Default.Post(ArmorNotification.ArmorUpgradeLevelResult, request, response);
    }

    public ServerErrorCode WebUpgradeStar(int instanceId)
    {
        // Sends only the armor id; the handler applies changeObject on success and posts
        // ArmorUpgradeStarResult in every case.
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleArmor, WebSocketActionUpgradeGrade, WebUpgradeStarHandler);
        request.SetParams("armorId", instanceId);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebUpgradeStarHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> responseData = response.Data.toDictionary();

            Dictionary<string, object> changeObject = responseData.dictionaryValue("changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
        }

        GameLib.NotificationCenter.NotificationCenter.Default.Post(ArmorNotification.ArmorUpgradeStarResult, request, response);
    }
}
