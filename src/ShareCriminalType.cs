/// <summary>
/// Kind of criminal share.
/// </summary>
public enum ShareCriminalType
{
    None,
}
