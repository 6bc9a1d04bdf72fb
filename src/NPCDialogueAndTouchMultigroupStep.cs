/*
 * Shows the guide mask, binds the touch gesture to btn2 of the selected order cell, raises that
 * cell to sorting layer "21" and locks the trade list. StepComplete and StepEnd both put the cell
 * back on NGraphics.sortingLayer, and CanTouchEvent always returns false.
 */
using DG.Tweening;
using GameLib.Debug;
using FairyGUI;

public class NPCDialogueAndTouchMultigroupStep : NPCDialogueStep
{
	public override void StepProcess()
	{
		base.StepProcess();

		// Nothing can be set up without the education node, so the step ends at once.
		if(EducationUI.EducationNode.educationNode == null)
		{
			StepEnd();
			return;
		}

		EducationUI.EducationNode.educationNode.guideMask.visible = true;
		var tradeNode = EducationUI.EducationNode.educationNode.tradeNode;
		// 触发按钮
		var orderCellNode = tradeNode.GetOrderCellNode();
		var selectedBtn = orderCellNode.selectedNode.btn2;
		this.SetGestures(selectedBtn.guideTouchNode, selectedBtn);
		Common.ChangeGraphicsLayer(orderCellNode.selectedNode.displayObject,"21");

		// 位置锁死
		_mainList = tradeNode.list;
		this.ForbiddenTouchEffect(_mainList);
	}

	public override void StepComplete()
	{
		var tradeNode = EducationUI.EducationNode.educationNode.tradeNode;
		var orderCellNode = tradeNode.GetOrderCellNode();
		// Undoes the layer change from StepProcess; the mask is hidden only in StepEnd.
		Common.ChangeGraphicsLayer(orderCellNode.selectedNode.displayObject,NGraphics.sortingLayer);

		base.StepComplete();
	}

	public override bool CanTouchEvent()
	{
		return false;
	}

	public override void StepEnd()
	{
		// Guarded because StepEnd can follow the early exit taken when the education node is null.
		if(EducationUI.EducationNode.educationNode != null)
		{
			EducationUI.EducationNode.educationNode.guideMask.visible = false;

			var tradeNode = EducationUI.EducationNode.educationNode.tradeNode;
			var orderCellNode = tradeNode.GetOrderCellNode();
			Common.ChangeGraphicsLayer(orderCellNode.selectedNode.displayObject,NGraphics.sortingLayer);
		}
		base.StepEnd();
	}
}
