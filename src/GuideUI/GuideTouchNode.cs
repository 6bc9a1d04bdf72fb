/*
 * A GButton subclass for the GuideUI touch item that exposes the graph child at index 4 as window.
 * It is set during ConstructFromXML.
 */
namespace GuideUI
{
	using FairyGUI;
	
	public class GuideTouchNode : GButton
	{
		public GGraph window;
		public const string URL = "ui://risi38r3qu4x6";
		
		public GuideTouchNode () : base()
		{
		}
		
		public static GuideTouchNode CreateInstance()
		{
			return (GuideTouchNode)UIPackage.CreateObject("GuideUI", "GuideTouchNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Children 0 to 3 stay unbound, and the item must decode as a button for this class to
			// apply.
			this.window = (GGraph)(this.GetChildAt(4));
		}
	}
}
