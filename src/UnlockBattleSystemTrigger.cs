/*
 * Guide trigger rechecked on system unlocks and back-home checks. Once the education node exists
 * and PopupManager reports no top window, Triggered simply follows whether the battleTab system is
 * unlocked.
 */
using UnityEngine;
using GameLib.NotificationCenter;

public class UnlockBattleSystemTrigger : GuideTrigger
{
    private const string UnlockBattleSystemTriggerKey = "UnlockBattleSystemTrigger";

    public UnlockBattleSystemTrigger()
    {
        // Both notifications share one key and one handler, which the removals in
        // ClearNotification match.
        NotificationCenter.Default.Register("GuideUnlockSystemNotification", UnlockBattleSystemTriggerKey, UnlockSystemDataReloadEvent);
        NotificationCenter.Default.Register("BackHomeGuideCheckNotification", UnlockBattleSystemTriggerKey, UnlockSystemDataReloadEvent);
    }

    void UnlockSystemDataReloadEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister("GuideUnlockSystemNotification", UnlockBattleSystemTriggerKey, UnlockSystemDataReloadEvent);
        NotificationCenter.Default.RemoveRegister("BackHomeGuideCheckNotification", UnlockBattleSystemTriggerKey, UnlockSystemDataReloadEvent);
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

        // No further conditions apply, so after battleTab unlocks, every check that passes the
        // node and popup gates sets Triggered true.
        Triggered = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("battleTab");
    }
}
