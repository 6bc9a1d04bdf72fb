/*
 * Guide trigger rechecked on back-home checks, system unlocks and tab changes. It fires only if
 * the education node exists, the trade tab is selected, no popup window is on top, and the
 * speedUpProps system is unlocked. Every failed check returns with Triggered still false.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

public class SpeedUpPropsUnlockTrigger : GuideTrigger
{
    private const string SpeedUpPropsUnlockTriggerKey = "SpeedUpPropsUnlockTrigger";

    public SpeedUpPropsUnlockTrigger()
    {
        // The three registrations share one key and one handler, and ClearNotification removes
        // exactly these three.
        NotificationCenter.Default.Register("BackHomeGuideCheckNotification", SpeedUpPropsUnlockTriggerKey, UnlockEvent);
        NotificationCenter.Default.Register("GuideUnlockSystemNotification", SpeedUpPropsUnlockTriggerKey, UnlockEvent);
        NotificationCenter.Default.Register("EducationTabChangeNotification", SpeedUpPropsUnlockTriggerKey, UnlockEvent);
    }

    void UnlockEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification", SpeedUpPropsUnlockTriggerKey, UnlockEvent);
        NotificationCenter.Default.RemoveRegister("GuideUnlockSystemNotification", SpeedUpPropsUnlockTriggerKey, UnlockEvent);
        NotificationCenter.Default.RemoveRegister("EducationTabChangeNotification", SpeedUpPropsUnlockTriggerKey, UnlockEvent);
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if(EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        if(EducationUI.EducationNode.educationNode.page.selectedPage != "trade")
        {
            return;
        }

        // The top window is cast with as, so a top window that is not an IPopupWindow becomes null
        // and does not block the guide.
        IPopupWindow topWindow =  GRoot.inst.GetTopWindow() as IPopupWindow;
        if(topWindow != null)
        {
            return;
        }

        // 解锁
        bool unlocked = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("speedUpProps");
        if(!unlocked)
        {
            return;
        }
        Triggered = true;
    }
}
