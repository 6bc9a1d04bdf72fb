/*
 * A button for the FriendshipPointBtn package item, exposing controller 0 and the loader at child
 * 0. FriendshipPointCellNode uses this type for both of its friendship buttons.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class FriendshipPointBtn : GButton
	{
		public Controller status;
		public GLoader bg;

		public const string URL = "ui://i5c3g3lscryjadijw";

		public FriendshipPointBtn()
		{
		}

		public static FriendshipPointBtn CreateInstance()
		{
			return (FriendshipPointBtn)UIPackage.CreateObject("EducationUI", "FriendshipPointBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GLoader)GetChildAt(0);
		}
	}
}
