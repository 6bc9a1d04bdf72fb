/// <summary>
/// Phase of a guide step.
/// </summary>
public enum GuideStepStatus
{
    None,
    Start,
    Prepare,
    Process,
    Complete,
}
