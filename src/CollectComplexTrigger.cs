/*
 * Fires when the collect complex button touch notification arrives while the configured education
 * tab is selected, and scrolls that tab's list to the top as it fires. Popups are not looked at.
 */
using GameLib.NotificationCenter;

public class CollectComplexTrigger : GuideTrigger
{
    private const string CollectComplexTriggerKey = "CollectComplexTrigger";

    public CollectComplexTrigger()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.Register("GuideStepInTouchCollectComplexButtonNotification",
                    CollectComplexTriggerKey,
                    new GameLib.NotificationCenter.NotificationDelegate(this.TouchCollectComplexButtonEvent));
    }
    private void TouchCollectComplexButtonEvent(NotificationMessage msg)
    {
        this.CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("GuideStepInTouchCollectComplexButtonNotification",
                CollectComplexTriggerKey,
                new GameLib.NotificationCenter.NotificationDelegate(this.TouchCollectComplexButtonEvent));
    }

    protected override void CheckTrigger()
    {
        this.Triggered = false;

        if (EducationUI.EducationNode.educationNode == null)
        {
            return;
        }

        // The tab comes from Trigger.TabName and must match the selected page exactly.
        var tabName = this.GuideConfig.Trigger.TabName;
        if (EducationUI.EducationNode.educationNode.page.selectedPage != tabName)
        {
            return;
        }

        // posY is reset before Triggered is set, on every check that passes the tab test, so the
        // list is at its top whenever the trigger reports true.
        EducationUI.EducationNode.educationNode.currentList.scrollPane.posY = 0;
        this.Triggered = true;
    }
}
