/// <summary>
/// 点击兑换奶牛页签
/// </summary>
public class TouchExchangeTabStep : NPCGuideStep
{
	public override void StepProcess ()
	{
		base.StepProcess ();
		
		var mGObject = EducationUI.EducationNode.educationNode.subTopBar.tradeBar.exchangeTab;
		// Puts the touch gesture on the trade bar's exchange tab; nothing is locked in this step.
		this.SetGestures(mGObject,mGObject);
	}
}
