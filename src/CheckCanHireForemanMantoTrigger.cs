/*
 * Re-checks a hire guide on tab changes and when the player returns home. It fires only when every
 * listed prerequisite guide is done, no popup is open, a free foreman and a free manto both exist,
 * and guide 13 is not yet complete. On success it stores the free manto's id in the config's
 * ExtraData under mantoId.
 */
using GameLib.NotificationCenter;
using UnityEngine;

// 检测是否可以雇佣角色
public class CheckCanHireForemanMantoTrigger : GuideTrigger {
	private const string CheckCanHireForemanMantoTriggerKey = "CheckCanHireForemanMantoTrigger";
	public CheckCanHireForemanMantoTrigger() {
		NotificationCenter.Default.Register("EducationTabChangeNotification", CheckCanHireForemanMantoTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.Register("BackHomeGuideCheckNotification", CheckCanHireForemanMantoTriggerKey, this.TabChangeEvent);
	}

	private void TabChangeEvent(NotificationMessage msg) {
		this.CheckCanOperation();
	}

	protected override void ClearNotification() {
		NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification", CheckCanHireForemanMantoTriggerKey, this.TabChangeEvent);
		NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification", CheckCanHireForemanMantoTriggerKey, this.TabChangeEvent);
	}

	protected override void CheckTrigger() {
		//检测引导是否可以触发
		this.Triggered = false;

		//指定引导未全部完成，不触发
		var guides = this.GuideConfig.Trigger.GuideIds;
		// A null or empty GuideIds list blocks the guide instead of counting as all complete.
		if (guides == null || guides.Count == 0) {
			return;
		}
		foreach (var guideId in guides) {
			var bGuidePart1Complete = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(guideId);
			if (!bGuidePart1Complete) {
				return;
			}
		}

		if (EducationUI.EducationNode.educationNode == null) {
			return;
		}

		//窗口层级不为空，不触发
		var topWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
		if (topWindow != null) {
			return;
		}
		//角色数量为0
		var foremans = DataHandler<ForemanDataHandler>.Instance.GetFreeForemans();
		if (foremans.Count == 0) {
			return;
		}
		var mantoData = DataHandler<MantoDataHandler>.Instance.getFreeManto();
		if (mantoData == null) {
			return;
		}
		var bGuideCollectMantoComplete = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(13);
		if (bGuideCollectMantoComplete) {
			return;
		}
		//塞入相关条件
		this.GuideConfig.ClearExtraData();
		this.GuideConfig.ExtraData.Add("mantoId", mantoData.id);
		this.Triggered = true;
	}

}
