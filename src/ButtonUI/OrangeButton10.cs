/*
 * Wraps the OrangeButton10 item of the ButtonUI package. After the base build, it caches
 * controllers 1 and 2 and children 2 and 3, leaving controller 0 and children 0 and 1 unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class OrangeButton10 : GButton
	{
		public Controller status;
		public Controller resourceEnough;
		public GTextField dollarCount;
		public GLoader resourcesIcon;
		public const string URL = "ui://1urp4ybgmyaea34";

		public OrangeButton10()
		{
		}

		public static OrangeButton10 CreateInstance()
		{
			return (OrangeButton10)UIPackage.CreateObject("ButtonUI", "OrangeButton10");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(1);
			resourceEnough = GetControllerAt(2);
			dollarCount = (GTextField)GetChildAt(2);
			resourcesIcon = (GLoader)GetChildAt(3);
		}
	}
}
