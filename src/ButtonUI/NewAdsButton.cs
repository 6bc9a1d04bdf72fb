/*
 * Wraps the NewAdsButton item of the ButtonUI package as a GComponent rather than a GButton. After
 * the base build, it caches its first four children by position.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class NewAdsButton : GComponent
	{
		public Btn_C7 bg;
		public GTextField title;
		public GImage adsIcon;
		public GTextField minusPercentage;
		public const string URL = "ui://1urp4ybgdgwga5g";

		public NewAdsButton()
		{
		}

		public static NewAdsButton CreateInstance()
		{
			return (NewAdsButton)UIPackage.CreateObject("ButtonUI", "NewAdsButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (Btn_C7)GetChildAt(0);
			title = (GTextField)GetChildAt(1);
			adsIcon = (GImage)GetChildAt(2);
			minusPercentage = (GTextField)GetChildAt(3);
		}
	}
}
