/*
 * Exposes the graph child of the LevelUpUI dollar particle background as particleGraph.
 */
namespace LevelUpUI
{
	using FairyGUI;
	
	public class DollarParticleBgNode : GComponent
	{
		public GGraph particleGraph;
		public const string URL = "ui://1bqp08kb11ffa1";
		
		public DollarParticleBgNode () : base()
		{
		}
		
		public static DollarParticleBgNode CreateInstance()
		{
			return (DollarParticleBgNode)UIPackage.CreateObject("LevelUpUI", "DollarParticleBgNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// The field is set only after the base call has created the children.
			this.particleGraph = (GGraph)(this.GetChildAt(0));
		}
	}
}
