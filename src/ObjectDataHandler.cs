/*
 * Keeps the object catalogue loaded from protobuf bytes. Objects are found by key through a map
 * rebuilt on each load, or by type and fid through a linear scan. Sufficiency checks ask the
 * resource, ore, material or complex handler for the shortfall of each cost entry and turn the
 * first shortfall into a ServerErrorCode. Sell calls send a WebSocket request and return at once;
 * their handlers apply the server's changeObject data, remove a sold weapon or armor locally on
 * success, and then post a result notification.
 */
using System.Collections.Generic;
using UnityEngine;
using Google.Protobuf.Collections;
using System;


public sealed class ObjectDataHandler : ConfigHandler<ObjectDataHandler>
{
    public ObjectConfigRoot ConfigRoot { get; private set; }

    //proto消息类型
    public const string WebSocketModuleSell = "Sell";
    public const string WebSocketActionSellProduct = "sellProduct";
    public const string WebSocketActionSellWeapon = "sellWeapon";
    public const string WebSocketActionSellArmor = "sellArmor";

    /// <summary>
    /// Compared with ObjectConfig.Type by GetLackCount and CheckEnough to choose which handler
    /// counts an object.
    /// </summary>
    public const string ObjectTypeMoney = "money";
    public const string ObjectTypeResource = "resource";
    public const string ObjectTypeOre = "ore";
    public const string ObjectTypeForeman = "foreman";
    public const string ObjectTypeMaterial = "material";
    public const string ObjectTypeWeapon = "weapon";
    public const string ObjectTypeArmor = "armor";
    public const string ObjectTypeCowboyPackage = "cowboyPackage";
    public const string ObjectTypeMail = "Mail";
    public const string ObjectTypeComplex = "complex";
    public const string ObjectTypeFood = "food";
    public const string ObjectTypeSystem = "system";
    public const string ObjectTypeEquip = "equip";
    public const string ObjectTypeDecoration = "decoration";
    public const string ObjectTypeAllianceSymbol = "allianceSymbol";
    public const string ObjectTypVip = "vip";
    public const string ObjectTypCowboyPiece = "cowboyPiece";
    public const string ObjectTypEquipmentMaterial = "equipmentMaterial";
    public const string ObjectTypeSpeedUpProps = "speedUpProps"; //加速道具
    public const string ObjectTypeOrderPoint = "orderPoint"; //外派点券


    /// <summary>
    /// Rebuilt from ConfigRoot on every config load. Dictionary.Add throws on a repeated key, so
    /// config keys must be unique.
    /// </summary>
    private Dictionary<string, ObjectConfig> _objectMap;
    protected override void OnInit()
    {
        isProtobuf = true;
        _configRelativeURL = "object.bytes";
        _objectMap = new Dictionary<string, ObjectConfig>();
    }

    protected override void OnLoadConfig(UnityEngine.TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        // The map is cleared before it is refilled, so keys from an earlier load do not survive a
        // reload.
        ConfigRoot = ObjectConfigRoot.Parser.ParseFrom(textAsset.bytes);
        _objectMap.Clear();
        foreach (ObjectConfig item in ConfigRoot.Config)
        {
            _objectMap.Add(item.Key, item);
        }
    }

    /// <summary>
    /// Calls CleanCache on every config entry. ConfigRoot must already be loaded.
    /// </summary>
    public void CleanCacheData()
    {
        foreach (ObjectConfig item in ConfigRoot.Config)
        {
            item.CleanCache();
        }
    }

    /// <summary>
    /// 获取全部物品配置
    /// </summary>
    /// <returns></returns>
    public RepeatedField<ObjectConfig> GetObjectConfigs()
    {
        return ConfigRoot.Config;
    }

    /// <summary>
    /// 通过物品Key清理对应物品缓存
    /// </summary>
    /// <param name="key"></param>
    public void CleanDataByKey(string key)
    {
        ObjectConfig config = GetObjectConfig(key);
        config.CleanCache();
    }

    /// <summary>
    /// 通过物品type清理所有该type下物品缓存
    /// </summary>
    /// <param name="type"></param>
    public void CleanDataByType(string type)
    {
        // Scans every config and cleans each one whose Type equals type exactly (ordinal string
        // equality).
        foreach (ObjectConfig item in ConfigRoot.Config)
        {
            if (item.Type == type)
            {
                item.CleanCache();
            }
        }
    }

    /// <summary>
    /// 通过物品类型和配置索引fid获取key
    /// </summary>
    /// <param name="type"></param>
    /// <param name="fid"></param>
    /// <returns></returns>
    public string GetObjectKey(string type, int fid)
    {
        // Uses the first config that matches both type and fid.
        ObjectConfig config = GetObjectConfig(type, fid);
        return config.Key;
    }

    /// <summary>
    /// 通过物品key获取物品具体信息
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public ObjectConfig GetObjectConfig(string key)
    {
        // The error log does not stop the method; the lookup still runs afterwards.
        if (string.IsNullOrEmpty(key))
        {
            Debug.LogError("GetObjectConfig is null ");
        }
        ObjectConfig value;
        if (_objectMap.TryGetValue(key, out value))
        {
            return value;
        }
        // An unknown key is logged and gives null, so callers that read fields from the result
        // need the key to exist.
        Debug.LogError("Can't GetObjectConfig key " + key);
        return null;
    }

    /// <summary>
    /// 通过物品类型和配置索引fid获取物品具体信息
    /// </summary>
    /// <param name="type"></param>
    /// <param name="fid"></param>
    /// <returns></returns>
    public ObjectConfig GetObjectConfig(string type, int fid)
    {
        // Linear scan in config order: the first entry whose Type and Fid both match wins, and
        // null means none matched.
        foreach (ObjectConfig item in ConfigRoot.Config)
        {
            if (item.Type == type && item.Fid == fid)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// 检查物品是否足够
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public ServerErrorCode CheckEnough(ObjectKeyCount item)
    {
        //有的配置物品为null,默认返回充足
        if (ObjectConvert.isNull(item)) return ServerErrorCode.NO_ERROR;

        ServerErrorCode code = ServerErrorCode.NO_ERROR;

        ObjectConfig config = GetObjectConfig(item.Key);
        long lackCount = GetLackCount(item);
        if (lackCount > 0)
        {
            if (config.Type == ObjectTypeResource)
            {
                if (config.Fid == 1)
                {
                    code = ServerErrorCode.GOLD_NOT_ENOUGH;
                }
                else if (config.Fid == 2)
                {
                    code = ServerErrorCode.DOLLAR_NOT_ENOUGH;
                }
                else if (config.Fid == 3)
                {
                    code = ServerErrorCode.EXP_NOT_ENOUGH;
                }
                else if (config.Fid == 5)
                {
                    code = ServerErrorCode.FRIENDSHIP_POINT_NOT_ENOUGH;
                }
                else if (config.Fid == 6)
                {
                    code = ServerErrorCode.HONOR_NOT_ENOUGH;
                }
            }
            if (code == ServerErrorCode.NO_ERROR)
            {
                code = ServerErrorCode.OBJECT_NOT_ENOUGH;
            }
        }

        return code;
    }

    /// <summary>
    /// 获取缺少了多少物品
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public long GetLackCount(ObjectKeyCount item)
    {
        ObjectConfig config = GetObjectConfig(item.Key);
        string type = config.Type;
        int fid = config.Fid;
        long lackCount = 0;
        if (type == ObjectTypeResource)
        {
            lackCount = DataHandler<ResourceDataHandler>.Instance.GetLackCount(fid, item.Count);
        }
        else if (type == ObjectTypeOre)
        {
            lackCount = DataHandler<OreDataHandler>.Instance.GetLackCount(fid, item.Count);
        }
        else if (type == ObjectTypeMaterial)
        {
            lackCount = DataHandler<MaterialDataHandler>.Instance.GetLackCount(fid, item.Count);
        }
        else if (type == ObjectTypeMoney)
        {
            lackCount = 0;
        }
        else if (type == ObjectTypeComplex)
        {
            lackCount = DataHandler<ComplexDataHandler>.Instance.GetLackCount(fid, item.Count);
        }
        return lackCount;
    }

    /// <summary>
    /// Turns the cost id into a cost list through CostDataHandler and reuses the list overload.
    /// </summary>
    public ServerErrorCode CheckEnough(int costId)
    {
        return CheckEnough(ConfigHandler<CostDataHandler>.Instance.GetCostList(costId));
    }

    /// <summary>
    /// 检查物品是否足够
    /// </summary>
    /// <param name="objects"></param>
    /// <returns></returns>
    public ServerErrorCode CheckEnough(List<ObjectKeyCount> objects)
    {
        //有的配置物品为null,默认返回充足
        if (ObjectConvert.isNull(objects)) return ServerErrorCode.NO_ERROR;

        bool isEnough = true;
        ServerErrorCode code = ServerErrorCode.NO_ERROR;
        foreach (ObjectKeyCount item in objects)
        {
            if (item.Key == null) continue;
            long lackCount = GetLackCount(item);
            if (lackCount > 0)
            {
                isEnough = false;
                ObjectConfig config = GetObjectConfig(item.Key);
                if (config.Type == ObjectTypeResource)
                {
                    if (config.Fid == 1)
                    {
                        code = ServerErrorCode.GOLD_NOT_ENOUGH;
                    }
                    else if (config.Fid == 2)
                    {
                        code = ServerErrorCode.DOLLAR_NOT_ENOUGH;
                    }
                    else if (config.Fid == 3)
                    {
                        code = ServerErrorCode.EXP_NOT_ENOUGH;
                    }
                    else if (config.Fid == 5)
                    {
                        code = ServerErrorCode.FRIENDSHIP_POINT_NOT_ENOUGH;
                    }
                    else if (config.Fid == 6)
                    {
                        code = ServerErrorCode.HONOR_NOT_ENOUGH;
                    }
                }
                break;
            }
        }
        if (!isEnough && code == ServerErrorCode.NO_ERROR)
        {
            code = ServerErrorCode.OBJECT_NOT_ENOUGH;
        }

        return code;
    }

    /// <summary>
    /// 获取第一个缺少的对象数量
    /// </summary>
    /// <param name="costId"></param>
    /// <returns></returns>
    public long GetFirstLackCount(int costId)
    {
        return GetLackCount(ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costId));
    }

    /// <summary>
    /// 获取消耗链表数据,并返回的缺少列表
    /// </summary>
    /// <param name="costId"></param>
    /// <param name="ignoreZeroCount"></param>
    /// <returns></returns>
    public List<ObjectKeyCount> GetLackCountList(int costId, bool ignoreZeroCount = false)
    {
        List<ObjectKeyCount> list = GetLackCountList(ConfigHandler<CostDataHandler>.Instance.GetCostList(costId), ignoreZeroCount);
        if (ObjectConvert.isNull(list))
        {
            Debug.LogError("Cannot find lack count from this cost ID : " + costId);
        }
        return list;
    }

    /// <summary>
    /// 获取缺少的对象链表
    /// </summary>
    /// <param name="objects"></param>
    /// <param name="ignoreZeroCount"></param>
    /// <returns></returns>
    public List<ObjectKeyCount> GetLackCountList(List<ObjectKeyCount> objects, bool ignoreZeroCount = false)
    {
        List<ObjectKeyCount> newObjects = new List<ObjectKeyCount>();
        foreach (ObjectKeyCount item in objects)
        {
            if (item.Key == null)
            {
                continue;
            }
            else
            {
                long lackCount = GetLackCount(item);
                if (ignoreZeroCount && lackCount == 0)
                {
                    continue;
                }
                else
                {
                    newObjects.Add(new ObjectKeyCount(item.Key, lackCount));
                }
            }
        }
        return newObjects;
    }

    /// <summary>
    /// 合并两个列表
    /// </summary>
    /// <param name="objects1"></param>
    /// <param name="objects2"></param>
    /// <returns></returns>
    public List<ObjectKeyCount> MergeObjectList(List<ObjectKeyCount> objects1, List<ObjectKeyCount> objects2)
    {
        if (objects1 == null) return objects2;
        if (objects2 == null) return objects1;

        List<ObjectKeyCount> newObjects = new List<ObjectKeyCount>();
        foreach (ObjectKeyCount outer in objects2)
        {
            string key = outer.Key;
            long count = outer.Count;
            foreach (ObjectKeyCount inner in objects1)
            {
                if (key.Equals(inner.Key))
                {
                    count += inner.Count;
                }
            }
            ObjectKeyCount item = new ObjectKeyCount(key, count);
            newObjects.Add(item);
        }
        foreach (ObjectKeyCount outer in objects1)
        {
            string key = outer.Key;
            long count = outer.Count;
            bool isContain = false;
            foreach (ObjectKeyCount inner in objects2)
            {
                if (key.Equals(inner.Key))
                {
                    isContain = true;
                    break;
                }
            }
            if (!isContain)
            {
                ObjectKeyCount item = new ObjectKeyCount(key, count);
                newObjects.Add(item);
            }
        }
        return newObjects;
    }

    /// <summary>
    /// 获取一个指定倍数的对象
    /// </summary>
    /// <param name="objectKeyCount"></param>
    /// <param name="multiply"></param>
    public ObjectKeyCount MultiplyObjectConfig(ObjectKeyCount objectKeyCount, long multiply)
    {
        // Returns a new ObjectKeyCount and leaves the argument unchanged. No overflow check is
        // done on Count × multiply.
        return new ObjectKeyCount(objectKeyCount.Key, objectKeyCount.Count * multiply);
    }

    /// <summary>
    /// 出售物品
    /// </summary>
    /// <param name="key"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public ServerErrorCode WebSellProduct(string key, long count)
    {
        // Salable is the only local check. NO_ERROR here means the request was sent, not that the
        // sale succeeded; the outcome arrives through the "SellProductResult" notification.
        ObjectConfig config = GetObjectConfig(key);
        if (!config.Salable)
        {
            return ServerErrorCode.PRODUCT_NOT_SELL;
        }

        GameHTTP.WebSocketRequest request = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModuleSell, WebSocketActionSellProduct, WebSellProductHandler);
        request.SetParams("productKey", key);
        request.SetParams("productCount", count);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }
    /// <summary>
    /// changeObject is applied only on success, but the notification is posted either way with the
    /// request and response, so listeners must check response.ErrorCode themselves.
    /// </summary>
    private void WebSellProductHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> dict = ObjectConvert.toDictionary(response.Data, null);
            Dictionary<string, object> changeData = DictionaryConvert.dictionaryValue<string, object>(dict, "changeObject", null);
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeData);
        }
        GameLib.NotificationCenter.NotificationCenter.Default.Post("SellProductResult", request, response, false);
    }

    /// <summary>
    /// 出售武器
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ServerErrorCode WebSellWeapon(int id)
    {

        // No local check is made; the weapon instance id is stored in the request parameters, and
        // the response handler reads it back to remove the weapon.
        GameHTTP.WebSocketRequest request = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModuleSell, WebSocketActionSellWeapon, WebSellWeaponHandler);
        request.SetParams("weaponInstanceId", id);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }
    private void WebSellWeaponHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> dict = ObjectConvert.toDictionary(response.Data, null);
            Dictionary<string, object> changeData = DictionaryConvert.dictionaryValue<string, object>(dict, "changeObject", null);
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeData);
        }

        // Runs only when the server reported no error, so the local weapon is removed after a
        // successful sale.
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
            DataHandler<WeaponDataHandler>.Instance.SellWeapon(DictionaryConvert.intValue(request.Params, "weaponInstanceId"));

        GameLib.NotificationCenter.NotificationCenter.Default.Post("SellWeaponResult", request, response, false);
    }

    /// <summary>
    /// 出售防具
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ServerErrorCode WebSellArmor(int id)
    {

        // Stores armorInstanceId in the request parameters, where WebSellArmorHandler reads it
        // back after a successful response.
        GameHTTP.WebSocketRequest request = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModuleSell, WebSocketActionSellArmor, WebSellArmorHandler);
        request.SetParams("armorInstanceId", id);
        request.RequestStart();
        return ServerErrorCode.NO_ERROR;
    }
    private void WebSellArmorHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> dict = ObjectConvert.toDictionary(response.Data, null);
            Dictionary<string, object> changeData = DictionaryConvert.dictionaryValue<string, object>(dict, "changeObject", null);
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeData);
        }

        // Runs only on success, so the armor entry is removed locally after the server accepted
        // the sale.
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
            DataHandler<ArmorDataHandler>.Instance.SellWeapon(DictionaryConvert.intValue(request.Params, "armorInstanceId"));

        GameLib.NotificationCenter.NotificationCenter.Default.Post("SellArmorResult", request, response, false);
    }
}
