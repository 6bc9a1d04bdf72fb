/// <summary>
/// Phase of an NPC guide text.
/// </summary>
public enum NPCGuideStepStatus
{
    None,
    ShowInPrepare,
    ShowIn,
    ShowTextPrepare,
    ShowText,
    ShowTextEnd,
    ShowOutPrepare,
    ShowOut,
}
