/*
 * Exposes one image of the MantoTopBar package item, taken from child 1 because child 0 is not
 * bound.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class MantoTopBar : GComponent
	{
		public GImage groundLayer;

		public const string URL = "ui://i5c3g3lsng5n5a";

		public MantoTopBar()
		{
		}

		public static MantoTopBar CreateInstance()
		{
			return (MantoTopBar)UIPackage.CreateObject("EducationUI", "MantoTopBar");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			groundLayer = (GImage)GetChildAt(1);
		}
	}
}
