/*
 * Tracks tutorial guide progress in two stores: a JSON dictionary kept in user defaults and keyed
 * by guide id, and the server-side records in _userData. The protobuf config must be loaded before
 * user data. On load, every non-discarded guide gets a local record, rule-based completions and
 * server values are merged in, and the guides that are still incomplete become GuideData entries
 * sorted by Order. While a guide runs, CurrentGuideData and IsGuiding mark it, and
 * CheckGuideTrigger or StopGuideData counts the run. CheckUploadGuideData then sends completed
 * records to the server in one batch.
 */
using System.Collections.Generic;
using Google.Protobuf.Collections;
using UnityEngine;


/// <summary>
/// Notification names posted and observed around guide steps. Each value matches its constant's
/// name except GuideDeleteTradeIds and GuideCompleteTradeResult, so anyone subscribing by string
/// must use the values.
/// </summary>
public class GuideNotification
{
	public const string GuideUnlockSystemNotification = "GuideUnlockSystemNotification";

	public const string PopupWindowOnShowNotification = "PopupWindowOnShowNotification";

	public const string PopupWindowOnHideNotification = "PopupWindowOnHideNotification";

	public const string PopupWindowWillHideNotification = "PopupWindowWillHideNotification";

	public const string TouchGuideLayerMaskNotification = "TouchGuideLayerMaskNotification";

	public const string BackHomeGuideCheckNotification = "BackHomeGuideCheckNotification";

	public const string EducationTabChangeNotification = "EducationTabChangeNotification";

	public const string EducationTabUnlcokAnimationEndNotification = "EducationTabUnlcokAnimationEndNotification";

	public const string EducationBattleTabChangeNotification = "EducationBattleTabChangeNotification";

	public const string GuideStepInTrainOrderOpenedNotification = "GuideStepInTrainOrderOpenedNotification";

	public const string GuideStepInTouchBlockButtonNotification = "GuideStepInTouchBlockButtonNotification";

	public const string GuideStepInMantoProduceOreNotification = "GuideStepInMantoProduceOreNotification";

	public const string GuideStepInMantoCollectOreNotification = "GuideStepInMantoCollectOreNotification";

	public const string GuideStepInTouchMantoUnlockButtonNotification = "GuideStepInTouchMantoUnlockButtonNotification";

	public const string GuideStepInMantoUnlockEndNotification = "GuideStepInMantoUnlockEndNotification";

	public const string GuideStepInTouchForemanAssignButtonNotification = "GuideStepInTouchForemanAssignButtonNotification";

	public const string GuideStepInTouchForemanSkillButtonNotification = "GuideStepInTouchForemanSkillButtonNotification";

	public const string GuideStepInNPCShowInNotification = "GuideStepInNPCShowInNotification";

	public const string GuideStepInBattleBeginButtonNotification = "GuideStepInBattleBeginButtonNotification";

	public const string GuideStepInBattleBarButtonNotification = "GuideStepInBattleBarButtonNotification";

	public const string GuideInHideGesturesNotification = "GuideInHideGesturesNotification";

	public const string GuideStepInTouchOrderButtonNotification = "GuideStepInTouchOrderButtonNotification";

	public const string GuideStepInTouchNpcButtonNotification = "GuideStepInTouchNpcButtonNotification";

	public const string GuideStepInTouchFuseButtonNotification = "GuideStepInTouchFuseButtonNotification";

	public const string GuideStepInTouchCollectComplexButtonNotification = "GuideStepInTouchCollectComplexButtonNotification";

	public const string GuideStepInTouchOrderBoardButtonNotification = "GuideStepInTouchOrderBoardButtonNotification";

	public const string GuideStepChampionMainNotification = "GuideStepChampionMainNotification";

	public const string GuideStepChampionRivalNotification = "GuideStepChampionRivalNotification";

	public const string GuideStepChampionRivalBattleNotification = "GuideStepChampionRivalBattleNotification";

	public const string GuideStepLeagueGetListNotification = "GuideStepLeagueGetListNotification";

	public const string GuideStepLeagueBattleInNotification = "GuideStepLeagueBattleInNotification";

	public const string GuideStepInMantoUnlockAniEndNotification = "GuideStepInMantoUnlockAniEndNotification";

	public const string GuideStepInTouchSpeedupButtonNotification = "GuideStepInTouchSpeedupButtonNotification";

	public const string GuideStepInTouchOpenChestButtonNotification = "GuideStepInTouchOpenChestButtonNotification";

	public const string GuideTriggerForemanCooldownNotification = "GuideTriggerForemanCooldownNotification";

	public const string GuideTriggerForemanCooldownEndNotification = "GuideTriggerForemanCooldownEndNotification";

	public const string GuideStepInFuseUnlockAniEndNotification = "GuideStepInFuseUnlockAniEndNotification";

	public const string GuideStepInExchangeUnlockAniEndNotification = "GuideStepInExchangeUnlockAniEndNotification";

	public const string GuideStepInTouchExchangeTabNotification = "GuideStepInTouchExchangeTabNotification";

	public const string GuideStepInTouchExchangeTradeCompleteNotification = "GuideStepInTouchExchangeTradeCompleteNotification";

	public const string GuideStepInTouchConsumptionFoodNotification = "GuideStepInTouchConsumptionFoodNotification";

	public const string GuideStepInTouchConsumptionCowboyTabNotification = "GuideStepInTouchConsumptionCowboyTabNotification";

	public const string GuideStepInTouchConsumptionAddFoodNotification = "GuideStepInTouchConsumptionAddFoodNotification";

	public const string GuideStepInAlliancePageNotification = "GuideStepInAlliancePageNotification";

	public const string GuideStepInAllianceUnlockAniEndNotification = "GuideStepInAllianceUnlockAniEndNotification";

	public const string GuidStepInTouchShopTabNotification = "GuidStepInTouchShopTabNotification";

	public const string GuideStepInDecorationUnlockAniEndNotification = "GuideStepInDecorationUnlockAniEndNotification";

	public const string GuideStepInTouchDecorationBuyButtonNotification = "GuideStepInTouchDecorationBuyButtonNotification";

	public const string GuideStepInTouchBagToDecorationNotification = "GuideStepInTouchBagToDecorationNotification";

	public const string GuideStepInTouchDecorationTabNotification = "GuideStepInTouchDecorationTabNotification";

	public const string GuideStepInDecorationPlaceButtonNotification = "GuideStepInDecorationPlaceButtonNotification";

	public const string GuideStepInTouchSetToMantoNotification = "GuideStepInTouchSetToMantoNotification";

	public const string GuideTouchPveStageStepNotification = "GuideTouchPveStageStepNotification";

	public const string GuidePveMapNotification = "GuidePveMapNotification";

	public const string GuidePveEnterMapNotification = "GuidePveEnterMapNotification";

	public const string GuideTouchPveGetBtnStepNotification = "GuideTouchPveGetBtnStepNotification";

	public const string GuideTouchDailyRewardsBtnStepNotification = "GuideTouchDailyRewardsBtnStepNotification";

	public const string GuideDailyBonusExceptionNotification = "GuideDailyBonusExceptionNotification";

	public const string GuideBattleEndDevelopCowboyNotification = "GuideBattleEndDevelopCowboyNotification";

	public const string GuideBattleBeginNotification = "GuideBattleBeginNotification";

	public const string GuideStepInTouchConsumptionCowboyUpdateNotification = "GuideStepInTouchConsumptionCowboyUpdateNotification";

	public const string GuideDeleteTradeIds = "DeleteTradeIdsNotification";

	public const string GuideCompleteTradeResult = "GuideCompleteTradeResultNotification";

	public const string GuideStepInTouchMantoTabNotification = "GuideStepInTouchMantoTabNotification";

	public const string GuideStepTouchPveLastStageCowboyNotification = "GuideStepTouchPveLastStageCowboyNotification";

	public const string GuideCowboyUpgradeStarNotification = "GuideCowboyUpgradeStarNotification";

	public const string GuideCowboyShowQuickUpgradeNotification = "GuideCowboyShowQuickUpgradeNotification";

	public const string GuideChangeToWestShopNotification = "GuideChangeToWestShopNotification";

	public const string GuideForgeEquipmentNotification = "GuideForgeEquipmentNotification";

	public const string GuideForgeEquipmentOverNotification = "GuideForgeEquipmentOverNotification";

	public const string GuideBattlePrepareEquipChangeTabNotification = "GuideBattlePrepareEquipChangeTabNotification";

	public const string GuideShowBattleChooseWindowNotification = "GuideShowBattleChooseWindowNotification";

	public const string GuideCowboyUpgradeTierWindowNotification = "GuideCowboyUpgradeTierWindowNotification";

	public const string GuideStepInTouchBarTabNotification = "GuideStepInTouchBarTabNotification";

	public const string GuideStepInUpgradeTierNotification = "GuideStepInUpgradeTierNotification";

	public const string GuideClickTeamNodeNotification = "GuideClickTeamNodeNotification";

	public const string GuideEquipmentCanUpgradeStarNotification = "GuideEquipmentCanUpgradeStarNotification";

	public const string GuideUnlockExchangeAniBeginNotification = "GuideUnlockExchangeAniBeginNotification";

	public const string GuideStepBattleEndNotification = "GuideStepBattleEndNotification";

	public const string GuideCheckTriggerUseSkillNotification = "GuideCheckTriggerUseSkillNotification";

	public const string GuideStepInRemindToSetForemanNotification = "GuideStepInRemindToSetForemanNotification";

	public const string GuideStepInRemindToUpgradeForemanNotification = "GuideStepInRemindToUpgradeForemanNotification";

	public const string GuideStepUnlockTradeTabNotification = "GuideStepUnlockTradeTabNotification";

	public const string GuideStepUnlockTabEndNotification = "GuideStepUnlockTabEndNotification";

	public const string GuideStepClickTabNotification = "GuideStepClickTabNotification";

	public const string GuideTouchMantoUpgradeBtnNotification = "GuideTouchMantoUpgradeBtnNotification";

	public const string GuideUseSpeedUpPropsNotification = "GuideUseSpeedUpPropsNotification";

	public const string RemindToSetForemanTriggerNotification = "RemindToSetForemanTriggerNotification";

	public const string GuideStepContinuousCompletionTradeNotification = "GuideStepContinuousCompletionTradeNotification";

	public const string GuideStepLackOreOpenMantoNotification = "GuideStepLackOreOpenMantoNotification";

	public const string GuideStepInEntryComboxBoxShowNotification = "GuideStepInEntryComboxBoxShowNotification";

	public const string GuideStepPieceRewardShowNotification = "GuideStepPieceRewardShowNotification";

	public const string GuideStepSecondPieceRewardShowNotification = "GuideStepSecondPieceRewardShowNotification";

	public const string GuideStepUseSpeedUpPropsByFastTrackNotification = "GuideStepUseSpeedUpPropsByFastTrackNotification";

	public const string GuideStepTouchMultigroupOrderNotification = "GuideStepTouchMultigroupOrderNotification";

	public const string GuideStepCheckForemanWindowHireNotification = "GuideStepCheckForemanWindowHireNotification";

	public const string GuideStepInTouchCowboyBtnNotification = "GuideStepInTouchCowboyBtnNotification";

	public const string GuideStepInTouchDailyRewardsButtonNotification = "GuideStepInTouchDailyRewardsButtonNotification";
}

internal sealed class GuideDataHandler : DataHandler<GuideDataHandler>
{
	/// <summary>
	/// Module name of the upload request; WebUploadGuide passes the same text as a literal.
	/// </summary>
	public const string WebSocketModuleGuide = "Guide";

	/// <summary>
	/// User-defaults key that holds the local progress JSON; SaveLocalData writes it and DropDB
	/// overwrites it.
	/// </summary>
	public const string LocalDataTableName = "localGuide";

	/// <summary>
	/// Assigned to _tableName in OnInit; the server records read from _userData are keyed by guide
	/// id as text.
	/// </summary>
	public const string ServerDataTableName = "guide";

	/// <summary>
	/// Local progress keyed by guide id as text. Each value is a record with id, triggerCount,
	/// completeCount, isUpload, stepId and complete. It is not null once OnLoadUserData has run.
	/// </summary>
	private Dictionary<string, object> _localGuideUserData;

	public Dictionary<string, object> IconDictionary = new Dictionary<string, object>() 
	{
		{
			"<MEDALICON>",
			"<img width='100' height ='100' src='ui://CommonUI/BadgeIcon'/>"
		},
		{
			"<GOLDICON>",
			"<img width='100' height ='100' src='ui://CommonUI/GoldIcon'/>"
		},
		{
			"<FOOD>",
			"<img width='100' height ='100' src='ui://CommonUI/FoodIcon'/>"
		},
		{
			"<STAR>",
			"<img width='100' height ='100' src='ui://CommonUI/StarIcon'/>"
		},
		{
			"<PROP>",
			"<img width='100' height ='100' src='ui://CommonUI/SpeedUpPropsIcon2'/>"
		}
	};

	/// <summary>
	/// Holds the guides that were incomplete when the list was built, in ascending config Order. A
	/// guide that completes later stays in the list with Complete set to true until the list is
	/// rebuilt.
	/// </summary>
	public ExtendList<GuideData> GuideDataList {
		get;
		private set;
	}

	/// <summary>
	/// True while a guide is running; it is cleared by StopGuideData and CleanCacheData, and
	/// UpdateGuideStepStatus acts only while it is set.
	/// </summary>
	public bool IsGuiding;

	/// <summary>
	/// The guide being shown. SaveGuideToDataBase and StopGuideData read it, and CheckGuideTrigger
	/// reads it once a trigger passes, so it must be set by then.
	/// </summary>
	public GuideData CurrentGuideData;

	/// <summary>
	/// Set by WebUploadGuide and cleared by both reply branches; while it is set,
	/// CheckUploadGuideData sends nothing.
	/// </summary>
	private bool _isUploading;

	/// <summary>
	/// Parsed in OnLoadConfig; GetGuideConfig, CheckReloadLocalAndServerData and InitConfig all
	/// read it.
	/// </summary>
	private GuideConfigRoot _guideConfigRoot;

	/// <summary>
	/// The config is protobuf bytes, so isProtobuf is set here and OnLoadConfig parses the file
	/// with GuideConfigRoot.Parser.
	/// </summary>
	protected override void OnInit()
	{
		_configRelativeURL = "guide.bytes";
		_tableName = ServerDataTableName;
		GuideDataList = new ExtendList<GuideData>();
		CurrentGuideData = null;
		isProtobuf = true;
	}

	/// <summary>
	/// Replaces local progress with an empty JSON object. On the next OnLoadUserData, every guide
	/// then starts from default records, which are then merged with server values.
	/// </summary>
	public override void DropDB()
	{
		Dictionary<string, object> value = new Dictionary<string, object>();
		string json = JsonParse.SerializeObject(value);
		Common.SetStringToUserDefaults(json, LocalDataTableName);
	}

	/// <summary>
	/// Resets in-memory state only: the running guide, the upload guard and the list. Local
	/// progress in user defaults is kept, unlike DropDB.
	/// </summary>
	public override void CleanCacheData()
	{
		CurrentGuideData = null;
		IsGuiding = false;
		_isUploading = false;
		foreach (GuideData item in GuideDataList.ToArray) {
			item.GuideConfig.Stop();
		}
		GuideDataList.Clear();
	}

	protected override void OnLoadConfig(TextAsset textAsset)
	{
		base.OnLoadConfig(textAsset);
		_guideConfigRoot = GuideConfigRoot.Parser.ParseFrom(textAsset.bytes);
	}

	protected override void OnLoadUserData()
	{
		string value = Common.StringFromUserDefaults(LocalDataTableName);
		_localGuideUserData = JsonParse.DeserializeObject<Dictionary<string, object>>(value);
		// A missing or unreadable value leaves an empty dictionary, so the reconcile step below
		// can add default records.
		if (_localGuideUserData == null) {
			_localGuideUserData = new Dictionary<string, object>();
		}
		// Reconcile must run first, because InitConfig reads each guide's local record through
		// GetGuideData.
		CheckReloadLocalAndServerData();
		InitGuideDataList();
	}

	/// <summary>
	/// Looks up the parsed config by guide id, so it needs OnLoadConfig to have run.
	/// </summary>
	public GuideConfig GetGuideConfig(int guideId)
	{
		return _guideConfigRoot.Config.objectValue(guideId);
	}

	/// <summary>
	/// Serializes the whole local dictionary at once; callers make their edits in memory first and
	/// save afterwards.
	/// </summary>
	private void SaveLocalData()
	{
		string value = JsonParse.SerializeObject(_localGuideUserData);
		Common.SetStringToUserDefaults(value, LocalDataTableName);
	}

	/// <summary>
	/// Ensures a local record for each non-discarded guide, applies rule-based completion, then
	/// copies server values over. Saves only when something was touched.
	/// </summary>
	private void CheckReloadLocalAndServerData()
	{
		bool changed = false;
		MapField<int, GuideConfig> config = _guideConfigRoot.Config;
		foreach (KeyValuePair<int, GuideConfig> item in config) {
			GuideConfig value = item.Value;
			if (!value.Discard) {
				int id = value.Id;
				Dictionary<string, object> localRecord = DictionaryConvert.dictionaryValue(_localGuideUserData, id.ToString());
				bool isNew = false;
				if (localRecord == null) {
					// A guide seen for the first time starts with zero counts, step 0, not
					// complete and not uploaded.
					localRecord = new Dictionary<string, object> {
						{
							"id",
							id
						},
						{
							"triggerCount",
							0
						},
						{
							"completeCount",
							0
						},
						{
							"isUpload",
							false
						},
						{
							"stepId",
							0
						},
						{
							"complete",
							false
						}
					};
					isNew = true;
				}
				// Only records that are not yet complete are checked, and any one of the three
				// rules marks them complete.
				if (!DictionaryConvert.boolValue(localRecord, "complete", false)) {
					if (CheckRelevanceCanComplete(value)) {
						localRecord["complete"] = true;
						changed = true;
					}
					if (CheckNotSaveCanComplete(value)) {
						localRecord["complete"] = true;
						changed = true;
					}
					if (CheckOldUserUnlockTabGuide(id)) {
						localRecord["complete"] = true;
						changed = true;
					}
				}
				if (isNew) {
					_localGuideUserData.Add(id.ToString(), localRecord);
					changed = true;
				}
			}
		}
		// This loop runs after the completion rules, so a server record's values, including
		// complete, replace any mark set above. Server entries whose id has no local record are
		// skipped.
		foreach (KeyValuePair<string, object> userDatum in _userData) {
			Dictionary<string, object> serverRecord = userDatum.Value.toDictionary();
			int guideId = DictionaryConvert.intValue(serverRecord, "id");
			Dictionary<string, object> localRecord = DictionaryConvert.dictionaryValue(_localGuideUserData, guideId.ToString());
			if (localRecord != null) {
				// Any matching server entry sets changed, so the local data is saved whenever the
				// server knows at least one guide.
				localRecord["triggerCount"] = DictionaryConvert.intValue(serverRecord, "triggerCount");
				localRecord["completeCount"] = DictionaryConvert.intValue(serverRecord, "completeCount");
				localRecord["isUpload"] = DictionaryConvert.boolValue(serverRecord, "isUpload");
				localRecord["complete"] = DictionaryConvert.boolValue(serverRecord, "complete");
				localRecord["stepId"] = DictionaryConvert.intValue(serverRecord, "stepId");
				changed = true;
			}
		}
		if (changed) {
			SaveLocalData();
		}
	}

	/// <summary>
	/// Stops and drops any earlier entries before rebuilding, then uploads, so records completed
	/// during reconcile are sent right after load.
	/// </summary>
	private void InitGuideDataList()
	{
		if (GuideDataList.Count > 0) {
			foreach (GuideData item in GuideDataList.ToArray) {
				item.GuideConfig.Stop();
			}
			GuideDataList.Clear();
		}
		InitConfig();
		CheckUploadGuideData();
	}

	/// <summary>
	/// Builds a GuideData entry for each non-discarded config from its local record. Only
	/// incomplete entries are kept, and conditions are created for them after sorting.
	/// </summary>
	private void InitConfig()
	{
		MapField<int, GuideConfig> config = _guideConfigRoot.Config;
		foreach (KeyValuePair<int, GuideConfig> item in config) {
			GuideConfig value = item.Value;
			if (!value.Discard) {
				int id = value.Id;
				Dictionary<string, object> guideData = GetGuideData(id);
				GuideData instanceData = new GuideData();
				instanceData.ReloadData(guideData);
				instanceData.UpdateGuideConfig(value);
				// Init runs for every non-discarded config, including complete ones that are left
				// out of the list.
				value.Init();
				if (!instanceData.Complete) {
					GuideDataList.Add(instanceData);
				}
			}
		}
		// Ascending Order: a guide with Order 2 comes before one with Order 5.
		GuideDataList.Sort(delegate(GuideData x, GuideData y) {
		
			return x.GuideConfig.Order.CompareTo(y.GuideConfig.Order);
		});
		// Conditions are created in sorted order, and only for listed (incomplete) guides.
		foreach (GuideData item in GuideDataList.ToArray) {
			item.GuideConfig.CreateCondition();
		}
	}

	/// <summary>
	/// Decides from server records and manto state whether a guide counts as already complete.
	/// Listed relevance ids complete it as soon as any of them is complete on the server.
	/// </summary>
	private bool CheckRelevanceCanComplete(GuideConfig config)
	{
		if (config.RelevanceIds != null) {
			foreach (int relevanceId in config.RelevanceIds) {
				Dictionary<string, object> serverRecord = DictionaryConvert.dictionaryValue(_userData, relevanceId.ToString());
				if (serverRecord != null && DictionaryConvert.boolValue(serverRecord, "complete", false)) {
					return true;
				}
			}
		}
		// Guide 50 counts as complete when the manto named by its trigger's SaveMantoId is
		// Activate or Unlocked. Guides 51 and 55 follow the server completion of guides 1 and 2.
		if (config.Id == 50) {
			int saveMantoId = config.Trigger.SaveMantoId;
			MantoData cacheData = DataHandler<MantoDataHandler>.Instance.GetCacheData(saveMantoId);
			if (cacheData != null && (cacheData.Status == MantoStatus.Activate || cacheData.Status == MantoStatus.Unlocked)) {
				return true;
			}
		}
		if (config.Id == 51) {
			Dictionary<string, object> serverRecord = DictionaryConvert.dictionaryValue(_userData, 1.ToString());
			if (serverRecord != null && DictionaryConvert.boolValue(serverRecord, "complete", false)) {
				return true;
			}
		}
		if (config.Id == 55) {
			Dictionary<string, object> serverRecord = DictionaryConvert.dictionaryValue(_userData, 2.ToString());
			if (serverRecord != null && DictionaryConvert.boolValue(serverRecord, "complete", false)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Applies only to NotSave guides, and among them only to guide 11.
	/// </summary>
	private bool CheckNotSaveCanComplete(GuideConfig config)
	{
		if (config == null) {
			return false;
		}
		if (config.NotSave) {
			int id = config.Id;
			if (id == 11) {
				int mantoId = config.Trigger.MantoId;
				List<MantoData> activatedMantoDatas = DataHandler<MantoDataHandler>.Instance.ActivatedMantoDatas;
				// Any activated manto with an id up to the trigger's MantoId and no foreman blocks
				// completion. For example, with MantoId 3, activated mantos 1 to 3, and no foreman
				// on manto 2, the result is false.
				foreach (MantoData item in activatedMantoDatas) {
					ForemanData foremanByMantoId = DataHandler<ForemanDataHandler>.Instance.GetForemanByMantoId(item.id);
					if (item.id <= mantoId && ObjectConvert.isNull(foremanByMantoId)) {
						return false;
					}
				}
				// With no such gap, the guide completes when the trigger manto itself has status
				// Activate.
				MantoData cacheData = DataHandler<MantoDataHandler>.Instance.GetCacheData(mantoId);
				if (cacheData.Status == MantoStatus.Activate) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Guides 30, 31, 23 and 28 count as complete once the "league" system is unlocked.
	/// </summary>
	private bool CheckOldUserUnlockTabGuide(int guideId)
	{
		if (guideId == 30 || guideId == 31 || guideId == 23 || guideId == 28) {
			return DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("league");
		}
		return false;
	}

	/// <summary>
	/// Called when a guide stops. It lets NotSave guide 11 complete once its manto and foreman
	/// condition holds, through SaveCompleteGuideDataWithGuideId.
	/// </summary>
	public void CheckNotSaveCanSave(GuideConfig config)
	{
		if (config == null) {
			return;
		}
		if (config.NotSave) {
			int id = config.Id;
			bool guideComplete = GetGuideComplete(id);
			if (!guideComplete && id == 11 && CheckNotSaveCanComplete(config)) {
				SaveCompleteGuideDataWithGuideId(id);
			}
		}
	}

	/// <summary>
	/// Force-completes every listed guide by adding the full complete and trigger limits, writes
	/// the counts to the local and server records, and stops each config. Entries stay in the list,
	/// and nothing is uploaded until CheckUploadGuideData runs.
	/// </summary>
	public void TestCompleteAllGuide()
	{
		GuideData[] toArray = GuideDataList.ToArray;
		foreach (GuideData guideData in toArray) {
			Dictionary<string, object> dictionary = DictionaryConvert.dictionaryValue(_localGuideUserData, guideData.GuideConfig.Id.ToString());
			guideData.CompleteCount += guideData.GuideConfig.CompleteLimit;
			guideData.TriggerCount += guideData.GuideConfig.Trigger.Limit;
			guideData.Complete = (guideData.CompleteCount >= guideData.GuideConfig.CompleteLimit);
			dictionary["triggerCount"] = guideData.TriggerCount;
			dictionary["completeCount"] = guideData.CompleteCount;
			dictionary["complete"] = guideData.Complete;
			SetUserData(guideData.GuideConfig.Id.ToString(), dictionary, false);
			guideData.ReloadData(dictionary);
			guideData.GuideConfig.Stop();
		}
		SaveLocalData();
	}

	/// <summary>
	/// Checks only the listed guides, so it returns true when the list is empty, for example when
	/// every guide was complete at load.
	/// </summary>
	public bool CheckAllGuideComplete()
	{
		bool allComplete = true;
		GuideData[] toArray = GuideDataList.ToArray;
		foreach (GuideData guideData in toArray) {
			if (!guideData.Complete) {
				allComplete = false;
				break;
			}
		}
		return allComplete;
	}

	/// <summary>
	/// Collects every local record that is complete but not yet uploaded and sends them in one
	/// request. The records are marked isUpload before the reply arrives. _isUploading blocks
	/// overlapping batches; a failed reply clears that flag and the records' isUpload marks.
	/// </summary>
	public void CheckUploadGuideData()
	{
		// Entries are keyed by guide id as text. For example, with guide 7 complete and isUpload
		// false, the batch is {"7": record}.
		if (!_isUploading) {
			Dictionary<string, object> toUpload = new Dictionary<string, object>();
			foreach (KeyValuePair<string, object> localGuideUserDatum in _localGuideUserData) {
				Dictionary<string, object> record = localGuideUserDatum.Value.toDictionary();
				int guideId = DictionaryConvert.intValue(record, "id");
				bool complete = DictionaryConvert.boolValue(record, "complete", false);
				bool uploaded = DictionaryConvert.boolValue(record, "isUpload", false);
				if (!uploaded && complete) {
					record["isUpload"] = true;
					toUpload.Add(guideId.ToString(), record);
				}
			}
			if (toUpload.Count > 0) {
				string dataJson = JsonParse.SerializeObject(toUpload);
				WebUploadGuide(dataJson);
			}
		}
	}

	/// <summary>
	/// Returns null for an id with no local record, such as a discarded guide.
	/// </summary>
	public Dictionary<string, object> GetGuideData(int guideId)
	{
		return DictionaryConvert.dictionaryValue(_localGuideUserData, guideId.ToString());
	}

	/// <summary>
	/// Linear search over the list; it returns null for guides that were already complete when the
	/// list was built.
	/// </summary>
	public GuideData GetGuideInstanceData(int guideId)
	{
		GuideData[] toArray = GuideDataList.ToArray;
		foreach (GuideData guideData in toArray) {
			if (guideData.GuideConfig.Id == guideId) {
				return guideData;
			}
		}
		return null;
	}

	/// <summary>
	/// Reads the local record; an unknown id counts as not complete.
	/// </summary>
	public bool GetGuideComplete(int guideId)
	{
		Dictionary<string, object> guideData = GetGuideData(guideId);
		if (guideData == null) {
			return false;
		}
		return DictionaryConvert.boolValue(guideData, "complete", false);
	}

	public bool HadAreaIntensifyGuide()
	{
		return false;
	}

	/// <summary>
	/// Guides with TriggerToSaveData count their run at trigger time here rather than at stop.
	/// </summary>
	public void CheckGuideTrigger(GuideData guideData)
	{
		if (guideData.GuideConfig.CheckGuideTriggere()) {
			if (CurrentGuideData.GuideConfig.TriggerToSaveData) {
				SaveGuideToDataBase();
			}
		}
	}

	/// <summary>
	/// Ends the running guide: it counts the run when the config calls for it, refreshes the entry
	/// from its record, stops completed configs, clears the running state and uploads.
	/// </summary>
	public void StopGuideData()
	{
		if (CurrentGuideData != null) {
			GlobalController.Instance.RemoveGuideLayerNode();
			// Runs already counted at trigger time are skipped here. Otherwise a run counts at
			// every stop, or only at the last step when CheckLastStepToSaveData is set.
			if (!CurrentGuideData.GuideConfig.TriggerToSaveData) {
				if (!CurrentGuideData.GuideConfig.CheckLastStepToSaveData) {
					SaveGuideToDataBase();
				} else if (CurrentGuideData.GuideConfig.IsLastStep) {
					SaveGuideToDataBase();
				}
			}
			// Pulls Complete and the counts back from the local record so the entry matches what
			// was saved.
			Dictionary<string, object> guideData = GetGuideData(CurrentGuideData.GuideConfig.Id);
			CurrentGuideData.ReloadData(guideData);
			if (CurrentGuideData.Complete) {
				CurrentGuideData.GuideConfig.Stop();
			}
			// Must run before CurrentGuideData is cleared, since it receives that guide's config.
			CheckNotSaveCanSave(CurrentGuideData.GuideConfig);
			CurrentGuideData = null;
			IsGuiding = false;
			CheckUploadGuideData();
		}
	}

	/// <summary>
	/// Stops the guide, then returns input control to the user and plays the queued
	/// GuideUnlockSystem animation.
	/// </summary>
	public void EndGuideData()
	{
		StopGuideData();
		GlobalController.Instance.controlType = GlobalControlType.User;
		SingletonData<PopupManager>.Instance.AddAnimation(AnimationOption.GuideUnlockSystem);
		SingletonData<PopupManager>.Instance.TriggerAniOption();
	}

	/// <summary>
	/// Only guide 11, only while it is listed and not complete, and only when
	/// CheckNotSaveCanComplete agrees.
	/// </summary>
	public void SaveCompleteGuideDataWithGuideId(int guideId)
	{
		GuideData guideInstanceData = GetGuideInstanceData(guideId);
		if (guideInstanceData == null) {
			return;
		}
		bool guideComplete = GetGuideComplete(guideId);
		if (!guideComplete) {
			if (guideId == 11 && CheckNotSaveCanComplete(GetGuideConfig(guideId))) {
				ConstraintSaveGuideData(guideId);
			}
		}
	}

	/// <summary>
	/// Marks a guide complete regardless of its counts, records the step, saves it and logs a
	/// tutorial-complete event. Guides that are not listed are ignored.
	/// </summary>
	public void ConstraintSaveGuideData(int guideId, int stepId = 1)
	{
		GuideData guideInstanceData = GetGuideInstanceData(guideId);
		if (guideInstanceData == null) {
			return;
		}
		Dictionary<string, object> dictionary = GetGuideData(guideInstanceData.GuideConfig.Id);
		// Adding the full limit always reaches it. For example, with CompleteLimit 1 and a count
		// of 0, the count becomes 1 and Complete becomes true.
		guideInstanceData.CompleteCount += guideInstanceData.GuideConfig.CompleteLimit;
		guideInstanceData.TriggerCount += guideInstanceData.GuideConfig.Trigger.Limit;
		guideInstanceData.Complete = (guideInstanceData.CompleteCount >= guideInstanceData.GuideConfig.CompleteLimit);
		dictionary["stepId"] = stepId;
		dictionary["triggerCount"] = guideInstanceData.TriggerCount;
		dictionary["completeCount"] = guideInstanceData.CompleteCount;
		dictionary["complete"] = guideInstanceData.Complete;
		guideInstanceData.ReloadData(dictionary);
		SetUserData(guideInstanceData.GuideConfig.Id.ToString(), dictionary, true);
		CheckUploadGuideData();
		DataHandler<StatisticDataHandler>.Instance.LogTutorialCompleteEvent(guideInstanceData.GuideConfig.Id, stepId);
	}

	/// <summary>
	/// Records the step and clears isUpload. CheckUploadGuideData sends only complete records, so
	/// the new step goes to the server once the guide completes.
	/// </summary>
	public void StepCompleteGuideData(GuideData guideData, int stepId)
	{
		if (guideData != null) {
			Dictionary<string, object> record = GetGuideData(guideData.GuideConfig.Id);
			record["stepId"] = stepId;
			record["isUpload"] = false;
			SetUserData(guideData.GuideConfig.Id.ToString(), record, true);
			CheckUploadGuideData();
			DataHandler<StatisticDataHandler>.Instance.LogTutorialCompleteEvent(guideData.GuideConfig.Id, stepId);
		}
	}

	/// <summary>
	/// Counts one run of the current guide. NotSave guides are never counted here.
	/// </summary>
	private void SaveGuideToDataBase()
	{
		if (!CurrentGuideData.GuideConfig.NotSave) {
			Dictionary<string, object> dictionary = DictionaryConvert.dictionaryValue(_localGuideUserData, CurrentGuideData.GuideConfig.Id.ToString());
			CurrentGuideData.CompleteCount++;
			CurrentGuideData.TriggerCount++;
			// With CompleteLimit 2, the first counted run gives 1 (not complete) and the second
			// gives 2 (complete).
			CurrentGuideData.Complete = (CurrentGuideData.CompleteCount >= CurrentGuideData.GuideConfig.CompleteLimit);
			dictionary["triggerCount"] = CurrentGuideData.TriggerCount;
			dictionary["completeCount"] = CurrentGuideData.CompleteCount;
			dictionary["complete"] = CurrentGuideData.Complete;
			SetUserData(CurrentGuideData.GuideConfig.Id.ToString(), dictionary, true);
		}
	}

	/// <summary>
	/// Does nothing unless a guide is running.
	/// </summary>
	public void UpdateGuideStepStatus()
	{
		if (IsGuiding && CurrentGuideData != null) {
			CurrentGuideData.GuideConfig.UpdateStatus();
		}
	}

	/// <summary>
	/// Sets the upload guard before sending, and the request shows no activity indicator or error
	/// popup. The JSON goes in the "data" parameter.
	/// </summary>
	public void WebUploadGuide(string dataJson)
	{
		_isUploading = true;
		GameHTTP.WebSocketRequest webSocketRequest = GameHTTP.WebSocketRequest.CreateRequest("Guide", "update", WebHandlerUpdateGuide);
		webSocketRequest.IndicatorType = GameHTTP.ActivityIndicatorType.None;
		webSocketRequest.PopupType = GameHTTP.ErrorPopupType.None;
		webSocketRequest.SetParams("data", dataJson);
		webSocketRequest.RequestStart();
	}

	private void WebHandlerUpdateGuide(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
	{
		// On error the local isUpload flags set before sending are cleared so the records are resent.
		if (response.ErrorCode != 0) {
			// The batch is rebuilt from the request's own "data" parameter, so only the ids that
			// were sent are reset.
			string failedValue = DictionaryConvert.stringValue(request.Params, "data");
			Dictionary<string, object> failedDictionary = JsonParse.DeserializeObject<Dictionary<string, object>>(failedValue);
			if (failedDictionary != null) {
				foreach (KeyValuePair<string, object> failedItem in failedDictionary) {
					int failedId = DictionaryConvert.intValue(failedItem.Value.toDictionary(), "id");
					Dictionary<string, object> failedLocal = DictionaryConvert.dictionaryValue(_localGuideUserData, failedId.ToString());
					if (failedLocal != null) {
						failedLocal["isUpload"] = false;
					}
				}
				SaveLocalData();
			}
			// The guard is cleared even when the sent data cannot be parsed.
			_isUploading = false;
		} else {
			// On success, the sent JSON is parsed again to find which ids were accepted.
			string value = DictionaryConvert.stringValue(request.Params, "data");
			Dictionary<string, object> uploaded = JsonParse.DeserializeObject<Dictionary<string, object>>(value);
			foreach (KeyValuePair<string, object> item in uploaded) {
				Dictionary<string, object> record = item.Value.toDictionary();
				int guideId = DictionaryConvert.intValue(record, "id");
				Dictionary<string, object> localRecord = DictionaryConvert.dictionaryValue(_localGuideUserData, guideId.ToString());
				// Each accepted id is marked as uploaded locally.
				localRecord["isUpload"] = true;
				Dictionary<string, object> serverRecord = DictionaryConvert.dictionaryValue(_userData, guideId.ToString());
				// When the server store has no entry for the guide, the local record is stored
				// there; otherwise only its isUpload flag is set.
				if (serverRecord == null) {
					SetUserData(guideId.ToString(), localRecord, false);
				} else {
					serverRecord["isUpload"] = true;
					SetUserData(guideId.ToString(), serverRecord, false);
				}
			}
			SaveLocalData();
			SaveUserData();
			// Records completed while the request was pending are not sent here; they wait for the
			// next CheckUploadGuideData call.
			_isUploading = false;
		}
	}
}
