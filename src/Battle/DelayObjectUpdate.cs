namespace Battle
{
    /// <summary>
    /// Called by a DelayObject each time its delay runs out.
    /// </summary>
    public delegate void DelayObjectUpdate();
}
