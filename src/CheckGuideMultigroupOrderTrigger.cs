/*
 * Reports whether the multigroup order guide can start, checking again when a popup hides or a
 * system unlocks. The gates are fixed in code rather than read from config: the education node
 * must exist, no popup may be open, and the page, trade type and trade sub-type must be "trade",
 * "trade" and "order". Only then does Triggered take the "multigroupOrder" unlock state.
 */
using GameLib.NotificationCenter;

public class CheckGuideMultigroupOrderTrigger : GuideTrigger
{
    private const string CheckGuideMultigroupOrderTriggerKey = "CheckGuideMultigroupOrderTrigger";

    public CheckGuideMultigroupOrderTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("PopupWindowOnHideNotification",
                    CheckGuideMultigroupOrderTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.OnShowEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideUnlockSystemNotification",
                    CheckGuideMultigroupOrderTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.OnShowEvent));
    }
    /// <summary>
    /// Both notifications route here, and the message is not read.
    /// </summary>
    private void OnShowEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PopupWindowOnHideNotification",
                CheckGuideMultigroupOrderTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.OnShowEvent));
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GuideUnlockSystemNotification",
                CheckGuideMultigroupOrderTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.OnShowEvent));
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        // A hide notification does not by itself mean no popup remains, so the top window is
        // checked again here.
        var topWindow = PopupManager.Instance.GetTopWindow();

        if (topWindow != null)
        {
            return;
        }

        var tabName = "trade";
        if (EducationUI.EducationNode.educationNode.page.selectedPage != tabName)
        {
            return;
        }

        // The tradeType field on tradeNode is compared with "trade" and its type field with
        // "order". The local names swap the two, so go by the fields being read, not by the
        // variable names.
        var type = "trade";
        if (EducationUI.EducationNode.educationNode.tradeNode.tradeType != type)
        {
            return;
        }

        var tradeType = "order";
        if (EducationUI.EducationNode.educationNode.tradeNode.type != tradeType)
        {
            return;
        }

        var unlockSystemId = "multigroupOrder";
        this.Triggered = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked(unlockSystemId);
    }
}
