/*
 * Wraps the BoostUI BuyPackBtn button, whose first child is itself a button exposed as bg.
 */
namespace BoostUI
{
	public class BuyPackBtn : FairyGUI.GButton
	{
		public FairyGUI.GButton bg;
		public const string URL = "ui://i66vpns0f4r83x";

		public BuyPackBtn()
		{
		}

		public static BuyPackBtn CreateInstance()
		{
			return (BuyPackBtn)FairyGUI.UIPackage.CreateObject("BoostUI", "BuyPackBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (FairyGUI.GButton)this.GetChildAt(0);
		}
	}
}
