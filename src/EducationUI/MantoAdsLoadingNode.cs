/*
 * Wraps the MantoAdsLoadingNode package item, exposing its image at child 0 and its text field at
 * child 1 as fields bound in ConstructFromXML.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class MantoAdsLoadingNode : GComponent
	{
		public GImage background;
		public GTextField title;

		public const string URL = "ui://i5c3g3lsm9mdadigb";

		public MantoAdsLoadingNode()
		{
		}

		public static MantoAdsLoadingNode CreateInstance()
		{
			return (MantoAdsLoadingNode)UIPackage.CreateObject("EducationUI", "MantoAdsLoadingNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			background = (GImage)GetChildAt(0);
			title = (GTextField)GetChildAt(1);
		}
	}
}
