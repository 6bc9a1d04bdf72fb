/*
 * Guide trigger rechecked on every education tab change. It fires on the manto tab only if all of
 * these hold: no manto with an id at or above the configured one is activated, a locked manto
 * exists that the user's level can unlock, its first unlock cost is affordable, and guide 8 is
 * complete.
 */
using GameLib.NotificationCenter;
using UnityEngine;

public class RemindToTouchMantoTrigger : GuideTrigger
{
    private const string RemindToTouchMantoTriggerKey = "RemindToTouchMantoTrigger";

    public RemindToTouchMantoTrigger()
    {
        NotificationCenter.Default.Register("EducationTabChangeNotification", RemindToTouchMantoTriggerKey, RemindToSetEvent);
    }

    void RemindToSetEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification", RemindToTouchMantoTriggerKey, RemindToSetEvent);
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        MantoData activatedMantoDatas = DataHandler<MantoDataHandler>.Instance.ActivatedMantoDatas.Find((x) => {
            // Any activated manto at or past the configured id stops the reminder; e.g. with 3
            // configured and manto 4 activated, the check ends here.
            return x.id >= this.GuideConfig.Trigger.MantoId; });

        if(activatedMantoDatas != null)
        {
            return;
        }

        MantoData lookedMantoData = DataHandler<MantoDataHandler>.Instance.GetLockedMantoData();

        if (lookedMantoData == null)
        {
            return;
        }
		// 等级还不够解锁
		if (!lookedMantoData.canUnlockByUserLevel)
        {
            return;
        }


        // 魔石不够
        int costId = lookedMantoData.unlockCostId;
        ObjectKeyCount costObject = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(costId);
        // Only the first entry of the unlock cost is checked for affordability.
        if (ConfigHandler<ObjectDataHandler>.Instance.CheckEnough(costObject) != ServerErrorCode.NoError)
        {
            return;
        }

        bool guideCompleted = DataHandler<GuideDataHandler>.Instance.GetGuideComplete(8);
        if (!guideCompleted)
        {
            return;
        }

        Triggered = EducationUI.EducationNode.educationNode.page.selectedPage == "manto";
    }
}
