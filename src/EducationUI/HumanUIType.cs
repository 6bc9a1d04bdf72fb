/// <summary>
/// Human animation config ids. 1 is the foreman's (ForemanNode); the ground node's NPC uses the
/// next one. No config in this repository names them.
/// </summary>
public enum HumanUIType
{
    NPC = 2,
}
