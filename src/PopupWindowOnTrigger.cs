/*
 * Fires the guide when the configured popup window is the top window. Both the show and hide
 * notifications call CheckCanOperation, so the result is recomputed whenever a popup opens or
 * closes.
 */
using GameLib.NotificationCenter;

public class PopupWindowOnTrigger : GuideTrigger
{
    private const string PopupWindowOnTriggerKey = "PopupWindowOnTrigger";

    public PopupWindowOnTrigger() :
        base()
    {
        NotificationCenter.Default.Register(
            "PopupWindowOnShowNotification",
            PopupWindowOnTriggerKey,
            OnShowEvent);

        NotificationCenter.Default.Register(
            "PopupWindowOnHideNotification",
            PopupWindowOnTriggerKey,
            OnShowEvent);
    }

    private void OnShowEvent(NotificationMessage msg)
    {
        CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister(
            "PopupWindowOnShowNotification",
            PopupWindowOnTriggerKey,
            OnShowEvent);
        NotificationCenter.Default.RemoveRegister(
            "PopupWindowOnHideNotification",
            PopupWindowOnTriggerKey,
            OnShowEvent);
    }

    protected override void CheckTrigger()
    {
        // Triggered is not cleared first; it is overwritten directly with the top-window match for
        // the configured resource name.
        string popupWindowName = GuideConfig.Trigger.ResourceName;
        Triggered = SingletonData<PopupManager>.Instance.CheckTopWindow(popupWindowName);
    }
}
