/*
 * Gives the Battle package's SwingMidNode component a typed wrapper, so code can reach its first
 * child image through bgMid once FairyGUI has built it from XML.
 */
namespace Battle
{
	public class SwingMidNode : FairyGUI.GComponent
	{
		public FairyGUI.GImage bgMid;
		public const string URL = "ui://14mji3uqigsn2g";

		public SwingMidNode()
		{
		}

		public static SwingMidNode CreateInstance()
		{
			return (SwingMidNode)FairyGUI.UIPackage.CreateObject("Battle", "SwingMidNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bgMid = (FairyGUI.GImage)this.GetChildAt(0);
		}
	}
}
