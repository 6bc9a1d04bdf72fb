/*
 * Guide step that points the gesture at the forge window's guide touch area, and ends the guide
 * when the top window is not a ForgeWindow.
 */
using UnityEngine;
using UnityEngine.UI;
using FairyGUI;
using EquipmentForger;
using EquipmentForgeUI;
using ConfigData;



public class ForgeClickPowerUpBtnStep : NPCGuideStep 
{
	public ForgeClickPowerUpBtnStep():base()
	{
		
	}
	
	public override void StepProcess()
	{
		base.StepProcess();
		
		ForgeWindow forgeWindow = GetTopWindow() as ForgeWindow;
		if (forgeWindow == null)
		{
			StepEnd();
			return;
		}
        GGraph guideTouchBtn = forgeWindow.mainNode.guideTouchNode;
		SetGestures(guideTouchBtn, guideTouchBtn);
	}
}
