/// <summary>
/// Phase of a blood bar animation.
/// </summary>
public enum BloodBarAnimationStatus
{
    None,
    Run,
    Done,
}
