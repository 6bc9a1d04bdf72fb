/*
 * A button for the FreeRewardBtn package item. Its field is named like the class but holds the
 * graph at child 0, not the button itself.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class FreeRewardBtn : GButton
	{
		public GGraph freeRewardBtn;

		public const string URL = "ui://i5c3g3lshmatadilb";

		public FreeRewardBtn()
		{
		}

		public static FreeRewardBtn CreateInstance()
		{
			return (FreeRewardBtn)UIPackage.CreateObject("EducationUI", "FreeRewardBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			freeRewardBtn = (GGraph)GetChildAt(0);
		}
	}
}
