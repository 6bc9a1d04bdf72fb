/*
 * Wraps the OpenPackgeAdButton item of the ButtonUI package. After the base build, it caches only
 * controller 1 and child 5, leaving the other controllers and children unbound.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class OpenPackgeAdButton : GButton
	{
		public Controller playerStatus;
		public GTextField vipSkipDescLabel;
		public const string URL = "ui://1urp4ybgkhmpa5s";

		public OpenPackgeAdButton()
		{
		}

		public static OpenPackgeAdButton CreateInstance()
		{
			return (OpenPackgeAdButton)UIPackage.CreateObject("ButtonUI", "OpenPackgeAdButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			playerStatus = GetControllerAt(1);
			vipSkipDescLabel = (GTextField)GetChildAt(5);
		}
	}
}
