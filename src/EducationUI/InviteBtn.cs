/*
 * A button for the InviteBtn package item, exposing controller 0 and, at child 0, another GButton
 * held in its bg field.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class InviteBtn : GButton
	{
		public Controller status;
		public GButton bg;
		public const string URL = "ui://i5c3g3lsc4e6adimx";

		public InviteBtn()
		{
		}

		public static InviteBtn CreateInstance()
		{
			return (InviteBtn)UIPackage.CreateObject("EducationUI", "InviteBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GButton)GetChildAt(0);
		}
	}
}
