/*
 * Wraps the ButtonUI Btn_C1 button and exposes its first child image as bg once the base build has
 * run.
 */
namespace ButtonUI
{
	public class Btn_C1 : FairyGUI.GButton
	{
		public FairyGUI.GImage bg;
		public const string URL = "ui://1urp4ybgpg43a56";

		public Btn_C1()
		{
		}

		public static Btn_C1 CreateInstance()
		{
			return (Btn_C1)FairyGUI.UIPackage.CreateObject("ButtonUI", "Btn_C1");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (FairyGUI.GImage)this.GetChildAt(0);
		}
	}
}
