/*
 * Tracks the player's progress through trial layers, and prepares and reports trial battles. Layer
 * configs come from the protobuf trial.bytes, while each layer's stage team is read as JSON
 * through TrialStageDataHandler using the layer's StageId. Player progress is a current LayerId
 * plus a Passed flag, and these drive the unlock, pass and display-window queries. A battle is
 * started by TrialBattleBegin, and TrialEnd sends the result over the Trial web socket module,
 * guarded by a web status flag that the reply handler clears.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLib.NotificationCenter;
using Google.Protobuf;

public class TrialNotification {
  public const string BattleEnd = "TrialStageBattleEndNotification"; //战斗结果
  public const string BattleEndReload = "TrialStageBattleEndReloadNotification"; //刷新数据
  public const string BattleBegin = "TrialStageBattleBeginNotification"; //战斗开始
}

public sealed class TrialDataHandler : DataHandler<TrialDataHandler>
{
  public const string WebSocketModuleTrial = "Trial";
  public const string WebSocketActionEnd = "end";
  public const int ShowCount = 10; //每次显示的个数
  private TrialConfigRoot _configRoot;
  
  public TrialData TrialUserData = new TrialData();//玩家数据
  /// <summary>
  /// Filled from the config map on each config load; LayerConfigList holds the same values as a
  /// list, and GetShowList indexes into that list.
  /// </summary>
  public Dictionary<int, TrialConfig> LayerConfigs; //关卡配置
  public List<TrialConfig> LayerConfigList; //关卡列表
  /// <summary>
  /// Bit flags for pending requests, changed only through the add, remove and check methods below.
  /// </summary>
  private TrialWebStatus _webStatus;
  
  private Dictionary<string, object> _pveUserData = new Dictionary<string, object>();
  
  public long enemyPower = 0; //保存在战斗排序页面看到的战力
  public long playerPower = 0; //保存在战斗排序页面看到的战力
  /// <summary>
  /// Both dictionaries are reused by getBattleTrialInfo on every call, so the dictionary it returns
  /// is overwritten by the next call.
  /// </summary>
  private Dictionary<string, object> _getBattleStageInfo = new Dictionary<string, object>();
  private Dictionary<string, object> _getBattleStageInfoEnemy = new Dictionary<string, object>();

  public TrialDataHandler() : base()
  {
  }
  
  protected override void OnInit()
  {
    this.isProtobuf = true;
    _configRelativeURL = "trial.bytes";
    _tableName = "trial";
    LayerConfigs = new Dictionary<int, TrialConfig>();
  }
  
  // 通知 加载完成 加载配置 
  protected override void OnLoadConfig(TextAsset textAsset) {
    base.OnLoadConfig(textAsset);
    _configRoot = TrialConfigRoot.Parser.ParseFrom(textAsset.bytes);
    LayerConfigs.Clear();
    foreach(var kv in _configRoot.Config) {
      LayerConfigs[kv.Key] = kv.Value;
    }
    LayerConfigList = LayerConfigs.getValuesList();
  }
  
  // 通知 加载完成 加载用户数据 
  protected override void OnLoadUserData() {
    TrialUserData.ReloadData(_userData);
  }
  
  //同步服务器返回的扩展用户数据
  public override void SetCacheData(object userData) {
    var data = ObjectConvert.toDictionary(userData);
    if(data != null) {
      // Pushed keys are merged into the saved user data rather than replacing it, and the whole
      // result is reloaded; SaveUserData runs even when the push is null.
      _userData.addEntriesFromDictionary(data);
      TrialUserData.ReloadData(_userData);
    }
    this.SaveUserData();
  }
  private int GetShowIndex(int showCount, int allCount, int index) {
    // Places the current layer fifth in the window, with four layers before it, unless five or
    // fewer layers remain from it; then the window is pinned to the end. With 30 layers and
    // showCount 10, index 12 starts at 8, while index 27 gives 27 - 10 + 3 = 20 and shows layers
    // 20 to 29. A not-found index of -1 starts at 0.
    var startIndex = Mathf.Max(index - 4, 0);
    var overNum = allCount - index;
    if (overNum <= 5) {
      startIndex = index - showCount + overNum;
      startIndex = Mathf.Max(startIndex, 0);
    }
    return startIndex;
  }
  //获取关卡显示列表
  public List<TrialConfig> GetShowList() {
    // Returns the same list instance on each call, cleared and refilled, holding at most ShowCount
    // configs.
    _showList.Clear();
    int findIndex = LayerConfigList.FindIndex(x => x.LayerId == TrialUserData.LayerId);
    var allCount = LayerConfigList.Count;
    var showCount = Mathf.Min(ShowCount, allCount);
    findIndex = GetShowIndex(showCount, allCount, findIndex);
    for (int i = findIndex; i < allCount; i++) {
      _showList.Add(LayerConfigList[i]);
      if (_showList.Count == ShowCount) {
        break;
      }
    }

    return _showList;
  }
  private List<TrialConfig> _showList = new List<TrialConfig>();
  // 方法 当前层是否战力强于阵容
  public bool GetCurrentBattleEndResults() {
    var configData = getLayerData(TrialUserData.LayerId);
    // Uses the current layer's TeamLimit as the number of team members to compare.
    return GetBattleEndResults(TrialUserData.LayerId, configData.TeamLimit);
  }

  // 方法 是否战力强于阵容
  public bool GetBattleEndResults(int layerId, int teamCount) {
    // Building the enemy info also calls battleInput.InitData, so this check resets the battle
    // input as a side effect.
    var battleLayerStageData = getBattleTrialInfo(layerId);
    var enemyData = DictionaryConvert.dictionaryValue(battleLayerStageData, "enemyData");
    var enemyPower = DictionaryConvert.longValue(enemyData, "allPower");
    var preEnterForemanIds = DataHandler<BattlePrepareDataHandler>.Instance.BattleBeginUploadIds(BattleModeType.Trial, teamCount);
    var playerPower = 0L;
    foreach(var foremanId in preEnterForemanIds) {
      var foremanData = DataHandler<ForemanDataHandler>.Instance.GetCacheData(foremanId);
      playerPower += foremanData.Power;
    }
    if(!CommonConfig.IsProduction()){
      Common.Log("自己的战斗力 " + playerPower);
      Common.Log("对方的战斗力 " + enemyPower);
      Common.Log("自己的战斗力 展示 " + ObjectConvert.toPowerString(playerPower));
      Common.Log("对方的战斗力 展示 " + ObjectConvert.toPowerString(enemyPower));
    }
    // The comparison is strictly greater, so equal power returns false.
    return playerPower > enemyPower;
  }
  // 方法 增加网络状态
  public void addWebStatus(TrialWebStatus webStatus) {
    // Flags combine by bitwise or, so several states can be pending at once; removal clears only
    // the given bits.
    _webStatus |= webStatus;
  }
  // 方法 删除网络状态
  public void removeWebStatus(TrialWebStatus webStatus) {
    _webStatus &= ~webStatus;
  }
  // 方法 判断某网络状态
  public bool checkWebStatus(TrialWebStatus webStatus) {
    return (_webStatus & webStatus) != 0;
  }
  
  public TrialConfig getLayerData(int layerId)
  {
    return DictionaryConvert.objectValue(LayerConfigs, layerId);
  }
  
  //获取关卡是否解锁
  public bool checkLayerIsUnlock(int layerId)
  {
    // Every layer up to and including the current LayerId counts as unlocked.
    return layerId <= TrialUserData.LayerId;
  }
  
  //获取关卡是否通关
  public bool checkLayerIdIsPass(int layerId)
  {
    // Layers above the current one are not passed and layers below it are; the current layer
    // depends on the saved Passed flag.
    if (layerId > TrialUserData.LayerId)
    {
      return false;
    }
    if (TrialUserData.LayerId == layerId)
    {
      return TrialUserData.Passed;
    }
    return true;
  }
  
  public Dictionary<string, object> getBattleTrialInfo(int layerId) {
    _getBattleStageInfo.Clear();
    _getBattleStageInfoEnemy.Clear();
    DataHandler<BattleDataHandler>.Instance.battleInput.InitData();
    var configData = getLayerData(layerId);
    // Works on the result of DictionaryConvert.deepCopy, not on the dictionary held by
    // TrialStageDataHandler, before handing it to getEnemyForemanList.
    var stageConfigData = DictionaryConvert.deepCopy(ConfigHandler<TrialStageDataHandler>.Instance.getLayerConfig(configData.StageId));
    _getBattleStageInfo["userName"] = string.Empty;
    _getBattleStageInfoEnemy["user"] = new Dictionary<string, object> { { "userName", string.Empty } };
    long out_all_power = 0;
    bool out_hadBoss = false;
    // The total enemy power and whether a boss is present come back through the two ref arguments.
    var battleTeam = DataHandler<BattleDataHandler>.Instance.battleInput.getEnemyForemanList(stageConfigData, ref out_all_power, ref out_hadBoss);
    _getBattleStageInfoEnemy["foreman"] = battleTeam;
    _getBattleStageInfoEnemy["allPower"] = out_all_power;
    // The result holds userName, enemyData (with user, foreman list and allPower) and hadBoss.
    _getBattleStageInfo["enemyData"] = _getBattleStageInfoEnemy;
    _getBattleStageInfo["hadBoss"] = out_hadBoss;
    return _getBattleStageInfo;
  }

  public int getBattleTrialInfoFirstForemanId(int layerId) {
    var configData = getLayerData(layerId);
    var stageConfigData = ConfigHandler<TrialStageDataHandler>.Instance.getLayerConfig(configData.StageId);
    // Each missing step, and a first foreman id of 0, falls back to
    // ForemanDataHandler.BaseForemanId.
    if(stageConfigData == null) {
      return ForemanDataHandler.BaseForemanId;
    }
    var battleTeam = DictionaryConvert.dictionaryValue(stageConfigData, "battleTeam");
    if(battleTeam == null) {
      return ForemanDataHandler.BaseForemanId;
    }
    var foremans = DictionaryConvert.listValue(battleTeam, "foreman");
    if(foremans == null || foremans.Count == 0) {
      return ForemanDataHandler.BaseForemanId;
    }
    var foreman = ObjectConvert.toDictionary(foremans[0]);
    var foremanId = DictionaryConvert.intValue(foreman, "foremanId");
    if(foremanId == 0) {
      return ForemanDataHandler.BaseForemanId;
    }
    return foremanId;
  }

  public void TrialBattleBegin()
  {
    var layerId = TrialUserData.LayerId;
    var configData = getLayerData(layerId);
    var stageConfigData = DictionaryConvert.deepCopy(ConfigHandler<TrialStageDataHandler>.Instance.getLayerConfig(configData.StageId));
    _pveUserData.Clear();
    _pveUserData["userName"] = string.Empty;
    // The stage copy gets a user entry with an empty name, using _pveUserData, which is cleared
    // and reused for this.
    stageConfigData["user"] = _pveUserData;
    // The battle runs with BattleModeType.PVE, and the layer id is written into battleInput only
    // after UpdateBattleBeginHandler has been called.
    DataHandler<BattleDataHandler>.Instance.battleModeType = BattleModeType.PVE;
    DataHandler<BattleDataHandler>.Instance.UpdateBattleBeginHandler(stageConfigData);
    DataHandler<BattleDataHandler>.Instance.battleInput.layerId = layerId;
    NotificationCenter.Default.Post(TrialNotification.BattleBegin);
  }

  //战斗结束
  public void TrialEnd(bool victory) {
    // A second call while an end request is pending returns without sending, so only one result
    // goes out until the reply arrives.
    if (checkWebStatus(TrialWebStatus.End)) {
      return;
    }
    addWebStatus(TrialWebStatus.End);
    var fightResult = victory ? 1 : 0;
    WebTrialEnd(fightResult);
  }
  private void WebTrialEnd(int fightResult)
  {
    var request = GameHTTP.WebSocketRequest.CreateRequest(WebSocketModuleTrial, WebSocketActionEnd,WebTrialEndHandler);
    request.SetParams("fightResult",fightResult);
    request.RequestStart();
  }
  private void WebTrialEndHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response) {
    // The flag is cleared on every reply, success or error, so a failed end can be sent again.
    removeWebStatus(TrialWebStatus.End);
    if(response.ErrorCode == ServerErrorCode.NO_ERROR) {
      var data = ObjectConvert.toDictionary(response.Data);
      var changeData = DictionaryConvert.dictionaryValue(data,"changeObject");
      ConfigHandler<ModuleManager>.Instance.SetObjects (changeData);
    }
    NotificationCenter.Default.Post(TrialNotification.BattleEnd, request, response);
    // BattleEnd carries the request and response; BattleEndReload follows with no arguments.
    NotificationCenter.Default.Post(TrialNotification.BattleEndReload);
  }
}
