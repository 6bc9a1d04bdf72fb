/*
 * Wraps the BoostUI gift content list, exposing a status controller and a list.
 */
namespace BoostUI
{
	public class VipGiftContentListNode : FairyGUI.GComponent
	{
		public FairyGUI.Controller status;
		public FairyGUI.GList list;
		public const string URL = "ui://i66vpns0sa7t1n";

		public VipGiftContentListNode()
		{
		}

		public static VipGiftContentListNode CreateInstance()
		{
			return (VipGiftContentListNode)FairyGUI.UIPackage.CreateObject("BoostUI", "VipGiftContentListNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = this.GetControllerAt(0);
			// The list sits at child 11, and children 0 to 10 get no field, so adding a child
			// before it shifts this index.
			list = (FairyGUI.GList)this.GetChildAt(11);
		}
	}
}
