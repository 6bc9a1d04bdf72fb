/*
 * Fires when a tab unlock animation ends, provided the education node exists, no popup is open and
 * the selected tab matches the configured one. It uses the same tab rule as
 * EducationTabChangeTrigger, but has no manto condition and listens to a different notification.
 */
using GameLib.NotificationCenter;

public class EducationTabUnlcokAnimationEndTrigger : GuideTrigger
{
    private const string EducationTabUnlcokAnimationEndTriggerKey = "EducationTabUnlcokAnimationEndTrigger";

    public EducationTabUnlcokAnimationEndTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("EducationTabUnlcokAnimationEndNotification",
                    EducationTabUnlcokAnimationEndTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TabUnlcokAniEndEvent));
    }

    /// <summary>
    /// The message is ignored; only the moment the notification arrives matters.
    /// </summary>
    private void TabUnlcokAniEndEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("EducationTabUnlcokAnimationEndNotification",
                EducationTabUnlcokAnimationEndTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TabUnlcokAniEndEvent));
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        // A popup still open when the animation ends blocks the guide, and nothing here rechecks
        // after that popup closes.
        var topWindow = PopupManager.Instance.GetTopWindow();

        if (topWindow != null)
        {
            return;
        }

        // 页签为"anything"时，对任一页签皆为有效
        var tabName = this.GuideConfig.Trigger.TabName;

        if (tabName == "anything")
        {
            this.Triggered = true;
        }
        else if (EducationUI.EducationNode.educationNode.page.selectedPage == tabName)
        {
            this.Triggered = true;
        }
        else
        {
            // A non-matching tab gets an explicit false, the same value as the reset above.
            this.Triggered = false;
        }
    }
}
