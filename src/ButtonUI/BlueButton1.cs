/*
 * Wraps the ButtonUI BlueButton1 and exposes child 0 as a nested Btn_C6, so that type must be
 * registered before creation.
 */
namespace ButtonUI
{
	public class BlueButton1 : FairyGUI.GButton
	{
		public Btn_C6 bg;
		public const string URL = "ui://1urp4ybgcryja3k";

		public BlueButton1()
		{
		}

		public static BlueButton1 CreateInstance()
		{
			return (BlueButton1)FairyGUI.UIPackage.CreateObject("ButtonUI", "BlueButton1");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (Btn_C6)this.GetChildAt(0);
		}
	}
}
