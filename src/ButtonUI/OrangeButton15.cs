/*
 * Wraps the OrangeButton15 item of the ButtonUI package. After the base build, it caches
 * controller 1 as state and children 0 and 2 as background and itemIcon; controller 0 and child 1
 * stay unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class OrangeButton15 : GButton
	{
		public Controller state;
		public GImage background;
		public GLoader itemIcon;
		public const string URL = "ui://1urp4ybgsk6ka4h";

		public OrangeButton15()
		{
		}

		public static OrangeButton15 CreateInstance()
		{
			return (OrangeButton15)UIPackage.CreateObject("ButtonUI", "OrangeButton15");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			state = GetControllerAt(1);
			background = (GImage)GetChildAt(0);
			itemIcon = (GLoader)GetChildAt(2);
		}
	}
}
