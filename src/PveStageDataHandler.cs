/// <summary>
/// Loads the stage config file and returns the raw dictionary for one stage, found under "config"
/// by the stage id as a string. PveDataHandler reads battle teams and enemies from it.
/// </summary>
public sealed class PveStageDataHandler : ConfigHandler<PveStageDataHandler>
{
    protected override void OnInit()
    {
        _configRelativeURL = "pveStage.json";
    }

    protected override void OnLoadConfig(UnityEngine.TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
    }

    //获取关卡配置数据
    public System.Collections.Generic.Dictionary<string,object> getStageConfig(int stageId)
    {
        var configs = _config.dictionaryValue<string,object>("config", null);
        return configs.dictionaryValue<string,object>(stageId.toString(), null);
    }
}
