/*
 * Builds the info popup for the player's current trial layer. The layer's battle info supplies the
 * enemy foremen and their total power, and the layer config supplies the reward list. Both lists
 * are virtual lists whose renderers index the stored _foremanList and _rewardList. The OK button
 * opens team selection for that layer and then closes this window. The UI package added in the
 * constructor is removed in Dispose before base disposal.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trial level info window.
/// </summary>
public class TrialLevelInfoWindow : PopupWindow<TrialUI.TrialLevelInfoNode>
{
	BaseUISource _uiSource;
	
	List<ObjectKeyCount> _rewardList;
	
	List<Dictionary<string, object>> _foremanList;

	/// <summary>
	/// Initializes a new instance of the <see cref="TrialLevelInfoWindow"/> class.
	/// </summary>
	public TrialLevelInfoWindow()
	{	
		_uiSource = new BaseUISource(true, new string[] {"TrialUI"});
		AddUISource(_uiSource);
		
		PackageName = "TrialUI";
		ResourceName = "TrialLevelInfoNode";
	}

	public override void Dispose()
	{
		_uiSource.RemovePackage();
		base.Dispose();
	}

	/// <summary>
	/// Raises the init event.
	/// </summary>
	protected override void OnInit()
	{
		base.OnInit();

		CommonUI.CowboyCombatNode enemyPowerLabel = _mainNode.enemyPowerLabel as CommonUI.CowboyCombatNode;

		_mainNode.okBtn.onClick.Add(OkBtnEvent);

		_mainNode.enemysList.itemRenderer = EnemyListItemRenderer;

		_mainNode.rewardsList.itemRenderer = RewardListItemRenderer;

		_mainNode.okBtn.title = Common.LocalizedStringForKey("TrialBtnInfo");

		TrialData trialData = TrialDataHandler.Instance.TrialUserData;

		Dictionary<string, object> trialInfo = TrialDataHandler.Instance.getBattleTrialInfo(trialData.LayerId);

		// The nested lookup is trialInfo["enemyData"]["foreman"], a list of per-foreman
		// dictionaries handed unchanged to each avatar node.
		Dictionary<string, object> enemyData = DictionaryConvert.objectValue<string, object>(trialInfo, "enemyData").toDictionary();

		_foremanList = DictionaryConvert.objectValue<string, object>(enemyData, "foreman").toList<Dictionary<string, object>>();

		// Item counts are set only after the backing lists are stored, because setting numItems
		// makes the list call the renderers that index them.
		_mainNode.enemysList.numItems = _foremanList.Count;

		TrialConfig trialConfig = TrialDataHandler.Instance.getLayerData(trialData.LayerId);

		_rewardList = RewardDataHandler.Instance.GetRewardList(trialConfig.RewardId);

		_mainNode.rewardsList.numItems = _rewardList.Count;

		_mainNode.levelTitle.text = string.Format(Common.LocalizedStringForKey("level {0}"), trialData.LayerId);

		// The 0L argument is the converter's fallback value, but the "allPower" key itself must
		// exist, because the dictionary indexer throws KeyNotFoundException otherwise.
		long allPower = ObjectConvert.toLong(enemyData["allPower"], 0L);

		enemyPowerLabel.valueLabel.text = ObjectConvert.toPowerString(allPower);

		// The same total is also stored on the shared trial handler, not only shown on the label.
		TrialDataHandler.Instance.enemyPower = allPower;
	}

	void EnemyListItemRenderer(int index, FairyGUI.GObject obj)
	{
		CommonUI.ForemanAvatarNode avatarNode = obj as CommonUI.ForemanAvatarNode;

		avatarNode.reload(_foremanList[index]);
	}

	void RewardListItemRenderer(int index, FairyGUI.GObject obj)
	{
		CommonUI.CommonBattleRewardNode rewardNode = obj as CommonUI.CommonBattleRewardNode;

		rewardNode.Reload(_rewardList[index]);
	}

	void OkBtnEvent()
	{
		TrialData trialData = TrialDataHandler.Instance.TrialUserData;
		// The layer id is read again at click time instead of being cached from OnInit, and the
		// remaining constructor arguments are passed as zeros.
		EducationUI.BattleTeamChooseWindow window = new EducationUI.BattleTeamChooseWindow(BattleModeType.Trial, trialData.LayerId, 0, 0);

		SingletonData<PopupManager>.Instance.ShowWindow(window);

		CloseBtnEvent();
	}
}
