/*
 * Holds the shop catalog loaded from shopProduct.json as ShopProductConfig objects, keyed by the
 * keys of its "config" section. It offers filtered and Order-sorted views of the catalog and sends
 * the "buyProduct" WebSocket request. Purchase outcomes reach listeners under
 * ShopNotification.BuyProductResult by two routes. One is WebBuyProductHandler after a direct buy.
 * The other is a "PurchaseResult" listener that maps the request's productId back to its config.
 * OnInit must run before OnLoadConfig, because it creates the dictionary that OnLoadConfig clears
 * and fills.
 */
using System;
using System.Collections.Generic;
using GameHTTP;
using GameLib.NotificationCenter;
using Google.Protobuf;
using Google.Protobuf.Collections;
using UnityEngine;

internal sealed class ShopDataHandler : DataHandler<ShopDataHandler>
{
    public const string WebSocketModuleShopProduct = "Shop";
    public const string WebSocketActionBuyProduct = "buyProduct";
    /// <summary>
    /// Keyed by the config's string keys; GetConfigData(int) looks products up with
    /// productId.toString(), so integer lookups find only keys written as the decimal id.
    /// </summary>
    Dictionary<string, ShopProductConfig> shopProductConfigs;

    public ShopDataHandler()
    {
    }

    ~ShopDataHandler()
    {
        // Removes the "PurchaseResult" listener that OnInit registers, matched by name and this
        // instance.
        NotificationCenter.Default.RemoveRegister("PurchaseResult", this, null);
    }

    protected override void OnInit()
    {
        shopProductConfigs = new Dictionary<string, ShopProductConfig>();
        _configRelativeURL = "shopProduct.json";
        _tableName = "shop";
        NotificationCenter.Default.Register("PurchaseResult", this, delegate (NotificationMessage msg)
        {
            // The `as` casts give null when the message carries other types; Source is
            // dereferenced just below, so it is expected to be a WebSocketRequest holding a
            // productId param.
            WebSocketMessage webSocketMessage = msg.UserInfo as WebSocketMessage;
            WebSocketRequest webSocketRequest = msg.Source as WebSocketRequest;
            int productId = webSocketRequest.Params.intValue("productId");
            ShopProductConfig shopProductConfig = GetConfigData(productId);

            BuglyAgent.PrintLogFormat(LogSeverity.LogInfo, "PurchaseVerifyResult: productId: {0}, productIdentifier: {1}", productId, shopProductConfig.ProductIdentifier);
            
            // Forwards the server message and the matched product config under the same
            // notification that WebBuyProductHandler uses.
            NotificationCenter.Default.Post(ShopNotification.BuyProductResult, webSocketMessage, shopProductConfig);
        });
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        // Clearing first lets a reload refill the dictionary, since Dictionary.Add throws on a key
        // that is already present.
        shopProductConfigs.Clear();

        Dictionary<string, object> shopProductConfigDatas = this._config.dictionaryValue<string, object>("config", null);
        foreach (var item in shopProductConfigDatas)
        {
            var config = new ShopProductConfig();
            config.ReloadConfig(item.Value.toDictionary());
            shopProductConfigs.Add(item.Key, config);
        }
    }

    /// <summary>
    /// Returns visible products of the given type, sorted ascending by Order; with Orders 3, 1, 2
    /// the result is 1, 2, 3. List.Sort is not stable, so products with equal Order may come back
    /// in any order.
    /// </summary>
    public List<ShopProductConfig> GetShopProducts(string type)
    {
        List<ShopProductConfig> shopProductConfigList = new List<ShopProductConfig>();
        foreach (KeyValuePair<string, ShopProductConfig> product
            in shopProductConfigs)
        {
            if (product.Value.Visible == false ||
               product.Value.Type != type)
                continue;

            shopProductConfigList.Add(product.Value);
        }
        shopProductConfigList.Sort((x, y) => x.Order.CompareTo(y.Order));
        return shopProductConfigList;


    }

    /// <summary>
    /// Visible products that have a product identifier, according to isNull, in dictionary
    /// enumeration order and unsorted.
    /// </summary>
    public List<ShopProductConfig> GetAllIAPProducts()
    {
        List<ShopProductConfig> shopProductConfigList = new List<ShopProductConfig>();
        foreach (KeyValuePair<string, ShopProductConfig> product
                 in shopProductConfigs)
        {
            if (product.Value.Visible == false ||
               product.Value.ProductIdentifier.isNull())
                continue;

            shopProductConfigList.Add(product.Value);
        }

        return shopProductConfigList;
    }

    /// <summary>
    /// Rebuilds the list from the raw config on every get, not from shopProductConfigs. It drops
    /// entries with a null or empty productIdentifier but does not check visibility, and it sorts
    /// by "order", treating a missing order as 0.
    /// </summary>
    public List<Dictionary<string, object>> IAPProductConfigs
    {
        get
        {
            Dictionary<string, object> shopProductConfigDatas = this._config.dictionaryValue<string, object>("config", null);
            List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
            foreach (var item in shopProductConfigDatas)
            {
                Dictionary<string, object> configItem = item.Value.toDictionary();
                var id = configItem.stringValue("productIdentifier");
                if (string.IsNullOrEmpty(id))
                {
                    continue;
                }
                result.Add(configItem);
            }
            result.Sort((x, y) => x.intValue("order", 0).CompareTo(y.intValue("order", 0)));
            return result;
        }
    }

    /// <summary>
    /// Returns null when no product has this id.
    /// </summary>
    public ShopProductConfig GetConfigData(int productId)
    {
        return shopProductConfigs.objectValue<string, ShopProductConfig>(productId.toString(), null);
    }

    /// <summary>
    /// Among visible products of the type, sorted by Order, returns the first whose first reward
    /// count is strictly greater than lackCount, or the last one when none is. It returns null when
    /// the type has no visible products. With reward counts 100, 500 and 1000: lackCount 300 gives
    /// the 500 product, 500 gives the 1000 product, and 2000 gives the 1000 product.
    /// </summary>
    public ShopProductConfig GetConfigData(string type, long lackCount)
    {
        List<ShopProductConfig> configList = new List<ShopProductConfig>();
        var enumerator = shopProductConfigs.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var itemConfig = enumerator.Current.Value;
            if (!itemConfig.Visible || !type.Equals(enumerator.Current.Value.Type))
                continue;
            configList.Add(itemConfig);
        }

        configList.Sort((x, y) => x.Order.CompareTo(y.Order));

        ShopProductConfig targetConfig = null;
        long rewardCount = 0;
        for (int i = 0; i < configList.Count; i++)
        {
            rewardCount = ConfigHandler<RewardDataHandler>.Instance
                                                          .GetFirstReward(configList[i].RewardId).Count;
            ShopProductConfig config = configList.objectValue(i);
            if (rewardCount > lackCount)
            {
                targetConfig = config;
                break;
            }
            // Remembering each one examined means that, when no reward exceeds lackCount, the loop
            // ends holding the highest-Order product.
            targetConfig = config;
        }
        return targetConfig;
    }

    /// <summary>
    /// Does nothing: cache data passed to this handler is ignored.
    /// </summary>
    public override void SetCacheData(object userData)
    {

    }

    #region WebScoket
    /// <summary>
    /// Checks locally that the product's cost can be paid and returns that error code without
    /// sending anything; NO_ERROR only means the request was sent.
    /// </summary>
    public ServerErrorCode WebBuyProduct(int productId, string shopSubName = null)
    {
        ShopProductConfig shopProductConfig = GetConfigData(productId);
        var serverErrorcode = shopProductConfig.CheckResourceEnough;
        if (serverErrorcode != ServerErrorCode.NO_ERROR)
        {
            return serverErrorcode;
        }

        WebSocketRequest request = WebSocketRequest.CreateRequest(
            WebSocketModuleShopProduct,
            WebSocketActionBuyProduct,
            WebBuyProductHandler
        );
        // The handler reads productId back from the request params, because the reply alone does
        // not identify the product here.
        request.SetParams("productId", productId);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }

    private void WebBuyProductHandler(HTTPRequest request, HTTPMessage response)
    {
        // Stays null on failure, so BuyProductResult listeners receive a null config when the
        // purchase failed.
        ShopProductConfig shopProductConfig = null;
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> reply = response.Data.toDictionary();
            Dictionary<string, object> changeObjects = reply.dictionaryValue("changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObjects);

            int productId = request.Params.intValue("productId");
            shopProductConfig = GetConfigData(productId);
            // For products other than gift packs, logs the first cost entry as a virtual-currency
            // spend; any further cost entries are not logged.
            if (shopProductConfig.Type != ShopProductType.giftPack)
            {
                var costData = ConfigHandler<CostDataHandler>.Instance.GetCostRepeatField(shopProductConfig.CostId);
                if (costData.Count > 0)
                {
                    ObjectKeyCount noCashCostObjKCData = costData[0];
                    DataHandler<StatisticDataHandler>.Instance.LogShopProductSpendVirtualCurrencyEvent(productId, noCashCostObjKCData.Key, noCashCostObjKCData.Count);
                }
            }
        }

        // Posted with a null source, whereas the PurchaseResult route passes the WebSocketMessage.
        NotificationCenter.Default.Post(ShopNotification.BuyProductResult, null, shopProductConfig);
    }
    #endregion
}
