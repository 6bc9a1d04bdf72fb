/*
 * Wraps the BoostUI VipGiftContentNode, whose child 1 is a nested VipGiftContentListNode exposed
 * as listNode.
 */
namespace BoostUI
{
	public class VipGiftContentNode : FairyGUI.GComponent
	{
		public VipGiftContentListNode listNode;
		public const string URL = "ui://i66vpns0sa7t1m";

		public VipGiftContentNode()
		{
		}

		public static VipGiftContentNode CreateInstance()
		{
			return (VipGiftContentNode)FairyGUI.UIPackage.CreateObject("BoostUI", "VipGiftContentNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			listNode = (VipGiftContentListNode)this.GetChildAt(1);
		}
	}
}
