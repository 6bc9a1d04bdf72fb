/*
 * Keeps the alliance shop product configs from a protobuf table, together with one
 * AllianceShopData state object per product. Data flows in this order: OnLoadConfig stores the
 * config map, and OnLoadUserData then builds the states from the "main" section of the user data,
 * so the config must be loaded first. SetCacheData merges server updates into those states and
 * into _userData, then saves. WebBuyProduct checks resources and the limit locally before sending
 * a websocket request. WebBuyProductHandler applies the returned changes and posts the result
 * notification.
 */
using System.Collections.Generic;
using Google.Protobuf.Collections;
using Proto;
using GameHTTP;
using GameLib.NotificationCenter;

/// <summary>
/// Notification names. DataReload carries the updated AllianceShopData. BuyProductResult carries
/// the product's data, or null when the purchase failed.
/// </summary>
public class AllianceShopNotification
{
    public const string DataReload = "AllianceShopDataReload";
    public const string BuyProductResult = "BuyProductResult";
}

/// <summary>
/// 联盟商店 数据管理器
/// </summary>
internal sealed class AllianceShopDataHandler : DataHandler<AllianceShopDataHandler>
{
    /// <summary>
    /// Module and action names used to build the buy request.
    /// </summary>
    public const string WebSocketModuleAllianceShop = "AllianceShop";
    public const string WebSocketActionBuyProduct = "buyProduct";

    /// <summary>
    /// Config map taken directly from the parsed root, keyed by product id.
    /// </summary>
    private MapField<int, AllianceShopConfig> _allianceShopConfiglDatas;
    /// <summary>
    /// Per-product runtime state. After OnLoadUserData it has exactly one entry per config product.
    /// </summary>
    private Dictionary<int, AllianceShopData> _allianceShopDatas;

    public AllianceShopDataHandler()
        : base()
    {
    }

    protected override void OnInit()
    {
        _allianceShopDatas = new Dictionary<int, AllianceShopData>();

        _configRelativeURL = "allianceShop.bytes";
        _tableName = "allianceShop";
        isProtobuf = true;
    }

    public override void CleanCacheData()
    {
        // RemoveTimer is called on every entry before the entries are dropped.
        foreach (KeyValuePair<int, AllianceShopData> kvp in _allianceShopDatas)
        {
            kvp.Value.RemoveTimer();
        }
        _allianceShopDatas.Clear();
    }

    protected override void OnLoadConfig(UnityEngine.TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        AllianceShopConfigRoot configRoot = AllianceShopConfigRoot.Parser.ParseFrom(textAsset.bytes);
        _allianceShopConfiglDatas = configRoot.Config;
    }

    protected override void OnLoadUserData()
    {
        foreach (KeyValuePair<int, AllianceShopData> kvp in _allianceShopDatas)
        {
            kvp.Value.RemoveTimer();
        }
        _allianceShopDatas.Clear();

        // Saved records sit under "main" with string keys, so product ids are turned into strings
        // for the lookup below.
        Dictionary<string, object> dic = DictionaryConvert.dictionaryValue(_userData, "main");

        foreach (KeyValuePair<int, AllianceShopConfig> kvp in _allianceShopConfiglDatas)
        {
            AllianceShopData data = new AllianceShopData();
            // The dictionary was just cleared and MapField keys are unique, so this Add never
            // meets a duplicate.
            _allianceShopDatas.Add(kvp.Key, data);
            object userData;
            if (dic.TryGetValue(ObjectConvert.toString(kvp.Key), out userData))
            {
                data.ReloadData(ObjectConvert.toDictionary(userData));
            }
            else
            {
                // A product with no saved record gets a record that holds only its id. For
                // example, product 7 gets {"id": 7}.
                data.ReloadData(new Dictionary<string, object> {
                    { "id", kvp.Key }
                });
            }
        }
    }

    public AllianceShopConfig GetConfigData(int productId)
    {
        return MapFieldConvert.objectValue(_allianceShopConfiglDatas, productId);
    }

    public AllianceShopData GetCacheData(int productId)
    {
        return DictionaryConvert.objectValue(_allianceShopDatas, productId);
    }

    public List<AllianceShopConfig> GetConfigDatasList()
    {
        return MapFieldConvert.getValuesList(_allianceShopConfiglDatas);
    }

    public override void SetRedisData(object data)
    {
        // The single "refreshTime" dictionary from the server is handed whole to every product.
        Dictionary<string, object> refreshTimeDic = DictionaryConvert.dictionaryValue(ObjectConvert.toDictionary(data), "refreshTime");
        foreach (KeyValuePair<int, AllianceShopData> kvp in _allianceShopDatas)
        {
            kvp.Value.ReloadRedisData(refreshTimeDic);
        }
    }

    public override void SetCacheData(object userData)
    {
        Dictionary<string, object> mapData = ObjectConvert.toDictionary(userData);
        // An empty payload returns early, and nothing is saved.
        if (DictionaryConvert.isEmpty(mapData))
        {
            return;
        }
        Dictionary<string, object> dic = DictionaryConvert.dictionaryValue(mapData, "main");
        Dictionary<string, object> userMainDic = DictionaryConvert.dictionaryValue(_userData, "main");
        // Each key is a product id string. Products without cached data are skipped, and no
        // notification is posted for them.
        foreach (KeyValuePair<string, object> kvp in dic)
        {
            string key = kvp.Key;
            Dictionary<string, object> childDic = ObjectConvert.toDictionary(kvp.Value);

            AllianceShopData data = GetCacheData(ObjectConvert.toInt(key));
            if (data != null)
            {
                data.ReloadData(childDic);
                // The reloaded record is stored in the "main" dictionary taken from _userData
                // before SaveUserData runs.
                userMainDic[key] = data.Data;

                NotificationCenter.Default.Post(AllianceShopNotification.DataReload, null, data);
            }
        }
        // Saves once, after all the products are merged.
        SaveUserData();
    }

    public ServerErrorCode WebBuyProduct(int productId)
    {
        AllianceShopData data = GetCacheData(productId);
        AllianceShopConfig config = GetConfigData(productId);
        ShopProductConfig shopProductConfig = ShopDataHandler.Instance.GetConfigData(productId);
        // Checks run in this order: resources first, then the purchase limit. NO_ERROR only means
        // the request was sent; the outcome arrives in WebBuyProductHandler.
        ServerErrorCode errorCode = shopProductConfig.CheckResourceEnough;
        if (errorCode != ServerErrorCode.NO_ERROR)
        {
            return errorCode;
        }
        // The limit is inclusive. For example, with Limit 3 and CurrentCount 3 the purchase is
        // rejected.
        if (data.CurrentCount >= config.Limit)
        {
            return ServerErrorCode.ALLIANCE_SHOP_BUY_COUNT_IS_OVER_LIMIT;
        }
        var request = WebSocketRequest.CreateRequest(WebSocketModuleAllianceShop, WebSocketActionBuyProduct, WebBuyProductHandler);
        request.SetParams("productId", productId);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebBuyProductHandler(HTTPRequest request, HTTPMessage response)
    {
        AllianceShopData data = null;
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> responseData = ObjectConvert.toDictionary(response.Data);
            Dictionary<string, object> changeData = DictionaryConvert.dictionaryValue(responseData, "changeObject");
            ModuleManager.Instance.SetObjects(changeData);
            // The product id is read back from the request's own params, not from the response.
            int productId = DictionaryConvert.intValue(request.Params, "productId");
            data = GetCacheData(productId);
        }
        // Posted on both success and failure. Listeners tell the two apart by whether the data is
        // null.
        NotificationCenter.Default.Post(AllianceShopNotification.BuyProductResult, null, data);
    }
}
