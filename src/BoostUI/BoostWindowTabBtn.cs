/*
 * Wraps the BoostUI tab button, exposing a type controller, a background loader and a red-point
 * image.
 */
namespace BoostUI
{
	public class BoostWindowTabBtn : FairyGUI.GButton
	{
		public FairyGUI.Controller type;
		public FairyGUI.GLoader background;
		public FairyGUI.GImage redPoint;
		public const string URL = "ui://i66vpns0itsl36";

		public BoostWindowTabBtn()
		{
		}

		public static BoostWindowTabBtn CreateInstance()
		{
			return (BoostWindowTabBtn)FairyGUI.UIPackage.CreateObject("BoostUI", "BoostWindowTabBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// Controller 1 is bound and controller 0 is left alone; child 1 also gets no field.
			type = this.GetControllerAt(1);
			background = (FairyGUI.GLoader)this.GetChildAt(0);
			redPoint = (FairyGUI.GImage)this.GetChildAt(2);
		}
	}
}
