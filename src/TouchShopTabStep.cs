/// <summary>
/// Puts the touch gesture on the weapon tab button of the education node.
/// </summary>
public class TouchShopTabStep : NPCGuideStep
{
	public override void StepProcess ()
	{
		base.StepProcess ();

		// 触发武器按钮
		var mTabBtn = EducationUI.EducationNode.educationNode.weaponTabBtn;
		this.SetGestures (mTabBtn, mTabBtn);
	}
}
