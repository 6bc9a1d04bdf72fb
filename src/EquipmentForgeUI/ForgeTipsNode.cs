/*
 * Switches the forge tips between upgrade and promote content. Each switch sets this node's status
 * page and copies the same page onto ForgeNode's tab controller, then reloads the matching child
 * node. reload chooses promote at max level and upgrade otherwise. Both select methods read
 * _equipmentData and forgeNode, so reload and the forgeNode link must come first.
 */
using FairyGUI;

namespace EquipmentForgeUI
{
	public class ForgeTipsNode : GComponent
	{
		const string MaxLevel = "maxLevel";
		const string Upgrade = "upgrade";

		const string MaxStar = "maxStar";
		const string Promote = "promote";

		const string NoUpgradeMaterial = "noUpgradeMaterial";

		/// <summary>
		/// Rich-text image tag put into the max-level label's text.
		/// </summary>
		const string StarIcon = "<img src='ui://CommonUI/StarIcon' width='100' height='100'/>";

		IEquipmentData _equipmentData;

		public ForgeNode forgeNode;
		public Controller status;
		public GRichTextField maxLevelLabel;
		public GTextField maxStarLabel;
		public ForgePromoteNode promoteNode;
		public ForgeUpgradeNode upgradeNode;

		public const string URL = "ui://2yjnquunl8x16";

		public override void ConstructFromResource ()
		{
			base.ConstructFromResource ();

			awake ();
		}

		void awake ()
		{
			string title = Common.LocalizedStringForKey("LEVEL HAS REACHED THE MAX LIMIT, AND YOU CAN CONTINUE TO UPGRADE AFTER PROMOTE {0}");
			// The star icon replaces the {0} placeholder in the localized text.
			this.maxLevelLabel.text = string.Format(title, StarIcon);
		}
			
		public void reload (IEquipmentData data)
		{
			_equipmentData = data;

			if(_equipmentData.IsMaxLevel){
				selectedPromote();
			}else{
				selectedUpgrade();
			}
		}

		public void selectedUpgrade ()
		{
			// At max level the upgrade tab shows "maxLevel" instead of "upgrade"; for example,
			// reload of a max-level item goes to promote, and tapping upgrade then lands on
			// "maxLevel".
			var page = _equipmentData.IsMaxLevel ? MaxLevel : Upgrade;
			this.status.selectedPage = page;
			this.forgeNode.tabNode.status.selectedPage = page;
			// The upgrade node may overwrite the page just set, choosing "noUpgradeMaterial" or
			// "upgrade" when the item is at neither max level nor max grade.
			this.upgradeNode.reload (_equipmentData);
		}

		public void selectedPromote ()
		{
			// "maxStar" replaces "promote" once the grade is at maximum.
			var page = _equipmentData.IsMaxGrade ? MaxStar : Promote;
			this.status.selectedPage = page;
			this.forgeNode.tabNode.status.selectedPage = page;
			this.promoteNode.reload (_equipmentData);
		}

		public static ForgeTipsNode CreateInstance ()
		{
			return (ForgeTipsNode)UIPackage.CreateObject ("EquipmentForgeUI", "ForgeTipsNode");
		}

		public override void ConstructFromXML (FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			this.status = this.GetControllerAt(0);
			this.maxLevelLabel = (GRichTextField)this.GetChildAt(0);
			this.maxStarLabel = (GTextField)this.GetChildAt(1);
			this.promoteNode = (ForgePromoteNode)this.GetChildAt(2);
			this.upgradeNode = (ForgeUpgradeNode)this.GetChildAt(3);
		}
	}
}
