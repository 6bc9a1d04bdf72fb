/*
 * Keeps invite-friend state: per-item progress built from the protobuf config merged with the
 * "main" user data, plus the invite count, the user's own code and a code-reward flag. getReward
 * and inputCode requests are guarded by bit flags; each reply applies its changeObject and posts a
 * notification. Server pushes arrive through beatenMessage and SetCacheData, which update items
 * and save. ExtractCode pulls a bracketed code from the text returned by
 * Common.GetShearPlateString into CopyCode.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using BestHTTP.SocketIO;
using GameLib.NotificationCenter;
using GameHTTP;
using UnityEngine;

internal sealed class InviteFriendsDataHandler : DataHandler<InviteFriendsDataHandler>
{
    /// <summary>
    /// Module and action names used by webGetReward and webInputCode.
    /// </summary>
    public const string WebSocketModuleInviteFriends = "InviteFriends";
    public const string WebSocketActionInviteFriendsGetReward = "getReward";
    public const string WebSocketActionInviteFriendsInputCode = "inputCode";

    public InviteFriendsConfigRoot ConfigRoot;
    /// <summary>
    /// Bit flags of requests in flight; a set bit makes the matching call return early.
    /// </summary>
    private InviteFriendsStatus _webStatus;

    /// <summary>
    /// One entry per config item, keyed by item id; it is rebuilt on every OnLoadUserData.
    /// </summary>
    public Dictionary<int, InviteFriendsItemData> ItemUserData;
    /// <summary>
    /// The same entries as ItemUserData, sorted by config Order.
    /// </summary>
    public List<InviteFriendsItemData> ItemUserDataList;

    public String MyCode;
    public int InviteCount;
    public bool GetCodeReward;

    /// <summary>
    /// Set by ExtractCode to the last bracketed code found; left unchanged when nothing matches.
    /// </summary>
    public string CopyCode;

    public string InviteShareUrl
    {
        get
        {
            return CommonConfig.ShareDownloadUrl;
        }
    }

    protected override void OnInit()
    {
        isProtobuf = true;
        _configRelativeURL = "inviteFriends.bytes";
        _tableName = "inviteFriends";
        _webStatus = InviteFriendsStatus.None;
        ItemUserData = new Dictionary<int, InviteFriendsItemData>();
    }

    override protected void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        ConfigRoot = InviteFriendsConfigRoot.Parser.ParseFrom(textAsset.bytes);
    }

    /// <summary>
    /// Creates an entry for each config item even without saved data, reloading it from "main" when
    /// present or from a record holding only its id.
    /// </summary>
    override protected void OnLoadUserData()
    {
        ItemUserData.Clear();
        var userItemsData = DictionaryConvert.dictionaryValue<string, object>(this._userData, "main");

        foreach (var item in ConfigRoot.Config.Item)
        {
            var itemData = new InviteFriendsItemData();
            ItemUserData.Add(item.Key, itemData);

            object itemObject;
            if (userItemsData.TryGetValue(item.Key.ToString(), out itemObject))
            {
                itemData.ReloadData(ObjectConvert.toDictionary(itemObject));
            }
            else
            {
                itemData.ReloadData(new Dictionary<string, object>() {{"id", item.Key}});
            }

            itemData.ReloadConfig(item.Value);
        }

        ItemUserDataList = DictionaryConvert.getValuesList(ItemUserData);
        ItemUserDataList.Sort((x, y) => x.Config.Order.CompareTo(y.Config.Order));

        // The scalar fields are only overwritten when their key exists; otherwise earlier values
        // stay.
        if (_userData.ContainsKey("inviteCount"))
        {            
            InviteCount = DictionaryConvert.intValue(_userData, "inviteCount", 0);    
        }

        if (_userData.ContainsKey("getCodeReward"))
        {
            GetCodeReward = DictionaryConvert.boolValue(_userData, "getCodeReward", false);
        }

        if (_userData.ContainsKey("myCode"))
        {
            MyCode = DictionaryConvert.stringValue(_userData, "myCode");
        }
    }

    public override void ChangeLanguage()
    {
        base.ChangeLanguage();

        foreach (var itemData in ItemUserDataList)
        {
            itemData.ChangeLanguage();
        }

    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for ids that are not in the config.
    /// </summary>
    public InviteFriendsItemData GetCacheData(int id)
    {
        return ItemUserData[id];
    }

    public void addWebStatus(InviteFriendsStatus webStatus)
    {
        // With GetReward set, adding InputCode leaves both bits set, and removing InputCode leaves
        // GetReward.
        _webStatus |= webStatus;
    }
    public void removeWebStatus(InviteFriendsStatus webStatus)
    {
        _webStatus &= ~webStatus;
    }
    public bool checkWebStatus(InviteFriendsStatus webStatus)
    {
        return (_webStatus & webStatus) != 0;
    }

    /// <summary>
    /// Walks data.changeObject.inviteFriends; an empty level at any step ends it without changes.
    /// </summary>
    public void beatenMessage(Dictionary<string, object> data)
    {
        if (DictionaryConvert.isEmpty(data))
        {
            return;
        }

        var changeObject = DictionaryConvert.dictionaryValue(data, "changeObject");
        if (DictionaryConvert.isEmpty(changeObject))
        {
            return;
        }

        var inviteFriends = DictionaryConvert.dictionaryValue(changeObject, "inviteFriends");
        if (DictionaryConvert.isEmpty(inviteFriends))
        {
            return;
        }

        SetCacheData(inviteFriends);
    }

    public bool HadCanGetReward()
    {
        foreach (var item in ItemUserData)
        {
            if (item.Value.CanGetReward == InviteFriendsItemRewardStatus.CanGet)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 切掉code碼中的括號 永遠保持用戶輸入過後的就是實際code
    /// 但因為input是分次input 因此在輸入階段移除會出問題
    /// 在輸入code前再執行統一切掉 避免分次input過程出現部屬合法狀態
    /// </summary>
    public string RejectCode(string code)
    {
        code = code.Replace("[", string.Empty);
        code = code.Replace("]", string.Empty);
        return code;
    }

    public void ExtractCode()
    {        
        var cmd = Common.GetShearPlateString();
        if(cmd == null || cmd == string.Empty)
        {
            return;
        }            
        // Non-greedy, so "[A][B]" gives two matches, and CopyCode ends as "B" because the break
        // only leaves the inner loop.
        string pattern = "\\[.+?\\]";
        Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
        MatchCollection collection = regex.Matches(cmd);
        foreach (Match match in collection)
        {
            foreach (var groupVal in match.Groups)
            {
                var oriCode = ObjectConvert.toString(groupVal);
                if (!string.IsNullOrEmpty(oriCode))
                {
                    // Removes the closing bracket, then the opening one. For example, "[XY12]"
                    // becomes "[XY12" and then "XY12".
                    var code = oriCode.Substring(0, oriCode.Length - 1);                    
                    code = code.Replace("[", string.Empty);
                    CopyCode = code;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Applies a partial update. Each "main" entry reloads its item, is written back into the
    /// stored "main", and posts DataReload. The data is then saved and DataReloadAll is posted,
    /// even when "main" was absent.
    /// </summary>
    override public void SetCacheData(System.Object userData)
    {
        var _data = ObjectConvert.toDictionary(userData);
        if (DictionaryConvert.isEmpty(_data))
        {
            return;
        }

        if (_data.ContainsKey("inviteCount"))
        {
            InviteCount = DictionaryConvert.intValue(_data,"inviteCount", 0);
        }

        if (_data.ContainsKey("getCodeReward"))
        {
            GetCodeReward = DictionaryConvert.boolValue(_data, "getCodeReward", false);
        }

        if (_data.ContainsKey("myCode"))
        {
            MyCode = DictionaryConvert.stringValue(_data, "myCode");
        }

        var mainData = DictionaryConvert.dictionaryValue(_data, "main");

        if (!DictionaryConvert.isEmpty(mainData))
        {
            var userItemsData = DictionaryConvert.dictionaryValue(_userData, "main");

            foreach (var item in mainData)
            {
                var key = item.Key;
                var val = ObjectConvert.toDictionary(item.Value);
                // The key must parse to a config item id, or GetCacheData throws.
                var itemData = GetCacheData(ObjectConvert.toInt(key));
                itemData.ReloadData(val);
                userItemsData[key] = itemData.Data;
                NotificationCenter.Default.Post("InviteFriendsDataReload", null, itemData);
            }
        }

        SaveUserData();

        NotificationCenter.Default.Post("InviteFriendsDataReloadAll");
    }


    public List<InviteFriendsItemData> getInviteFriendsItemData()
    {        
        // Drops item 1 and returns a new list that keeps the Order sort.
        return ItemUserDataList.FindAll(x => x.Config.Id != 1);
    }

    public void GetReward(int itemId)
    {
        // A second tap while a claim is pending is dropped; the bit clears in GetRewardHandler
        // whatever the result.
        if (checkWebStatus(InviteFriendsStatus.GetReward))
        {
            return;
        }

        addWebStatus(InviteFriendsStatus.GetReward);
        webGetReward(itemId);
    }

    public ServerErrorCode InputCode(string code)
    {
        if (checkWebStatus(InviteFriendsStatus.InputCode))
        {
            // While a code request is pending, a new one is refused with ILLEGAL_INVITE_CODE and
            // nothing is sent.
            return ServerErrorCode.ILLEGAL_INVITE_CODE;
        }

        if(code == MyCode)
        {
            return ServerErrorCode.CANT_NO_GET_SELF_INVITE_CODE_REWARD;
        }
           
        addWebStatus(InviteFriendsStatus.InputCode);

        // A code refused before sending (empty) clears the busy bit, which only an answer clears otherwise.
        ServerErrorCode error = webInputCode(code);
        if (error != ServerErrorCode.NO_ERROR)
        {
            removeWebStatus(InviteFriendsStatus.InputCode);
        }
        return error;
    }

    public void webGetReward(int itemId)
    {
        var request = WebSocketRequest.CreateRequest(
                InviteFriendsDataHandler.WebSocketModuleInviteFriends,
                InviteFriendsDataHandler.WebSocketActionInviteFriendsGetReward,
                GetRewardHandler);
        request.Params.Add("itemId", itemId);
        request.RequestStart();
    }

    private void GetRewardHandler(HTTPRequest request, HTTPMessage response)
    {
        // On success, the server's changeObject is applied to every module through ModuleManager.
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var data = ObjectConvert.toDictionary(response.Data);
            var changeObject = DictionaryConvert.dictionaryValue(data, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
        }

        // Cleared on error too, so the button works again; listeners get the raw request and
        // response.
        removeWebStatus(InviteFriendsStatus.GetReward);

        NotificationCenter.Default.Post("InviteFriendsGetReward", request, response);
    }

    public ServerErrorCode webInputCode(string code)
    {
        // Only surrounding whitespace is removed. For example, "  " becomes "", which is refused
        // with no request sent.
        var formatCode = code.Trim();
        if (formatCode == string.Empty)
        {
            return ServerErrorCode.INVITE_CODE_NULL;
        }
                
        var request = WebSocketRequest.CreateRequest(
            InviteFriendsDataHandler.WebSocketModuleInviteFriends,
            InviteFriendsDataHandler.WebSocketActionInviteFriendsInputCode,
            InputCodeHandler);
        request.Params.Add("code", formatCode);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void InputCodeHandler(HTTPRequest request, HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var data = ObjectConvert.toDictionary(response.Data);
            var changeObject = DictionaryConvert.dictionaryValue(data, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
        }

        // Cleared whatever the result, so another code can be entered after an error.
        removeWebStatus(InviteFriendsStatus.InputCode);

        NotificationCenter.Default.Post("InviteFriendsInputCode", request, response);
    }
}
