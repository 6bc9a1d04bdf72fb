/*
 * Keeps a local mirror of the reward box state and reports each change. It reads the points count
 * and the sequence position from server payloads and writes them into the stored dictionaries. The
 * position is resolved through Config into the current reward id and cost. A
 * "OrderRewardBoxDataReload" notification is posted after every non-empty payload. Config must be
 * assigned before any payload containing "sequence" arrives.
 */
using System.Collections.Generic;
using GameLib;
using GameLib.NotificationCenter;
using ImperialDefault.Configs;

/// <summary>
/// 奖励盒数据
/// </summary>
public class RewardBoxData
{
    /// <summary>
    /// 原始数据
    /// </summary>
    public Dictionary<string, object> Data { get; private set; }
    /// <summary>
    /// 原始数据-次序
    /// </summary>
    public Dictionary<string, object> SequenceData { get; private set; }
    /// <summary>
    /// 配置
    /// </summary>
    public RewardBoxConfig Config;
    /// <summary>
    /// 积分数据
    /// </summary>
    public RewardPointData PointData { get; private set; }
    /// <summary>
    /// 次序Id
    /// </summary>
    public int SequenceId { get; private set; }
    
    /// <summary>
    /// 当前次序索引
    /// </summary>
    public int SequenceIndex { get; private set; }

    /// <summary>
    /// 奖励消耗积分
    /// </summary>
    public int CostPoints { get; private set; }
    
    /// <summary>
    /// 原始消耗积分
    /// </summary>
    public int OriginalCostPoints { get; private set; }

    /// <summary>
    /// 奖励Id
    /// </summary>
    public int RewardId { get; private set; }
    
    private int _sequenceIndex;
    private int _sequenceId = 1;

    public RewardBoxData()
    {
        Data = new Dictionary<string, object>();
        SequenceData = new Dictionary<string, object>();
        // The nested sequence dictionary is shared by reference, so writes to SequenceData also
        // show in Data["sequence"].
        Data["sequence"] = SequenceData;
        PointData = new RewardPointData();
    }

    public void ReloadData(Dictionary<string, object> data)
    {
        if (DictionaryConvert.isEmpty(data))
        {
            return;
        }
        
        object tempObject;
        // Each key is optional; a missing one leaves the earlier stored value and property
        // unchanged.
        if (data.TryGetValue("pointsCount", out tempObject))
        {
            Data["pointsCount"] = tempObject;
            PointData.ReloadData(ObjectConvert.toLong(tempObject));
        }

        if (data.TryGetValue("sequence", out tempObject))
        {
            var sequece = ObjectConvert.toDictionary(tempObject);
            if (sequece.TryGetValue("sequenceId", out tempObject))
            {
                SequenceData["sequenceId"] = tempObject;
                SequenceId = ObjectConvert.toInt(tempObject);
            }

            if (sequece.TryGetValue("sequenceIndex", out tempObject))
            {
                SequenceData["sequenceIndex"] = tempObject;
                SequenceIndex = ObjectConvert.toInt(tempObject);
            }
            
            // Copies are passed by ref so the config lookup can change the id and index without
            // changing the server-reported SequenceId and SequenceIndex.
            _sequenceId = SequenceId;
            _sequenceIndex = SequenceIndex;
            RewardBoxRewardConfig config = Config.Sequence.GetSequenceIdAndIndex(ref _sequenceId, ref _sequenceIndex);
            RewardId = config.RewardId;
            // Keeps the cost from before this update; after the first sequence payload it is 0.
            OriginalCostPoints = CostPoints;
            CostPoints = config.CostPoints;
        }
        // Posted for any non-empty payload, even one carrying neither key.
        NotificationCenter.Default.Post("OrderRewardBoxDataReload");
    }
}
