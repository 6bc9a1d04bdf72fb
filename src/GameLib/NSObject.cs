/// <summary>
/// The root of the maker's plain (non-engine) objects, such as the battle's units, skills, damage
/// objects and replay records.
/// </summary>
public class NSObject
{
}
