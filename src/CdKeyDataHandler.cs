/*
 * Sends CD key exchange and list requests over a web socket and turns the replies into local state
 * and notifications. A flag in _option blocks a second request of the same kind until its reply
 * arrives. Each response handler clears its flag whether the request succeeded or not. A
 * successful exchange applies the server's changeObject and posts the gift name; the list request
 * refills buyCdKeyList and always posts GetAll.
 */
using System.Collections.Generic;
using System;
using JsonType = System.Collections.Generic.Dictionary<string, object>;
using UnityEngine;
using GameHTTP;
using GameLib.NotificationCenter;

public class CdKeyDataNotification
{
    public const string Exchange = "CdKeyExchangeNotification";
    public const string GetAll = "CdKeyGetAllNotification";
}

public class CdKeyDataHandler : ConfigHandler<CdKeyDataHandler>
{
    /** 代码常量 */
    public const string WebSocketModuleCdKey = "CdKey";
    public const string WebSocketActionExchange = "exchange";
    public const string WebSocketActionGetAll = "getAll";
    
    /** Cd key Web 请求 状态*/
    private CdKeyWebStatus _option;

    /** 获得礼包(不保存) */
    public List<CdKeyData> buyCdKeyList = new List<CdKeyData>();
 
    /** 构造函数 */
    public CdKeyDataHandler()
    {
    }

    protected override void OnInit()
    {
        
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
    }

    public void addOption(CdKeyWebStatus option)
    {
        // Flags combine with bitwise OR, so an exchange and a list request can be pending at the
        // same time.
        _option |= option;
    }

    public void removeOption(CdKeyWebStatus option)
    {
        _option &= ~option;
    }

    public bool checkOptionStatus(CdKeyWebStatus option)
    {
        return (_option & option) == 0 ? false : true;
    }

    /** 兑换CD Key */
    public ServerErrorCode ExchangeCdKey(string cdKey)
    {
        // While an exchange is pending, this call returns NO_ERROR without sending anything.
        if (checkOptionStatus(CdKeyWebStatus.Exchange))
        {
            return ServerErrorCode.NO_ERROR;
        }

        // Null or empty input is rejected before the flag is set, so it never blocks later calls.
        if (cdKey == null || cdKey == string.Empty)
        {
            return ServerErrorCode.ILLEGAL_CD_KEY;
        }

        addOption(CdKeyWebStatus.Exchange);
        return WebExchangeCdKey(cdKey);
    }

    public void GetAllCdKey()
    {
        if (checkOptionStatus(CdKeyWebStatus.GetAll))
        {
            return;
        }

        addOption(CdKeyWebStatus.GetAll);
        WebGetAllCdKey();
    }

    // web request Cd key exchange
    private ServerErrorCode WebExchangeCdKey(string cdKey)
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleCdKey, WebSocketActionExchange, WebExchangeCdKeyHandler);
        request.SetParams("cdKey", cdKey);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    // handle cd key exchange response
    private void WebExchangeCdKeyHandler(HTTPRequest request, HTTPMessage response)
    {
        // Cleared before the result is checked, so a failed exchange can be retried.
        removeOption(CdKeyWebStatus.Exchange);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var jsonData = response.Data.toDictionary(null);
            Dictionary<string, object> updateDataJson = jsonData.dictionaryValue("changeObject");
            ModuleManager.Instance.SetObjects(updateDataJson);

            var cdKeyGiftName = jsonData.stringValue("name", null);
            NotificationCenter.Default.Post(CdKeyDataNotification.Exchange, null, cdKeyGiftName);
        }
    }

    // web request all cd key
    private void WebGetAllCdKey()
    {
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleCdKey, WebSocketActionGetAll, WebGetAllCdKeyHandler);
        request.RequestStart();
    }

    // handle all cd key response
    private void WebGetAllCdKeyHandler(HTTPRequest request, HTTPMessage response)
    {
        removeOption(CdKeyWebStatus.GetAll);
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            var allCdKeyResponse = response.Data.toList(null);
            buyCdKeyList.Clear();
            // Replaces the whole list, then sorts it by CreateTime, oldest first.
            foreach (var v in allCdKeyResponse)
            {
                var data = v.toDictionary(null);
                CdKeyData result = new CdKeyData();
                result.ReloadData(data);
                buyCdKeyList.Add(result);
            }

            buyCdKeyList.Sort((x, y) => x.CreateTime.CompareTo(y.CreateTime));
        }
        // Posted even on error, when buyCdKeyList is left as it was.
        NotificationCenter.Default.Post(CdKeyDataNotification.GetAll);
    }
}
