/*
 * Loads the check-in reward configuration from a protobuf bytes file and keeps the user's check-in
 * state in a CheckInRewardData rebuilt from _userData. SetCacheData merges server updates into
 * _userData, reloads the state object and saves. webCheckIn sends a websocket request; its handler
 * applies the returned changeObject through ModuleManager and then posts GetReward. Reward lookups
 * read the sequence list selected by the config's Start index.
 */
using System.Collections.Generic;
using GameHTTP;
using GameLib.NotificationCenter;

public class CheckInRewardNotification
{
    public const string PlayRewardAni = "PlayRewardAniNotification";
    public const string GetReward = "DailyDataGetDailyRewardNotification";
}

public class CheckInRewardDataHandler : DataHandler<CheckInRewardDataHandler>
{
    public const string WebSocketModuleCheckInReward = "CheckInReward";
    public const string WebSocketActionCheckIn = "checkIn";

    CheckInRewardConfigRoot _configRoot;

    private CheckInRewardData _checkInRewardData;

    public bool isShowDailyWindow = false;
    protected override void OnInit()
    {
        // The config is binary protobuf, parsed in OnLoadConfig from textAsset.bytes rather than
        // as JSON.
        isProtobuf = true;
        _configRelativeURL = "checkInReward.bytes";
        _tableName = "checkInReward";
    }

    protected override void OnLoadConfig(UnityEngine.TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        _configRoot = CheckInRewardConfigRoot.Parser.ParseFrom(textAsset.bytes);
    }

    /// <summary>
    /// _checkInRewardData is created only here, so SetCacheData depends on user data having been
    /// loaded first.
    /// </summary>
    protected override void OnLoadUserData()
    {
        base.OnLoadUserData();
        _checkInRewardData = new CheckInRewardData();
        _checkInRewardData.ReloadData(_userData);
    }

    public override void SetCacheData(object userData)
    {
        Dictionary<string, object> dataSource = ObjectConvert.toDictionary(userData, null);
        if (DictionaryConvert.isEmpty(dataSource))
        {
            return;
        }
        object tmpData;
        // The sequence sub-dictionary is merged key by key into the cached one and then put back
        // into dataSource, so the top-level merge below keeps the combined sequence instead of
        // replacing it with the partial server copy.
        if (dataSource.TryGetValue("sequence", out tmpData))
        {
            Dictionary<string, object> sequenceData = ObjectConvert.toDictionary(tmpData, null);
            DictionaryConvert.addEntriesFromDictionary(
                    DictionaryConvert.dictionaryValue(_userData, "sequence", null),
                    sequenceData);
            dataSource["sequence"] = _userData["sequence"];
        }

        DictionaryConvert.addEntriesFromDictionary(_userData, dataSource);
        _checkInRewardData.ReloadData(_userData);

        SaveUserData();
    }

    #region Usage

    public CheckInRewardData getCheckInRewardData()
    {
       return _checkInRewardData;
    }

    /// <summary>
    /// Number of reward ids in the sequence entry at index Start; requires the config to be loaded.
    /// </summary>
    public int checkInRewardTotalDays()
    {
        CheckInRewardConfig.Types.SequenceConfig sequenceConfig = _configRoot.Config.Sequence;
        return sequenceConfig.List[sequenceConfig.Start].List.Count;
    }

    /// <summary>
    /// Index must be below checkInRewardTotalDays(), since it reads the same list.
    /// </summary>
    public int getRewardId(int index)
    {
        CheckInRewardConfig.Types.SequenceConfig sequenceConfig = _configRoot.Config.Sequence;
        return sequenceConfig.List[sequenceConfig.Start].List[index];
    }
    #endregion

    #region Web

    public ServerErrorCode webCheckIn()
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleCheckInReward, WebSocketActionCheckIn, webCheckInHandler);
        request.RequestStart();
        // Returns NO_ERROR as soon as the request starts; the actual outcome arrives later in
        // webCheckInHandler.
        return ServerErrorCode.NO_ERROR; 
    }

    void webCheckInHandler(HTTPRequest request, HTTPMessage response)
    {
        // On a server error nothing is applied and GetReward is not posted, so its listeners hear
        // only successful check-ins.
        if (response.ErrorCode != ServerErrorCode.NO_ERROR)
        {
            return;
        }
        Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
        Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(data, "changeObject");
        ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

        NotificationCenter.Default.Post(CheckInRewardNotification.GetReward, request, response);
    }
    #endregion
}
