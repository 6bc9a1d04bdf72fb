/*
 * Binds the GuideUI NPC dialog to typed fields: a status controller, an NPC image, a text
 * background, two groups and a rich text field. They are filled in ConstructFromXML after the base
 * builds the children.
 */
namespace GuideUI
{
	using FairyGUI;
	
	public class NpcDialogNode : GComponent
	{
		public Controller status;
		public GImage leftupNpcNode;
		public GImage textBackground;
		public GGroup bgGroup;
		public GRichTextField leftupNpcText;
		public GGroup tabGroup;
		public const string URL = "ui://risi38r3qu4x3";
		
		public NpcDialogNode () : base()
		{
		}
		
		public static NpcDialogNode CreateInstance()
		{
			return (NpcDialogNode)UIPackage.CreateObject("GuideUI", "NpcDialogNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// The status controller has its own index sequence, separate from the children.
			this.status = this.GetControllerAt(0);
			this.leftupNpcNode = (GImage)(this.GetChildAt(0));
			this.textBackground = (GImage)(this.GetChildAt(1));
			this.bgGroup = (GGroup)(this.GetChildAt(2));
			this.leftupNpcText = (GRichTextField)(this.GetChildAt(3));
			// Children 4 and 5 are not bound, so tabGroup has to remain at index 6.
			this.tabGroup = (GGroup)(this.GetChildAt(6));
		}
	}
}
