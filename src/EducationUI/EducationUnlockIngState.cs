/// <summary>
/// States of a floor's unlocking node under the floor cell's names: notEnough is the unlocking
/// node at rest (no time reduction running), when the cell may rebuild.
/// </summary>
public static class EducationUnlockIngState
{
    public const ReduceTimeStatus notEnough = ReduceTimeStatus.None;
}
