/*
 * Wraps the MantoTimeLabel package item, exposing the image at child 0 and the text field at child
 * 1. MantoVipTimeLabel binds the same first two children.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class MantoTimeLabel : GComponent
	{
		public GImage timeIcon;
		public GTextField timeLabel;

		public const string URL = "ui://i5c3g3lsmm12tadir1";

		public MantoTimeLabel()
		{
		}

		public static MantoTimeLabel CreateInstance()
		{
			return (MantoTimeLabel)UIPackage.CreateObject("EducationUI", "MantoTimeLabel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			timeIcon = (GImage)GetChildAt(0);
			timeLabel = (GTextField)GetChildAt(1);
		}
	}
}
