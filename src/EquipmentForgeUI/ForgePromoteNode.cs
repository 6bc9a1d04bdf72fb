/*
 * Shows the star-promotion requirement for a piece of equipment. reload selects "noMaxLevel" and
 * stops for equipment below max level. At max level it selects "promote" and fills the material
 * node with entry 0 of the grade config, together with the owned count from the first
 * equipmentMaterial food entry.
 */
using GameLib.NotificationCenter;
using CommonUI;

namespace EquipmentForgeUI
{
	public class ForgePromoteNode : FairyGUI.GComponent
	{
		public ForgeNode forgeNode;
		public FairyGUI.Controller status;
		public FairyGUI.GTextField promoteDescLabel;
		public FairyGUI.GLabel promoteMaterialNode;
		public FairyGUI.GTextField noPromoteDescLabel;

		public const string URL = "ui://2yjnquunna1hx";

		public static ForgePromoteNode CreateInstance ()
		{
			return (ForgePromoteNode)FairyGUI.UIPackage.CreateObject ("EquipmentForgeUI", "ForgePromoteNode");
		}

		public override void ConstructFromXML (FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.status = this.GetControllerAt(0);
			this.promoteDescLabel = (FairyGUI.GTextField)this.GetChildAt(0);
			this.promoteMaterialNode = (FairyGUI.GLabel)this.GetChildAt(1);
			this.noPromoteDescLabel = (FairyGUI.GTextField)this.GetChildAt(2);
		}

		/// <summary>
		/// The caller must pass non-null data, since IsMaxLevel is read at once.
		/// </summary>
		public void reload(IEquipmentData data)
		{
			this.status.selectedPage = data.IsMaxLevel ? "promote" : "noMaxLevel";

			if (this.status.selectedPage == "noMaxLevel")
				return;

			// promoteMaterialNode is expected to be a MaterialNode, because spareNode.reload is
			// called on it below.
			var spareNode = this.promoteMaterialNode as MaterialNode;

			var resourceList = DataHandler<FoodDataHandler>.Instance.GetFoodDatas (x => x.Config.Type == "equipmentMaterial");

			var _config = ConfigHandler<EquipmentGrowthDataHandler>.Instance.GetUpgradeGradeConfig (data.Grade);

			ObjectConfig _resultConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig (_config[0].Key);

			// With no matching food entry, the owned count shows as 0 instead of indexing an empty
			// list.
			if(resourceList.Count != 0){
				spareNode.reload (_config[0], resourceList [0].Count);
				return;
			}

			spareNode.reload (_config[0], 0);
		}
	}
}
