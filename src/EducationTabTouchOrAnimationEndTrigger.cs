/*
 * Decides whether the guide may start on the education screen once a tab is selected or its unlock
 * animation has ended. Both notifications lead to CheckCanOperation. CheckTrigger requires the
 * education node, no open popup window, an unlock effect that is idle or finished, and the
 * configured tab.
 */
using GameLib.NotificationCenter;

public class EducationTabTouchOrAnimationEndTrigger : GuideTrigger
{
    private const string EducationTabTouchOrAnimationEndTriggerKey = "EducationTabTouchOrAnimationEndTrigger";

    public EducationTabTouchOrAnimationEndTrigger() :
        base()
    {
        NotificationCenter.Default.Register(
            "EducationTabUnlcokAnimationEndNotification",
            EducationTabTouchOrAnimationEndTriggerKey,
            TabChangeEvent);

        NotificationCenter.Default.Register(
            "EducationTabChangeNotification",
            EducationTabTouchOrAnimationEndTriggerKey,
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
            EducationTabTouchOrAnimationEndTriggerKey,
            TabChangeEvent);

        NotificationCenter.Default.RemoveRegister(
            "EducationTabUnlcokAnimationEndNotification",
            EducationTabTouchOrAnimationEndTriggerKey,
            TabChangeEvent);
    }

    protected override void CheckTrigger()
    {
        Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
            return;

        if (SingletonData<PopupManager>.Instance.GetTopWindow() != null)
            return;

        // The effect counts as done both before it starts (INIT) and after it finishes (Over); any
        // other status means an unlock animation is still playing.
        bool resAnimationOver = EducationUI.EducationNode.educationNode.unlockEffectStatus ==
            EducationUI.UnlockEffectStatus.INIT ||
            EducationUI.EducationNode.educationNode.unlockEffectStatus ==
            EducationUI.UnlockEffectStatus.Over;

        if (!resAnimationOver)
            return;

        string tabName = GuideConfig.Trigger.TabName;

        // The configured name "anything" matches whatever page is selected; any other name must
        // equal the selected page exactly.
        if (tabName == "anything")
        {
            Triggered = true;
        }
        else
        {
            Triggered = EducationUI.EducationNode.educationNode.page.selectedPage == tabName;
        }
    }
}
