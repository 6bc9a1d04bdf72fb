namespace EducationUI
{
    /// <summary>
    /// Tab of the battle prepare node; the team's tab is set as Hero and listed as HeroTab.
    /// </summary>
    public enum BattlePrepareNodeTab
    {
        BattleEntrance,
        Hero,
        HeroTab = Hero,
    }
}
