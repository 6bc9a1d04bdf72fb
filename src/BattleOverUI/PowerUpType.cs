/// <summary>
/// What the power-up advice after a lost battle points to.
/// </summary>
public enum PowerUpType
{
    Food,
    Package,
    Store,
    UpgradeEquip,
}
