/*
 * After the dialogue text finishes, it shows the guide mask and moves the decoration info node of
 * decoration shop cell 1 on the weapon tab to sorting layer "21". StepComplete hides the mask and
 * puts the node back on NGraphics.sortingLayer. StepEnd only hides the mask.
 */
using FairyGUI;

// 武器装饰效果指引说明
public class DecorationEffectDialogueStep : NPCDialogueStep
{
	public override void ShowTextEndEvent()
	{
		EducationUI.EducationNode educationNode = EducationUI.EducationNode.educationNode;
		educationNode.guideMask.visible = true;
		EducationUI.WeaponNode childByTabPage = educationNode.GetChildByTabPage("weapon") as EducationUI.WeaponNode;
		EducationUI.DecorationShopCellNode decorationShopCellNode = childByTabPage.GetDecorationShopCellNode(1);
		
		if (decorationShopCellNode != null)
		{
			// Only the info node is moved, and StepComplete restores exactly this node through the
			// same index 1, so the two must change together.
			Common.ChangeGraphicsLayer(decorationShopCellNode.decorationInfoNode.displayObject, "21");
		}
	}
	
	public override void StepComplete()
	{
		EducationUI.EducationNode educationNode = EducationUI.EducationNode.educationNode;
		educationNode.guideMask.visible = false;
		EducationUI.WeaponNode childByTabPage = educationNode.GetChildByTabPage("weapon") as EducationUI.WeaponNode;
		EducationUI.DecorationShopCellNode decorationShopCellNode = childByTabPage.GetDecorationShopCellNode(1);
		
		if (decorationShopCellNode != null)
		{
			Common.ChangeGraphicsLayer(decorationShopCellNode.decorationInfoNode.displayObject, NGraphics.sortingLayer);
		}
		
		base.StepComplete();
	}
	
	public override void StepEnd()
	{
		// Guarded because StepEnd may run without the education node; no layer is restored on this
		// path.
		if (EducationUI.EducationNode.educationNode != null)
		{
			EducationUI.EducationNode.educationNode.guideMask.visible = false;
		}
		
		base.StepEnd();
	}
}
