/*
 * Keeps track of which game features, called systems here, are unlocked for the player. OnInit
 * must run first because it creates the collections that the later steps clear and fill.
 * OnLoadConfig parses unlockSystem.json into unlock conditions keyed by numeric id and system
 * configs keyed by name, then rebuilds BattlePrepareDataHandler's mode list in unlock order. Saved
 * user data and server updates go into one UnlockSystemData per system. Once a stored flag is
 * true, a later false never resets it. Systems that become unlocked during an update are queued
 * for the guide animation and announced through NotificationCenter.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameLib.DataPersistent;
using GameLib.NotificationCenter;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnlockSystemDataHandler : DataHandler<UnlockSystemDataHandler> {
    /// <summary>
    /// Assigned to _tableName in OnInit.
    /// </summary>
    public const string TableName = "unlockSystem";

    public const string MantoTab = "mantoTab";

    public const string TradeTab = "tradeTab";

    public const string BattleTab = "battleTab";

    public const string WeaponTab = "weaponTab";

    public const string MatesTab = "matesTab";

    public const string League = "league";

    public const string Email = "email";

    public const string CupRank = "cupRank";

    public const string Manto = "manto";

    public const string FuseSlot = "fuseSlot";

    public const string Complex = "complex";

    public const string Ore = "ore";

    public const string ForemanSkillRefresh = "foremanSkillRefresh";

    public const string Boost = "boost";

    public const string Feedback = "feedback";

    public const string Cowboy = "cowboy";

    public const string Bag = "bag";

    public const string AdGoldBoost = "adGoldBoost";

    public const string AdFreeRewards = "adFreeRewards";

    public const string Alliance = "alliance";

    public const string Decoration = "decoration";

    public const string DecorationGoods = "decorationGoods";

    public const string PveBattle = "pveBattle";

    public const string DailyReward = "dailyReward";

    public const string EventPackEntry = "eventPackEntry";

    public const string GiftPack = "giftPack";

    public const string ExchangeTrade = "exchangeTrade";

    public const string Trade = "trade";

    public const string WestShop = "westShop";

    public const string Challenge = "challenge";

    public const string Vip = "vip";

    public const string InviteEntry = "inviteEntry";

    public const string OpenMantoAds = "openMantoAds";

    public const string SpinMantoReward = "spinMantoReward";

    public const string OrderSection = "orderSection";

    public const string Trials = "caveOfTrials";

    public const string RaidEntry = "raidEntry";

    public const string DailyQuestsEntry = "dailyQuestsEntry";

    public const string Raid = "raid";

    public const string DailyQuests = "dailyQuests";

    public const string UseAllSkills = "useAllSkills";

    public const string UseAllSkillsEntry = "useAllSkillsEntry";

    public const string Rate = "rate";

    public const string SpeedGoldLineAd = "speedGoldLineAd";

    public const string UpgradeCowboyAd = "upgradeCowboyAd";

    public const string ShareCriminal = "shareCriminal";

    public const string SpeedUpProps = "speedUpProps";

    public const string AutoCollect = "autoCollect";

    public const string FaqEntry = "faqEntry";

    public const string Chat = "chat";

    public const string MantoShortGoldGoToShop = "mantoShortGoldGoToShop";

    public const string SpeedupPropsItem = "speedupPropsItem";

    public const string MultigroupOrder = "multigroupOrder";

    public const string ShortcutUpgradeCowboy = "shortcutUpgradeCowboy";

    public const string TimeReward = "timeReward";

    public const string BatchUpgradeCowboy = "batchUpgradeCowboy";

    public const string MantoMileageRewards = "mantoMileageRewards";

    /// <summary>
    /// Filled from the "unlock" section of the config; the string keys are converted to int so they
    /// match each system's UnlockId.
    /// </summary>
    public Dictionary<int, UnlockConditionConfig> _unlockConditionConfigs;

    /// <summary>
    /// Filled from the "config" section and keyed by system name; each config also stores its own
    /// name in Key.
    /// </summary>
    public Dictionary<string, UnlockSystemConfig> _unlockSystemConfigs;

    /// <summary>
    /// Per-system user state, filled by OnLoadUserData and SetCacheData and emptied by
    /// CleanCacheData.
    /// </summary>
    public Dictionary<string, UnlockSystemData> _unlockSystemDatas;

    /// <summary>
    /// Systems that went from locked to unlocked in SetCacheData since the last
    /// ClearNewUnlockSystems; the Contains check keeps each name at most once.
    /// </summary>
    public List<string> _newUnlockSystems;

    public List<string> unlockTabSystem = new List<string>(new string[]{
        MantoTab,
        TradeTab,
        BattleTab,
        WeaponTab,
        MatesTab
    });

    /// <summary>
    /// Sorted in place by OnLoadConfig, and each name is mapped to a BattleModeType in that order.
    /// </summary>
    public List<string> battlePrepareTypes = new List<string>(new string[]{
        PveBattle,
        CupRank,
        League,
        Trials
    });

    /// <summary>
    /// The dictionaries and list are created here because OnLoadConfig, CleanCacheData and
    /// SetCacheData use them without null checks.
    /// </summary>
    protected override void OnInit() {
        _configRelativeURL = "unlockSystem.json";
        _tableName = TableName;
        _unlockConditionConfigs = new Dictionary<int, UnlockConditionConfig>();
        _unlockSystemConfigs = new Dictionary<string, UnlockSystemConfig>();
        _unlockSystemDatas = new Dictionary<string, UnlockSystemData>();
        _newUnlockSystems = new List<string>();
    }

    protected override void OnLoadConfig(TextAsset textAsset) {
        base.OnLoadConfig(textAsset);

        // Cleared before refilling so a config reload does not hit Add's exception for a key that
        // is already present.
        _unlockConditionConfigs.Clear();

        var unlockDic = _config.dictionaryValue("unlock");
        foreach (var item in unlockDic) {
            var config = new UnlockConditionConfig();
            config.ReloadConfig(item.Value.toDictionary());

            var key = item.Key.toInt();
            _unlockConditionConfigs.Add(key, config);
        }

        _unlockSystemConfigs.Clear();

        var configDic = _config.dictionaryValue("config");
        foreach (var item in configDic) {
            var config = new UnlockSystemConfig();
            config.Key = item.Key;
            config.ReloadConfig(item.Value.toDictionary());

            _unlockSystemConfigs.Add(item.Key, config);
        }

        // Orders by unlock level, then by unlock exp when levels tie. For example, if pveBattle
        // unlocks at level 3 and league at level 5, pveBattle sorts first. The comparer reads the
        // system configs that were just loaded, so it must run after the loop above.
        battlePrepareTypes.Sort((x, y) => {
            int levelX = Instance.GetUnlockLevel(x);
            int levelY = Instance.GetUnlockLevel(y);
            int level = levelX.CompareTo(levelY);

            if (level == 0) {
                int expX = Instance.GetUnlockExp(x);
                int expY = Instance.GetUnlockExp(y);
                return expX.CompareTo(expY);
            }
            else {
                return level;
            }
        });

        // A new list is built on each load with None at index 0, so the sorted modes start at
        // index 1. For example, sorted order pveBattle, cupRank, league, caveOfTrials gives [None,
        // PVE, CupRank, League, Trial].
        BattlePrepareDataHandler.Instance.BattlePrepareTypeList = new List<BattleModeType>();
        var battlePrepareTypeList = BattlePrepareDataHandler.Instance.BattlePrepareTypeList;
        battlePrepareTypeList.Add(BattleModeType.None);

        for (int i = 0; i < battlePrepareTypes.Count; i++) {
            // A name that matches none of the four branches is added as None.
            BattleModeType modeType = BattleModeType.None;
            if (battlePrepareTypes[i] == PveBattle) {
                modeType = BattleModeType.PVE;
            }
            else if (battlePrepareTypes[i] == CupRank) {
                modeType = BattleModeType.CupRank;
            }
            else if (battlePrepareTypes[i] == League) {
                modeType = BattleModeType.League;
            }
            else if (battlePrepareTypes[i] == Trials) {
                modeType = BattleModeType.Trial;
            }

            battlePrepareTypeList.Add(modeType);
        }
    }

    #region override DataHandler
    /// <summary>
    /// Also empties the new-unlock queue, so no guide is raised from data that has been dropped.
    /// </summary>
    public override void CleanCacheData() {
        base.CleanCacheData();
        ClearNewUnlockSystems();

        _unlockSystemDatas.Clear();
    }

    protected override void OnLoadUserData() {
        base.OnLoadUserData();

        // Each stored value is either a bare flag for the whole system or a dictionary of
        // child-system entries.
        foreach (var item in _userData) {
            var subDic = item.Value as Dictionary<string, object>;
            var data = new UnlockSystemData();
            data.System = item.Key;

            if (subDic == null) {
                data.ReloadUnlocked(item.Value.toBool());
            }
            else {
                data.ReloadData(item.Value.toDictionary());
            }

            // Add throws if the system is already present, so the dictionary has to be empty
            // before this runs, for example after CleanCacheData.
            _unlockSystemDatas.Add(item.Key, data);
        }
    }
    #endregion //override DataHandler

    #region UnlockSystemConfig
    public UnlockConditionConfig GetUnlockConditionConfig(int unlockId) {
        return _unlockConditionConfigs.objectValue(unlockId);
    }
    #endregion //UnlockSystemConfig

    #region UnlockSystemData
    public UnlockSystemData GetCacheData(string key) {
        return _unlockSystemDatas.objectValue(key);
    }

    /// <summary>
    /// Merges an update into both _userData and the per-system objects. A system first seen here
    /// gets a new UnlockSystemData. Bool values feed changedDatas and the new-unlock queue.
    /// Dictionary values are merged child by child and their keys reported in UnlockSystemResult.
    /// </summary>
    public override void SetCacheData(object userData) {
        var datas = userData.toDictionary();
        var unlockDatas = new Dictionary<string, object>();
        var changedDatas = new Dictionary<string, object>();

        foreach (var item in datas) {
            string system = item.Key;

            var data = GetCacheData(system);
            if (data == null) {
                data = new UnlockSystemData();
                data.System = system;

                _unlockSystemDatas.Add(system, data);
            }

            var subDic = item.Value as Dictionary<string, object>;
            if (subDic == null) {
                // isChanged holds the flag already stored. When it is true, the stored value is
                // kept, so an unlock is never reverted. When it is false, the incoming value is
                // written and recorded in changedDatas.
                bool isChanged = _userData.boolValue(system);
                if (!isChanged) {
                    _userData[item.Key] = item.Value;
                    changedDatas[item.Key] = item.Value;
                }

                // The state before and after is compared to find real transitions. An old false
                // with an incoming true queues the system and posts a reload. An incoming false,
                // or a system that was already unlocked, posts nothing.
                bool oldUnlocked = data.IsUnlocked;
                data.ReloadUnlocked(isChanged || item.Value.toBool());

                if (!oldUnlocked && data.IsUnlocked) {
                    if (!_newUnlockSystems.Contains(item.Key))
                        _newUnlockSystems.Add(item.Key);

                    NotificationCenter.Default.Post("UnlockSystemReloadData", system, item.Value);
                }
            }
            else {
                // Dictionary values get the same rule per child key: a child already stored as
                // true keeps its value, and any other child takes the incoming value.
                var cacheDic = _userData.dictionaryValue(system);
                if (cacheDic == null) {
                    cacheDic = new Dictionary<string, object>();
                    _userData[system] = cacheDic;
                }

                var datakeys = new List<object>();
                foreach (var subItem in subDic) {
                    bool oldSubBool = cacheDic.boolValue(subItem.Key);
                    // Every incoming child key is collected, whether or not its stored value
                    // changed.
                    datakeys.Add(subItem.Key);

                    if (!oldSubBool) {
                        cacheDic[subItem.Key] = subItem.Value;
                    }
                }

                data.ReloadData(cacheDic);

                unlockDatas[item.Key] = datakeys;

                // In this branch the reload notification is posted for every incoming dictionary,
                // even when no child changed.
                NotificationCenter.Default.Post("UnlockSystemReloadData", system, item.Value);
            }
        }

        if (unlockDatas.Count > 0) {
            NotificationCenter.Default.Post("UnlockSystemResult", null, unlockDatas);
        }

        // Queues the guide animation while any newly unlocked system is pending, including ones
        // left from earlier calls that were never cleared.
        if (_newUnlockSystems.Count > 0) {
            PopupManager.Instance.AddAnimation(AnimationOption.GuideUnlockSystem);
        }

        // Posted on every call, even when changedDatas is empty.
        NotificationCenter.Default.Post("UnlockSystemReloadList", null, changedDatas);
    }

    public void ClearNewUnlockSystems() {
        _newUnlockSystems.Clear();
    }

    /// <summary>
    /// Returns true as soon as one queued system has TriggerGuide set in its config; an empty queue
    /// gives false.
    /// </summary>
    public bool WillTriggerGuide() {
        foreach (var item in _newUnlockSystems) {
            var conf = GetUnlockSystemConfig(item);
            if (conf.TriggerGuide)
                return true;
        }

        return false;
    }

    #endregion //UnlockSystemData

    #region Unlock Info
    public UnlockSystemConfig GetUnlockSystemConfig(string system) {
        return _unlockSystemConfigs.objectValue(system);
    }

    /// <summary>
    /// Two-step lookup: the child config under the parent is found by the id as a string, and its
    /// UnlockId is then looked up in the condition map.
    /// </summary>
    public UnlockConditionConfig GetUnlockConditionConfig(string type, int id) {
        var systemConf = GetUnlockSystemConfig(type).GetChildSystemConfig(id.toString());

        return GetUnlockConditionConfig(systemConf.UnlockId);
    }

    public UnlockConditionConfig GetUnlockConditionConfig(string type) {
        var conf = GetUnlockSystemConfig(type);

        return GetUnlockConditionConfig(conf.UnlockId);
    }

    /// <summary>
    /// The level is read from the child config's UnlockConditionConfig property instead of the
    /// condition map.
    /// </summary>
    public int GetUnlockLevel(string type, int id) {
        var conf = GetUnlockSystemConfig(type).GetChildSystemConfig(id.toString());

        return conf.UnlockConditionConfig.Level;
    }

    public int GetUnlockLevel(string type) {
        var conf = GetUnlockSystemConfig(type);

        return conf.UnlockConditionConfig.Level;
    }

    public int GetUnlockExp(string type, int id) {
        var conf = GetUnlockSystemConfig(type).GetChildSystemConfig(id.toString());

        return conf.UnlockConditionConfig.Exp;
    }

    public int GetUnlockExp(string type) {
        var conf = GetUnlockSystemConfig(type);

        return conf.UnlockConditionConfig.Exp;
    }

    public string GetUnlockLevelStr(string type) {
        var level = GetUnlockLevel(type);

        return string.Format(Common.LocalizedStringForKey("Level {0}"), level);
    }

    public string GetUnlockMantoStr(string type) {
        var conf = GetUnlockSystemConfig(type);
        var mantoId = conf.UnlockConditionConfig.MantoId;

        return string.Format(Common.LocalizedStringForKey("MiningLayer"), mantoId);
    }

    /// <summary>
    /// Reads the raw JSON instead of the parsed configs: the system's unlockId selects an entry in
    /// the "unlock" section, and mantoId is read from that entry.
    /// </summary>
    public int GetUnlockMantoId(string type) {
        var dic = _config.dictionaryValue("config").dictionaryValue(type);
        var unlockDic = GetUnlockConfig(dic.intValue("unlockId"));

        return unlockDic.intValue("mantoId");
    }

    public Dictionary<string, object> GetUnlockConfig(int unlockId) {
        var unlockDic = _config.dictionaryValue("unlock");

        return unlockDic.dictionaryValue(unlockId.toString());
    }
    #endregion //Unlock Info


    /// <summary>
    /// A null system or MantoTab always counts as unlocked. A child is looked up only when the
    /// parent's data exists, and missing data in either case returns false.
    /// </summary>
    public bool isSystemUnlocked(string system, string childSystem = null) {
        if (system == null || system == MantoTab)
            return true;

        var systemData = _unlockSystemDatas.objectValue(system);

        if (systemData != null && childSystem != null) {
            systemData = systemData.GetChildSystem(childSystem);
        }

        if (systemData == null)
            return false;
        else
            return systemData.IsUnlocked;
    }


    /// <summary>
    /// Collects keys of systems whose level-type condition is exactly userLevel. Children of the
    /// Complex parent are reported as object keys built from the parent name and the child id.
    /// Other parent systems add nothing. Ore-line object keys of mantos that unlock at this level
    /// are then appended without duplicates.
    /// </summary>
    public List<string> GetUnlockSystem(int userLevel) {
        List<string> unLockList = new List<string>();

        foreach (var kvp in _unlockSystemConfigs) {
            var system = kvp.Value;
            var systemKey = system.Key;

            if (system.Type == UnlockSystemType.Parent) {
                if (systemKey == Complex) {
                    foreach (var child in system.Configs) {
                        var childSystem = child.Value;
                        // This checks the parent's HideUnlockUI, so a hidden Complex parent skips
                        // all of its children.
                        if (system.HideUnlockUI)
                            continue;

                        if (childSystem.UnlockConditionConfig.Type != UnlockConditionType.Level)
                            continue;

                        if (childSystem.UnlockConditionConfig.Level == userLevel) {
                            var objKey = ObjectDataHandler.Instance.GetObjectKey(systemKey, childSystem.Key.toInt());
                            unLockList.Add(objKey);
                        }
                    }
                }
            }
            else {
                if (system.HideUnlockUI)
                    continue;

                if (system.UnlockConditionConfig.Type != UnlockConditionType.Level)
                    continue;

                if (system.UnlockConditionConfig.Level == userLevel) {
                    unLockList.Add(systemKey);
                }
            }
        }

        var mantos = MantoDataHandler.Instance.GetUnlockMantoConfigs(userLevel);

        foreach (var manto in mantos) {
            var conf = ProductLineDataHandler.Instance.GetConfigData(manto.OreLine);
            if (!unLockList.Contains(conf.ObjectKey)) {
                unLockList.Add(conf.ObjectKey);
            }
        }

        return unLockList;
    }
}

/// <summary>
/// Holds the name of the notification for a finished avatar update.
/// </summary>
public class UserAvatarNotification {
    public static string UpdateAvatarCompleteNotification = "UpdateAvatarCompleteNotification";
}
