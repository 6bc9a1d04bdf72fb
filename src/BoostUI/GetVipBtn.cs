/*
 * Wraps the BoostUI GetVipBtn button and binds only its second controller as type; CdKeyEnterNode
 * and VipGiftNode embed it.
 */
namespace BoostUI
{
	public class GetVipBtn : FairyGUI.GButton
	{
		public FairyGUI.Controller type;
		public const string URL = "ui://i66vpns0vzvg2q";

		public GetVipBtn()
		{
		}

		public static GetVipBtn CreateInstance()
		{
			return (GetVipBtn)FairyGUI.UIPackage.CreateObject("BoostUI", "GetVipBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			type = this.GetControllerAt(1);
		}
	}
}
