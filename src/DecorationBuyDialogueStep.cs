/*
 * Once the dialogue text finishes, it shows the guide mask and moves the buy button and limit
 * label of decoration shop cell 1 on the weapon tab to sorting layer "21". StepComplete hides the
 * mask and returns both to NGraphics.sortingLayer before calling the base. StepEnd only hides the
 * mask.
 */
using FairyGUI;

// 买指引装饰说明
public class DecorationBuyDialogueStep : NPCDialogueStep
{
	public override void ShowTextEndEvent()
	{
		EducationUI.EducationNode educationNode = EducationUI.EducationNode.educationNode;
		educationNode.guideMask.visible = true;
		EducationUI.WeaponNode childByTabPage = educationNode.GetChildByTabPage("weapon") as EducationUI.WeaponNode;
		// Index 1 is used here and in StepComplete, so the cell raised is the same one restored.
		EducationUI.DecorationShopCellNode decorationShopCellNode = childByTabPage.GetDecorationShopCellNode(1);
		
		if (decorationShopCellNode != null)
		{
			Common.ChangeGraphicsLayer(decorationShopCellNode.buyButton.displayObject, "21");
			// The label's mesh renderer layer is set directly, apart from the button, so
			// StepComplete has to reset both.
			decorationShopCellNode.limitLabel.displayObject.graphics.meshRenderer.sortingLayerName = "21";			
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
			Common.ChangeGraphicsLayer(decorationShopCellNode.buyButton.displayObject, NGraphics.sortingLayer);
			decorationShopCellNode.limitLabel.displayObject.graphics.meshRenderer.sortingLayerName = NGraphics.sortingLayer;
		}
		base.StepComplete();
	}
	
	public override void StepEnd()
	{
		// Guarded because StepEnd may run without the education node; it does not restore the
		// layers.
		if (EducationUI.EducationNode.educationNode != null)
		{
			EducationUI.EducationNode.educationNode.guideMask.visible = false;
		}
		base.StepEnd();
	}
}
