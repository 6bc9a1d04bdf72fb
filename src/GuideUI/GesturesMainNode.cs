/*
 * Exposes a GuideUI gesture component's icon and its animation so callers can play the animation.
 * Both fields are set only in ConstructFromXML.
 */
namespace GuideUI
{
	using FairyGUI;
	
	public class GesturesMainNode : GComponent
	{
		public GImage gestureIcon;
		public Transition ani;
		public const string URL = "ui://risi38r3qu4x4";
		
		public GesturesMainNode () : base()
		{
		}
		
		public static GesturesMainNode CreateInstance()
		{
			return (GesturesMainNode)UIPackage.CreateObject("GuideUI", "GesturesMainNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.gestureIcon = (GImage)(this.GetChildAt(0));
			// Transitions have their own index sequence, separate from children.
			this.ani = this.GetTransitionAt(0);
		}
	}
}
