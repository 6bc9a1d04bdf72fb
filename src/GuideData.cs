using System.Collections.Generic;
using UIManager;
using UnityEngine;
using GameLib.NotificationCenter;

/// <summary>
/// Saved progress for one guide. The value fields mirror keys in Data.
/// </summary>
public class GuideData
{
    /// <summary>
    /// 这个Guide被完成次数
    /// </summary>
    public int CompleteCount;
	/// <summary>
	/// 总触发次数
	/// </summary>
	public int TriggerCount;
	/// <summary>
	/// 是否完成
	/// </summary>
	public bool Complete;
	/// <summary>
	/// completedStep 完成的Step ID
	/// </summary>
	public int StepId;

    public GuideConfig GuideConfig
    {
        get; private set;
    }
    /// <summary>
    /// 存储的数据
    /// 收到的Step完成的网络通知
    /// 会存这个Data
    /// </summary>
    public Dictionary<string, object> Data
    {
        get; private set;
    }

    /// <summary>
    /// 重新计算一遍特殊的Data
    /// </summary>
    /// <param name="data">Data.</param>
    public void ReloadData(Dictionary<string, object> data)
    {
        // An empty update leaves the existing state unchanged.
        if (data.isEmpty())
        {
            // 如果本地数据是空的话，则不处理了
            return;
        }
        if (this.Data == null)
        {
            // The first dictionary is kept by reference. Later ones are merged into it, so the
            // caller's map is shared.
            this.Data = data;
        }
        else 
        {
            this.Data.addEntriesFromDictionary(data);
        }

        CompleteCount = Data.intValue("completeCount");
        TriggerCount = Data.intValue("triggerCount");
        Complete = Data.boolValue("complete");
        StepId = Data.intValue("stepId");
    }

    /// <summary>
    /// 更新guideConfig
    /// </summary>
    /// <param name="config">Config.</param>
	public void UpdateGuideConfig(GuideConfig config)
    {
        this.GuideConfig = config;    
    }
}
