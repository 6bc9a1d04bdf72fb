/// <summary>
/// Resource ids by name, the ids ResourceData uses.
/// </summary>
public enum ObjectTypeConst
{
	Gold = ResourceData.ResourceGold,
}
