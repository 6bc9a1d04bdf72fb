/// <summary>
/// Vip privilege ids under the names some callers use; the ids are PrivilegeId's. Callers cast
/// them to int or pass them to VipScoreData.getPrivilegeData. OpenPackageAdWindow names this type
/// VipPrivilageType.
/// </summary>
public enum VipPrivilegeType
{
    VIP_ADREMOVE_VALUE = PrivilegeId.PrivilegeSkipAd,
    adSkip = PrivilegeId.PrivilegeSkipAd,
    WildernessBountyMoreGold = PrivilegeId.PrivilegeExchangeTradeBoost,
}
