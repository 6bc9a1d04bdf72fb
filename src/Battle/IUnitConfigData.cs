namespace Battle
{
    /// <summary>
    /// The config of a battle unit.
    /// </summary>
    public interface IUnitConfigData
    {
        UnitSpliceObject getSpliceObject(string name);
    }
}
