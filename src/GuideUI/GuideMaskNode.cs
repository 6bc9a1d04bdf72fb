/*
 * Gives typed access to one graph child of the GuideUI mask component, named window. It is null
 * until ConstructFromXML has run.
 */
namespace GuideUI
{
	using FairyGUI;
	
	public class GuideMaskNode : GComponent
	{
		public GGraph window;
		public const string URL = "ui://risi38r3qu4x1";
		
		public GuideMaskNode () : base()
		{
		}
		
		public static GuideMaskNode CreateInstance()
		{
			return (GuideMaskNode)UIPackage.CreateObject("GuideUI", "GuideMaskNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Children 0 to 3 are not bound, so the mask component must keep at least five
			// children.
			this.window = (GGraph)(this.GetChildAt(4));
		}
	}
}
