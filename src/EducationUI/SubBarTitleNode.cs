/*
 * Typed FairyGUI label binding that also exposes its first child as a background image.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class SubBarTitleNode : GLabel
	{
		public GImage titleBg;

		public const string URL = "ui://i5c3g3lsefdoadid9";

		public SubBarTitleNode()
		{
		}

		public static SubBarTitleNode CreateInstance()
		{
			return (SubBarTitleNode)UIPackage.CreateObject("EducationUI", "SubBarTitleNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Child 0 must be an image, or this cast throws.
			titleBg = (GImage)GetChildAt(0);
		}
	}
}
