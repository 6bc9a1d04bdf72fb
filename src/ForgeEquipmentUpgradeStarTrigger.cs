/*
 * Fires the guide for raising an equipment's star level when notified that an equipment can be
 * upgraded. The notification calls CheckCanOperation, and CheckTrigger needs the education node
 * and a ForgeWindow on top, then takes the answer from that window's main node.
 */
using GameLib.NotificationCenter;

public class ForgeEquipmentUpgradeStarTrigger : GuideTrigger
{
    private const string ForgeEquipmentUpgradeStarTriggerKey = "ForgeEquipmentUpgradeStarTrigger";

    public ForgeEquipmentUpgradeStarTrigger() :
        base()
    {
        NotificationCenter.Default.Register(
            "GuideEquipmentCanUpgradeStarNotification",
            ForgeEquipmentUpgradeStarTriggerKey,
            UpgradeStarEvent);
    }

    private void UpgradeStarEvent(NotificationMessage msg)
    {
        CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister(
            "GuideEquipmentCanUpgradeStarNotification",
            ForgeEquipmentUpgradeStarTriggerKey,
            UpgradeStarEvent);
    }

    protected override void CheckTrigger()
    {
        Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
            return;

        IPopupWindow popupWindow = SingletonData<PopupManager>.Instance.GetTopWindow();

        ForgeWindow preWindow = popupWindow as ForgeWindow;

        if (preWindow == null)
            return;

        // The window decides; this trigger adds no condition of its own.
        Triggered = preWindow.mainNode.showUpgradeStarGuide();
    }
}
