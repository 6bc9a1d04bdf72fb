namespace EducationUI
{
    /// <summary>
    /// Tab of the battle prepare node.
    /// </summary>
    public enum BattlePrepareNodeTab
    {
        BattleEntrance,
        Hero,
        HeroTab,
    }
}
