/*
 * Keeps, per battle mode, an ordered list of foreman instance ids that forms that mode's team,
 * with 0 marking an empty slot. Config load reads each mode's slot count. User-data load then
 * normalizes the saved lists and sizes each one to that count, so config has to be loaded first.
 * Edits go through AddForeman and RemoveForeman, which change the live list in place and pass it
 * to SaveForemans. SaveForemans writes it back into user data and can upload it over a web socket
 * request. Other methods read these lists to count filled slots, sum power, compare equipment and
 * build the payload sent when a battle begins.
 */
using System.Collections.Generic;
using UnityEngine;
using JsonType = System.Collections.Generic.Dictionary<string, object>;

public class BattlePrepareDataHandler : DataHandler<BattlePrepareDataHandler>
{
    /// <summary>
    /// Module and action names of the request that uploads one mode's team.
    /// </summary>
    public const string WebSocketModuleBattlePrepare = "BattlePrepare";
    public const string WebSocketActionUploadBattleTeam = "uploadBattleTeam";
    
    /// <summary>
    /// Every mode key that has a team. Config load, user-data load and cleanup all loop over it, so
    /// a new mode needs an entry here, a count block in config and a branch in
    /// GetBattleKeyByModeType. The constants it lists are compile-time values, so declaring them
    /// below is fine.
    /// </summary>
    public static List<string> BattleKeyList = new List<string>{
        BattleKeyPve,
        BattleKeyLeague,
        BattleKeyCupRank,
        BattleKeyTrial,
        BattleKeyRaid1,
        BattleKeyRaid2,
        BattleKeyRaid3,
    };
    
    public const string BattleKeyPve = "pve";
    public const string BattleKeyLeague = "league";
    public const string BattleKeyCupRank = "cupRank";
    public const string BattleKeyTrial = "trial";
    public const string BattleKeyRaid1 = "raid1";
    public const string BattleKeyRaid2 = "raid2";
    public const string BattleKeyRaid3 = "raid3";
    
    /// <summary>
    /// Read from config into ShowTeamCount only. It is not in BattleKeyList, so no team list exists
    /// for it.
    /// </summary>
    public const string BattleKeyShowCount = "showCount";
    
    public List<BattleModeType> BattlePrepareTypeList;
    
    /// <summary>
    /// Mode key to slot list. GetBattleForemanIds hands out these same list objects and
    /// SaveForemans stores them into _userData, so an in-place edit is seen through both.
    /// </summary>
    private Dictionary<string, List<int>> _battleForemanIds = new Dictionary<string, List<int>>();
    /// <summary>
    /// Mode key to configured slot count, filled by OnLoadConfig.
    /// </summary>
    private Dictionary<string, int> _battleForemanCount = new Dictionary<string, int>();
    /// <summary>
    /// Replaced by the config's showCount entry when config loads.
    /// </summary>
    public int ShowTeamCount = 12;

    /// <summary>
    /// Buffers reused by the battle-begin builders. Each call clears and refills them and returns
    /// the same objects, so a caller must finish with one result before making the next call.
    /// </summary>
    Dictionary<string, object> _battleBeginUploadData = new Dictionary<string, object>();
    private List<Dictionary<string, object>> _currentForemanInstanceData = new List<Dictionary<string, object>>();
    private List<int> _battleBeginUploadDataIds = new List<int>();
    private List<int> _battleBeginUploadIds = new List<int>();
    /// <summary>
    /// Scratch list of the keys that CheckAllTeamForemanRemove must upload.
    /// </summary>
    private List<string> _uploadKeyList = new List<string>();
    
    protected override void OnInit()
    {
        _tableName = "battlePrepare";
        _configRelativeURL = "battlePrepare.json";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        
        //创建出战数据
        _battleForemanCount.Clear();
        foreach (var key in BattleKeyList)
        {
            // GetForemanInstanceIds sizes the saved teams from these counts, so they must be
            // filled before OnLoadUserData runs.
            _battleForemanCount[key] = GetConfigTeamCount(key);
        }
        ShowTeamCount = GetConfigTeamCount(BattleKeyShowCount);
    }

    protected override void OnLoadUserData()
    {
        //玩家战队数据唯一编号列表
        _battleForemanIds.Clear();
        foreach (var key in BattleKeyList)
        {
            UpdateUserData(key);
        }
        
        //根据编号获得当前矿长列表列表数据
        foreach (var key in BattleKeyList)
        {
            // Each team gets a new list of exactly the configured count. A saved 5, 9 with count 3
            // becomes three entries starting 5, 9, and a saved list longer than 3 is cut at 3.
            // These lists stay separate from the _userData entries until SaveForemans stores them
            // there.
            List<int> ids = new List<int>();
            GetForemanInstanceIds(key, ids);
            _battleForemanIds[key] = ids;
        }

    }

    /// <summary>
    /// Replaces the stored entry with a List&lt;int&gt;, an empty one if nothing was saved. Later
    /// listValue&lt;int&gt; reads then see one type.
    /// </summary>
    private void UpdateUserData(string str)
    {
        List<int> teamIds = new List<int>();
        // A missing key gives null and ends up as an empty list; each stored element is converted
        // with toInt.
        var list = _userData.listValue(str, null);
        if (list != null)
        {
            foreach (var v in list)
            {
                teamIds.Add(v.toInt());
            }
        }
        _userData[str] = teamIds;
    }

    public List<int> GetBattleForemanIds(string key)
    {
        // Returns the live list, not a copy, or null for a key with no team. Callers that edit the
        // result change the stored team.
        return _battleForemanIds.objectValue(key, null);
    }

    public string GetBattleKeyByModeType(BattleModeType type)
    {
        if (type == BattleModeType.PVE)
        {
            return BattleKeyPve;
        }
        else if (type == BattleModeType.League)
        {
            return BattleKeyLeague;
        }
        else if (type == BattleModeType.CupRank)
        {
            return BattleKeyCupRank;
        }
        else if (type == BattleModeType.Trial)
        {
            return BattleKeyTrial;
        }
        else if (type == BattleModeType.Raid1)
        {
            return BattleKeyRaid1;
        }
        else if (type == BattleModeType.Raid2)
        {
            return BattleKeyRaid2;
        }
        else if (type == BattleModeType.Raid3)
        {
            return BattleKeyRaid3;
        }
        // Any mode without its own branch uses the cupRank team.
        return BattleKeyCupRank;
    }

    
    public List<int> GetBattleForemanIdsByBattleModeType(BattleModeType type)
    {
        return GetBattleForemanIds(GetBattleKeyByModeType(type));
    }

    public int GetForemanIndexByBattleMode(BattleModeType type, int foremanId)
    {
        var ids = GetBattleForemanIdsByBattleModeType(type);
        // Slot position of the foreman in that mode's team, or -1 when it is absent.
        return ids.FindIndex(obj => obj == foremanId);
    }


    //获得基础数据
    public int GetConfigTeamCount(string key)
    {
        // Reads the count field of the key's block inside the config's config section; a pve block
        // with count 5 returns 5.
        return _config.dictionaryValue("config").dictionaryValue(key).intValue("count");
    }

    //获得自身数据
    public int GetTeamCount(string key)
    {
        // Reads the count loaded by OnLoadConfig, not the config itself.
        return _battleForemanCount.intValue(key);
    }

    public int GetTeamCountByBattleModeType(BattleModeType type)
    {
        return GetTeamCount(GetBattleKeyByModeType(type));
    }

    public long getBattleTeamPower(string key, int teamCount)
    {
        // Sums Power over every slot in the key's list whose id still has cached foreman data.
        // Empty slots and stale slots add nothing.
        long result = 0;
        
        var ids = GetBattleForemanIds(key);
        foreach (var id in ids)
        {
            ForemanData data = DataHandler<ForemanDataHandler>.Instance.GetCacheData(id);
            if (data != null)
            {
                result += data.Power;
            }
        }
        return result;
    }

    public int getIdleForemanConfigId()
    {
        var firstConfig = DataHandler<ForemanDataHandler>.Instance.GetFirstConfigData();
        int configId = firstConfig.Id;
        int grade = firstConfig.DefaultGrade;
        
        // Starts from the first foreman config and its default grade, then walks the pve team. A
        // foreman takes over when its grade is at least the current one and its config differs
        // from the current pick. With grades 3, 5, 3 in configs A, B, C, the pick goes A, then B,
        // then stays B because 3 is below 5. If no foreman qualifies, the first config's id is
        // returned.
        var ids = GetBattleForemanIds(BattleKeyPve);
        foreach (var id in ids)
        {
            ForemanData data = DataHandler<ForemanDataHandler>.Instance.GetCacheData(id);
            if (data != null && data.Grade >= grade && configId != data.Config.Id)
            {
                grade = data.Grade;
                configId = data.Config.Id;
            }
        }

        return configId;
    }
    
    private void GetForemanInstanceIds(string key, List<int> list)
    {
        list.Clear();
        var ids = _userData.listValue<int>(key);
        int teamCount = GetTeamCount(key);
        for (int i = 0; i < teamCount; i++)
        {
            // intValue reads position i of the saved ids, so the output length follows the
            // configured count, not the saved length.
            int instanceId = ids.intValue(i);
            list.Add(instanceId);
        }
    }

    private void CheckForemanHadHighEquipmentAll(List<int> inBattleList, List<WeaponData> weaponDatas, List<ArmorData> armorDatas, ref bool isWeapon, ref bool isArmor)
    {
        int weaponCount = weaponDatas.Count;
        int armorCount = armorDatas.Count;

        // Raises the flags while scanning the in-battle foremen. An empty weapon or armor slot
        // counts as upgradable when any spare item of that kind exists. A filled slot counts when
        // the first spare item beats the equipped one by grade, or by level at equal grade. The
        // scan stops once both flags are set, or at the first foreman with both slots empty.
        foreach (var instanceId in inBattleList)
        {
            ForemanData data = DataHandler<ForemanDataHandler>.Instance.GetCacheData(instanceId);
            if (data != null)
            {
                if (data.WeaponInstanceId == 0 && data.ArmorInstanceId== 0)
                {
                    isWeapon = weaponCount > 0;
                    isArmor = armorCount > 0;
                    break;
                }

                if (data.WeaponInstanceId == 0)
                {
                    isWeapon = weaponCount > 0;
                }
                else
                {
                    var newWeaponData = weaponDatas.objectValue<WeaponData>(0);
                    if (newWeaponData != null)
                    {
                        var oldWeponData = DataHandler<WeaponDataHandler>.Instance.GetCacheData(data.WeaponInstanceId);
                        // For example, a spare at grade 3 level 2 against an equipped grade 3
                        // level 1 sets the flag; a spare at grade 2 level 9 against an equipped
                        // grade 3 does not.
                        if (oldWeponData != null && (newWeaponData.Grade > oldWeponData.Grade || (newWeaponData.Grade == oldWeponData.Grade && newWeaponData.Level > oldWeponData.Level)))
                        {
                            isWeapon = true;
                        }
                    }
                }

                if (data.ArmorInstanceId == 0)
                {
                    isArmor = armorCount > 0;
                }
                else
                {
                    var newArmorData = armorDatas.objectValue<ArmorData>(0);
                    if (newArmorData != null)
                    {
                        var oldArmorData = DataHandler<ArmorDataHandler>.Instance.GetCacheData(data.ArmorInstanceId);
                        if (oldArmorData != null && (newArmorData.Grade > oldArmorData.Grade || (newArmorData.Grade == oldArmorData.Grade && newArmorData.Level > oldArmorData.Level)))
                        {
                            isArmor = true;
                        }
                    }
                }

                if (isWeapon == true && isArmor == true)
                {
                    break;
                }
            }
        }
    }
    
    public void CheckForemanHadHighEquipment(List<int> inBattleList, ref bool isWeapon, ref bool isArmor)
    {
        List<WeaponData> weaponDatas = DataHandler<WeaponDataHandler>.Instance.GetNotInThisBattleDataList(inBattleList, 0);
        List<ArmorData> armorDatas = DataHandler<ArmorDataHandler>.Instance.GetNotInThisBattleDataList(inBattleList, 0);
        
        // Both flags start at false so the result depends only on this scan; the incoming values
        // of the ref arguments are ignored and overwritten.
        var tempIsWeapon = false;
        var tempIsArmor = false;
        CheckForemanHadHighEquipmentAll(inBattleList, weaponDatas, armorDatas, ref tempIsWeapon, ref tempIsArmor);
        isWeapon = tempIsWeapon;
        isArmor = tempIsArmor;
    }

    public void CheckForemanHighEquipment(List<int> inBattleList, int foremanId, ref bool isWeapon, ref bool isArmor)
    {
        
        List<WeaponData> weaponDatas = DataHandler<WeaponDataHandler>.Instance.GetNotInThisBattleDataList(inBattleList, 0);
        List<ArmorData> armorDatas = DataHandler<ArmorDataHandler>.Instance.GetNotInThisBattleDataList(inBattleList, 0);
        int weaponCount = weaponDatas.Count;
        int armorCount = armorDatas.Count;
        
        // Same test as CheckForemanHadHighEquipmentAll for one foreman, and the spare lists still
        // exclude the whole inBattleList. The flags are not reset first, so they keep the caller's
        // values when the foreman is not cached or a filled slot has no better spare.
        ForemanData data = DataHandler<ForemanDataHandler>.Instance.GetCacheData(foremanId);
        if (data != null)
        {
            if (data.WeaponInstanceId == 0 && data.ArmorInstanceId == 0)
            {
                isWeapon = weaponCount > 0;
                isArmor = armorCount > 0;
                return;
            }
            
            if (data.WeaponInstanceId == 0)
            {
                isWeapon = weaponCount > 0;
            }
            else
            {
                var newWeaponData = weaponDatas.objectValue<WeaponData>(0);
                if (newWeaponData != null)
                {
                    var oldWeponData = DataHandler<WeaponDataHandler>.Instance.GetCacheData(data.WeaponInstanceId);
                    if (oldWeponData != null)
                    {
                        if (newWeaponData.Grade > oldWeponData.Grade || (newWeaponData.Grade == oldWeponData.Grade && newWeaponData.Level > oldWeponData.Level))  
                        {
                            isWeapon = true;
                        }
                    }
                }
            }

            if (data.ArmorInstanceId == 0)
            {
                isArmor = armorCount > 0;
            }
            else
            {
                var newArmorData = armorDatas.objectValue<ArmorData>(0);
                if (newArmorData != null)
                {
                    var oldArmorData = DataHandler<ArmorDataHandler>.Instance.GetCacheData(data.ArmorInstanceId);
                    if (oldArmorData != null)
                    {
                        if (newArmorData.Grade > oldArmorData.Grade || (newArmorData.Grade == oldArmorData.Grade && newArmorData.Level > oldArmorData.Level))
                        {
                            isArmor = true;
                        }
                    }
                }
            }

        }
    }

    public List<int> GetInBattleTeams(BattleModeType type, int stageId = 0, int layerId = 0)
    {
        // For PVE, trial and raids the slot limit comes from the stage or layer config; the other
        // modes use the configured team count. stageId serves both PVE and raids, layerId only
        // trial.
        int battleTeamCount = 0;
        if (type == BattleModeType.PVE)
        {
            PveStageListData listConfigData = DataHandler<PveDataHandler>.Instance.getStageData(stageId);
            battleTeamCount = listConfigData.TeamLimit;
        }
        else if (type == BattleModeType.Trial)
        {
            TrialConfig configData = DataHandler<TrialDataHandler>.Instance.getLayerData(layerId);
            battleTeamCount = configData.TeamLimit;
        }
        else if (type == BattleModeType.Raid1 || type == BattleModeType.Raid2 || type == BattleModeType.Raid3)
        {
            RaidStageConfig configData = DataHandler<RaidDataHandler>.Instance.getStageData(stageId);
            battleTeamCount = configData.TeamLimit;
        }
        else
        {
            battleTeamCount = GetTeamCountByBattleModeType(type);
        }
    
        var ids = GetBattleForemanIdsByBattleModeType(type);
        List<int> list = new List<int>();
        // Walks only the first battleTeamCount slots and drops ids without cached foreman data, so
        // the result can be shorter than the limit. Slots 7, 8, 9, 4 with limit 3 and foreman 8
        // gone give 7, 9.
        for (int i = 0; i < battleTeamCount; i++)
        {
            int instanceId = ids.objectValue(i);
            ForemanData data = DataHandler<ForemanDataHandler>.Instance.GetCacheData(instanceId);
            if (data != null)
            {
                list.Add(instanceId);
            }
        }

        return list;
    }

    private void AddForeman(string key, int foremanInstanceId, int index, bool uploadWeb = true)
    {
        // Places the foreman in slot index. If it is already there, nothing changes and nothing is
        // saved. If it is not in the team, it is appended when index is past the end, landing at
        // position Count rather than at index; otherwise it overwrites the slot, dropping that
        // slot's occupant. If it sits in another slot, the two slots swap, so 4, 7, 9 with 9
        // placed at 0 becomes 9, 7, 4.
        var ids = GetBattleForemanIds(key);
        var cacheIndex = ids.FindIndex(obj => obj == foremanInstanceId);
        
        if (index == cacheIndex)
        {
            return;
        }

        if (cacheIndex == global::IC.NotFound)  //没有缓存过的
        {
            if (index >= ids.Count)  //空位
            {
                ids.Add(foremanInstanceId);
            }
            else  //已矿长覆盖
            {
                ids[index] = foremanInstanceId;
            }
        }
        else   //缓存过的
        {
            int tempInstanceId = ids[index];
            ids[index] = foremanInstanceId;
            ids[cacheIndex] = tempInstanceId;
        }

        SaveForemans(key, ids, uploadWeb);
    }

    public void AddForeman(BattleModeType type, int foremanInstanceId, int index, bool uploadWeb = true)
    {
        var key = GetBattleKeyByModeType(type);
        AddForeman(key, foremanInstanceId, index, uploadWeb);
    }

    private void RemoveForeman(string key, int foremanInstanceId, int index, bool uploadWeb = true)
    {
        var ids = GetBattleForemanIds(key);
        // Nothing is changed or saved when the id is in no slot of the team.
        if (!ids.Contains(foremanInstanceId))
        {
            return;
        }
        
        // Sets the slot to 0 instead of removing it, so later slots keep their positions.
        ids[index] = 0;

        SaveForemans(key, ids, uploadWeb);
    }
    
    
    public void RemoveForeman(BattleModeType type, int foremanInstanceId, int index)
    {
        var key = GetBattleKeyByModeType(type);
        // This public path always uploads, unlike the cleanup in CheckAllTeamForemanRemove.
        RemoveForeman(key, foremanInstanceId, index, true);
    }

    public void CheckAllTeamForemanRemove()
    {
        _uploadKeyList.Clear();
        // Clears every slot whose id has no cached foreman, saving without upload. It then sends
        // one upload per changed team, with the error popup and activity indicator turned off.
        foreach (var key in BattleKeyList)
        {
            var ids = GetBattleForemanIds(key);
            bool needUpdate = false;
            // Clearing sets the slot to 0 without shrinking the list, so index stays valid while
            // looping.
            for (int index = 0; index < ids.Count; index++)
            {
                var id = ids[index];
                ForemanData data = DataHandler<ForemanDataHandler>.Instance.GetCacheData(id);
                if (data == null) //矿长不存在了
                {
                    RemoveForeman(key, id, index, false);
                    needUpdate = true;
                }
            }

            if (needUpdate)
            {
                _uploadKeyList.Add(key);
            }
        }
        
        foreach(var key in _uploadKeyList)
        {
            CheckCanUploadBattlePrepareData(key, true);
        }
    }
    
    /** 保存当前矿长数据 */
    public void SaveForemans(string key, List<int> foremanInstanceIds, bool uploadWeb = true)
    {
        // Stores the list object itself; when it came from GetBattleForemanIds, user data and
        // _battleForemanIds now share it.
        _userData[key] = foremanInstanceIds;
        
        if (uploadWeb)
        {
            CheckCanUploadBattlePrepareData(key, false);
        }
    }
    
    /// <summary>
    /// teamCount of 0 means use the configured team count. The check compares filled slots against it.
    /// </summary>
    public bool CheckTeamCount(string key, int teamCount = 0)
    {
        var ids = GetBattleForemanIds(key);
        
        int count = 0;
        if (teamCount == 0)
        {
            teamCount = GetTeamCount(key);
        }

        // For example, slots 3, 0, 8 against a team count of 5 have two filled, so the result is
        // false.
        foreach (var id in ids)
        {
            if (id != 0)
            {
                count++;
            }
        }

        return count >= teamCount;
    }
    
    public int GetTeamRealityCount(string key, int battleTeamCount)
    {
        var ids = GetBattleForemanIds(key);
        
        int count = 0;
        // Counts non-zero ids among the first battleTeamCount slots. forCount numbers the slot
        // just checked, and the loop breaks after slot battleTeamCount. Slots 3, 0, 8, 6 with a
        // count of 3 give 2. With 0 or less the break never hits and the whole list is counted.
        int forCount = 1;
        foreach (var id in ids)
        {
            if (id != 0)
            {
                count++;
            }
            if (forCount == battleTeamCount)
            {
                break;
            }

            forCount += 1;
        }

        return count;
    }

    public bool CheckContainsForemanInBattle(int instanceId)
    {
        // 0 marks an empty slot, so it never counts as in battle.
        if (instanceId == 0)
        {
            return false;
        }
        // Looks through every mode's team, so a foreman used in any mode returns true.
        foreach (var idsList in _battleForemanIds)
        {
            if (idsList.Value.Contains(instanceId))
            {
                return true;
            }
        }

        return false;
    }
    
    public Dictionary<string, object> BattleBeginUploadData(BattleModeType type, List<int> inBattleList)
    {
        _battleBeginUploadData.Clear();
        _battleBeginUploadDataIds.Clear();

        // Keeps only ids with cached foreman data, in list order, then puts their payloads under
        // the foreman key of the shared result dictionary.
        foreach (var instanceId in inBattleList)
        {
            ForemanData data = DataHandler<ForemanDataHandler>.Instance.GetCacheData(instanceId);
            if (data == null)
            {
                continue;
            }
            _battleBeginUploadDataIds.Add(instanceId);
        }
        
        var foremanInstanceData = GetCurrentForemanInstanceData(_battleBeginUploadDataIds);
        _battleBeginUploadData["foreman"] = foremanInstanceData;
        
        return _battleBeginUploadData;
    }
    
    public Dictionary<string, object> BattleBeginUploadData(BattleModeType type, int teamCount)
    {
        _battleBeginUploadData.Clear();
        _battleBeginUploadDataIds.Clear();

        var battleIds = GetBattleForemanIdsByBattleModeType(type);
        // Takes the first teamCount cached foremen in slot order. With teamCount 0 or less the
        // count check never matches and all cached foremen are taken.
        foreach (var instanceId in battleIds)
        {
            ForemanData data = DataHandler<ForemanDataHandler>.Instance.GetCacheData(instanceId);
            if (data == null)
            {
                continue;
            }
            _battleBeginUploadDataIds.Add(instanceId);
            if (_battleBeginUploadDataIds.Count == teamCount)
            {
                break;
            }
        }
        
        var foremanInstanceData = GetCurrentForemanInstanceData(_battleBeginUploadDataIds);
        _battleBeginUploadData["foreman"] = foremanInstanceData;
        
        return _battleBeginUploadData;
    }

    //获得战斗才需要的编号
    public List<int> BattleBeginUploadIds(BattleModeType type, int teamCount)
    {
        _battleBeginUploadIds.Clear();
        var battleIds = GetBattleForemanIdsByBattleModeType(type);
        // Same selection as the teamCount overload of BattleBeginUploadData, but returns the ids
        // themselves in the shared _battleBeginUploadIds list.
        foreach (var instanceId in battleIds)
        {
            ForemanData data = DataHandler<ForemanDataHandler>.Instance.GetCacheData(instanceId);
            if (data == null)
            {
                continue;
            }
            _battleBeginUploadIds.Add(instanceId);
            if (_battleBeginUploadIds.Count == teamCount)
            {
                break;
            }
        }

        return _battleBeginUploadIds;
    }
    

    private List<Dictionary<string, object>> GetCurrentForemanInstanceData(List<int> foremanInstanceIds)
    {
        _currentForemanInstanceData.Clear();
        
        // Builds one dictionary per cached foreman with its config id, instance id, grade, level,
        // tier and skill ids. Weapon and armor entries are added only when the slot is filled and
        // the item is cached, so they can be absent.
        foreach (var foremanInstanceId in foremanInstanceIds)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            ForemanData foremanData = DataHandler<ForemanDataHandler>.Instance.GetCacheData(foremanInstanceId);
            if (foremanData == null)
            {
                continue;
            }
            data.Add("foremanId", foremanData.ConfigId);
            data.Add("foremanInstanceId", foremanData.Id);   
            data.Add("grade", foremanData.Grade);   
            data.Add("level", foremanData.Level);     
            data.Add("tier", foremanData.Tier);
            data.Add("skillIds", foremanData.SkillIds);

            if (foremanData.WeaponInstanceId != 0)
            {
                WeaponData weaponData = DataHandler<WeaponDataHandler>.Instance.GetCacheData(foremanData.WeaponInstanceId);
                if (weaponData != null)
                {
                    data.Add("weapon", weaponData.Data);
                }
            }
    
            if (foremanData.ArmorInstanceId != 0)
            {
                ArmorData amourData = DataHandler<ArmorDataHandler>.Instance.GetCacheData(foremanData.ArmorInstanceId);
                if (amourData != null)
                {
                    data.Add("armor", amourData.Data);
                }   
            }            
            _currentForemanInstanceData.Add(data);
        }

        return _currentForemanInstanceData;
    }

    public void CheckCanUploadBattlePrepareData(string key, bool notError = false)
    {

        var ids = GetBattleForemanIds(key);
        if (ids == null)
        {
            UnityEngine.Debug.LogError("数据异常");
            return;
        }

        // Sends the whole slot list as JSON under the mode key, empty 0 slots included; a missing
        // team is only logged.
        WebUploadBattlePrepareData(JsonParse.SerializeObject(ids), key, notError);
    }
    
    public ServerErrorCode WebUploadBattlePrepareData(string userDataJson, string mode, bool notError = false)
    {
        
        // Returns NO_ERROR as soon as the request starts; the server's answer arrives later in
        // WebUploadBattlePrepareDataHandler.
        GameHTTP.WebSocketRequest request = GameHTTP.WebSocketRequest.CreateRequest(
            WebSocketModuleBattlePrepare,
            WebSocketActionUploadBattleTeam,
            WebUploadBattlePrepareDataHandler
        );
        request.SetParams("teams", userDataJson);
        request.SetParams("mode", mode);
        if (notError)
        {
            // notError turns off the error popup and the activity indicator for this request.
            request.PopupType = GameHTTP.ErrorPopupType.None;
            request.IndicatorType = GameHTTP.ActivityIndicatorType.None;
        }
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebUploadBattlePrepareDataHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        // On success the server's changeObject is applied through ModuleManager. On error nothing
        // happens here, so the local team keeps the edit already saved.
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var data = response.Data.toDictionary(null);
            var updateDataJson = data.dictionaryValue("changeObject");
            ModuleManager.Instance.SetObjects(updateDataJson);
        }
    }

}
