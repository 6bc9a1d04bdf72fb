/*
 * Gives the Battle package's TopRoundNode component a typed wrapper whose roundSaGraph field
 * points at child 0 once the XML has been loaded.
 */
namespace Battle
{
	public class TopRoundNode : FairyGUI.GComponent
	{
		public FairyGUI.GGraph roundSaGraph;
		public const string URL = "ui://14mji3uqigsn2d";

		public TopRoundNode()
		{
		}

		public static TopRoundNode CreateInstance()
		{
			return (TopRoundNode)FairyGUI.UIPackage.CreateObject("Battle", "TopRoundNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			roundSaGraph = (FairyGUI.GGraph)this.GetChildAt(0);
		}
	}
}
