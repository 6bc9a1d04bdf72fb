/*
 * Holds one section of the trade board, built from a server record whose "list" entries become the
 * requested items. ReloadData merges the record and re-reads id, trade config id and cooldown. It
 * rebuilds the request list and has the section handler fill the reward list from each request. It
 * then shows or adds the super-trade message for this section based on the current multiplier and
 * remaining time. A section is shown while it has a trade or its cooldown has not yet passed.
 */
using System;
using System.Collections.Generic;
using GameLib;

/// <summary>
/// 订单板块数据
/// </summary>
public class OrderSectionData
{
    /// <summary>
    /// 原始数据
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, object> Data { get; private set; }
    /// <summary>
    /// 编号
    /// </summary>
    public int Id { get; private set; }
    
    /// <summary>
    /// 交易Id
    /// </summary>
    public int ConfigId { get; private set; }
    
    /// <summary>
    /// 冷却时间
    /// </summary>
    public int Cooldown { get; private set; }
    
    /// <summary>
    /// 所有请求
    /// </summary>
    /// <returns></returns>
    public List<Object> TradeItemList { get; private set; }
    
    /// <summary>
    /// 所有请求
    /// </summary>
    /// <returns></returns>
    public List<ObjectKeyCount> RequestList { get; private set; }
    /// <summary>
    /// 所有Reward
    /// </summary>
    /// <returns></returns>
    private List<ObjectKeyCount> _rewards = new List<ObjectKeyCount>();
    
    /// <summary>
    /// 所有Reward
    /// </summary>
    /// <returns></returns>
    public List<ObjectKeyCount> rewards
    {
        get
        {
            return _rewards;
        }
    }

    /// <summary>
    /// 超级交易倍率
    /// </summary>
    public int SuperTradeMultiple { get; private set; }

    public int SuperTradeRemainingTime
    {
        get
        {
            // Goes negative once the super-trade end time has passed; ReloadData only checks
            // whether it is above 0.
            return DataHandler<OrderSectionDataHandler>.Instance.SuperTradeEndTime - NTPManger.Instance.time;
        }
    }
    
    /// <summary>
    /// 可见
    /// </summary>
    public bool Visible
    {
        get
        {
            return HasTrade || IsCooldowning;
        }
    }

    public bool HasTrade
    {
        get
        {
            // Both a non-zero config id and at least one list item are needed.
            return ConfigId != 0 && !ListConvert.isEmpty(TradeItemList);
        }
    }
    
    public bool IsCooldowning
    {
        get
        {
            // Cooldown is compared with the current network time, so it holds the moment the
            // cooldown ends, not a duration.
            return Cooldown > NTPManger.Instance.time;
        }
    }

    public ServerErrorCode CanCompelte
    {
        get
        {
            if (!HasTrade)
            {
                // A section without a trade reports OBJECT_NOT_ENOUGH rather than a separate code.
                return ServerErrorCode.OBJECT_NOT_ENOUGH;
            }

            List<ObjectKeyCount> requestList = RequestList;
            if (ObjectConvert.isNull(requestList))
            {
                return ServerErrorCode.OBJECT_NOT_ENOUGH;
            }
            
            return ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(requestList);
        }
    }

    public void ReloadData(Dictionary<string, object> data)
    {
        // An empty payload changes nothing and sends no message.
        if (DictionaryConvert.isEmpty(data))
        {
            return;
        }

        if (ObjectConvert.isNull(Data))
        {
            Data = data;
        }
        else
        {
            DictionaryConvert.addEntriesFromDictionary(Data, data);
        }
        Id = DictionaryConvert.intValue(Data, "id");
        ConfigId = DictionaryConvert.intValue(Data, "tradeConfigId");
        Cooldown = DictionaryConvert.intValue(Data, "cooldown");
        TradeItemList = DictionaryConvert.listValue(Data, "list");
        // The request list is created once and then cleared on each reload, so a reference held
        // elsewhere keeps seeing the current requests.
        if (ObjectConvert.isNull(RequestList))
        {
            RequestList = new List<ObjectKeyCount>();
        }
        RequestList.Clear();
        _rewards.Clear();
        if (!ListConvert.isEmpty(TradeItemList))
        {
            for (int i = 0; i < TradeItemList.Count; i++)
            {
                Dictionary<string, object> component = ObjectConvert.toDictionary(TradeItemList[i]);
                ObjectKeyCount item = new ObjectKeyCount(component);
                RequestList.Add(item);
                // The handler gets each request's key and count along with _rewards to fill;
                // _rewards was cleared above, so rewards from earlier reloads are gone.
                DataHandler<OrderSectionDataHandler>.Instance.GetTradeRewardValue(item.Key, item.Count, _rewards);
            }
        }
        SuperTradeMultiple = DataHandler<OrderSectionDataHandler>.Instance.GetCurrentOrderSetConfig().SuperTradeMultiple;
        // A multiplier of 1 or less, or no trade config, marks the message viewed. Otherwise it is
        // added only while time remains, so an expired super trade triggers neither call.
        if (SuperTradeMultiple <= 1 || ConfigId == 0)
        {
            DataHandler<MessageDataHandler>.Instance.ViewMessage("SuperTradeDisappear", Id.ToString());
        }
        else if (SuperTradeRemainingTime > 0)
        {
            DataHandler<MessageDataHandler>.Instance.AddViewMessage("SuperTradeDisappear", Id.ToString());
        }
    }
}
