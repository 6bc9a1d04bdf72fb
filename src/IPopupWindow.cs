using FairyGUI;

/// <summary>
/// A pop-up window as PopupManager, the guide and the triggers see it.
/// </summary>
public interface IPopupWindow
{
    GComponent MainNode { get; }
    string ResourceName { get; }
    bool HasBackgroundAlphaChannel { get; }
    float BackgroundAlpha { get; }
    bool CanQuit();
    void CloseWindowDoEvent(OnRemovedFromStageEvent removedFromStageEvent = null);
}
