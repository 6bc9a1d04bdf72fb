/// <summary>
/// Uses the config's ComplexId to find that fuse cell on the trade tab, puts the touch gesture on
/// its fuse button and locks the trade list.
/// </summary>
public class TouchFuseStep : NPCGuideStep
{
	public override void StepProcess ()
	{
		base.StepProcess ();

		int mFuseId = this.GuideConfig.Trigger.ComplexId;

		var mTradeNode = EducationUI.EducationNode.educationNode.GetChildByTabPage("trade") as EducationUI.TradeNode;
		var mFuseCellNode = mTradeNode.GetFuseCellNode(mFuseId);

		// 触发按钮
		var mFuseBtn = mFuseCellNode.fuseBtn;
		this.SetGestures(mFuseBtn, mFuseBtn);

		// 位置锁死
		_mainList = mTradeNode.list;
		this.ForbiddenTouchEffect(_mainList);
	}
}
