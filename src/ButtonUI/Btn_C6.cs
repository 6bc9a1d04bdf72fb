/*
 * Wraps the ButtonUI Btn_C6 button, which the BlueButton types nest, and exposes its child 0 image
 * as bg.
 */
namespace ButtonUI
{
	public class Btn_C6 : FairyGUI.GButton
	{
		public FairyGUI.GImage bg;
		public const string URL = "ui://1urp4ybgpg43a5c";

		public Btn_C6()
		{
		}

		public static Btn_C6 CreateInstance()
		{
			return (Btn_C6)FairyGUI.UIPackage.CreateObject("ButtonUI", "Btn_C6");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (FairyGUI.GImage)this.GetChildAt(0);
		}
	}
}
