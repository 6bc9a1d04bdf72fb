/*
 * Exposes the single transition of a GuideUI dialog arrow component as t0. The field is set once
 * construction from the package has finished.
 */
namespace GuideUI
{
	using FairyGUI;
	
	public class GuideDialogArrowNode : GComponent
	{
		public Transition t0;
		public const string URL = "ui://risi38r3uesgg";
		
		public GuideDialogArrowNode () : base()
		{
		}
		
		public static GuideDialogArrowNode CreateInstance()
		{
			return (GuideDialogArrowNode)UIPackage.CreateObject("GuideUI", "GuideDialogArrowNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Index 0 counts transitions only, not children.
			this.t0 = this.GetTransitionAt(0);
		}
	}
}
