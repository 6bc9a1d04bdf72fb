/*
 * Tracks share rewards. It loads the "config" section of share.json into a ShareConfig and keeps
 * two reward counters from server data. It sends three actions in the "Share" WebSocket module.
 * Each reply handler, on success, passes changeObject and the reply to ModuleManager, then
 * refreshes its own counters through SetRedisData, and posts its notification whether or not the
 * request succeeded. A "PassZeroTimeNotification" listener, registered in OnInit, asks the server
 * for the wanted-reward count again. The two Check methods compare the current PvE stage and the
 * stored completed-order count with lists in the config.
 */
using System.Collections.Generic;
using GameHTTP;
using GameLib.NotificationCenter;

internal sealed class ShareDataHandler : DataHandler<ShareDataHandler>
{
    public const string WebSocketModuleShare = "Share";
    public const string WebSocketActionGetShareReward = "getShareReward";
    public const string WebSocketActionGetShareWantedReward = "getShareWantedReward";
    public const string WebSocketActionGetShareWantedRewardCount = "getShareWantedRewardCount";

    /// <summary>
    /// Null until OnLoadConfig runs, and isShareWantedReward and both Check methods dereference it,
    /// so config must be loaded before they are used.
    /// </summary>
    public ShareConfig shareConfig;

    /// <summary>
    /// Both counters are overwritten by SetRedisData from the keys "shareRewardCount" and
    /// "shareWantedRewardCount", falling back to 0 when a key is missing.
    /// </summary>
    public int shareRewardCount = 0;
    public int shareRewardWantedCount = 0;

    public const string CompleteOrderCountKey = "ShareCompleteOrderCount";

    public ShareDataHandler()
    {
    }

    /// <summary>
    /// True while the wanted-reward count is below the config limit; with a limit of 3, counts 0 to
    /// 2 give true and 3 gives false.
    /// </summary>
    public bool isShareWantedReward {
        get {
            return shareRewardWantedCount < this.shareConfig.getRewardLimit;
        }
    }

    protected override void OnInit ()
    {
        _configRelativeURL = "share.json";
        _tableName = "share";
        // Registered with this instance as observer, which is how the finalizer finds and removes
        // it.
        NotificationCenter.Default.Register(
            "PassZeroTimeNotification",
            this,
            delegate(NotificationMessage a) {
                this.PassZeroTimeEvent();
            }
        );
    }

    /// <summary>
    /// Removes the listener added in OnInit, matched by notification name and this instance; it
    /// runs only when the garbage collector finalizes the object.
    /// </summary>
    ~ShareDataHandler()
    {
        NotificationCenter.Default.RemoveRegister("PassZeroTimeNotification", this, null);
    }

    /// <summary>
    /// Each day rollover re-requests the wanted-reward count, whose reply handler resets
    /// shareRewardWantedCount.
    /// </summary>
    private void PassZeroTimeEvent(){
        WebGetShareWantedRewardCount();
    }

    protected override void OnLoadConfig (UnityEngine.TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        Dictionary<string, object> shareConfigDatas = this._config.dictionaryValue<string, object>("config", null);
        // A fresh ShareConfig on every load replaces the previous one.
        shareConfig = new ShareConfig();
        shareConfig.ReloadConfig(shareConfigDatas);
    }

    public bool CheckPassPveStageAppear()
    {
        int stageId = DataHandler<PveDataHandler>.Instance.PveUserData.StageId;
        // List<int>.Find returns the matching element itself, or 0 when nothing matches, so the
        // result is a stage id, not an index. With list {5, 10}, stage 10 gives 10 (true) and
        // stage 7 gives 0 (false); a configured stage id of 0 also reads as false.
        int index = shareConfig.pveStageIdList.Find(x => x == stageId);
        return index == 0 ? false : true;
    }

    public bool CheckCompleteOrderShare()
    {
        // Uses the same Find rule as above on the count stored under CompleteOrderCountKey; a list
        // entry of 0 never yields true.
        int orderCount = Common.IntegerFromUserDefaults(CompleteOrderCountKey);
        int index = shareConfig.completeOrderCountList.Find(x => x ==  orderCount);
        return index == 0 ? false : true;
    }
	
    #region webSocket
    /// <summary>
    /// Takes both counters from a server dictionary; each handler here passes the whole reply, so a
    /// missing key resets that counter to 0.
    /// </summary>
    public override void SetRedisData(object data)
    {
        Dictionary<string, object> redisData = ObjectConvert.toDictionary(data, null);
        shareRewardCount = redisData.intValue("shareRewardCount", 0);
        shareRewardWantedCount = redisData.intValue("shareWantedRewardCount", 0);
    }

    /// <summary>
    /// Only starts the request and always returns NO_ERROR; the real outcome arrives in
    /// WebGetShareRewardHandler and its notification.
    /// </summary>
    public ServerErrorCode WebGetShareReward()
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(
            WebSocketModuleShare,
            WebSocketActionGetShareReward,
            WebGetShareRewardHandler
        );
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebGetShareRewardHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {

            Dictionary<string, object> reply = response.Data.toDictionary();
            Dictionary<string, object> changeObject = reply.dictionaryValue("changeObject");
            // Order: the changed objects and the module-wide data go to ModuleManager first, then
            // this handler's counters are refreshed from the same reply.
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            ConfigHandler<ModuleManager>.Instance.SetRedisData(reply);
            SetRedisData(reply);
            
        }

        // Posted on failure too, with the request and response, so listeners must check
        // response.ErrorCode themselves.
        NotificationCenter.Default.Post("GetShareRewardNotification", request, response);
    }

    /// <summary>
    /// Like WebGetShareReward, it returns NO_ERROR as soon as the request is sent.
    /// </summary>
    public ServerErrorCode WebGetShareWantedReward()
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(
            WebSocketModuleShare,
            WebSocketActionGetShareWantedReward,
            WebSocketActionGetShareWantedHandler
        );
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebSocketActionGetShareWantedHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {

            Dictionary<string, object> reply = response.Data.toDictionary();
            Dictionary<string, object> changeObject = reply.dictionaryValue("changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            ConfigHandler<ModuleManager>.Instance.SetRedisData(reply);
            SetRedisData(reply);
            shareRewardWantedCount = reply.intValue("shareWantedRewardCount", 0);
        }

        NotificationCenter.Default.Post("GetShareWantedRewardNotification", request, response);
    }

    /// <summary>
    /// Private; in this class it is called only from PassZeroTimeEvent.
    /// </summary>
    private ServerErrorCode WebGetShareWantedRewardCount()
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(
            WebSocketModuleShare,
            WebSocketActionGetShareWantedRewardCount,
            WebSocketActionGetShareWantedRewardCountHandler
        );
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebSocketActionGetShareWantedRewardCountHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {

            Dictionary<string, object> reply = response.Data.toDictionary();
            Dictionary<string, object> changeObject = reply.dictionaryValue("changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            ConfigHandler<ModuleManager>.Instance.SetRedisData(reply);
            SetRedisData(reply);
            shareRewardWantedCount = reply.intValue("shareWantedRewardCount", 0);
        }

        // Posted whatever the error code, after any counter update.
        NotificationCenter.Default.Post("GetShareWantedRewardCountNotification", request, response);
    }
    #endregion
}
