/*
 * Maps thirteen BattleOverUI package URLs to the classes that should be built for them. FairyGUI
 * then creates those classes rather than plain components and calls their ConstructFromXML
 * overrides. The CreateInstance casts and the typed child casts in this package rely on that
 * mapping.
 */
namespace BattleOverUI
{
	public class BattleOverUIBinder
	{
		public BattleOverUIBinder()
		{
		}
		
		/// <summary>
		/// Call this before any of these components is created. CreateObject returns the subclass
		/// only for a URL already mapped, so an earlier creation gives a base object and the casts
		/// that follow throw.
		/// </summary>
		public static void BindAll()
		{
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0b5tx5ogdjge1o", typeof(ForemanEquipmentNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0b5tx5ogf5tj31", typeof(BattleLeagueResultNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0b5tx5ogg3wq23", typeof(BattlePVEResultNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0b5tx5ogigso22", typeof(BattleResultWindowNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0b5tx5ogjcdz2r", typeof(BattleTrialResultNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0b5tx5ogkew12z", typeof(HeroPowerNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0b5tx5ogkew130", typeof(EnemyPowerNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0b5tx5ogqbwf1u", typeof(GrabNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0b5tx5ogqbwf1y", typeof(BattleResultNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0b5tx5ogthxh32", typeof(BattleRaidResultNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0b5tx5ogwex417", typeof(RoleCellNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0b5tx5ogxhz229", typeof(PVEHeroNode));
			FairyGUI.UIObjectFactory.SetPackageItemExtension("ui://0b5tx5ogxhz22a", typeof(PowerUpNode));
		}
	}
}
