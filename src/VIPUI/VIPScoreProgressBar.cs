using FairyGUI;
using FairyGUI.Utils;

namespace VIPUI
{
	/// <summary>
	/// The VIP score bar: the points bar and the "current/next" label that VIPProgressNode sets.
	/// </summary>
	public class VIPScoreProgressBar : GComponent
	{
		public GProgressBar pointsProgressBar;
		public GTextField scoreLabel;
		// The item id is made up within the package id (rp2ll7lb); no file gives it.
		public const string URL = "ui://rp2ll7lbh7sk6";

		public static VIPScoreProgressBar CreateInstance()
		{
			return (VIPScoreProgressBar)UIPackage.CreateObject("VIPUI", "VIPScoreProgressBar");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			pointsProgressBar = (GProgressBar)GetChildAt(0);
			scoreLabel = (GTextField)GetChildAt(1);
		}
	}
}
