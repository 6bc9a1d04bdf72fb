/// <summary>
/// Mail type ids as sent by the server; ids do not follow one sequence, so match by constant, never
/// by range.
/// </summary>
public class MailType
{
	// 领取Facebook粉丝公告附件
	public const int FacebookFansReward = 300001;
	// 删档用户回归礼包
	public const int DeleteDataReward = 300002;
	// 致谢名单
	public const int ThanksList = 300003;
	// 公告
	public const int Regular = 300004;
	// cdkey兑换邮件
	public const int CdKeyThanks = 300005;
	// 买VIP积分邮件
	public const int VipScore = 300006;
	// 买VIP月卡邮件
	public const int VipCard = 200002;
	// 邀请好友
	public const int InviteFriend = 300008;
	// 邀请联盟
	public const int InviteAlliance = 300009;
	// VIP普通礼包邮件
	public const int VipNormalReward = 300010;
	// VIP大礼包邮件
	public const int VipBigCard = 200001;
	// VIP取出资源邮件
	public const int VipSendProps = 200003;

	// Facebook like [保留ID]
	public const int Facebooklike = -1;
	// 问卷调查[保留ID]
	public const int Questionnaire = -2;

}
