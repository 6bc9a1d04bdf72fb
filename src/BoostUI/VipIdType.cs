/// <summary>
/// Vip card ids: VipDataHandler keeps card 1 and card 3 (BoostWindow reloads the cards with them).
/// </summary>
public enum VipIdType
{
    VipId1 = 1,
    VipId3 = 3,
}
