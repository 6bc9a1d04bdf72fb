/*
 * Wraps the BoostUI subscription info panel. It exposes a status controller, a nested label-info
 * node and buy and close buttons.
 */
namespace BoostUI
{
	public class SubScriptionInfoNode : FairyGUI.GComponent
	{
		public FairyGUI.Controller status;
		public SubScriptionLabelInfoNode labelInfoNode;
		public FairyGUI.GButton buyBtn;
		public FairyGUI.GButton closeButton;
		public const string URL = "ui://i66vpns0anle45";

		public SubScriptionInfoNode()
		{
		}

		public static SubScriptionInfoNode CreateInstance()
		{
			return (SubScriptionInfoNode)FairyGUI.UIPackage.CreateObject("BoostUI", "SubScriptionInfoNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = this.GetControllerAt(0);
			// The nested SubScriptionLabelInfoNode cast needs that type registered first. Children
			// 0, 1, 4, 5 and 6 get no field, so all of these indices are fixed.
			labelInfoNode = (SubScriptionLabelInfoNode)this.GetChildAt(2);
			buyBtn = (FairyGUI.GButton)this.GetChildAt(3);
			closeButton = (FairyGUI.GButton)this.GetChildAt(7);
		}
	}
}
