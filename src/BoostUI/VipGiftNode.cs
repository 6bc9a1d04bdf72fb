/*
 * Wraps the BoostUI VIP gift popup. Its first six children map in order to a background label,
 * close button, content node, buy button, animation node and redeem button.
 */
namespace BoostUI
{
	public class VipGiftNode : FairyGUI.GComponent
	{
		public FairyGUI.GLabel backgroundNode;
		public FairyGUI.GButton closeButton;
		public VipGiftContentNode contentNode;
		public FairyGUI.GButton buyBtn;
		public FairyGUI.GComponent confirmAniNode;
		public GetVipBtn redeemBtn;
		public const string URL = "ui://i66vpns0sa7t1l";

		public VipGiftNode()
		{
		}

		public static VipGiftNode CreateInstance()
		{
			return (VipGiftNode)FairyGUI.UIPackage.CreateObject("BoostUI", "VipGiftNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			backgroundNode = (FairyGUI.GLabel)this.GetChildAt(0);
			closeButton = (FairyGUI.GButton)this.GetChildAt(1);
			// Children 2 and 5 are cast to package types, so VipGiftContentNode and GetVipBtn must
			// both be registered before this popup is built.
			contentNode = (VipGiftContentNode)this.GetChildAt(2);
			buyBtn = (FairyGUI.GButton)this.GetChildAt(3);
			confirmAniNode = (FairyGUI.GComponent)this.GetChildAt(4);
			redeemBtn = (GetVipBtn)this.GetChildAt(5);
		}
	}
}
