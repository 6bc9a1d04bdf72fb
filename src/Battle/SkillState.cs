namespace Battle
{
    /// <summary>
    /// State of a battle skill; Skill keeps one and no state is named yet.
    /// </summary>
    public enum SkillState
    {
    }
}
