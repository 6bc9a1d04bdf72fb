/*
 * Wraps the MantoMinusGoldAdsButton item of the ButtonUI package, exposing a nested NewAdsButton,
 * a text field and a transition bound by position.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class MantoMinusGoldAdsButton : GButton
	{
		public NewAdsButton adsBtn;
		public GTextField vipDescLabel;
		public Transition adsBtnAni;
		public const string URL = "ui://1urp4ybgpg43a5f";

		public MantoMinusGoldAdsButton()
		{
		}

		public static MantoMinusGoldAdsButton CreateInstance()
		{
			return (MantoMinusGoldAdsButton)UIPackage.CreateObject("ButtonUI", "MantoMinusGoldAdsButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// This cast succeeds only because BindAll registers NewAdsButton for that child's URL.
			adsBtn = (NewAdsButton)GetChildAt(0);
			vipDescLabel = (GTextField)GetChildAt(1);
			adsBtnAni = GetTransitionAt(0);
		}
	}
}
