/*
 * Fires the guide once the raid entry system is unlocked and the education screen is clear. Tab
 * changes, system unlock notifications and returning home all call CheckCanOperation. CheckTrigger
 * needs the education node and no popup window, then takes the unlock state of "raidEntry".
 */
using GameLib.NotificationCenter;

public class RaidUnlockTrigger : GuideTrigger
{
    private const string RaidUnlockTriggerKey = "RaidUnlockTrigger";

    public RaidUnlockTrigger() :
        base()
    {
        NotificationCenter.Default.Register(
            "EducationTabChangeNotification",
            RaidUnlockTriggerKey,
            TabChangeEvent);
        NotificationCenter.Default.Register(
            "GuideUnlockSystemNotification",
            RaidUnlockTriggerKey,
            TabChangeEvent);
        NotificationCenter.Default.Register(
            "BackHomeGuideCheckNotification",
            RaidUnlockTriggerKey,
            TabChangeEvent);
    }

    private void TabChangeEvent(NotificationMessage msg)
    {
        CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister(
            "EducationTabChangeNotification",
            RaidUnlockTriggerKey,
            TabChangeEvent);
        NotificationCenter.Default.RemoveRegister(
            "GuideUnlockSystemNotification",
            RaidUnlockTriggerKey,
            TabChangeEvent);
        NotificationCenter.Default.RemoveRegister(
            "BackHomeGuideCheckNotification",
            RaidUnlockTriggerKey,
            TabChangeEvent);
    }

    protected override void CheckTrigger()
    {
        Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
            return;

        // With a popup open the result stays false even when the raid is unlocked; a later tab
        // change or back-home notification checks again.
        if (SingletonData<PopupManager>.Instance.GetTopWindow() != null)
            return;
        Triggered = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("raidEntry", null);
    }
}
