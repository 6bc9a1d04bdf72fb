/*
 * Wraps the FBButton1 item of the ButtonUI package, caching controller 0 and children 0, 4 and 5
 * after the base build from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class FBButton1 : GButton
	{
		public Controller status;
		public Btn_C6 bg;
		public GTextField rewardCount;
		public GLoader rewardIcon;
		public const string URL = "ui://1urp4ybgq1wba5k";

		public FBButton1()
		{
		}

		public static FBButton1 CreateInstance()
		{
			return (FBButton1)UIPackage.CreateObject("ButtonUI", "FBButton1");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (Btn_C6)GetChildAt(0);
			// Children 1 to 3 stay unbound; the casts rely on the package's child order.
			rewardCount = (GTextField)GetChildAt(4);
			rewardIcon = (GLoader)GetChildAt(5);
		}
	}
}
