/// <summary>
/// Guide config ids named in the code. No config in this repository names them; the guide that
/// introduces real-money shop items is given an id of its own here.
/// </summary>
public enum GuideType
{
    wuziBuyHuawei = 60,
}
