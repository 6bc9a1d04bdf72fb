/*
 * Keeps the client's alliance state and sends the alliance requests over the game's WebSocket
 * channel. A public method checks and sets a bit in _webStatus and runs local checks such as
 * authority or cost. A private Web method then builds the request, and its handler clears the bit,
 * merges the server reply into the per-alliance cache and posts a NotificationCenter message for
 * the UI. Server pushes reach the Message methods, which wrap partial payloads into the alliance
 * record's shape and merge them through MessageReloadAllianceData. The player's own membership
 * lives in _allianceUserData, which OnLoadUserData builds; MyAllianceData and every authority
 * check read it, so user data must be loaded before they are called.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using GameHTTP;
using GameLib.NotificationCenter;
using GameMiscUtils;
using GameProtocol;

/// <summary>
/// Alliance data handler.
/// </summary>
internal sealed class AllianceDataHandler : DataHandler<AllianceDataHandler>
{
    /// <summary>
    /// Cache of fetched alliances, keyed by alliance id. The info, create, join and push paths add
    /// entries. Quit and kick empty an entry in place and leave it in the dictionary. Only
    /// CleanCacheData removes entries.
    /// </summary>
    private Dictionary<int, AllianceCacheData>  _allianceDataList = new Dictionary<int, AllianceCacheData>();
    /// <summary>
    /// Bitmask of AllianceWebStatus flags, one for each request kind still waiting for its reply.
    /// While a bit is set, the matching public method returns early, so repeated calls send only
    /// one request.
    /// </summary>
    private AllianceWebStatus                   _webStatus;
    private AllianceConfig                      _allianceConfigData;
    /// <summary>
    /// The player's own membership record. OnLoadUserData builds it and SetCacheData refreshes it.
    /// An AllianceId of 0 means the player has no alliance.
    /// </summary>
    private AllianceUserData                    _allianceUserData;
    /// <summary>
    /// Last recommendation result. ReloadRecommendList replaces its contents as a whole. While it
    /// is non-empty, WebGetRecommend skips the network unless called with clean set.
    /// </summary>
    private List<AllianceRecommendData>         _recommendList;

    #region WebSocketConfig

    /// <summary>
    /// Module and action names passed to WebSocketRequest.CreateRequest. Each action pairs with one
    /// Web method and its handler below, and the server reply is routed to that handler.
    /// </summary>
    public const string WebSocketModuleAlliance     = "Alliance";
    public const string WebSocketActionGetInfo      = "getInfo";
    public const string WebSocketActionCreate       = "create";
    public const string WebSocketActionRecommend    = "recommend";
    public const string WebSocketActionJoin         = "join";
    public const string WebSocketActionSearch       = "search";
    public const string WebSocketActionQuit         = "quit";
    public const string WebSocketActionModifySettings = "modifySettings";
    public const string WebSocketActionChangeRole   = "changeRole";
    public const string WebSocketActionConfirmApplication = "confirmApplication";
    public const string WebSocketActionSendMail     = "sendMail";
    public const string WebSocketActionStartTrade   = "startTrade";
    public const string WebSocketActionDonateTrade  = "donateTrade";
    public const string WebSocketActionClaimTradeReward = "claimTradeReward";
    public const string WebSocketActionKickMember   = "kickMember";
    public const string WebSocketActionGetInviteShareLink   = "getInviteShareLink";
    public const string WebSocketActionJoinByShareLink      = "joinByShareLink";

    #endregion
    
    /// <summary>
    /// Initializes a new instance of the <see cref="AllianceDataHandler"/> class.
    /// </summary>
    public AllianceDataHandler()
    {
        
    }

    #region Properties

    /// <summary>
    /// Gets the alliance config data.
    /// </summary>
    /// <value>The alliance config data.</value>
    public AllianceConfig AllianceConfigData
    {
        get { return _allianceConfigData; }
    }

    /// <summary>
    /// Gets the alliance user data.
    /// </summary>
    /// <value>The alliance user data.</value>
    public AllianceUserData AllianceUserData
    {
        get { return _allianceUserData; }
    }

    /// <summary>
    /// Gets the alliance data.
    /// </summary>
    /// <value>The alliance data.</value>
    public AllianceData MyAllianceData
    {
        get 
        {
            // Looks up the cache by the player's own alliance id. When that alliance was never
            // fetched, the shared _allianceData placeholder is returned instead, so callers get an
            // object rather than null but may find it empty.
            AllianceCacheData cacheData = getAllianceCacheData(_allianceUserData.AllianceId);
            if (cacheData == null)
            {
                return _allianceData;
            }
            return cacheData.Data;
        }
    }

    /// <summary>
    /// Gets a value indicating whether this instance had alliance.
    /// </summary>
    /// <value><c>true</c> if this instance had alliance; otherwise, <c>false</c>.</value>
    public bool HadAlliance
    {
        // Zero is the no-alliance marker; the kick push path sets the id back to 0 through
        // SetCacheData when the player is removed.
        get { return (_allianceUserData.AllianceId != 0); }
    }

    /// <summary>
    /// Placeholder returned by MyAllianceData when the player's alliance is not cached. Because it
    /// is static, every instance of the handler returns this same object.
    /// </summary>
    private static AllianceData _allianceData = new AllianceData();
    
    #endregion

    /// <summary>
    /// Finalizer. It runs when the garbage collector collects the handler, at no set time, and
    /// drops the recommend retry callback from TimerManager.
    /// </summary>
    ~AllianceDataHandler()
    {
        removeRecommendTimer();
    }

    /// <summary>
    /// Called after each failed recommend reply to schedule a retry. The existing registration is
    /// removed before the new one is added, so repeated failures re-register the callback instead
    /// of adding further copies.
    /// </summary>
    private void reloadRecommendTimer()
    {
        removeRecommendTimer();
        SingletonData<TimerManager>.Instance.Add(1f, 1, refreshRecommendTime);
    }

    /// <summary>
    /// Timer callback that asks for a fresh recommendation list with clean set, so a cached list
    /// cannot short-circuit the request. When GetRecommendAlliance reports that nothing started,
    /// for example because the player now has an alliance, the timer is dropped.
    /// </summary>
    private void refreshRecommendTime(object param = null)
    {
        bool requestStart = GetRecommendAlliance(true);
        if (!requestStart)
        {
            removeRecommendTimer();            
        }
    }

    private void removeRecommendTimer()
    {
        SingletonData<TimerManager>.Instance.Remove(refreshRecommendTime);
    }
    
    #region DataHandler

    /// <summary>
    /// On the init.
    /// </summary>
    protected override void OnInit()
    {
        // Sets the inherited loading settings: the alliance config file, the user-data table name,
        // and the protobuf flag, which matches OnLoadConfig parsing the asset as protobuf bytes.
        // The recommendation list is created empty and _webStatus starts at None, so no request
        // counts as pending.
        _configRelativeURL  = "alliance.bytes";
        _tableName      = "alliance";
        isProtobuf      = true;
        _recommendList  = new List<AllianceRecommendData>();
        _webStatus      = AllianceWebStatus.None;
    }

    /// <summary>
    /// Ons the load config.
    /// </summary>
    /// <param name="textAsset">Text asset.</param>
    protected override void OnLoadConfig(TextAsset textAsset)
    {
    	base.OnLoadConfig(textAsset);
            
        // Parses the asset bytes as an AllianceConfigRoot protobuf message and keeps only its
        // Config. ReloadSymbolList runs on that config, so it must come after the assignment.
        AllianceConfigRoot proto = AllianceConfigRoot.Parser.ParseFrom(textAsset.bytes);
        _allianceConfigData = proto.Config;

        _allianceConfigData.ReloadSymbolList();
    }

    /// <summary>
    /// Ons the load user data.
    /// </summary>
    protected override void OnLoadUserData()
    {
        // A new AllianceUserData is built on each load and filled from the inherited _userData
        // dictionary. HadAlliance, MyAllianceData and SetCacheData all dereference it, so they
        // depend on this having run.
        _allianceUserData = new AllianceUserData();
        _allianceUserData.ReloadData(_userData);
        Common.Log("Alliance userdata " + JsonParse.SerializeObject(_userData));
    }

    /// <summary>
    /// Cleans cache data.
    /// </summary>
    public override void CleanCacheData()
    {
        base.CleanCacheData();
        _allianceDataList.Clear();
    }

    /// <summary>
    /// Sets the cache data.
    /// </summary>
    /// <param name="userData">User data.</param>
    public override void SetCacheData(object userData)
    {
        // Merges a partial dictionary into _userData, so keys the payload lacks keep their old
        // values. For example, {"allianceId": 0} from the kick path changes only the id, and the
        // AllianceUserData reload then picks that up.
        Dictionary<string, object> allianceData = ObjectConvert.toDictionary(userData);
        if (allianceData != null)
        {
            DictionaryConvert.addEntriesFromDictionary<string, object>(_userData, allianceData);
            _allianceUserData.ReloadData(_userData);
        }
        // Saving, the player-info reload and the notification also run when userData could not be
        // converted to a dictionary. In that case listeners are notified even though nothing
        // changed.
        SaveUserData();
        DataHandler<UserDataHandler>.Instance.reloadMyPlayerInfo();
        
        // Posted after _allianceUserData has been reloaded, so listeners that read HadAlliance or
        // MyAllianceData already see the new alliance id.
        NotificationCenter.Default.Post("AllianceReloadUserDataNotification");
    }

    #endregion

    #region Get Cache Data

    /// <summary>
    /// Gets the alliance cache data.
    /// </summary>
    /// <returns>The alliance cache data.</returns>
    /// <param name="allianceId">Alliance identifier.</param>
    public AllianceCacheData getAllianceCacheData(int allianceId)
    {
        // Returns the raw cache entry, or null for an id that was never cached. Unlike
        // GetOutDatedAlliance, it returns entries whether or not they are stale.
        return _allianceDataList.objectValue<int, AllianceCacheData>(allianceId, null);
    }

    /// <summary>
    /// Gets the alliance info data.
    /// The process of first reading data is different from the timeout
    /// </summary>
    /// <returns>The alliance info data.</returns>
    public AllianceCacheData getAllianceInfoData(int allianceId)
    {
        // Goes through GetOutDatedAlliance, so an entry that exists but is Outdated comes back as
        // null, the same as a missing one. Callers can therefore read null as a sign to request
        // fresh info.
        return GetOutDatedAlliance(allianceId);
    }

    #endregion
    
    /// <summary>
    /// Adds the web status.
    /// </summary>
    /// <param name="webStatus">Web status.</param>
    public void addWebStatus(AllianceWebStatus webStatus)
    {
        // Sets the given bits and leaves the others as they are. For enum values on distinct bits,
        // adding JoinAlliance while SearchAlliance is set keeps both marked as pending.
        _webStatus |= webStatus;
    }

    /// <summary>
    /// Removes the web status.
    /// </summary>
    /// <param name="webStatus">Web status.</param>
    public void removeWebStatus(AllianceWebStatus webStatus)
    {
        // Clears only the given bits. Clearing a bit that is not set changes nothing, which is why
        // each handler can call this first without checking.
        _webStatus &= ~webStatus;
    }

    /// <summary>
    /// Checks the web status.
    /// </summary>
    /// <returns><c>true</c>, if web status was checked, <c>false</c> otherwise.</returns>
    /// <param name="webStatus">Web status.</param>
    public bool checkWebStatus(AllianceWebStatus webStatus)
    {
        // True when any of the given bits is set. Passing several flags combined therefore asks
        // whether at least one of those requests is pending.
        return ((_webStatus & webStatus) != 0);
    }

    /// <summary>
    /// Changes the name of the job.
    /// </summary>
    /// <returns>The job name.</returns>
    /// <param name="isPromote">If set to <c>true</c> is promote.</param>
    /// <param name="name">Name.</param>
    public string ChangeJobName(bool isPromote, string name)
    {
        // Finds the name in the ordered JobDic array and moves one slot up for a promotion or one
        // slot down for a demotion, then localizes the result. With the name at index 1, promote
        // gives JobDic[2] and demote gives JobDic[0]. A name that is not in the array is localized
        // unchanged.
        for (int i = 0; i < AllianceCommon.JobDic.Length; i++)
        {
            if (name == AllianceCommon.JobDic[i])
            {
                if (isPromote)
                {
                    name = AllianceCommon.JobDic[i + 1];
                }
                else
                {
                    name = AllianceCommon.JobDic[i - 1];
                }
                // Stopping here matters because name has just been rewritten to the next entry.
                // Without the break, the next iteration would match it again and promote a second
                // time.
                break;
            }
        }
        return Common.LocalizedStringForKey(name, true);
    }

    /// <summary>
    /// Hads the kick authority judgment.
    /// </summary>
    /// <returns><c>true</c>, if kick authority was hadded, <c>false</c> otherwise.</returns>
    /// <param name="targetUserId">Target user identifier.</param>
    public bool hadKickAuthority(int targetUserId)
    {
        // Every authority check below has this shape: a player with no alliance has no right.
        // Otherwise MyAllianceData decides, using the current player's id and, where one is given,
        // the target's id.
        if (!HadAlliance)
        {
            return false;
        }
        return MyAllianceData.hadKickAuthority(DataHandler<UserDataHandler>.Instance.GameUserData.userId, targetUserId);
    }

    /// <summary>
    /// Hads the modify setting authority.
    /// </summary>
    /// <returns><c>true</c>, if modify setting authority was hadded, <c>false</c> otherwise.</returns>
    public bool hadModifySettingAuthority()
    {
        if (!HadAlliance)
        {
            return false;
        }
        return MyAllianceData.hadModifySettingAuthority(DataHandler<UserDataHandler>.Instance.GameUserData.userId);
    }

    /// <summary>
    /// Hads the start trade authority.
    /// </summary>
    /// <returns><c>true</c>, if start trade authority was hadded, <c>false</c> otherwise.</returns>
    public bool hadStartTradeAuthority()
    {
        if (!HadAlliance)
        {
            return false;
        }
        return MyAllianceData.hadStartTradeAuthority(DataHandler<UserDataHandler>.Instance.GameUserData.userId);
    }

    /// <summary>
    /// Hads the send mail authority.
    /// </summary>
    /// <returns><c>true</c>, if send mail authority was hadded, <c>false</c> otherwise.</returns>
    public bool hadSendEmailAuthority()
    {
        if (!HadAlliance)
        {
            return false;
        }
        return MyAllianceData.hadSendEmailAuthority(DataHandler<UserDataHandler>.Instance.GameUserData.userId);
    }

    /// <summary>
    /// Hads the promote authority.
    /// </summary>
    /// <returns><c>true</c>, if promote authority was hadded, <c>false</c> otherwise.</returns>
    /// <param name="targetUserId">Target user identifier.</param>
    public bool hadPromoteAuthority(int targetUserId)
    {
        if (!HadAlliance)
        {
            return false;
        }
        return MyAllianceData.hadPromoteAuthority(DataHandler<UserDataHandler>.Instance.GameUserData.userId, targetUserId);
    }

    /// <summary>
    /// Hads the demote authority.
    /// </summary>
    /// <returns><c>true</c>, if demote authority was hadded, <c>false</c> otherwise.</returns>
    /// <param name="targetUserId">Target user identifier.</param>
    public bool hadDemoteAuthority(int targetUserId)
    {
        if (!HadAlliance)
        {
            return false;
        }
        return MyAllianceData.hadDemoteAuthority(DataHandler<UserDataHandler>.Instance.GameUserData.userId, targetUserId);
    }

    /// <summary>
    /// Hads the process application authority.
    /// </summary>
    /// <returns><c>true</c>, if process application authority was hadded, <c>false</c> otherwise.</returns>
    public bool hadProcessApplicationAuthority()
    {
        if (!HadAlliance)
        {
            return false;
        }
        return MyAllianceData.hadProcessApplicationAuthority(DataHandler<UserDataHandler>.Instance.GameUserData.userId);
    }

    #region RecommendAlliance

    /// <summary>
    /// Returns a new array, so callers cannot add to or remove from _recommendList through the
    /// result.
    /// </summary>
    public AllianceRecommendData[] GetAllianceRecommends()
    {
        return _recommendList.ToArray();
    }

    /// <summary>
    /// Clears the list first and then appends, so the result holds only the newest reply. Each
    /// entry becomes an AllianceRecommendData filled from its own dictionary.
    /// </summary>
    private void ReloadRecommendList(List<object> list)
    {
        _recommendList.Clear();
        foreach (object obj in list)
        {
            AllianceRecommendData data = new AllianceRecommendData();
            data.ReloadData(ObjectConvert.toDictionary(obj));
            _recommendList.Add(data);
        }
    }

    #endregion

    #region Alliance WebSocket

    public void GetAllianceInfo(int allianceId)
    {
        // One bit covers all getInfo requests. While any getInfo is pending, this call does
        // nothing, even for a different alliance id.
        if (checkWebStatus(AllianceWebStatus.GetAllianceInfo))
        {
            return;
        }
        addWebStatus(AllianceWebStatus.GetAllianceInfo);
        WebGetInfo(allianceId);
    }

    /// <summary>
    /// Same as GetAllianceInfo but passes ActivityIndicatorType.None instead of the default Always.
    /// It shares the same status bit, so the two variants block each other.
    /// </summary>
    public void LoadGetAllianceInfo(int allianceId)
    {
        if (checkWebStatus(AllianceWebStatus.GetAllianceInfo))
        {
            return;
        }
        addWebStatus(AllianceWebStatus.GetAllianceInfo);
        WebGetInfo(allianceId, ActivityIndicatorType.None);
    }

    /// <summary>
    /// A create that is already pending returns NO_ERROR. Callers therefore cannot tell "already
    /// sent" apart from "sent now" by the return value.
    /// </summary>
    public ServerErrorCode CreateAlliance(string allianceName, string desc, int symbolIconId, AllianceJoinType joinType, int minLevel)
    {
        if (checkWebStatus(AllianceWebStatus.CreateAlliance))
        {
            return ServerErrorCode.NO_ERROR;
        }
        // The flag is set before the cost check in WebCreate. If that check fails, no request is
        // sent, so the flag is cleared again here.
        addWebStatus(AllianceWebStatus.CreateAlliance);
        ServerErrorCode errorCode = WebCreate(allianceName, desc, symbolIconId, (int)joinType, minLevel);
        if (errorCode != ServerErrorCode.NO_ERROR)
        {
            removeWebStatus(AllianceWebStatus.CreateAlliance);
        }
        return errorCode;
    }

    /// <summary>
    /// Skipped when the player already has an alliance or a recommend request is pending. clean
    /// forces a request even when a list is cached. The bit set here is cleared either on
    /// WebGetRecommend's cached path or in WebGetRecommendHandler.
    /// </summary>
    public bool GetRecommendAlliance(bool clean = false)
    {
        if (HadAlliance)
        {
            return false;
        }
        if (checkWebStatus(AllianceWebStatus.GetRecommendAlliance))
        {
            return false;
        }
        addWebStatus(AllianceWebStatus.GetRecommendAlliance);
        return WebGetRecommend(clean);
    }

    /// <summary>
    /// The reply arrives in WebJoinHandler, which clears the JoinAlliance bit on any response,
    /// success or error.
    /// </summary>
    public void JoinAlliance(int allianceId,string info)
    {
        if (checkWebStatus(AllianceWebStatus.JoinAlliance))
        {
            return;
        }
        addWebStatus(AllianceWebStatus.JoinAlliance);
        WebJoin(allianceId, info);
    }

    /// <summary>
    /// Search results are not cached. WebSearchHandler passes them to listeners only through the
    /// notification.
    /// </summary>
    public void SearchAlliance(string name)
    {
        if (checkWebStatus(AllianceWebStatus.SearchAlliance))
        {
            return;
        }
        addWebStatus(AllianceWebStatus.SearchAlliance);
        WebSearch(name);
    }

    /// <summary>
    /// The pending check comes before the membership check. Only the player's own AllianceId is
    /// ever sent, so this can leave only the current alliance.
    /// </summary>
    public void QuitAlliance()
    {
        if (checkWebStatus(AllianceWebStatus.QuitAlliance))
        {
            return;
        }
        if (!HadAlliance)
        {
            return;
        }
        addWebStatus(AllianceWebStatus.QuitAlliance);
        WebQuit(_allianceUserData.AllianceId);
    }

    /// <summary>
    /// Authority is checked against the player's own alliance, but allianceId is sent exactly as
    /// given. The handler later updates the cache entry for that same id.
    /// </summary>
    public ServerErrorCode ModifyAlliance(int allianceId, string desc, int symbolIconId, AllianceJoinType joinType, int minLevel)
    {
        if (checkWebStatus(AllianceWebStatus.ModifyAlliance))
        {
            return ServerErrorCode.NO_ERROR;
        }
        bool hadAuthority = hadModifySettingAuthority();
        if (!hadAuthority)
        {
            return ServerErrorCode.OPERATING_INSUFFICIENT_AUTHORITY;
        }
        addWebStatus(AllianceWebStatus.ModifyAlliance);
        WebModifySettings(allianceId, desc, symbolIconId, (int)joinType, minLevel);
        return ServerErrorCode.NO_ERROR;
    }

    public ServerErrorCode ChangeAllianceRole(int targetUserId, bool isPromote)
    {
        if (checkWebStatus(AllianceWebStatus.ChangeAllianceRole))
        {
            return ServerErrorCode.NO_ERROR;
        }
        // IsValid is checked first so that the role lookup below runs only on usable alliance
        // data.
        if (!MyAllianceData.IsValid)
        {
            return ServerErrorCode.ILLEGAL_CHANGE_ROLE;
        }
        // 判断当前人员权限
        string srcRole = MyAllianceData.getUserRoleName(targetUserId);
        // Moves the target's current role one step along the ladder member, mayor, coLeader,
        // leader. For example, a mayor becomes coLeader on promote and member on demote. Demoting
        // a member, or any other role such as leader, is rejected with ILLEGAL_CHANGE_ROLE.
        string role = string.Empty;
        if (srcRole == "member")
        {
            if (!isPromote)
            {
                return ServerErrorCode.ILLEGAL_CHANGE_ROLE;
            }
            role = "mayor";
        }
        else if (srcRole == "mayor")
        {
            role = isPromote ? "coLeader" : "member";
        }
        else if (srcRole == "coLeader")
        {
            role = isPromote ? "leader" : "mayor";
        }
        else
        {
            return ServerErrorCode.ILLEGAL_CHANGE_ROLE;
        }
        // The bit is set only after every local rejection has passed. A rejected call therefore
        // leaves nothing marked as pending.
        addWebStatus(AllianceWebStatus.ChangeAllianceRole);
        WebChangeRole(targetUserId, role, MyAllianceData.AllianceId);
        return ServerErrorCode.NO_ERROR;
    }

    /// <summary>
    /// Confirms the alliance application.
    /// </summary>
    /// <returns>The alliance application.</returns>
    /// <param name="targetUserId">Target user identifier.</param>
    /// <param name="confirm">Confirm.</param>
    public ServerErrorCode ConfirmAllianceApplication(int targetUserId, AllianceConfirmType confirm)
    {
        // confirm is sent as its integer value and read back from the request params in the
        // handler. There it decides how the application is resolved locally.
        if (checkWebStatus(AllianceWebStatus.ConfirmAllianceApplication))
        {
            return ServerErrorCode.NO_ERROR;
        }
        bool hadAuthority = hadProcessApplicationAuthority();
        if (!hadAuthority)
        {
            return ServerErrorCode.OPERATING_INSUFFICIENT_AUTHORITY;
        }        
        addWebStatus(AllianceWebStatus.ConfirmAllianceApplication);
        WebConfirmApplication(MyAllianceData.AllianceId, targetUserId, confirm);
        return ServerErrorCode.NO_ERROR;
    }

    /// <summary>
    /// Sends the alliance mail.
    /// </summary>
    /// <returns>The alliance mail.</returns>
    /// <param name="title">Title.</param>
    /// <param name="content">Content.</param>
    public ServerErrorCode SendAllianceMail(string title, string content)
    {
        // The mail authority check is the only local gate. Title and content go to the server
        // unchanged.
        if (checkWebStatus(AllianceWebStatus.SendAllianceMail))
        {
            return ServerErrorCode.NO_ERROR;
        }
        bool hadAuthority = hadSendEmailAuthority();
        if (!hadAuthority)
        {
            return ServerErrorCode.OPERATING_INSUFFICIENT_AUTHORITY;
        }        
        addWebStatus(AllianceWebStatus.SendAllianceMail);
        WebSendMail(MyAllianceData.AllianceId, title, content);
        return ServerErrorCode.NO_ERROR;
    }

    /// <summary>
    /// Starts the trade.
    /// </summary>
    /// <returns>The trade.</returns>
    public ServerErrorCode StartTrade()
    {
        if (checkWebStatus(AllianceWebStatus.StartTrade))
        {
            return ServerErrorCode.NO_ERROR;
        }
        bool hadAuthority = hadStartTradeAuthority();
        if (!hadAuthority)
        {
            return ServerErrorCode.OPERATING_INSUFFICIENT_AUTHORITY;
        }        
        addWebStatus(AllianceWebStatus.StartTrade);
        WebStartTrade(MyAllianceData.AllianceId);
        return ServerErrorCode.NO_ERROR;
    }

    /// <summary>
    /// Donates the trade.
    /// </summary>
    /// <returns>The trade.</returns>
    /// <param name="tradeConfigId">Trade config identifier.</param>
    /// <param name="donateCount">Donate count.</param>
    public ServerErrorCode DonateTrade(int tradeConfigId, long donateCount)
    {
        // Only membership is checked here, and its absence is reported as
        // OPERATING_INSUFFICIENT_AUTHORITY. The handler records the count the server returns
        // rather than donateCount.
        if (checkWebStatus(AllianceWebStatus.DonateTrade))
        {
            return ServerErrorCode.NO_ERROR;
        }
        if (!HadAlliance)
        {
            return ServerErrorCode.OPERATING_INSUFFICIENT_AUTHORITY;
        }        
        addWebStatus(AllianceWebStatus.DonateTrade);
        WebDonateTrade(MyAllianceData.AllianceId, tradeConfigId, donateCount);
        return ServerErrorCode.NO_ERROR;
    }

    /// <summary>
    /// Claims the trade reward.
    /// </summary>
    /// <returns>The trade reward.</returns>
    /// <param name="tradeConfigId">Trade config identifier.</param>
    public ServerErrorCode ClaimTradeReward(int tradeConfigId)
    {
        if (checkWebStatus(AllianceWebStatus.ClaimTradeReward))
        {
            return ServerErrorCode.NO_ERROR;
        }
        if (!HadAlliance)
        {
            return ServerErrorCode.OPERATING_INSUFFICIENT_AUTHORITY;
        }        
        // Local checks run in order: the order must exist in the current trade, the player must be
        // allowed to claim it (canClaim), and it must not be claimed yet. Each failure returns its
        // own code without setting the status bit.
        AllianceTradeOrderData orderData = MyAllianceData.ActivityData.TradeData.CurrentInfoData.getOrderData(tradeConfigId);
        if (orderData == null)
        {
            return ServerErrorCode.OPERATING_INSUFFICIENT_AUTHORITY;
        }
        GameUserData gameUser = DataHandler<UserDataHandler>.Instance.GameUserData;
        bool canClaim = orderData.canClaim(gameUser.userId);
        if (!canClaim)
        {
            return ServerErrorCode.ALLIANCE_TRADE_NO_DONATE;
        }
        bool isClaim = orderData.checkIsClaim(gameUser.userId);
        if (isClaim)
        {
            return ServerErrorCode.ALLIANCE_TRADE_CLAIMED;
        }
        addWebStatus(AllianceWebStatus.ClaimTradeReward);
        WebClaimTradeReward(MyAllianceData.AllianceId, tradeConfigId);
        return ServerErrorCode.NO_ERROR;
    }

    /// <summary>
    /// Kicks the member.
    /// </summary>
    /// <returns>The member.</returns>
    /// <param name="kickUserId">Kick user identifier.</param>
    public ServerErrorCode KickMember(int kickUserId)
    {
        // hadKickAuthority covers both the player's membership and the acting player's rights over
        // kickUserId.
        if (checkWebStatus(AllianceWebStatus.KickMember))
        {
            return ServerErrorCode.NO_ERROR;
        }
        bool hadAuthority = hadKickAuthority(kickUserId);
        if (!hadAuthority)
        {
            return ServerErrorCode.OPERATING_INSUFFICIENT_AUTHORITY;
        }
        addWebStatus(AllianceWebStatus.KickMember);
        WebKickMember(kickUserId, MyAllianceData.AllianceId);
        return ServerErrorCode.NO_ERROR;
    }


    #endregion

    #region Message

    /// <summary>
    /// Merge step shared by the push messages. When the player has no alliance it returns without
    /// doing anything, so pushes that arrive after leaving are dropped.
    /// </summary>
    private void MessageReloadAllianceData(Dictionary<string, object> data, bool postNotification = true)
    {
        if (!HadAlliance) 
        {
            return;
        }
        // This reloads into the player's own alliance entry, made here if it was never cached (left
        // outdated, so a later view still fetches it). The push payload is merged by ReloadData,
        // so partial dictionaries update only their keys.
        AllianceCacheData cacheData = getAllianceCacheData(_allianceUserData.AllianceId);
        if (cacheData == null)
        {
            cacheData = new AllianceCacheData();
            _allianceDataList[_allianceUserData.AllianceId] = cacheData;
        }
        cacheData.Data.ReloadData(data);
        // Passing false lets the kick handler finish its membership check first and then post a
        // single notification itself.
        if (postNotification)
        {
            NotificationCenter.Default.Post("AllianceGetInfoNotification", null, MyAllianceData);
        }
    }

    /// <summary>
    /// Join push: refreshes the joining player's info by id, merges the embedded allianceData, and
    /// then requests the application id summary again without an indicator.
    /// </summary>
    public void MessageActionAllianceJoin(Dictionary<string, object> data)
    {
        if (data.isEmpty()) 
        {
            return;
        }
        int userId = data.intValue("userId", 0);
        if (userId != 0) 
        {
            DataHandler<UserDataHandler>.Instance.getPlayerInfo(userId, true);
        }
        Dictionary<string, object> allianceData = data.dictionaryValue("allianceData", null);
        MessageReloadAllianceData(allianceData);
        if (HadAlliance) 
        {
            MyAllianceData.GetApplicationIdSummary(ActivityIndicatorType.None);
        }
    }

    /// <summary>
    /// Settings pushes carry the alliance fields at the top level, so the payload is merged
    /// directly without unwrapping.
    /// </summary>
    public void MessageActionAllianceModifySettings(Dictionary<string, object> data)
    {
        MessageReloadAllianceData(data);
    }

    /// <summary>
    /// Quit push: the same unwrapping as the join push, but without the application summary
    /// request.
    /// </summary>
    public void MessageActionAllianceQuit(Dictionary<string, object> data)
    {
        if (data.isEmpty()) 
        {
            return;
        }
        int userId = data.intValue("userId", 0);
        if (userId != 0) 
        {
            DataHandler<UserDataHandler>.Instance.getPlayerInfo(userId, true);
        }
        Dictionary<string, object> allianceData = data.dictionaryValue("allianceData", null);
        MessageReloadAllianceData(allianceData);
    }

    /// <summary>
    /// Role push: refreshes the affected player's info by userId, then merges the allianceData
    /// sub-dictionary into the player's own alliance entry.
    /// </summary>
    public void MessageActionAllianceManagerRole(Dictionary<string, object> data)
    {
        if (data.isEmpty()) 
        {
            return;
        }
        int userId = data.intValue("userId", 0);
        if (userId != 0) 
        {
            DataHandler<UserDataHandler>.Instance.getPlayerInfo(userId, true);
        }
        Dictionary<string, object> allianceData = data.dictionaryValue("allianceData", null);
        MessageReloadAllianceData(allianceData);
    }

    public void MessageActionAllianceApplication(Dictionary<string, object> data)
    {
        if (data.isEmpty()) 
        {
            return;
        }
        
        // Wraps the push under "application" so that ReloadData receives the same shape as a full
        // alliance record, where applications sit under that key.
        Dictionary<string, object> allianceData = new Dictionary<string, object>();
        allianceData["application"] = data;
        MessageReloadAllianceData(allianceData);
        if (HadAlliance) 
        {
            MyAllianceData.GetApplicationIdSummary(ActivityIndicatorType.None);
        }
    }

    public void MessageActionAllianceStartTrade(Dictionary<string, object> data)
    {
        if (data.isEmpty())
        {
            return;
        }
        // Nested as {"activity": {"trade": data}} to reach the trade section of the alliance
        // record. AllianceStartTradeNotification is posted in addition to the generic info
        // notification.
        Dictionary<string, object> tradeData    = new Dictionary<string, object>();
        tradeData["trade"]                      = data;
        Dictionary<string, object> startTrade   = new Dictionary<string, object>();
        startTrade["activity"]                  = tradeData;
        MessageReloadAllianceData(startTrade);
        NotificationCenter.Default.Post("AllianceStartTradeNotification");
    }

    public void MessageActionAllianceDonateTrade(Dictionary<string, object> data)
    {
        if (data.isEmpty())
        {
            return;
        }
        // Nested one level deeper, as {"activity": {"trade": {"current": data}}}, so only the
        // state of the running trade is merged.
        Dictionary<string, object> currentData  = new Dictionary<string, object>();
        currentData["current"]                  = data;
        
        Dictionary<string, object> tradeData    = new Dictionary<string, object>();
        tradeData["trade"]                      = currentData;
        
        Dictionary<string, object> activityData = new Dictionary<string, object>();
        activityData["activity"]                = tradeData;
        
        MessageReloadAllianceData(activityData);
        NotificationCenter.Default.Post("AllianceDonateTradeNotification");
    }

    public void MessageActionAllianceKickMember(Dictionary<string, object> data)
    {
        if (data.isEmpty()) 
        {
            return;
        }
        // The kick push names the affected player with kickUserId, not userId like the other
        // pushes.
        int kickId = data.intValue("kickUserId", 0);
        if (kickId != 0) 
        {
            DataHandler<UserDataHandler>.Instance.getPlayerInfo(kickId, true);
        }
        Dictionary<string, object> allianceData = data.dictionaryValue("allianceData", null);
        // Merged without notifying, because membership is checked next and one
        // AllianceGetInfoNotification goes out at the end.
        MessageReloadAllianceData(allianceData, false);
        
        // Membership is read from the freshly merged member data. A push that removed another
        // member leaves the current player's state unchanged.
        bool isMember = MyAllianceData.checkInAlliance(DataHandler<UserDataHandler>.Instance.GameUserData.userId);
        if (!isMember) 
        {
            // No longer in the alliance
            int oldAllianceId = _allianceUserData.AllianceId;
            
            // The old id was read above because SetCacheData overwrites it. Writing 0 saves the
            // user data, reloads player info and posts AllianceReloadUserDataNotification; from
            // here on HadAlliance is false.
            Dictionary<string, object> quitAlliance = new Dictionary<string, object> { { "allianceId", 0 } };
            SetCacheData(quitAlliance);
            
            // The old entry is emptied but kept in the dictionary, so MyAllianceData and later
            // lookups do not return the old members.
            AllianceCacheData oldCacheData = getAllianceCacheData(oldAllianceId);
            if (oldCacheData != null)
            {
                // cleared alliance cache data
                oldCacheData.Data.ClearData();
            }
            // Continue to find the alliance
            GetRecommendAlliance(true);
        }
        
        // Posted in both cases. After a removal, MyAllianceData looks up id 0 and no longer
        // resolves to the old alliance's entry.
        NotificationCenter.Default.Post("AllianceGetInfoNotification", null, MyAllianceData);
    }

    public void MessageActionAllianceConfirmApplication(Dictionary<string, object> data)
    {
        if (data.isEmpty())
        {
            return;
        }
        // Applies server data that gives the player an alliance. It runs only while the player has
        // none, so a player who is already in an alliance ignores it.
        bool hadAlliance = HadAlliance;
        if (hadAlliance)
        {
            return;
        }
        // userAllianceData is applied first so that _allianceUserData holds the new id before the
        // alliance payload is matched to a cache entry.
        Dictionary<string, object> userData     = data.dictionaryValue("userAllianceData");
        if(!userData.isEmpty())
        {
            SetCacheData(userData);
        }
        Dictionary<string, object> allianceData = data.dictionaryValue("alliance");
        if (!allianceData.isEmpty())
        {
            // No entry is created here. If this alliance was never fetched, the payload is dropped
            // and MyAllianceData returns the placeholder until a getInfo fills the cache.
            AllianceCacheData cacheData = getAllianceCacheData(_allianceUserData.AllianceId);
            if (cacheData != null)
            {
                cacheData.Data.ReloadData(allianceData);
            }
        }
        NotificationCenter.Default.Post("AllianceGetInfoNotification", null, MyAllianceData);
        NotificationCenter.Default.Post("AllianceConfirmApplicationNotification");
    }

    #endregion

    #region Get Alliance Info

    ///  To determine whether out of time, out of time, remove the pull 
    public AllianceCacheData GetOutDatedAlliance(int allianceId)
    {
        // Returns the entry only when it exists and is not Outdated; otherwise it returns null. A
        // never-fetched id and a stale entry both give null, which WebGetInfo reads as "fetch from
        // the server".
        AllianceCacheData allianceData = _allianceDataList.objectValue<int, AllianceCacheData>(allianceId, null);
        if (allianceData == null || allianceData.Outdated)
        {
            return null;
        }
        return allianceData;
    }
    
    #endregion

    #region Web Socket
    private void WebGetInfo(int allianceId, ActivityIndicatorType type = ActivityIndicatorType.Always)
    {
        // Sends a request only when there is no fresh entry. On a cache hit the bit is cleared
        // here, because no handler will run to clear it.
        AllianceCacheData cacheData = GetOutDatedAlliance(allianceId);
        if (cacheData == null)
        {
            WebSocketRequest request  = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionGetInfo, WebGetInfoHandler);
            request.IndicatorType = type;
            request.SetParams("allianceId", allianceId);
            request.RequestStart();
        }
        else
        {
            removeWebStatus(AllianceWebStatus.GetAllianceInfo);
            NotificationCenter.Default.Post("AllianceGetInfoNotification", null, cacheData.Data);
            // The member id summary is requested on both the cache-hit path and the network path,
            // with the same indicator type.
            cacheData.Data.GetAllUserIdSummary(type);
        }
    }

    private void WebGetInfoHandler(HTTPRequest request, HTTPMessage response)
    {
        // The bit is cleared before the error check, so a failed fetch does not block later
        // getInfo calls.
        removeWebStatus(AllianceWebStatus.GetAllianceInfo);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
            // The cache key comes from the request params, not the reply. The entry is therefore
            // filed under the id that was asked for.
            int allianceId = request.Params.intValue("allianceId", 0);

            AllianceCacheData cacheData = getAllianceCacheData(allianceId);
            if (cacheData == null)
            {
                cacheData = new AllianceCacheData();
                cacheData.Data.ReloadData(data);
                _allianceDataList[allianceId] = cacheData;
            }
            else
            {
                cacheData.Data.ReloadData(data);
            }
            // Stamped with the NTPManger time after every successful merge. Later
            // GetOutDatedAlliance calls judge freshness from the entry's state.
            cacheData.UpdateTime = NTPManger.Instance.time;

            NotificationCenter.Default.Post("AllianceGetInfoNotification", null, cacheData.Data);
            cacheData.Data.GetAllUserIdSummary(request.IndicatorType);        
        }
    }

    private ServerErrorCode WebCreate(string allianceName, string desc, int symbolIconId, int joinType, int minLevel)
    {
        // Checks that the player holds the creation cost named in config. On a shortfall it
        // returns that error and sends nothing, and CreateAlliance then clears its bit.
        ServerErrorCode errorCode = ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(_allianceConfigData.CreateCostId);
        if (errorCode != ServerErrorCode.NO_ERROR) 
        {
            return errorCode;
        }
        WebSocketRequest request  = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionCreate, WebCreateHandler);
        request.SetParams("name", allianceName);
        request.SetParams("desc", desc);
        request.SetParams("symbol", symbolIconId);
        request.SetParams("joinType", joinType);
        request.SetParams("minLevel", minLevel);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebCreateHandler(HTTPRequest request, HTTPMessage response)
    {
        // On success, changeObject is applied through ModuleManager first. The returned alliance
        // record is then cached under the player's current AllianceId, stamped, and announced with
        // the request attached.
        removeWebStatus(AllianceWebStatus.CreateAlliance);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);

            Dictionary<string, object> changeObject = data.dictionaryValue("changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            Dictionary<string, object> allianceData = data.dictionaryValue("allianceData");
            AllianceCacheData AllianceCacheData = getAllianceCacheData(_allianceUserData.AllianceId);
            if (AllianceCacheData == null)
            {
                AllianceCacheData = new AllianceCacheData();
                _allianceDataList[_allianceUserData.AllianceId] = AllianceCacheData;
            }
            AllianceCacheData.Data.ReloadData(allianceData);
            AllianceCacheData.UpdateTime = NTPManger.Instance.time;
            
            DataHandler<UserDataHandler>.Instance.reloadMyPlayerInfo();

            NotificationCenter.Default.Post("AllianceCreateNotification", request, AllianceCacheData.Data);
        }
    }

    private bool WebGetRecommend(bool clean)
    {
        // With a cached list and clean false, the bit is cleared and nothing is sent. Otherwise
        // the request runs with no indicator and no error popup.
        if (_recommendList.Count > 0 && !clean)
        {
            removeWebStatus(AllianceWebStatus.GetRecommendAlliance);
            return false;
        }
        WebSocketRequest request    = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionRecommend, WebGetRecommendHandler);
        request.IndicatorType       = ActivityIndicatorType.None;
        request.PopupType           = ErrorPopupType.None;
        request.RequestStart();
        return false;
    }

    private void WebGetRecommendHandler(HTTPRequest request, HTTPMessage response)
    {
        // Success stops any retry timer and replaces the list; failure schedules a retry through
        // reloadRecommendTimer. The notification is posted on both outcomes.
        removeWebStatus(AllianceWebStatus.GetRecommendAlliance);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            removeRecommendTimer();
            
            List<object> data = ObjectConvert.toList(response.Data);
            ReloadRecommendList(data);
        }
        else
        {
            reloadRecommendTimer();
        }

        NotificationCenter.Default.Post("AllianceRecommendNotification");
    }

    private void WebJoin(int allianceId, string info)
    {
        WebSocketRequest request  = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionJoin, WebJoinHandler);
        request.SetParams("allianceId", allianceId);
        request.SetParams("info", info);
        request.RequestStart();
    }

    /// <summary>
    /// The result of whether to succeed
    /// </summary>
    private void WebJoinHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(AllianceWebStatus.JoinAlliance);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
            AllianceJoinSuccess(data);
        }
        else if (response.ErrorCode > 0) 
        {
            // On a server error, a fresh cache entry for that alliance gets UpdateTime 0 before
            // GetAllianceInfo runs. Recommendations are also requested again with clean set.
            int allianceId = request.Params.intValue("allianceId", 0);
            AllianceCacheData allianceCacheData = GetOutDatedAlliance(allianceId);
            if (allianceCacheData != null) 
            {
                // overdue, forced to update
                allianceCacheData.UpdateTime = 0;
            }
            GetAllianceInfo(allianceId);
            GetRecommendAlliance(true);
        }
    }

    /// <summary>
    /// Shared by normal joins and share-link joins. allianceData is merged into the entry for the
    /// player's current AllianceId, creating the entry if it is missing. Player info is then
    /// reloaded and member summaries are requested with the indicator shown.
    /// </summary>
    private void AllianceJoinSuccess(Dictionary<string, object> data)
    {
        Dictionary<string, object> changeObject = data.dictionaryValue("changeObject");
        ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

        Dictionary<string, object> allianceData = data.dictionaryValue("allianceData");
        AllianceCacheData cacheData = getAllianceCacheData(_allianceUserData.AllianceId);
        if (cacheData == null)
        {
            cacheData = new AllianceCacheData();
            _allianceDataList[_allianceUserData.AllianceId] = cacheData;
        }
        cacheData.Data.ReloadData(allianceData);
        cacheData.UpdateTime = NTPManger.Instance.time;
        
        DataHandler<UserDataHandler>.Instance.reloadMyPlayerInfo();

        NotificationCenter.Default.Post("AllianceJoinNotification", null, cacheData.Data);
        cacheData.Data.GetAllUserIdSummary(ActivityIndicatorType.Always);
    }

    private void WebQuit(int allianceId)
    {
        WebSocketRequest request  = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionQuit, WebQuitHandler);
        request.SetParams("allianceId", allianceId);
        request.RequestStart();
    }

    /// <summary>
    /// Whether the withdrawal was successful
    /// </summary>
    private void WebQuitHandler(HTTPRequest request, HTTPMessage response)
    {
        // Clears the QuitAlliance bit before the error check, so a failed quit can be retried.
        removeWebStatus(AllianceWebStatus.QuitAlliance);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);

            Dictionary<string, object> changeObject = data.dictionaryValue("changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            int allianceId = request.Params.intValue("allianceId", 0);
            AllianceCacheData cacheData = getAllianceCacheData(allianceId);
            if (cacheData != null)
            {
                // The entry stays in the dictionary but is emptied and its UpdateTime set to 0, so
                // a later view of this alliance is not served from the old data.
                cacheData.Data.ClearData();
                cacheData.UpdateTime = 0;
            }
            DataHandler<UserDataHandler>.Instance.reloadMyPlayerInfo();

            // Reset recommendation list
            _recommendList.Clear();
            // GetRecommendAlliance sends nothing while HadAlliance is still true. This call
            // depends on the updates above having set the player's alliance id to 0.
            GetRecommendAlliance(true);

            NotificationCenter.Default.Post("AllianceQuitNotification");
        }
    }

    /// <summary>
    /// modify alliance
    /// </summary>
    private void WebModifySettings(int allianceId, string desc, int symbolIconId, int joinType, int minLevel)
    {
        WebSocketRequest request  = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionModifySettings, WebModifySettingsHandler);
        request.SetParams("desc", desc);
        request.SetParams("symbol", symbolIconId);
        request.SetParams("joinType", joinType);
        request.SetParams("minLevel", minLevel);
        request.SetParams("allianceId", allianceId);
        request.RequestStart();
    }

    private void WebModifySettingsHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(AllianceWebStatus.ModifyAlliance);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);

            // The server replies only with a result flag. On true, the cache is filled from the
            // values this client sent, read back from the request params; a request with joinType
            // 1 stores (AllianceJoinType)1. The notification is posted even when result is false.
            bool result = data.boolValue("result");
            if (result)
            {
                int allianceId = request.Params.intValue("allianceId", 0);
                AllianceCacheData cacheData = getAllianceCacheData(allianceId);
                if (cacheData != null)
                {
                    cacheData.Data.Desc = request.Params.stringValue("desc");
                    cacheData.Data.SymbolIconId = request.Params.intValue("symbol", 0);
                    cacheData.Data.JoinType = (AllianceJoinType)request.Params.intValue("joinType", 0);
                    cacheData.Data.MinLevel = request.Params.intValue("minLevel", 0);
                    cacheData.UpdateTime = NTPManger.Instance.time;
                }
                DataHandler<UserDataHandler>.Instance.reloadMyPlayerInfo();    
            }
            NotificationCenter.Default.Post("AllianceModifySettingsNotification");
        }
    }

    /// <summary>
    /// Handling with personnel applications
    /// </summary>
    private void WebConfirmApplication(int allianceId, int targetUserId, AllianceConfirmType confirm)
    {
        WebSocketRequest request  = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionConfirmApplication, WebConfirmApplicationHandler);
        request.UseFloatConfirm = true;
        request.SetParams("targetUserId", targetUserId);
        request.SetParams("confirm", (int)confirm);
        request.SetParams("allianceId", allianceId);
        request.RequestStart();
    }

    private void WebConfirmApplicationHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(AllianceWebStatus.ConfirmAllianceApplication);
        // ALREADY_IN_ALLIANCE is handled like success, so the pending application is still
        // resolved locally using the confirm value that was sent.
        if (response.ErrorCode == ServerErrorCode.NO_ERROR || response.ErrorCode == ServerErrorCode.ALREADY_IN_ALLIANCE)
        {
            int targetUserId    = request.Params.intValue("targetUserId", 0);
            int confirm         = request.Params.intValue("confirm", 0);
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
            Dictionary<string, object> allianceData = data.dictionaryValue("allianceData");
            int allianceId = request.Params.intValue("allianceId", 0);
            AllianceCacheData cacheData = getAllianceCacheData(allianceId);
            if (cacheData != null)
            {
                // HandlerApplication receives the returned allianceData, the decision and the
                // applicant's id, and the entry is stamped only when it is cached.
                cacheData.Data.HandlerApplication(allianceData, (AllianceConfirmType)confirm, targetUserId);
                cacheData.UpdateTime = NTPManger.Instance.time;
            }

            NotificationCenter.Default.Post("AllianceConfirmApplicationNotification");
        }
    }

    /// <summary>
    /// Send alliance mail
    /// </summary>
    private void WebSendMail(int allianceId, string title, string content)
    {
        WebSocketRequest request  = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionSendMail, WebSendMailHandler);
        request.SetParams("title", title);
        request.SetParams("content", content);
        request.SetParams("allianceId", allianceId);
        request.RequestStart();
    }

    private void WebSendMailHandler(HTTPRequest request, HTTPMessage response)
    {
        // On success, changeObject is applied and the returned allianceData is merged into the
        // entry for the id that was sent.
        removeWebStatus(AllianceWebStatus.SendAllianceMail);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);

            Dictionary<string, object> changeObject = data.dictionaryValue("changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            Dictionary<string, object> allianceData = data.dictionaryValue("allianceData");
            int allianceId = request.Params.intValue("allianceId", 0);
            AllianceCacheData cacheData = getAllianceCacheData(allianceId);
            if (cacheData != null)
            {
                cacheData.Data.ReloadData(allianceData);
                cacheData.UpdateTime = NTPManger.Instance.time;
            }
            
            NotificationCenter.Default.Post("AllianceSendMailNotification");
        }
    }

    private void WebSearch(string name)
    {
        WebSocketRequest request  = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionSearch, WebSearchHandler);
        request.SetParams("name", name);
        request.RequestStart();
    }

    private void WebSearchHandler(HTTPRequest request, HTTPMessage response)
    {
        // Each result becomes an AllianceRecommendData in a local list. Nothing is stored on the
        // handler; the array travels only in the notification.
        removeWebStatus(AllianceWebStatus.SearchAlliance);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            List<object> data = ObjectConvert.toList(response.Data);
            List<AllianceRecommendData> list = new List<AllianceRecommendData>();
            foreach (object obj in data)
            {
                AllianceRecommendData AllianceRecommendData = new AllianceRecommendData();
                AllianceRecommendData.ReloadData(ObjectConvert.toDictionary(obj));
                list.Add(AllianceRecommendData);
            }
            NotificationCenter.Default.Post("AllianceSearchNotification", null, list.ToArray());
        }
    }

    /// <summary>
    /// Modify position
    /// </summary>
    private void WebChangeRole(int targetUserId, string role, int allianceId)
    {
        WebSocketRequest request  = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionChangeRole, WebChangeRoleHandler);
        request.SetParams("targetUserId", targetUserId);
        request.SetParams("role", role);
        request.SetParams("allianceId", allianceId);
        request.RequestStart();
    }

    /// <summary>
    /// Whether to adjust the position success
    /// </summary>
    private void WebChangeRoleHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(AllianceWebStatus.ChangeAllianceRole);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);

            Dictionary<string, object> allianceData = data.dictionaryValue("allianceData");
            // Merges the returned allianceData only when it is present and the alliance is cached.
            // The target's player info is refetched by id on every success.
            if (allianceData != null)
            {
                int allianceId = request.Params.intValue("allianceId", 0);
                AllianceCacheData cacheData = getAllianceCacheData(allianceId);
                if (cacheData != null)
                {
                    cacheData.Data.ReloadData(allianceData);
                    cacheData.UpdateTime = NTPManger.Instance.time;
                }
            }

            int targetUserId = request.Params.intValue("targetUserId", 0);
            DataHandler<UserDataHandler>.Instance.getPlayerInfo(targetUserId, true);
            
            NotificationCenter.Default.Post("AllianceChangeRoleNotification");
        }
    }

    private void WebStartTrade(int allianceId)
    {
        WebSocketRequest request  = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionStartTrade, WebStartTradeHandler);
        request.SetParams("allianceId", allianceId);
        request.RequestStart();
    }

    private void WebStartTradeHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(AllianceWebStatus.StartTrade);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
            // The activity key is checked, but the whole reply dictionary is merged, so ReloadData
            // finds activity in its usual place.
            Dictionary<string, object> activityData = data.dictionaryValue("activity");
            if (activityData != null)
            {
                int allianceId = request.Params.intValue("allianceId", 0);
                AllianceCacheData cacheData = getAllianceCacheData(allianceId);
                if (cacheData != null)
                {
                    cacheData.Data.ReloadData(data);
                    cacheData.UpdateTime = NTPManger.Instance.time;
                }
            }
            NotificationCenter.Default.Post("AllianceStartTradeNotification");
        }
    }

    private void WebDonateTrade(int allianceId, int tradeConfigId, long donateCount)
    {
        WebSocketRequest request  = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionDonateTrade, WebDonateTradeHandler);
        request.SetParams("allianceId", allianceId);
        request.SetParams("tradeConfigId", tradeConfigId);
        request.SetParams("donateCount", donateCount);
        request.RequestStart();
    }

    private void WebDonateTradeHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(AllianceWebStatus.DonateTrade);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
            // The consumption of the local
            Dictionary<string, object> changeObject = data.dictionaryValue("changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
            
            // Update its own contribution
            int donateResult = data.intValue("donateCount");
            // Adds the server's count to the player's recorded donation for that order. If the
            // player had donated 30 and the reply's donateCount is 20, the order receives
            // {"donate": {userId: 50}}. A zero or missing count leaves the order unchanged.
            if (donateResult > 0)
            {
                int tradeConfigId = request.Params.intValue("tradeConfigId");
                AllianceTradeOrderData orderData = MyAllianceData.ActivityData.TradeData.CurrentInfoData.getOrderData(tradeConfigId);
                if (orderData != null)
                {
                    int userId = DataHandler<UserDataHandler>.Instance.GameUserData.userId;
                    int allianceUserDonateCount = orderData.getUserDonateCount(userId);
                    Dictionary<string, object> orderDic = new Dictionary<string, object>();
                    Dictionary<string, object> donateData = new Dictionary<string, object>();
                    donateData[userId.ToString()] = allianceUserDonateCount + donateResult;
                    orderDic["donate"] = donateData;
                    orderData.ReloadData(orderDic);
                }
            }
            
            NotificationCenter.Default.Post("AllianceDonateTradeNotification");
        }
    }

    private void WebClaimTradeReward(int allianceId, int tradeConfigId)
    {
        WebSocketRequest request  = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionClaimTradeReward, WebClaimTradeRewardHandler);
        request.SetParams("allianceId", allianceId);
        request.SetParams("tradeConfigId", tradeConfigId);
        request.RequestStart();
    }

    private void WebClaimTradeRewardHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(AllianceWebStatus.ClaimTradeReward);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
            //the consumption of the local
            Dictionary<string, object> changeObject = data.dictionaryValue("changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);

            // Cancel demand
            int tradeConfigId = request.Params.intValue("tradeConfigId");
            AllianceTradeOrderData orderData = MyAllianceData.ActivityData.TradeData.CurrentInfoData.getOrderData(tradeConfigId);
            if (orderData != null)
            {
                // When present, the server's claim list is merged into the order so checkIsClaim
                // sees the new state. The lookup uses MyAllianceData, not the id that was sent.
                List<object> claimList = data.listValue("claim");
                if(claimList != null)
                {
                    Dictionary<string, object> orderDic = new Dictionary<string, object>();
                    orderDic["claim"] = claimList;
                    orderData.ReloadData(orderDic);
                }
            }

            //get additional rewards
            List<ObjectKeyCount> rewardList = new List<ObjectKeyCount>();
            // The rewardList key may be missing. The notification then carries an empty list
            // rather than null.
            List<object> rewardListData = data.listValue("rewardList");
            if (rewardListData != null)
            {
                foreach (object v in rewardListData)
                {
                    Dictionary<string, object> dic = ObjectConvert.toDictionary(v);
                    ObjectKeyCount reward = new ObjectKeyCount(dic);
                    rewardList.Add(reward);
                }
            }
            NotificationCenter.Default.Post("AllianceClaimTradeRewardNotification", null, rewardList);
        }
    }

    private void WebKickMember(int kickUserId, int allianceId)
    {
        WebSocketRequest request  = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionKickMember, WebKickMemberHandler);
        request.SetParams("allianceId", allianceId);
        request.SetParams("kickUserId", kickUserId);
        request.RequestStart();
    }

    private void WebKickMemberHandler(HTTPRequest request, HTTPMessage response)
    {
        removeWebStatus(AllianceWebStatus.KickMember);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);

            Dictionary<string, object> allianceData = data.dictionaryValue("allianceData");
            
            // If the kicked player's data is loaded locally, their alliance data is cleared and
            // PlayerSummaryResult is posted with a one-element id list.
            int kickUserId = request.Params.intValue("kickUserId", 0);
            PlayerData kickPlayer = DataHandler<UserDataHandler>.Instance.GetPlayerData(kickUserId);
            if (kickPlayer != null)
            {
                kickPlayer.CleanAllianceData();
                List<int> userIds = new List<int>{kickUserId};
                NotificationCenter.Default.Post("PlayerSummaryResult", null, userIds);
            }
            
            if (allianceData != null)
            {
                int allianceId = request.Params.intValue("allianceId", 0);
                AllianceCacheData cacheData = getAllianceCacheData(allianceId);
                if (cacheData != null)
                {
                    cacheData.Data.ReloadData(allianceData);
                    cacheData.UpdateTime = NTPManger.Instance.time;
                }
            }

            NotificationCenter.Default.Post("AllianceKickMemberNotification");
        }
    }

    /// <summary>
    /// No status bit guards this request, so each call sends a new one. The NO_ERROR return means
    /// only that the request was sent.
    /// </summary>
    public ServerErrorCode WebGetInviteShareLink()
    {
        WebSocketRequest request  = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionGetInviteShareLink, WebGetInviteShareLinkHandler);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebGetInviteShareLinkHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            string data = ObjectConvert.toString(response.Data);
            NotificationCenter.Default.Post("getInviteShareLinkNotification", null, data);
        }
    }

    /// <summary>
    /// allianceId arrives as a string and is sent as a string. The handler converts it back with
    /// ObjectConvert.toInt to find the cache entry.
    /// </summary>
    public ServerErrorCode WebJoinByShareLink(string allianceId)
    {
        WebSocketRequest request  = WebSocketRequest.CreateRequest(WebSocketModuleAlliance, WebSocketActionJoinByShareLink, WebJoinByShareLinkHandler);
        request.SetParams("allianceId", allianceId);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebJoinByShareLinkHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> data = ObjectConvert.toDictionary(response.Data);
            // AllianceJoinSuccess caches the alliance under _allianceUserData.AllianceId. The
            // lookup below uses the id from the link to read the joined alliance's symbol for the
            // notification.
            AllianceJoinSuccess(data);
            
            int allianceId = ObjectConvert.toInt(request.Params.stringValue("allianceId"));
            AllianceCacheData cacheData = getAllianceCacheData(allianceId);
            NotificationCenter.Default.Post("joinByShareLinkNotification", null, cacheData.Data.SymbolIconId);
        }
    }
    #endregion
}
