/// <summary>
/// 检查是否触发解锁合成台步骤
/// </summary>
public class CheckIsGuideUnlockFuseStep : NPCGuideStep
{	
	public override void StepProcess ()
	{
		base.StepProcess ();

		var mFuseGround = EducationUI.EducationNode.educationNode.groundNode.tradeGroundNode;
		var mLockNode = mFuseGround.tradeFuseLockNode;

		// 显示的情况下，进入下一步
		if(mLockNode.visible)
		{
			this.StepComplete();
		}
		else
		{
			// A hidden lock node takes the StepEnd path instead of StepComplete.
			this.StepEnd();
		}
	}
}
