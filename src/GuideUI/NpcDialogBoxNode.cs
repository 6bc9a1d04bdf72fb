/*
 * Wraps the GuideUI dialog box and exposes its first child as a typed NpcDialogNode.
 */
namespace GuideUI
{
	using FairyGUI;
	
	public class NpcDialogBoxNode : GComponent
	{
		public NpcDialogNode dialogNode;
		public const string URL = "ui://risi38r3qu4x2";
		
		public NpcDialogBoxNode () : base()
		{
		}
		
		public static NpcDialogBoxNode CreateInstance()
		{
			return (NpcDialogBoxNode)UIPackage.CreateObject("GuideUI", "NpcDialogBoxNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// This cast works only if NpcDialogNode's URL was registered before the box was built,
			// because children are created along with the box.
			this.dialogNode = (NpcDialogNode)(this.GetChildAt(0));
		}
	}
}
