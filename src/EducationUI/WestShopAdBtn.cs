/*
 * Typed FairyGUI button binding exposing a controller and a nested background button.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class WestShopAdBtn : GButton
	{
		public Controller status;

		public GButton bg;

		public const string URL = "ui://i5c3g3lsmilqtadiso";

		public WestShopAdBtn()
		{
		}

		public static WestShopAdBtn CreateInstance()
		{
			return (WestShopAdBtn)UIPackage.CreateObject("EducationUI", "WestShopAdBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			// Child 0 must be a button, or this cast throws.
			bg = (GButton)GetChildAt(0);
		}
	}
}
