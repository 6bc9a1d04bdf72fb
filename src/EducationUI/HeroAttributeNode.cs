/*
 * A label type for the HeroAttributeNode package item. Its only bound part is the image at child
 * 0, assigned after the base label is built.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class HeroAttributeNode : GLabel
	{
		public GImage bg;
		public const string URL = "ui://i5c3g3lsmrfzadil7";

		public HeroAttributeNode()
		{
		}

		public static HeroAttributeNode CreateInstance()
		{
			return (HeroAttributeNode)UIPackage.CreateObject("EducationUI", "HeroAttributeNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
		}
	}
}
