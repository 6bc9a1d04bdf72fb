/*
 * Binds the FriendRequestNode package item, mapping its first nine children in order to labels,
 * images, buttons, a list, a text field, a nested component and a group.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class FriendRequestNode : GComponent
	{
		public GLabel background;
		public GImage listBg;
		public GButton closeButton;
		public GImage informationBg;
		public GList friendList;
		public GButton acceptBtn;
		public GTextField rewardsInfoLabel;
		public GComponent confirmNode;
		public GGroup rewardsGroup;

		public const string URL = "ui://i5c3g3lsjsjgtadisr";

		public FriendRequestNode()
		{
		}

		public static FriendRequestNode CreateInstance()
		{
			return (FriendRequestNode)UIPackage.CreateObject("EducationUI", "FriendRequestNode");
		}

		/// <summary>
		/// Each cast follows the child order in the package layout; if an item is moved or its type
		/// changes, the matching cast throws InvalidCastException.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			background = (GLabel)GetChildAt(0);
			listBg = (GImage)GetChildAt(1);
			closeButton = (GButton)GetChildAt(2);
			informationBg = (GImage)GetChildAt(3);
			friendList = (GList)GetChildAt(4);
			acceptBtn = (GButton)GetChildAt(5);
			rewardsInfoLabel = (GTextField)GetChildAt(6);
			confirmNode = (GComponent)GetChildAt(7);
			rewardsGroup = (GGroup)GetChildAt(8);
		}
	}
}
