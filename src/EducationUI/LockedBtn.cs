/*
 * A button for the LockedBtn package item. Its only bound part is the image at child 0, set after
 * the base button setup.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class LockedBtn : GButton
	{
		public GImage background;
		public const string URL = "ui://i5c3g3lslc6oadifb";

		public LockedBtn()
		{
		}

		public static LockedBtn CreateInstance()
		{
			return (LockedBtn)UIPackage.CreateObject("EducationUI", "LockedBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			background = (GImage)GetChildAt(0);
		}
	}
}
