namespace Battle
{
    /// <summary>
    /// Side of a hero.
    /// </summary>
    public enum HeroType
    {
        Self,
        Enemy,
    }
}
