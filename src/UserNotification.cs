/// <summary>
/// 用户消息类型
/// </summary>
public class UserNotification
{
    /// <summary>
    /// 用户登录成功
    /// </summary>
    public const string LoginSuccessful = "UserLoginSuccessful";
    /// <summary>
    /// 用户注册结束
    /// </summary>
    public const string RegisterEnd = "UserRegisterEnd";
    /// <summary>
    /// 用户登录结束
    /// </summary>
    public const string LoginEnd = "UserLoginEnd";
    /// <summary>
    /// 用户数据被重设
    /// </summary>
    public const string DataReload = "UserDataReload";
    /// <summary>
    /// 玩家摘要返回结果
    /// </summary>
    public const string SummaryResult = "PlayerSummaryResult";
    /// <summary>
    /// 玩家访问结果
    /// </summary>
    public const string VisitResult = "PlayerVisitResult";
    /// <summary>
    /// 显示登录提示
    /// </summary>
    public const string ShowLogin = "UserShowLoginNotification";
    /// <summary>
    /// 显示个性登录提示
    /// </summary>
    public const string ShowCustomLogin = "UserShowCustomLoginNotification";
    /// <summary>
    /// 用户绑定id结束通知
    /// </summary>
    public const string UserBindThirdIdCompleteNotification = "UserBindThirdIdCompleteNotification";
    /// <summary>
    /// 获取离线奖品结果
    /// </summary>
    public const string GetOfflineRewardResult = "GetOfflineRewardResult";
    /// <summary>
    /// npc升级
    /// </summary>
    public const string NpcUpgrade = "NpcUpgrade";
    /// <summary>
    /// 管家升级
    /// </summary>
    public const string HousekeeperLevelUp = "HousekeeperLevelUp";
    /// <summary>
    /// 管家更改自定义字符
    /// </summary>
    public const string HousekeeperCustomizeWords = "HousekeeperCustomizeWords";
    /// <summary>
    /// 管家显示效果动画
    /// </summary>
    public const string HousekeeperEffectAnimation = "HousekeeperEffectAnimation";
    /// <summary>
    /// 玩家修改名字结果
    /// </summary>
    public const string PlayerRenameResult = "PlayerRenameResult";
    /// <summary>
    /// 使用邀请码结果
    /// </summary>
    public const string UserInviteCodeResult = "UserInviteCodeResult";
    /// <summary>
    /// npc显示动画
    /// </summary>
    public const string NpcShowAnimation = "NpcShowAnimation";
    /// <summary>
    /// Facebook登入失败
    /// </summary>
    public const string FacebookLoginFail = "UserLoginWithFacebookLoginFail";

    /// <summary>
    /// This type holds only constants and has no state, so its names are read through the type, as
    /// UserNotification.LoginEnd. Some values differ from the field names: SummaryResult is
    /// "PlayerSummaryResult" and ShowLogin is "UserShowLoginNotification". Renaming a field keeps
    /// its old value, and any new value must stay distinct from every other value here.
    /// </summary>
    public UserNotification()
    {
    }
}
