/*
 * Guide step that points the gesture at a cell of the forge window's upgrade list when processing
 * starts, and ends the guide if the top window is not a ForgeWindow, the list has no children or
 * no cell is found.
 */
using UnityEngine;
using UnityEngine.UI;
using FairyGUI;
using EquipmentForger;
using EquipmentForgeUI;
using ConfigData;


public class ForgeChooseConsumeEquipStep : NPCGuideStep 
{
	public ForgeChooseConsumeEquipStep():base()
	{
		
	}
	
	public override void StepProcess()
	{
		base.StepProcess();
		
		ForgeWindow forgeWindow = PopupManager.Instance.GetTopWindow() as ForgeWindow;
		if (forgeWindow == null)
		{
			StepEnd();
			return;
		}
		
		var upgradeNode = forgeWindow.mainNode.tipsNode.upgradeNode;
		// An empty upgrade list leaves no cell to point at, so the guide ends instead of showing a
		// gesture.
		if (upgradeNode.upgradeList.GetChildren().Length == 0)
		{
			StepEnd();
			return;
		}
		
		GObject cellNode = upgradeNode.getCellNode();
		if (cellNode == null)
		{
			StepEnd();
			return;
		}
		
		SetGestures(cellNode, cellNode);
	}
}
