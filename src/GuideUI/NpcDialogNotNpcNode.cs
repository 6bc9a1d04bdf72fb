/*
 * Binds the GuideUI dialog that shows text without an NPC image: its background, its rich text and
 * one transition. All are set in ConstructFromXML.
 */
namespace GuideUI
{
	using FairyGUI;
	
	public class NpcDialogNotNpcNode : GComponent
	{
		public GImage textBackground;
		public GRichTextField npcText;
		public Transition t1;
		public const string URL = "ui://risi38r3npa8e";
		
		public NpcDialogNotNpcNode () : base()
		{
		}
		
		public static NpcDialogNotNpcNode CreateInstance()
		{
			return (NpcDialogNotNpcNode)UIPackage.CreateObject("GuideUI", "NpcDialogNotNpcNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.textBackground = (GImage)(this.GetChildAt(0));
			this.npcText = (GRichTextField)(this.GetChildAt(1));
			// t1 is read from transition index 0. The name does not follow the index.
			this.t1 = this.GetTransitionAt(0);
		}
	}
}
