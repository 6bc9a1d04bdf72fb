/// <summary>
/// Which setting an alliance create-type node edits: the join type or the level needed.
/// </summary>
public enum AllianceSetType
{
    Join,
    NeedLevel,
}
