/*
 * Parses the "config" object of human.json into state machine configs keyed by int id. It hands
 * out HumanData objects per id and reuses a disabled one from a per-id list when one exists.
 * GetHuamConfig and GetNPCConfig read the raw Config of ids 1 and 2.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;

/// <summary>
/// 人物数据管理器
/// </summary>
public sealed class HumanDataHandler : ConfigHandler<HumanDataHandler>
{
    private Dictionary<int, EducationAnimation.StateMachineConfig> _stateMachineConfigs;
    /// <summary>
    /// Per-id pools of HumanData. They are emptied on every config load.
    /// </summary>
    private Dictionary<int, List<HumanData>> _humanDatas;

    public HumanDataHandler()
        : base()
    {

    }

    protected override void OnInit()
    {
        _configRelativeURL = "human.json";

        _stateMachineConfigs = new Dictionary<int, EducationAnimation.StateMachineConfig>();
        _humanDatas = new Dictionary<int, List<HumanData>>();
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
        _stateMachineConfigs.Clear();
        Dictionary<string, object> dic = DictionaryConvert.dictionaryValue(_config, "config");
        foreach (KeyValuePair<string, object> kvp in dic)
        {
            EducationAnimation.StateMachineConfig stateConfig = new EducationAnimation.StateMachineConfig();
            stateConfig.ReloadConfig(ObjectConvert.toDictionary(kvp.Value));
            // Add throws if two JSON keys convert to the same int.
            _stateMachineConfigs.Add(ObjectConvert.toInt(kvp.Key), stateConfig);
        }
        // Cleared, so objects built from the previous configs are not handed out again.
        _humanDatas.Clear();
    }

    public Dictionary<string, object> GetHuamConfig()
    {
        var huaConfig = GetStateMachineConfig(1);
        return huaConfig.Config;

    }

    public Dictionary<string, object> GetNPCConfig()
    {
        var huaConfig = GetStateMachineConfig(2);
        return huaConfig.Config;

    }

    public EducationAnimation.StateMachineConfig GetStateMachineConfig(int id)
    {
        return DictionaryConvert.objectValue(_stateMachineConfigs, id);
    }

    public HumanData GetCacheData(int id)
    {
        // A null result is treated as "no list for this id yet", and an empty list is created.
        List<HumanData> datas = DictionaryConvert.objectValue(_humanDatas, id);
        if (datas == null)
        {
            datas = new List<HumanData>();
            _humanDatas.Add(id, datas);
        }
        // Reuses the first entry whose enabled flag is false. A newly created object is not put
        // into the list by this method.
        HumanData data = datas.Find((HumanData x) => { return !x.enabled; });
        if (data == null)
        {
            data = new HumanData();
            data.Reload(GetStateMachineConfig(id));
        }
        // userInfo is reset on reused and new objects alike.
        data.userInfo = null;
        return data;
    }
}
