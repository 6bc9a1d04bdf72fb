/*
 * Loads stage configs from trialStage.json and returns one stage's dictionary from the config
 * section, keyed by the id in string form.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLib.NotificationCenter;

public sealed class TrialStageDataHandler : ConfigHandler<TrialStageDataHandler>
{
  public TrialStageDataHandler() : base()
  {
  }
  
  protected override void OnInit()
  {
    _configRelativeURL = "trialStage.json";
  }

  protected override void OnLoadConfig(TextAsset textAsset)
  {
    base.OnLoadConfig(textAsset);
  }
  
  //获取对应层级关卡实样
  public Dictionary<string, object> getLayerConfig(int layerId) {
    Dictionary<string, object> config = DictionaryConvert.dictionaryValue(this._config, "config"); // 获取1-1，1-2这样的完整配置。
    // Callers pass a trial layer's StageId here.
    return DictionaryConvert.dictionaryValue(config, ObjectConvert.toString(layerId));
  }
}
