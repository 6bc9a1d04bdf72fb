/*
 * Loads the alliance trade pools from the protobuf asset "allianceTrade.bytes". During each load
 * it passes every rank config its pool's BaseRewardId through ReloadData. Pools are then looked up
 * by order id.
 */
using System.Collections.Generic;
using Google.Protobuf.Collections;
using Proto;
using UnityEngine;

/// <summary>
/// 联盟贸易 数据管理器
/// </summary>
internal sealed class AllianceTradeDataHandler : DataHandler<AllianceTradeDataHandler>
{
    private AllianceTradeConfigRoot _configRoot;

    public AllianceTradeDataHandler()
        : base()
    {
    }

    protected override void OnInit()
    {
        isProtobuf = true;
        _configRelativeURL = "allianceTrade.bytes";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        _configRoot = AllianceTradeConfigRoot.Parser.ParseFrom(textAsset.bytes);
        foreach (KeyValuePair<int, AllianceTradePoolConfig> kv in _configRoot.Pools)
        {
            foreach (AllianceTradeRankConfig rankConfig in kv.Value.Ranks)
            {
                // Done right after parsing, so every rank has its pool's base reward id before any
                // lookup.
                rankConfig.ReloadData(kv.Value.BaseRewardId);
            }
        }
    }

    public AllianceTradePoolConfig getAllianceTradeConfig(int orderId)
    {
        // The Pools map is keyed by the order id passed in.
        return MapFieldConvert.objectValue(_configRoot.Pools, orderId);
    }
}
