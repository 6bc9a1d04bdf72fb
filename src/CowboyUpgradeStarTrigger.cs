/*
 * Fires when CowboyPromoteWindow is the top popup, showing its promote page, for a foreman already
 * at max level. It rechecks whenever any popup shows and on the upgrade star notification.
 * Switching pages inside the window therefore counts only once one of those notifications arrives.
 */
using GameLib.NotificationCenter;

public class CowboyUpgradeStarTrigger : GuideTrigger
{
    private const string CowboyUpgradeStarTriggerKey = "CowboyUpgradeStarTrigger";

    public CowboyUpgradeStarTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("PopupWindowOnShowNotification",
                    CowboyUpgradeStarTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.OnShowEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideCowboyUpgradeStarNotification",
                    CowboyUpgradeStarTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.OnShowEvent));
    }
    private void OnShowEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PopupWindowOnShowNotification",
                CowboyUpgradeStarTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.OnShowEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GuideCowboyUpgradeStarNotification",
                CowboyUpgradeStarTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.OnShowEvent));
    }
    
    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        // The cast turns any other top window into null, which returns.
        var cowboyPromoteWindow = PopupManager.Instance.GetTopWindow() as CowboyPromoteWindow;

        if(cowboyPromoteWindow == null)
        {
            return;
        }
        // Both parts must hold. For example, the promote page with a foreman below max level gives
        // false, and so does max level on another page.
        this.Triggered = cowboyPromoteWindow.mainNode.status.selectedPage == "promote" && cowboyPromoteWindow.mainNode.foremanData.IsMaxLevel;
    }
}
