/*
 * Shows one equipment cell with an icon, a star grade and a level. reload always resets the status
 * page to none first. A null item stops there, so the previous icon, stars and level stay visible.
 * Otherwise reload stores the item and fills the icon and both child nodes through their CommonUI
 * types.
 */
using FairyGUI;

namespace EquipmentForgeUI
{
	/// <summary>
	/// ForgeEquipmentCellNode
	/// </summary>
	public class ForgeEquipmentCellNode : GComponent
	{
		/// <summary>
		/// Public, and keeps the last non-null item passed to reload.
		/// </summary>
		public IEquipmentData _equipmentData;

		public FairyGUI.Controller status;
		public GImage bg;
		public GLoader equipmentIcon;
		public GComponent starNode;
		public GLabel levelNode;
		public const string URL = "ui://2yjnquunmgwbu";
		public ForgeEquipmentCellNode()
		{

		}

		public void reload(IEquipmentData data)
		{
			status.selectedPage = "none";

			if(null == data)
			{
				return;
			}

			_equipmentData = data;
			equipmentIcon.icon = _equipmentData.Config.HeadFGUIUrl;

			CommonUI.StarGradeNode node = starNode as CommonUI.StarGradeNode;
			node.reload(_equipmentData.Grade);

			CommonUI.EquipmentLevelNode levelNode2 = levelNode as CommonUI.EquipmentLevelNode;
			levelNode2.reload(data.Level);
		}

		public static ForgeEquipmentCellNode CreateInstance()
		{
			return (ForgeEquipmentCellNode)UIPackage.CreateObject("EquipmentForgeUI", "ForgeEquipmentCellNode");
		}

		override public void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GImage)GetChildAt(0);
			equipmentIcon = (GLoader)GetChildAt(1);
			starNode = (GComponent)GetChildAt(2);
			levelNode = (GLabel)GetChildAt(3);
		}
	}
}
