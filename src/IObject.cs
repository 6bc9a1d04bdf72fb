/// <summary>
/// An object of the game's object config (resources, ores, materials, complexes, food, props,
/// foremen).
/// </summary>
public interface IObject
{
}
