/// <summary>
/// 点击鸡蛋兑换ui之前，需要等待兑换解锁动画
/// </summary>
public class WaitExchangeUnlockAniStep : NPCGuideStep
{	
}
