/*
 * Registers custom classes of the CowboyPackUI package with FairyGUI's UIObjectFactory, so that
 * each package item URL is built as its matching C# type. BindAll must run before any item of the
 * package is created. Otherwise FairyGUI builds plain base-class objects, the casts in each
 * CreateInstance throw, and the ConstructFromXML overrides that fill the typed child fields never
 * run.
 */
using FairyGUI;
using UnityEngine;

namespace CowboyPackUI
{
	// Token: 0x02000179 RID: 377
	public class CowboyPackUIBinder
	{
		// Token: 0x06000F51 RID: 3921 RVA: 0x00059114 File Offset: 0x00057314
		public static void BindAll()
		{
			// Registration is what makes FairyGUI call this type's ConstructFromXML, which reads
			// its children and six transitions by index.
			UIObjectFactory.SetPackageItemExtension(OpenPackageAdNode.URL, typeof(OpenPackageAdNode));
			UIObjectFactory.SetPackageItemExtension(CowboyPreviewNode.URL, typeof(CowboyPreviewNode));
			UIObjectFactory.SetPackageItemExtension(OpenPackageNode.URL, typeof(OpenPackageNode));
			// Literal URLs must match the package item exactly; a mismatch leaves that item built
			// as its base class.
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsdw85n", typeof(CowboyNode));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsdw85o", typeof(CowboyPackageBtn));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsdw85p", typeof(HiredCellNode));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsdw85q", typeof(CowboyListNode));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsdw85r", typeof(MoreCowboyCellNode));
			// BuyPackageConfirmNode casts its child at index 6 to BuyPackageConfirmBtn, so both
			// mappings must exist before a confirm node is created; their order inside this method
			// does not matter.
			UIObjectFactory.SetPackageItemExtension(BuyPackageConfirmNode.URL, typeof(BuyPackageConfirmNode));
			UIObjectFactory.SetPackageItemExtension(BuyPackageConfirmBtn.URL, typeof(BuyPackageConfirmBtn));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsfqt326", typeof(FoodNode));
			UIObjectFactory.SetPackageItemExtension(BattlePrepareEquipmentSkillNode.URL, typeof(BattlePrepareEquipmentSkillNode));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsgiyb2y", typeof(CowboyUpgradeLevelListNode));
			UIObjectFactory.SetPackageItemExtension(CowboyPromoteButton.URL, typeof(CowboyPromoteButton));
			UIObjectFactory.SetPackageItemExtension(SkilLevelDesNode.URL, typeof(SkilLevelDesNode));
			UIObjectFactory.SetPackageItemExtension(BattleSkillNode.URL, typeof(BattleSkillNode));
			// CowboyTierInfoNode casts its first child to CowboyTierInfoCellNode, which is
			// registered further down.
			UIObjectFactory.SetPackageItemExtension(CowboyTierInfoNode.URL, typeof(CowboyTierInfoNode));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmslb9x24l", typeof(SiphonRewardProgressNode));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsmbus31", typeof(CowboyUpgradeStarListNode));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsmgpl37", typeof(CowboyRoleNode));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsmgpl38", typeof(CowboyAttributeNode));
			UIObjectFactory.SetPackageItemExtension(TeamLogoNode.URL, typeof(TeamLogoNode));
			UIObjectFactory.SetPackageItemExtension(MiningLogoNode.URL, typeof(MiningLogoNode));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsmyae1j", typeof(HiredNode));
			UIObjectFactory.SetPackageItemExtension(ExpBar.URL, typeof(ExpBar));
			UIObjectFactory.SetPackageItemExtension(PromoteTitleNode.URL, typeof(PromoteTitleNode));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsmyae1o", typeof(CowboyPromoteNode));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsnvxu1z", typeof(LevelNode));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsop6w45", typeof(CowboyUpgradeTierNode));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsotq134", typeof(SkillDescNode));
			// Its three children are cast to CowboyPackageBtn, mapped by the literal URL above.
			UIObjectFactory.SetPackageItemExtension(CowboyPackageListNode.URL, typeof(CowboyPackageListNode));
			UIObjectFactory.SetPackageItemExtension(CowboyTierInfoCellNode.URL, typeof(CowboyTierInfoCellNode));
			UIObjectFactory.SetPackageItemExtension(SiphonRewardInfoNode.URL, typeof(SiphonRewardInfoNode));
			UIObjectFactory.SetPackageItemExtension("ui://gb6c1bmsxnrd2d", typeof(UseEggNode));
		}
	}
}
