/*
 * A button for the GemUnlockButton package item that binds two images and a text field after the
 * base button setup.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class GemUnlockButton : GButton
	{
		public GImage background;
		public GImage dollarIcon;
		public GTextField openLabel;

		public const string URL = "ui://i5c3g3lsc3lw1v";

		public GemUnlockButton()
		{
		}

		public static GemUnlockButton CreateInstance()
		{
			return (GemUnlockButton)UIPackage.CreateObject("EducationUI", "GemUnlockButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			background = (GImage)GetChildAt(0);
			dollarIcon = (GImage)GetChildAt(1);
			// Index 2 is skipped, so the text field comes from child 3.
			openLabel = (GTextField)GetChildAt(3);
		}
	}
}
