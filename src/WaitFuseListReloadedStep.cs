/// <summary>
/// 有时，引导发生是拿的初始数据，实际网络返回数据后进行了更改，需要更新一次指引数据，
/// 等到这个步骤
/// </summary>
public class WaitFuseListReloadedStep : NPCGuideStep
{	
}
