/*
 * Wraps the BoostUI VipCardDescNode component and exposes its first child as a rich text field,
 * cardContentLabel.
 */
namespace BoostUI
{
	public class VipCardDescNode : FairyGUI.GComponent
	{
		public FairyGUI.GRichTextField cardContentLabel;
		public const string URL = "ui://i66vpns0hnlk49";

		public VipCardDescNode()
		{
		}

		public static VipCardDescNode CreateInstance()
		{
			return (VipCardDescNode)FairyGUI.UIPackage.CreateObject("BoostUI", "VipCardDescNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			cardContentLabel = (FairyGUI.GRichTextField)this.GetChildAt(0);
		}
	}
}
