/*
 * Wraps the BoostUI BoostNode panel, FairyGUI's typed view of it. It exposes the tab controller,
 * three lists, three level labels, two arrow images, a title, a close button and an animation
 * node. FairyGUI fills every field inside ConstructFromXML, so they stay null until the component
 * has been built.
 */
namespace BoostUI
{
	public class BoostNode : FairyGUI.GComponent
	{
		public FairyGUI.Controller tab;
		public FairyGUI.GList vipCardList;
		public FairyGUI.GList packList;
		public FairyGUI.GComponent confirmAniNode;
		public FairyGUI.GTextField levelLabel1;
		public FairyGUI.GTextField levelLabel2;
		public FairyGUI.GTextField levelLabel3;
		public FairyGUI.GImage rightBtn;
		public FairyGUI.GImage leftBtn;
		public FairyGUI.GList btnList;
		public FairyGUI.GLabel popupTitle;
		public FairyGUI.GButton closeButton;
		public const string URL = "ui://i66vpns0i58nq";

		public BoostNode()
		{
		}

		public static BoostNode CreateInstance()
		{
			return (BoostNode)FairyGUI.UIPackage.CreateObject("BoostUI", "BoostNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			// The base call creates the children and controllers, so it must run before any
			// GetChildAt or GetControllerAt below.
			base.ConstructFromXML(xml);

			tab = this.GetControllerAt(0);
			// Children 0, 3 and 8 get no field. Every index here is fixed, so inserting or moving
			// a child in the editor shifts them and breaks the casts.
			vipCardList = (FairyGUI.GList)this.GetChildAt(1);
			packList = (FairyGUI.GList)this.GetChildAt(2);
			confirmAniNode = (FairyGUI.GComponent)this.GetChildAt(4);
			levelLabel1 = (FairyGUI.GTextField)this.GetChildAt(5);
			levelLabel2 = (FairyGUI.GTextField)this.GetChildAt(6);
			levelLabel3 = (FairyGUI.GTextField)this.GetChildAt(7);
			rightBtn = (FairyGUI.GImage)this.GetChildAt(9);
			leftBtn = (FairyGUI.GImage)this.GetChildAt(10);
			btnList = (FairyGUI.GList)this.GetChildAt(11);
			popupTitle = (FairyGUI.GLabel)this.GetChildAt(12);
			closeButton = (FairyGUI.GButton)this.GetChildAt(13);
		}
	}
}
