/*
 * Loads challenge groups from a protobuf config, pairs each group with the player's progress and
 * lets the player claim rewards over a web socket. OnLoadConfig builds one ChallengeConfig per
 * group id plus a list of them. User data under main, keyed by id strings, becomes ChallengeData
 * objects attached to the group with the same id. SetCacheData merges server updates into those
 * objects, posts a new-reward notification when some group can claim, writes the data back into
 * user data and saves it. A GetReward flag in _webStatus allows one claim request at a time.
 */
using System;
using GameLib.NotificationCenter;
using System.Collections.Generic;
using GameHTTP;

public class ChallengeDataHandler : DataHandler<ChallengeDataHandler>
{
    public const string WebSocketModuleChallenge = "Challenge";
    public const string WebSocketActionGetReward = "getReward";
    private ChallengeWebStatus _webStatus;
    private Dictionary<int, ChallengeConfig> _configData = null;
    private List<ChallengeConfig> _configList = null;
    private Dictionary<int, ChallengeData> _instanceUserData = null;
    private ChallengeConfigRoot _configRoot;

	protected  override void OnInit()
	{
        isProtobuf = true;
		_configRelativeURL = "challenge.bytes";
	    _tableName = "challenge";

	    _webStatus = ChallengeWebStatus.None;
	    _configData = new Dictionary<int, ChallengeConfig>();
        _instanceUserData = new Dictionary<int, ChallengeData>();
	}

	protected  override void OnLoadConfig(UnityEngine.TextAsset textAsset)
	{
	    base.OnLoadConfig(textAsset);
	    _configRoot = ChallengeConfigRoot.Parser.ParseFrom(textAsset.bytes);

        foreach (KeyValuePair<int, ChallengeGroupConfig> keyValuePair in _configRoot.Config)
        {
            ChallengeGroupConfig configData = keyValuePair.Value;
            int groupId = keyValuePair.Key;
            ChallengeConfig configRoot;
            // An existing group object is reused and reloaded, so references held elsewhere stay
            // valid across a config reload.
            if (!_configData.TryGetValue(groupId, out configRoot))
            {
                configRoot = new ChallengeConfig();
                _configData[groupId] = configRoot;
            }
            configRoot.reloadData(configData);
        }

        // The list is built here, so ChangeLanguage and getConfigDataList need config loaded
        // first.
        _configList = DictionaryConvert.getValuesList(_configData);
	}

	protected  override void OnLoadUserData()
	{
        _instanceUserData.Clear();
        Dictionary<string, object> obj = DictionaryConvert.dictionaryValue(_userData, "main", null);
        foreach (KeyValuePair<string, object> keyValuePair in obj)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(keyValuePair.Value, null);
            ChallengeData userData = new ChallengeData();
            userData.reloadData(data);
            // Entries are stored under the id read from their own data, not under the dictionary
            // key.
            _instanceUserData[userData.Id] = userData;
        }
        foreach (KeyValuePair<int, ChallengeConfig> keyValuePair in _configData)
        {
            ChallengeData userData;
            // Groups with no saved progress keep whatever UserData they already had.
            if (_instanceUserData.TryGetValue(keyValuePair.Key, out userData))
            {
                keyValuePair.Value.UserData = userData;
            }
        }
    }


    public override void ChangeLanguage()
    {
        foreach (ChallengeConfig data in _configList)
        {
            data.ChangeLanguage();
        }
    }

	public override void CleanCacheData()
	{
        base.CleanCacheData();
        _instanceUserData.Clear();
	}

    public override void SetCacheData(object userData)
    {
        Dictionary<string, object> messageData = ObjectConvert.toDictionary(userData, null);
        if (null != messageData)
        {
            Dictionary<string, object> mainData = DictionaryConvert.dictionaryValue(messageData, "main", null);
            // Counts only the entries in this message; an update with none skips the reward check.
            bool haveData = mainData.Count > 0;
            foreach (KeyValuePair<string, object> subData in mainData)
            {
                Dictionary<string, object> data = ObjectConvert.toDictionary(subData.Value, null);
                int key = ObjectConvert.toInt(subData.Key, 0);
                ChallengeData cachedata;
                if (!_instanceUserData.TryGetValue(key, out cachedata))
                {
                    cachedata = new ChallengeData();
                    _instanceUserData[key] = cachedata;
                }
                // An entry that already exists is reloaded in place, so a group already holding it
                // sees the new values at once.
                cachedata.reloadData(data);
            }
            if (haveData)
            {
                bool haveNewReward = false;
                // noticeClaim runs only on groups that can claim; the post fires if any group can.
                foreach (KeyValuePair<int, ChallengeConfig> subData in _configData)
                {
                    bool groupCanClaim = subData.Value.canClaim(false);
                    haveNewReward |= groupCanClaim;
                    if (groupCanClaim)
                    {
                        subData.Value.noticeClaim();
                    }
                }
                if (haveNewReward)
                {
                    NotificationCenter.Default.Post("ChallengeHasNewRewardResult");
                }
            }

            foreach (KeyValuePair<int, ChallengeConfig> subData in _configData)
            {
                ChallengeData userDataConfig;
                if (_instanceUserData.TryGetValue(subData.Key, out userDataConfig))
                {
                    subData.Value.UserData = userDataConfig;
                }
            }


            // Writes every cached entry's Data back under main, keyed by its id as a string,
            // matching the form OnLoadUserData reads.
            Dictionary<string, object> cacheMainData = DictionaryConvert.dictionaryValue(_userData, "main", null);
            foreach (KeyValuePair<int, ChallengeData> subData in _instanceUserData)
            {
                string key = ObjectConvert.toString(subData.Key);
                cacheMainData[key] = subData.Value.Data;
            }
        }
        // Saving and the reload post happen even when the message could not be read as a
        // dictionary.
        SaveUserData();
        NotificationCenter.Default.Post("ChallengeDataReload");
    }

    #region WEB
    public void addWebStatus(ChallengeWebStatus webStatus)
    {
        // Status values combine as bit flags, one per request kind.
        _webStatus |= webStatus;
    }

    public void removeWebStatus(ChallengeWebStatus webStatus)
    {
        _webStatus &= ~webStatus;
    }

    public bool checkWebStatus(ChallengeWebStatus webStatus)
    {
        return (_webStatus & webStatus) != 0;
    }

    public List<ChallengeConfig> getConfigDataList()
    {
        return _configList;
    }

    public ChallengeConfig getChallengeConfigData(int id)
    {
        // Returns null for an unknown group id.
        return DictionaryConvert.objectValue(_configData, id, default(ChallengeConfig));
    }

    public bool CheckHasReward()
    {
        foreach (ChallengeConfig configData in getConfigDataList())
        {
            if (configData.canClaim(true))
            {
                return true;
            }
        }
        return false;
    }


    public List<ObjectKeyCount> getVIPChallengeConditionRewardList(int level)
    {
        var configList = getConfigDataList();
        // Only the first group of type upgradeVIPLevel is used.
        var vipConfig = configList.Find(x => x.Type == "upgradeVIPLevel");
        if (vipConfig == null)
        {
            // Reward list 1 is the fallback when there is no VIP group or no condition for this
            // level.
            return ConfigHandler<RewardDataHandler>.Instance.GetRewardList(1);;
        }
        else
        {
            var conditionConfig = vipConfig.ConditionList.Find(x => x.Value == level);
            if (conditionConfig == null)
            {
                return ConfigHandler<RewardDataHandler>.Instance.GetRewardList(1);;
            }
            else
            {
                return conditionConfig.GetRewardList;
            }
        }
    }
    



    public bool isChallegeRewardForeman(int ConfigId)
    {
        var configList = getConfigDataList();
        var vipConfig = configList.Find(x => x.Type == "upgradeVIPLevel");
        if (vipConfig != null)
        {
            foreach(ChallengeConditionConfig condition in vipConfig.ConditionList)
            {
                foreach (ObjectKeyCount reward in condition.GetRewardList)
                {
                    // A reward counts when its object type is cowboyPiece or foreman; its Fid then
                    // selects the foreman config whose Id is compared with ConfigId.
                    if (ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(reward.Key).Type == "cowboyPiece" || ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(reward.Key).Type == "foreman")
                    {
                        ForemanConfig foremanConfig = DataHandler<ForemanDataHandler>.Instance.GetConfigData(ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(reward.Key).Fid);
                        if (foremanConfig.Id == ConfigId)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }


    public void getReward(int challengeId)
    {
        // While a claim is pending, further calls are ignored.
        if (checkWebStatus(ChallengeWebStatus.GetReward))
        {
            return;
        }
        addWebStatus(ChallengeWebStatus.GetReward);

        webGetReward(challengeId);
    }

    private void webGetReward(int challengeId)
    {
        ChallengeConfig cachedata = getChallengeConfigData(challengeId);
        // Sends the group's current condition id, so the claim targets that step of the group.
        ChallengeConditionConfig condition = cachedata.getCurrentConditionData();


        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleChallenge, WebSocketActionGetReward, WebGetRewardHandler);
        request.SetParams("challengeId", challengeId);
        request.SetParams("conditionId", condition.ConditionId);
        request.RequestStart();
    }

    private void WebGetRewardHandler(HTTPRequest request, HTTPMessage response)
    {
        // Cleared before anything else so another claim can follow, even after an error.
        removeWebStatus(ChallengeWebStatus.GetReward);

        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
            Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(data, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
        }

        // The result is posted with the request and response on success and on failure alike.
        NotificationCenter.Default.Post("ChallengeGetRewardResult", request, response);
    }
    #endregion
}
