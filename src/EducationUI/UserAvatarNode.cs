/*
 * Typed FairyGUI button binding with an image, a nested avatar button, a level text field and a
 * second button.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class UserAvatarNode : GButton
	{
		public GImage lvBackground;

		public GButton avatarNode;

		public GTextField lvLabel;

		public GButton showLevelInfoButton;

		public const string URL = "ui://i5c3g3lsgwnt3";

		public UserAvatarNode()
		{
		}

		public static UserAvatarNode CreateInstance()
		{
			return (UserAvatarNode)UIPackage.CreateObject("EducationUI", "UserAvatarNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			lvBackground = (GImage)GetChildAt(0);
			avatarNode = (GButton)GetChildAt(1);
			lvLabel = (GTextField)GetChildAt(2);
			// Children 0 to 3 are bound in order, and swapping the two buttons in the editor swaps
			// the fields silently.
			showLevelInfoButton = (GButton)GetChildAt(3);
		}
	}
}
