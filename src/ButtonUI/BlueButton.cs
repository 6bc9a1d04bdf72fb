/*
 * Wraps the ButtonUI BlueButton and exposes child 0 as a nested Btn_C6, which must be registered
 * before this is built.
 */
namespace ButtonUI
{
	public class BlueButton : FairyGUI.GButton
	{
		public Btn_C6 bg;
		public const string URL = "ui://1urp4ybgdhx4a2z";

		public BlueButton()
		{
		}

		public static BlueButton CreateInstance()
		{
			return (BlueButton)FairyGUI.UIPackage.CreateObject("ButtonUI", "BlueButton");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (Btn_C6)this.GetChildAt(0);
		}
	}
}
