/*
 * Integer ids for each daily quest kind, matched against DailyQuestsData.Id. Id 1 marks the
 * complete-all quest, which DailyQuestsDataHandler looks up and excludes from the other-quests
 * list.
 */
using UnityEngine;

public class DailyQuestsIds
{
	// 全部任务完成
	public const int DailyQuestsIdCompleteAll = 1;
	// 挂机关卡类 
	public const int DailyQuestsIdPveIdle = 2;
	// 玩家对战类
	public const int DailyQuestsIdBattleWithCupRank = 3;
	// 使用雇佣兵 
	public const int DailyQuestsIdWinWithRaid = 4;
	// 完成交易订单
	public const int DailyQuestsIdCompleteTradeOrder = 5;
	// 完成活动关卡
	public const int DailyQuestsIdComplex = 6;
	// 牛仔升级
	public const int DailyQuestsIdUpgradeCowboy = 7;
	// 装备升级
	public const int DailyQuestsIdUpgradeEquipment = 8;
	// 赠送友情点
	public const int DailyQuestsIdSendFriendship = 9;
	// 收取点金石
	public const int DailyQuestsIdCollectMidas = 10;
	// 牛仔招募
	public const int DailyQuestsIdSummonCowboy = 11;
	// 普通牛仔招募
	public const int DailyQuestsIdNormalSummonCowboy = 12;
	// 指定牛仔招募
	public const int DailyQuestsIdSpecificSummonCowboy = 13;
}
