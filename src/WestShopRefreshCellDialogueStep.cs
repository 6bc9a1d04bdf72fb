/*
 * Once the dialogue text ends, it shows the guide mask and moves the weapon tab's western shop
 * refresh node to sorting layer "21". StepComplete hides the mask and puts the node back on
 * NGraphics.sortingLayer before calling the base. StepEnd only hides the mask.
 */
using FairyGUI;

// 介绍武器商店刷新
public class WestShopRefreshCellDialogueStep : NPCDialogueStep
{
	public override void ShowTextEndEvent()
	{
		EducationUI.EducationNode educationNode = EducationUI.EducationNode.educationNode;
		educationNode.guideMask.visible = true;
		EducationUI.WeaponNode childByTabPage = educationNode.GetChildByTabPage("weapon") as EducationUI.WeaponNode;
		EducationUI.WesternShopRefreshNode westShopRefreshNode = childByTabPage.GetWestShopRefreshNode();
		
		// A missing refresh node skips the layer change, but the mask is still shown.
		if (westShopRefreshNode != null)
		{
			Common.ChangeGraphicsLayer(westShopRefreshNode.displayObject, "21");
		}
	}
	
	public override void StepComplete()
	{
		EducationUI.EducationNode educationNode = EducationUI.EducationNode.educationNode;
		educationNode.guideMask.visible = false;
		EducationUI.WeaponNode childByTabPage = educationNode.GetChildByTabPage("weapon") as EducationUI.WeaponNode;
		EducationUI.WesternShopRefreshNode westShopRefreshNode = childByTabPage.GetWestShopRefreshNode();
		
		if (westShopRefreshNode != null)
		{
			Common.ChangeGraphicsLayer(westShopRefreshNode.displayObject, NGraphics.sortingLayer);
		}
		
		base.StepComplete();
	}
	
	public override void StepEnd()
	{
		// Guarded because StepEnd may run without the education node; the node's layer is not
		// restored on this path.
		if (EducationUI.EducationNode.educationNode != null)
		{
			EducationUI.EducationNode.educationNode.guideMask.visible = false;
		}
		base.StepEnd();
	}
}
