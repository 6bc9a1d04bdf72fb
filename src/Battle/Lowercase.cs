/// <summary>
/// Lower-case keys of the battle: the sides ("left", "right"), the skill target ("self"), the
/// equipment skill type names, the user info pages and "none" for an animation that is not set.
/// </summary>
public class Lowercase
{
    public const string Left = "left";
    public const string Right = "right";
    public const string Self = "self";
    public const string None = "none";
    public const string AllCrit = "allCrit";
    public const string PartCrit = "partCrit";
    public const string Cure = "cure";
    public const string KofLeft = "kofLeft";
    public const string KofRight = "kofRight";
    public const string SoloLeft = "soloLeft";
    public const string SoloRight = "soloRight";
}
