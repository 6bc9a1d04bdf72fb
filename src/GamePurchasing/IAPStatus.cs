/// <summary>
/// Server verification state of a purchase.
/// </summary>
public enum IAPStatus
{
    None,
    Verifying,
    Verified,
    VerifyFailed,
}
