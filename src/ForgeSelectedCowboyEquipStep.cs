/*
 * Guide step that finds a hero cell in the battle upgrade window, scrolls it into view and then
 * points the gesture at its equipment button, ending the guide if the window, cell or button is
 * missing.
 */
using UnityEngine;
using UnityEngine.UI;
using FairyGUI;
using EquipmentForger;
using EquipmentForgeUI;
using EducationUI;
using ConfigData;




public class ForgeSelectedCowboyEquipStep : NPCGuideStep 
{
	public ForgeSelectedCowboyEquipStep():base()
	{
		
	}
	
	public override void StepProcess()
	{
		base.StepProcess();

		var battleUpgradeWindow = PopupManager.Instance.GetTopWindow() as BattleUpgradeWindow;
		if (battleUpgradeWindow == null)
		{
			StepEnd();
			return;
		}
		
		var heroCell = battleUpgradeWindow.getHeroCellNode();
		if (heroCell == null)
		{
			StepEnd();
			return;
		}

		// The equipment button is read only inside the scroll callback, so the gesture goes where
		// the cell sits after scrolling.
		battleUpgradeWindow.mainNode.ScrollToHeroCellNode(heroCell, () =>
		{
			var equipmentButton = heroCell.equipmentButton;
			if (equipmentButton == null)
			{
				StepEnd();
				return;
			}
			
			SetGestures(equipmentButton, equipmentButton);
		});
	}
}
