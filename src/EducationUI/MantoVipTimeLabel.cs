/*
 * Wraps the MantoVipTimeLabel package item: an image at child 0 and text fields at children 1 and
 * 3, bound in ConstructFromXML.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class MantoVipTimeLabel : GComponent
	{
		public GImage timeIcon;
		public GTextField timeLabel;
		public GTextField normalTimeLabel;

		public const string URL = "ui://i5c3g3lsmm12tadir0";

		public MantoVipTimeLabel()
		{
		}

		public static MantoVipTimeLabel CreateInstance()
		{
			return (MantoVipTimeLabel)UIPackage.CreateObject("EducationUI", "MantoVipTimeLabel");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			timeIcon = (GImage)GetChildAt(0);
			timeLabel = (GTextField)GetChildAt(1);
			// Child 2 is skipped, so normalTimeLabel reads index 3.
			normalTimeLabel = (GTextField)GetChildAt(3);
		}
	}
}
