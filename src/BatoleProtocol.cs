/*
 * Holds one player's battle state between the server and the battle scene.
 * UpdateBattleBeginHandler stores the match data and plunder gold, and either BattleBegin overload
 * later copies them into battleInput, so it has to run first. GetBattleLoadingData builds the
 * loading screen's enemy summary from a deep copy of the same match data. SetCacheData merges
 * partial server updates of the "battleCount" and "battleEnemy" user-data sections and then saves
 * them. ReloadBattleCount turns the first section into the two count fields.
 * checkLeagueFirstWinRewardFromUserId reads the id list that the second section builds up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Google.Protobuf.Collections;
using System.Collections.Generic;
using GameHTTP;
using GameLib.NotificationCenter;

/// <summary>
/// Holds notification names as string constants, so posters and observers share one spelling.
/// </summary>
public class BattleNotification
{
    public const string BattleBeginResult = "BattleBeginResult";
    public const string BattleEndResult = "BattleEndResult";
}

/// <summary>
/// Reached elsewhere through DataHandler&lt;BattleDataHandler&gt;.Instance; its user-data
/// dictionary (_userData) and SaveUserData come from the DataHandler base.
/// </summary>
sealed class BattleDataHandler : DataHandler<BattleDataHandler>
{
    //proto消息类型
    public const string WebSocketModuleBattle = "Battle";
    public const string WebSocketActionBattlePvpBegin = "pvpBegin";
    public const string WebSocketActionBattlePvpEnd = "pvpEnd";

    /// <summary>
    /// Created once in OnInit and never replaced afterwards; later calls reset it in place through
    /// ClearData or InitData, so references to it held elsewhere stay valid.
    /// </summary>
    public BattleInput battleInput
    {
        get;
        private set;
    }

    public BattleOutput battleOutput
    {
        get;
        private set;
    }

    /// <summary>
    /// Both BattleBegin overloads copy this value into battleInput, so it must be set before either
    /// one is called.
    /// </summary>
    public BattleModeType battleModeType;

    /// <summary>
    /// Replaced by UpdateBattleBeginHandler. BattleBegin passes it to battleInput, while
    /// GetBattleLoadingData works on a deep copy of it.
    /// </summary>
    public Dictionary<string, object> MatchData;

    /// <summary>
    /// Set by UpdateBattleBeginHandler, zeroed by CleanCacheData and copied into battleInput by
    /// each BattleBegin overload.
    /// </summary>
    public long plunderGold;
    /// <summary>
    /// pvp战斗可参与排名次数
    /// </summary>
    public int battleCanRankCount;
    /// <summary>
    /// pvp战斗联盟对手打过的场次
    /// </summary>
    public int battleLeagueCount;

    /// <summary>
    /// 服务器自动生成的最低实力id
    /// </summary>
    public int battleLowestPowerForemanId;

    /// <summary>
    /// 服务器自动生成的最低实力序号
    /// </summary>
    public int battleLowestPowerForemanIndex;
    /// <summary>
    /// 战斗结果
    /// </summary>
    public string battleResult;

    /// <summary>
    /// Reused on every call to GetBattleLoadingData: the same instance is cleared and refilled, so
    /// a caller that keeps the returned dictionary sees it change on the next call.
    /// </summary>
    Dictionary<string, object> _battleLoadingData = new Dictionary<string, object>();

    Dictionary<string, object> _battleLoadingEnemyData = new Dictionary<string, object>();
    protected override void OnInit()
    {
        _tableName = "battle";
        battleInput = new BattleInput();
        battleOutput = new BattleOutput();
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
    }

    /// <summary>
    /// After the base cleanup, plunderGold is the only field here that is reset; the counts, the
    /// foreman id and index, and battleResult keep their values.
    /// </summary>
    public override void CleanCacheData()
    {
        base.CleanCacheData();

        plunderGold = 0;
    }

    protected override void OnLoadUserData()
    {
        // Refreshes the two counts each time user data is loaded.
        ReloadBattleCount();
    }

    /// <summary>
    /// Reads _userData["battleCount"]["cupRank"]["count"] into battleCanRankCount and
    /// ["league"]["count"] into battleLeagueCount. A missing level leaves the matching field
    /// unchanged. For example, {"battleCount":{"cupRank":{"count":3}}} sets battleCanRankCount to 3
    /// and leaves battleLeagueCount as it was.
    /// </summary>
    public void ReloadBattleCount()
    {
        if (_userData != null)
        {
            Dictionary<string, object> dict = DictionaryConvert.dictionaryValue(_userData, "battleCount");
            if (dict != null)
            {
            
                Dictionary<string, object> cupRankDict = DictionaryConvert.dictionaryValue(dict, "cupRank");
                if (cupRankDict != null)
                {
                    battleCanRankCount = DictionaryConvert.intValue(cupRankDict, "count");
                }
                Dictionary<string, object> leagueDict = DictionaryConvert.dictionaryValue(dict, "league");
                if (leagueDict != null)
                {
                    battleLeagueCount = DictionaryConvert.intValue(leagueDict, "count");

                }
            }
        }

    }

    /// <summary>
    /// Merges a partial update into _userData, one level deep for "battleCount" and for "league"
    /// under "battleEnemy"; other top-level keys are ignored. Empty input returns before
    /// SaveUserData. Any other input is saved even when no key matched. The count fields are not
    /// recomputed here, so ReloadBattleCount must be called to see merged counts.
    /// </summary>
    public override void SetCacheData(object userData)
    {
        Dictionary<string, object> dict = ObjectConvert.toDictionary(userData);
        if (DictionaryConvert.isEmpty(dict))
        {
            return;
        }

        foreach (KeyValuePair<string, object> userDataPair in dict)
        {
            if (userDataPair.Key == "battleCount")
            {
                Dictionary<string, object> valueDictionary = ObjectConvert.toDictionary(userDataPair.Value);

                Dictionary<string, object> oldValueDictionary = DictionaryConvert.dictionaryValue(_userData, "battleCount");
                if (DictionaryConvert.isEmpty(oldValueDictionary))
                {
                    // With no stored battleCount the whole value is taken and the remaining keys
                    // of this update are still processed.
                    _userData["battleCount"] = valueDictionary;
                    continue;
                }
                // Example: stored {"cupRank":{"count":3}} and update {"league":{"count":1}}.
                // "league" is missing locally, so it is stored as given and "cupRank" stays
                // untouched.
                foreach (KeyValuePair<string, object> userPair in valueDictionary)
                {
                    Dictionary<string, object> userValueDict = ObjectConvert.toDictionary(userPair.Value);

                    Dictionary<string, object> oldValueDict = DictionaryConvert.dictionaryValue(oldValueDictionary, userPair.Key);
                    // A sub-entry missing locally is stored and the remaining sub-entries
                    // in the same update are still merged.
                    if (DictionaryConvert.isEmpty(oldValueDict))
                    {
                        oldValueDictionary[userPair.Key] = userValueDict;
                        continue;
                    }

                    // The stored sub-dictionary itself is the target of the merge, so no new
                    // object is put into oldValueDictionary for this key.
                    DictionaryConvert.addEntriesFromDictionary(oldValueDict, userValueDict);
                }
            }
            else if (userDataPair.Key == "battleEnemy")
            {
                Dictionary<string, object> valueDictionary = ObjectConvert.toDictionary(userDataPair.Value);
                Dictionary<string, object> oldValueDictionary = DictionaryConvert.dictionaryValue(_userData, "battleEnemy");

                // Only the "league" entry of "battleEnemy" is looked at; any other enemy key in
                // the update is dropped.
                foreach (KeyValuePair<string, object> enemyPair in valueDictionary) {
                    if(enemyPair.Key == "league")
                    {
                        Dictionary<string, object> leagueValueDict = ObjectConvert.toDictionary(enemyPair.Value);
                        Dictionary<string, object> oldleagueValueDict = DictionaryConvert.dictionaryValue(oldValueDictionary, "league"); 
                        // The id list may arrive either as a list or as a dictionary. When the
                        // list form is missing or empty, the dictionary's values are used as the
                        // list, and an update with neither form adds nothing.
                        if (leagueValueDict.ContainsKey("firstWinRewardFromUserId"))
                        {
                            List<object> objectList = DictionaryConvert.listValue(leagueValueDict, "firstWinRewardFromUserId");
                            if (ListConvert.isEmpty(objectList))
                            {
                                Dictionary<string, object> objectdict = DictionaryConvert.dictionaryValue(leagueValueDict, "firstWinRewardFromUserId");
                                if (!DictionaryConvert.isEmpty(objectdict))
                                {
                                    objectList = DictionaryConvert.getValuesList(objectdict);
                                } 
                            }
                            List<object> oldObjectList = DictionaryConvert.listValue(oldleagueValueDict, "firstWinRewardFromUserId");
                            if (!ListConvert.isEmpty(objectList))
                            {
                            
                                // New ids are appended to the stored list, or stored as a new list;
                                // duplicates are not removed.
                                if (oldObjectList != null)
                                {
                                    oldObjectList.AddRange(objectList);
                                }
                                else
                                {
                                    // Missing parent dictionaries are created and linked into
                                    // _userData, so checkLeagueFirstWinRewardFromUserId can reach
                                    // the new list through "battleEnemy" → "league".
                                    if (oldValueDictionary == null)
                                    {
                                        oldValueDictionary = new Dictionary<string, object>();
                                        _userData["battleEnemy"] = oldValueDictionary;
                                    }
                                    if (oldleagueValueDict == null)
                                    {
                                        oldleagueValueDict = new Dictionary<string, object>();
                                        oldValueDictionary["league"] = oldleagueValueDict;
                                    }
                                    oldleagueValueDict["firstWinRewardFromUserId"] = objectList;
                                }
                            } 
                        }
                    }
                }

            }
        }
        SaveUserData();
    }

    /// <summary>
    /// Clears both battle objects. HadTipsAni is true only while the PVE chapter id is below 2, for
    /// example chapter 1 but not chapter 2.
    /// </summary>
    public void BattleInitData()
    {
        battleInput.ClearData();
        battleOutput.ClearData();
        battleInput.HadTipsAni = DataHandler<PveDataHandler>.Instance.PveUserData.ChapterId < 2;
    }

    /// <summary>
    /// Order matters: InitData resets battleInput before the mode is copied.
    /// BattlePrepareDataHandler then builds the upload data for that mode and team count.
    /// plunderGold and MatchData are copied next, and UpdateIsCowboyWeaker runs last, after all of
    /// them are set.
    /// </summary>
    public void BattleBegin(int teamCount)
    {
        battleInput.InitData();
        battleInput.battleModeType = DataHandler<BattleDataHandler>.Instance.battleModeType;
        //准备战斗数据
        Dictionary<string, object> datas = DataHandler<BattlePrepareDataHandler>.Instance.BattleBeginUploadData(battleInput.battleModeType, teamCount);
        battleInput.SetUploadData(datas);
        battleInput.plunderGold = plunderGold;
        battleInput.SetMatchData(MatchData);
        battleInput.UpdateIsCowboyWeaker();
    }
    //pve战斗使用
    public void BattleBegin(List<int> inBattleList) {
        battleInput.InitData();
        battleInput.battleModeType = DataHandler<BattleDataHandler>.Instance.battleModeType;
        Dictionary<string, object> datas = DataHandler<BattlePrepareDataHandler>.Instance.BattleBeginUploadData(battleInput.battleModeType, inBattleList);
        battleInput.SetUploadData(datas);
        battleInput.plunderGold = plunderGold;
        battleInput.SetMatchData(MatchData);
        battleInput.UpdateIsCowboyWeaker();
    }

    /// <summary>
    /// MatchData becomes whatever CheckCanClearReplay returns for the replay data. Because
    /// plunderGold defaults to 0, a call that omits it resets any earlier value.
    /// </summary>
    public void UpdateBattleBeginHandler(Dictionary<string, object> replayData, long plunderGold = 0)
    {
        MatchData = ConfigHandler<BattleSettingDataHandler>.Instance.CheckCanClearReplay(replayData);
        this.plunderGold = plunderGold;
    }

    /// <summary>
    /// Builds {"enemyData": {"user", "foreman", "allPower"}, "hadBoss"}. getEnemyForemanList
    /// returns the foreman list and fills enemyForemanPower and hadBoss through ref. The deep copy
    /// keeps any change it makes to its argument out of MatchData.
    /// </summary>
    public Dictionary<string, object> GetBattleLoadingData()
    {
        battleInput.InitData();
        _battleLoadingData.Clear();
        _battleLoadingEnemyData.Clear();

        long enemyForemanPower = 0;
        bool hadBoss = false;
        Dictionary<string, object> tempMatchData = DictionaryConvert.deepCopy(MatchData);
        List<Dictionary<string, object>> foremanList = DataHandler<BattleDataHandler>.Instance.battleInput.getEnemyForemanList(tempMatchData, ref enemyForemanPower, ref hadBoss);

        _battleLoadingEnemyData["user"] = DictionaryConvert.dictionaryValue(tempMatchData, "user");
        _battleLoadingEnemyData["foreman"] = foremanList;
        _battleLoadingEnemyData["allPower"] = enemyForemanPower;


        _battleLoadingData["enemyData"] = _battleLoadingEnemyData;
        _battleLoadingData["hadBoss"] = hadBoss;

        return _battleLoadingData;
    }

    /// <summary>
    /// 引导战斗失败,查找最低战力经理人Id
    /// </summary>
    /// <param name="list"></param>
    public void HandlerNeedUpgradeForeman(List<int> list)
    {
        int id = 0;
        int grade = 0;
        int level = 0;
        foreach (int item in list)
        {
            ForemanData fdt = DataHandler<ForemanDataHandler>.Instance.GetCacheData(item);
            if (fdt != null){

                if(grade == 0 || level == 0){

                    grade = fdt.Grade;
                    level = fdt.Level;
                    id = fdt.Id;
                }
                if(fdt.Grade <= grade && fdt.Level <= level){
                    id = fdt.Id;
                }
            }
        }
        // The promote window opens on the found id; none found keeps the battle's lowest-power one.
        if (id != 0)
        {
            getBattleLoseFirstForemanId(id);
        }
    }

    /// <summary>
    /// 检测该玩家是否已经打败自己,是否有首杀奖励
    /// </summary>
    /// <param name="userId"></param>
    /// <returns></returns>
    public bool checkLeagueFirstWinRewardFromUserId(int userId)
    {
        Dictionary<string, object> battleEnemyDict = DictionaryConvert.dictionaryValue(_userData, "battleEnemy");
        if (battleEnemyDict == null)
        {
            return false;
        }
        Dictionary<string, object> leagueDict = DictionaryConvert.dictionaryValue(battleEnemyDict, "league");
        if (leagueDict == null)
        {
            return false;
        }
        List<object> rewardList = DictionaryConvert.listValue(leagueDict, "firstWinRewardFromUserId");
        if (rewardList == null)
        {
            return false;
        }
        foreach (object item in rewardList)
        {
            if (ObjectConvert.toInt(item, 0) == userId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only assigns battleLowestPowerForemanId; nothing is posted or saved.
    /// </summary>
    public void  getBattleLoseFirstForemanId(int id)
    {
        battleLowestPowerForemanId = id;
    }

    public void getBattleResult(string result)
    {
        battleResult = result;
    }

    public void getBattleForemanIndex(int index)
    {
        battleLowestPowerForemanIndex = index;
    }
}
