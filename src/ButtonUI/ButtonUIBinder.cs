/*
 * Registers each ButtonUI button class against its package item URL with FairyGUI's
 * UIObjectFactory. After that, creating an item with that URL, either directly or as a child
 * inside another component, yields an instance of the matching class instead of a plain GButton or
 * GComponent. The button classes here depend on this in two places: their CreateInstance methods
 * cast the created object to their own type, and their ConstructFromXML overrides cast children to
 * registered types such as Btn_C1 or NewAdsButton. BindAll therefore has to run before any of
 * those objects is created.
 */
using FairyGUI;

namespace ButtonUI
{
	/// <summary>
	/// Holds only the static registration step; instances carry no state.
	/// </summary>
	public class ButtonUIBinder
	{
		public ButtonUIBinder()
		{
		}

		/// <summary>
		/// Maps every URL constant to its class in one pass, so all mappings exist before anything
		/// is built and the order of the calls below does not matter. If an item is created before
		/// this runs, it comes back as the base FairyGUI type, and the casts in the button classes
		/// then throw InvalidCastException.
		/// </summary>
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(OrangeButton2.URL, typeof(OrangeButton2));
			UIObjectFactory.SetPackageItemExtension(SettingButton.URL, typeof(SettingButton));
			UIObjectFactory.SetPackageItemExtension(BlueButton2.URL, typeof(BlueButton2));
			UIObjectFactory.SetPackageItemExtension(MantoAdButton.URL, typeof(MantoAdButton));
			UIObjectFactory.SetPackageItemExtension(MantoStatusButton.URL, typeof(MantoStatusButton));
			UIObjectFactory.SetPackageItemExtension(OrangeButton9.URL, typeof(OrangeButton9));
			UIObjectFactory.SetPackageItemExtension(CloseButton.URL, typeof(CloseButton));
			UIObjectFactory.SetPackageItemExtension(KnockOffButton.URL, typeof(KnockOffButton));
			UIObjectFactory.SetPackageItemExtension(SkillTab.URL, typeof(SkillTab));
			UIObjectFactory.SetPackageItemExtension(ForemanActivateButton.URL, typeof(ForemanActivateButton));
			UIObjectFactory.SetPackageItemExtension(BlueButton1.URL, typeof(BlueButton1));
			UIObjectFactory.SetPackageItemExtension(UseAllSkillButton.URL, typeof(UseAllSkillButton));
			// NewAdsButton derives from GComponent rather than GButton but is registered the same
			// way. Without this line, MantoMinusGoldAdsButton's cast of its child 0 to
			// NewAdsButton fails.
			UIObjectFactory.SetPackageItemExtension(NewAdsButton.URL, typeof(NewAdsButton));
			UIObjectFactory.SetPackageItemExtension(BlueButton.URL, typeof(BlueButton));
			UIObjectFactory.SetPackageItemExtension(GrayButton.URL, typeof(GrayButton));
			UIObjectFactory.SetPackageItemExtension(YellowButton2.URL, typeof(YellowButton2));
			UIObjectFactory.SetPackageItemExtension(SmallUpgradeButton.URL, typeof(SmallUpgradeButton));
			UIObjectFactory.SetPackageItemExtension(SingleSelectedBtn.URL, typeof(SingleSelectedBtn));
			UIObjectFactory.SetPackageItemExtension(OrangeButton7.URL, typeof(OrangeButton7));
			UIObjectFactory.SetPackageItemExtension(RedButton1.URL, typeof(RedButton1));
			UIObjectFactory.SetPackageItemExtension(Pop2TabButton.URL, typeof(Pop2TabButton));
			UIObjectFactory.SetPackageItemExtension(OrangeButton8.URL, typeof(OrangeButton8));
			UIObjectFactory.SetPackageItemExtension(TabBtn2.URL, typeof(TabBtn2));
			UIObjectFactory.SetPackageItemExtension(RedButton2.URL, typeof(RedButton2));
			UIObjectFactory.SetPackageItemExtension(OrangeButton3.URL, typeof(OrangeButton3));
			UIObjectFactory.SetPackageItemExtension(OrangeButton1.URL, typeof(OrangeButton1));
			UIObjectFactory.SetPackageItemExtension(OpenPackgeAdButton.URL, typeof(OpenPackgeAdButton));
			UIObjectFactory.SetPackageItemExtension(GreenBtn.URL, typeof(GreenBtn));
			UIObjectFactory.SetPackageItemExtension(OrangeButton18.URL, typeof(OrangeButton18));
			UIObjectFactory.SetPackageItemExtension(ConfirmButton.URL, typeof(ConfirmButton));
			UIObjectFactory.SetPackageItemExtension(CancelButton.URL, typeof(CancelButton));
			UIObjectFactory.SetPackageItemExtension(AdBtn.URL, typeof(AdBtn));
			UIObjectFactory.SetPackageItemExtension(Pop5TabButton.URL, typeof(Pop5TabButton));
			UIObjectFactory.SetPackageItemExtension(OrangeButton10.URL, typeof(OrangeButton10));
			UIObjectFactory.SetPackageItemExtension(RedButton3.URL, typeof(RedButton3));
			UIObjectFactory.SetPackageItemExtension(RedButton4.URL, typeof(RedButton4));
			// The Btn_C types are registered alongside the buttons because several button classes
			// cast their child 0 to one of them.
			UIObjectFactory.SetPackageItemExtension(Btn_C1.URL, typeof(Btn_C1));
			UIObjectFactory.SetPackageItemExtension(Btn_C2.URL, typeof(Btn_C2));
			UIObjectFactory.SetPackageItemExtension(Btn_C4.URL, typeof(Btn_C4));
			UIObjectFactory.SetPackageItemExtension(Btn_C3.URL, typeof(Btn_C3));
			UIObjectFactory.SetPackageItemExtension(Btn_C5.URL, typeof(Btn_C5));
			UIObjectFactory.SetPackageItemExtension(Btn_C6.URL, typeof(Btn_C6));
			UIObjectFactory.SetPackageItemExtension(Btn_C7.URL, typeof(Btn_C7));
			UIObjectFactory.SetPackageItemExtension(Btn_C8.URL, typeof(Btn_C8));
			// This component holds a NewAdsButton as a child, which relies on the NewAdsButton
			// registration above.
			UIObjectFactory.SetPackageItemExtension(MantoMinusGoldAdsButton.URL, typeof(MantoMinusGoldAdsButton));
			UIObjectFactory.SetPackageItemExtension(ListCellButton.URL, typeof(ListCellButton));
			UIObjectFactory.SetPackageItemExtension(FacebookButton.URL, typeof(FacebookButton));
			UIObjectFactory.SetPackageItemExtension(FBButton1.URL, typeof(FBButton1));
			UIObjectFactory.SetPackageItemExtension(YellowButton.URL, typeof(YellowButton));
			UIObjectFactory.SetPackageItemExtension(OrangeButton11.URL, typeof(OrangeButton11));
			UIObjectFactory.SetPackageItemExtension(OrangeButton12.URL, typeof(OrangeButton12));
			UIObjectFactory.SetPackageItemExtension(OrangeButton17.URL, typeof(OrangeButton17));
			UIObjectFactory.SetPackageItemExtension(PowerButton.URL, typeof(PowerButton));
			UIObjectFactory.SetPackageItemExtension(OrangeButton15.URL, typeof(OrangeButton15));
			UIObjectFactory.SetPackageItemExtension(GreenPlusButton.URL, typeof(GreenPlusButton));
			UIObjectFactory.SetPackageItemExtension(OrangeButton13.URL, typeof(OrangeButton13));
			UIObjectFactory.SetPackageItemExtension(TabBtn3.URL, typeof(TabBtn3));
			UIObjectFactory.SetPackageItemExtension(DeleteTradeButton.URL, typeof(DeleteTradeButton));
			UIObjectFactory.SetPackageItemExtension(TrashCanButton.URL, typeof(TrashCanButton));
			UIObjectFactory.SetPackageItemExtension(RankFightingButton.URL, typeof(RankFightingButton));
			UIObjectFactory.SetPackageItemExtension(OrangeButton4.URL, typeof(OrangeButton4));
			UIObjectFactory.SetPackageItemExtension(UpAllButton.URL, typeof(UpAllButton));
			UIObjectFactory.SetPackageItemExtension(YellowButton1.URL, typeof(YellowButton1));
			UIObjectFactory.SetPackageItemExtension(OrangeButton14.URL, typeof(OrangeButton14));
			UIObjectFactory.SetPackageItemExtension(OrangePNBtn.URL, typeof(OrangePNBtn));
			UIObjectFactory.SetPackageItemExtension(RedButton.URL, typeof(RedButton));
			// As on every line here, the URL constant has to match the item's URL in the package,
			// or the mapping never applies.
			UIObjectFactory.SetPackageItemExtension(Btn_C12.URL, typeof(Btn_C12));
		}
	}
}
