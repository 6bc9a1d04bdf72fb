/*
 * Wraps the ButtonUI Btn_C7 button, which AdBtn nests as its background, and exposes its child 0
 * image as bg.
 */
namespace ButtonUI
{
	public class Btn_C7 : FairyGUI.GButton
	{
		public FairyGUI.GImage bg;
		public const string URL = "ui://1urp4ybgpg43a5d";

		public Btn_C7()
		{
		}

		public static Btn_C7 CreateInstance()
		{
			return (Btn_C7)FairyGUI.UIPackage.CreateObject("ButtonUI", "Btn_C7");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (FairyGUI.GImage)this.GetChildAt(0);
		}
	}
}
