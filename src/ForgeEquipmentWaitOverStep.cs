/*
 * Guide step with no behaviour of its own beyond what NPCGuideStep provides.
 */
using UnityEngine;
using UnityEngine.UI;
using FairyGUI;
using EquipmentForger;
using EquipmentForgeUI;
using ConfigData;




public class ForgeEquipmentWaitOverStep : NPCGuideStep 
{
	public ForgeEquipmentWaitOverStep():base()
	{
		
	}
}
