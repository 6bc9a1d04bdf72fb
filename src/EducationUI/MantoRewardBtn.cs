/*
 * A button for the MantoRewardBtn package item whose one bound part is a graph. Children 0 and 1
 * are not bound, so the graph comes from index 2.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class MantoRewardBtn : GButton
	{
		public GGraph saGrap;

		public const string URL = "ui://i5c3g3lssgs1tadiu7";

		public MantoRewardBtn()
		{
		}

		public static MantoRewardBtn CreateInstance()
		{
			return (MantoRewardBtn)UIPackage.CreateObject("EducationUI", "MantoRewardBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			saGrap = (GGraph)GetChildAt(2);
		}
	}
}
