/// <summary>
/// 等待解锁合成台动画
/// </summary>
public class WaitUnlockFuseSystemAniStep : NPCGuideStep
{	
}
