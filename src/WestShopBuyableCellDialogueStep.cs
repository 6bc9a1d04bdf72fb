/*
 * Once the dialogue text ends, it shows the guide mask and moves western shop cell 1 on the weapon
 * tab to sorting layer "21". StepComplete hides the mask and returns the cell to
 * NGraphics.sortingLayer before calling the base. StepEnd only hides the mask.
 */
using FairyGUI;

// 介绍武器商店可买物品
public class WestShopBuyableCellDialogueStep : NPCDialogueStep
{
	public override void ShowTextEndEvent()
	{
		EducationUI.EducationNode educationNode = EducationUI.EducationNode.educationNode;
		educationNode.guideMask.visible = true;
		EducationUI.WeaponNode childByTabPage = educationNode.GetChildByTabPage("weapon") as EducationUI.WeaponNode;
		// Index 1 is used here and in StepComplete, so the cell raised is the same one restored.
		EducationUI.WesternShopCellNode westShopCellNode = childByTabPage.GetWestShopCellNode(1);
		
		if (westShopCellNode != null)
		{
			Common.ChangeGraphicsLayer(westShopCellNode.displayObject, "21");
		}
	}
	
	public override void StepComplete()
	{
		EducationUI.EducationNode educationNode = EducationUI.EducationNode.educationNode;
		educationNode.guideMask.visible = false;
		EducationUI.WeaponNode childByTabPage = educationNode.GetChildByTabPage("weapon") as EducationUI.WeaponNode;
		EducationUI.WesternShopCellNode westShopCellNode = childByTabPage.GetWestShopCellNode(1);
		
		if (westShopCellNode != null)
		{
			Common.ChangeGraphicsLayer(westShopCellNode.displayObject, NGraphics.sortingLayer);
		}
		
		base.StepComplete();
	}
	
	public override void StepEnd()
	{
		// Guarded because StepEnd may run without the education node; the cell's layer is not
		// restored here.
		if (EducationUI.EducationNode.educationNode != null)
		{
			EducationUI.EducationNode.educationNode.guideMask.visible = false;
		}
		base.StepEnd();
	}
}
