/// <summary>
/// What the power-up advice after a lost battle points to. None of them is 0, the default that a
/// node starts with, as PowerUpNode's setter skips a type that it already holds.
/// </summary>
public enum PowerUpType
{
    Food = 1,
    Package,
    Store,
    UpgradeEquip,
}
