/*
 * Listens for the battle-end guide notification, stores the stage id carried in its payload, and
 * asks the base trigger to re-check. The guide can fire only when that stage equals the configured
 * StageId and the bag system is unlocked.
 */
using GameLib.NotificationCenter;
using UnityEngine;

// 检测关卡结束后，是否触发角色解锁
public class BattleEndDevelopCowboyTrigger : GuideTrigger {
	private const string BattleEndDevelopCowboyTriggerKey = "BattleEndDevelopCowboyTrigger";
	/// <summary>
	/// Holds the last stage id received. It stays 0 until the first notification arrives, so before
	/// then it can match only a configured StageId of 0.
	/// </summary>
	private int _stageId = 0;
	public BattleEndDevelopCowboyTrigger() {
		NotificationCenter.Default.Register("GuideBattleEndDevelopCowboyNotification", BattleEndDevelopCowboyTriggerKey, this.BattleEndEvent);
	}

	private void BattleEndEvent(NotificationMessage msg) {
		this._stageId = ObjectConvert.toInt(msg.UserInfo);
		this.CheckCanOperation();
	}

	protected override void ClearNotification() {
		NotificationCenter.Default.RemoveRegister("GuideBattleEndDevelopCowboyNotification", BattleEndDevelopCowboyTriggerKey, this.BattleEndEvent);
	}

	protected override void CheckTrigger() {
		//检测引导是否可以触发
		this.Triggered = false;

		//关卡ID不匹配，不触发
		var stageId = this.GuideConfig.Trigger.StageId;
		if (this._stageId != stageId) {
			return;
		}

		//背包按钮没解锁
		var bBagUnlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("bag");
		this.Triggered = bBagUnlocked;
	}
}
