/*
 * Parses "cost.bytes" into CostConfigRoot and gives lookups by cost id. A lookup can return the
 * whole config, its first entry, the raw repeated list, or a List converted from it.
 */
using System.Collections.Generic;
using UnityEngine;
using Proto;
using Google.Protobuf.Collections;

/// <summary>
/// 通用消耗配置
/// </summary>
public sealed class CostDataHandler : ConfigHandler<CostDataHandler>
{
    public CostDataHandler()
        : base()
    {
    }

    private CostConfigRoot _configRoot;

    protected override void OnInit()
    {
        isProtobuf = true;
        _configRelativeURL = "cost.bytes";
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        _configRoot = CostConfigRoot.Parser.ParseFrom(textAsset.bytes);
    }

    public CostConfig GetCostConfig(int costId)
    {
        // Indexes the MapField directly, so an unknown id throws KeyNotFoundException instead of
        // returning null.
        return _configRoot.Config[costId];
    }

    public ObjectKeyCount GetFirstCost(int costId)
    {
        return GetCostConfig(costId).FirstCost;
    }

    public Google.Protobuf.Collections.RepeatedField<ObjectKeyCount> GetCostRepeatField(int costId)
    {
        return GetCostConfig(costId).List;
    }
    public List<ObjectKeyCount> GetCostList(int costId)
    {
        // Converts the repeated field into a List through RepeatedFieldConvert.
        return RepeatedFieldConvert.toList(GetCostRepeatField(costId));
    }
}
