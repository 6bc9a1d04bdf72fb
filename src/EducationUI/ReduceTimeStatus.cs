/// <summary>
/// Time reduction of an unlocking floor.
/// </summary>
public enum ReduceTimeStatus
{
    None,
    Loading,
    Pause,
    FBLogin,
    CheckFBLoginReward,
    ShowFBLoginReward,
    FBShare,
    FBInvite,
    ShowAds,
    VipEffect,
    Request,
    ReduceTime,
    Over,
}
