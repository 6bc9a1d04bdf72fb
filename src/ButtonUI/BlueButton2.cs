/*
 * Wraps the ButtonUI BlueButton2. Its child 0 is cast to Btn_C6, so that type must be registered
 * before this button is created.
 */
namespace ButtonUI
{
	public class BlueButton2 : FairyGUI.GButton
	{
		public Btn_C6 bg;
		public const string URL = "ui://1urp4ybgbce4a5w";

		public BlueButton2()
		{
		}

		public static BlueButton2 CreateInstance()
		{
			return (BlueButton2)FairyGUI.UIPackage.CreateObject("ButtonUI", "BlueButton2");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (Btn_C6)this.GetChildAt(0);
		}
	}
}
