/*
 * Wraps the BoostUI code-entry panel. It exposes a title, a text input, a nested GetVipBtn, an
 * animation node and a close button, all taken by child index after the base build.
 */
namespace BoostUI
{
	public class CdKeyEnterNode : FairyGUI.GComponent
	{
		public FairyGUI.GTextField titleLabel;
		public GetVipBtn getVipBtn;
		public FairyGUI.GTextInput inputLabel;
		public FairyGUI.GComponent confirmAniNode;
		public FairyGUI.GButton closeButton;
		public const string URL = "ui://i66vpns0vzvg2r";

		public CdKeyEnterNode()
		{
		}

		public static CdKeyEnterNode CreateInstance()
		{
			return (CdKeyEnterNode)FairyGUI.UIPackage.CreateObject("BoostUI", "CdKeyEnterNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			titleLabel = (FairyGUI.GTextField)this.GetChildAt(1);
			// Child 4 can be cast to GetVipBtn only once BoostUIBinder.BindAll has registered that
			// type. Children 0, 2 and 3 are not bound.
			getVipBtn = (GetVipBtn)this.GetChildAt(4);
			inputLabel = (FairyGUI.GTextInput)this.GetChildAt(5);
			confirmAniNode = (FairyGUI.GComponent)this.GetChildAt(6);
			closeButton = (FairyGUI.GButton)this.GetChildAt(7);
		}
	}
}
