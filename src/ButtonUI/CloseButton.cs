/*
 * Wraps the CloseButton item of the ButtonUI package. After the base build, ConstructFromXML
 * caches child 0 as a GImage in closeIcon.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class CloseButton : GButton
	{
		public GImage closeIcon;
		public const string URL = "ui://1urp4ybgcp536";

		public CloseButton()
		{
		}

		public static CloseButton CreateInstance()
		{
			return (CloseButton)UIPackage.CreateObject("ButtonUI", "CloseButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			closeIcon = (GImage)GetChildAt(0);
		}
	}
}
