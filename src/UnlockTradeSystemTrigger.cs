/*
 * Guide trigger rechecked on GuideStepUnlockTradeTabNotification. If the education node is present
 * and PopupManager shows no popup, it fires when tradeTab is unlocked and either the displayed ore
 * total reaches the configured count or a manto at or past the configured id is activated.
 */
using UnityEngine;
using GameLib.NotificationCenter;

public class UnlockTradeSystemTrigger : GuideTrigger
{
    private const string UnlockTradeSystemTriggerKey = "UnlockTradeSystemTrigger";

    public UnlockTradeSystemTrigger()
    {
        NotificationCenter.Default.Register("GuideStepUnlockTradeTabNotification", UnlockTradeSystemTriggerKey, OreDataReloadEvent);
    }

    void OreDataReloadEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister("GuideStepUnlockTradeTabNotification", UnlockTradeSystemTriggerKey, OreDataReloadEvent);
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if(EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        IPopupWindow topWindow = SingletonData<PopupManager>.Instance.GetTopWindow();
        if(topWindow != null)
        {
            return;
        }

        int mantoId = this.GuideConfig.Trigger.MantoId;
		MantoData mantoData = DataHandler<MantoDataHandler>.Instance.ActivatedMantoDatas.Find((x) => { return x.id >= mantoId; });

        int oreCount = this.GuideConfig.Trigger.OreCount;

		// Either condition is enough; e.g. an OreCount of 50 with 50 ore passes even when no such
		// manto is activated, and Triggered then follows the tradeTab unlock.
		if (DataHandler<OreDataHandler>.Instance.GetDisplayTotalCount() >= oreCount || mantoData != null)
        {   
            Triggered = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("tradeTab");
        }
    }
}
