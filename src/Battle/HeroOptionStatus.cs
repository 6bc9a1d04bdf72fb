/// <summary>
/// Options set on a hero's battle data by running skills, one bit each.
/// </summary>
[System.Flags]
public enum HeroOptionStatus
{
    None = 0,
    PartCrit = 1 << 0,
    IgnoreHurt = 1 << 1,
    NoShootEffect = 1 << 2,
}
