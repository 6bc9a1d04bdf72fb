/// <summary>
/// Collapses the entry combo box if it is shown, then puts the touch gesture on the fuse button of
/// the trade ground.
/// </summary>
public class TouchNpcStep : NPCGuideStep
{	
	public override void StepProcess ()
	{
		base.StepProcess ();

		// 一旦切屏就收起按钮
		if(EducationUI.EducationNode.educationNode.entryComboxBox.state == BoxState.show)
		{
			EducationUI.EducationNode.educationNode.entryComboxBox.controlBtnEvent();
		}
		// npc按钮
		var mBtn = EducationUI.EducationNode.educationNode.groundNode.tradeGroundNode.fuseNode.fuseButton;
		this.SetGestures(mBtn, mBtn);
	}
}
