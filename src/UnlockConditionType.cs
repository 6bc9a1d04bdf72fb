/// <summary>
/// Kind of unlock condition.
/// </summary>
public enum UnlockConditionType
{
    Level,
    LevelAndExp,
    MantoId,
}
