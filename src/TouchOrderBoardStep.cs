/// <summary>
/// Puts the touch gesture on the guide touch object of the trade ground's order board.
/// </summary>
public class TouchOrderBoardStep : NPCGuideStep
{	
	public override void StepProcess ()
	{
		base.StepProcess ();

		// 触发按钮
		var mGObject = EducationUI.EducationNode.educationNode.groundNode.tradeGroundNode.tradeOrderNode.order.guideTouch;
		this.SetGestures(mGObject, mGObject);
	}
}
