/*
 * Guide step that points the gesture at the upgrade button of the battle team choose window when
 * that window is on top of the popup stack, and ends the guide if another window is on top or the
 * button is missing.
 */
using UnityEngine;
using UnityEngine.UI;
using FairyGUI;
using EquipmentForger;
using EquipmentForgeUI;
using EducationUI;
using ConfigData;



public class ForgeClickQuickEntryStep : NPCGuideStep 
{
	public ForgeClickQuickEntryStep():base()
	{
		
	}
	
	public override void StepProcess()
	{
		base.StepProcess();
		
        BattleTeamChooseWindow battleTeamChooseForgeWindow = PopupManager.Instance.GetTopWindow() as BattleTeamChooseWindow;
        if(battleTeamChooseForgeWindow == null)
        {
            StepEnd();
            return;
        }
        
        UpgradeBtn upgradeBtn = battleTeamChooseForgeWindow.mainNode.upgradeBtn;
        
        if(upgradeBtn == null)
        {
            StepEnd();
            return;
        }
        
        // The upgrade button is passed as both gesture arguments, so it serves as the touch area
        // and as the highlighted node.
        SetGestures(upgradeBtn, upgradeBtn);
	}
}
