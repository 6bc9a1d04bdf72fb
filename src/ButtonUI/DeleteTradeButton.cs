/*
 * Wraps the DeleteTradeButton item of the ButtonUI package. After the base build, ConstructFromXML
 * caches child 0, cast to Btn_C1, as bg, so that child must stay first.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class DeleteTradeButton : GButton
	{
		public Btn_C1 bg;
		public const string URL = "ui://1urp4ybgvjag1g";

		public DeleteTradeButton()
		{
		}

		public static DeleteTradeButton CreateInstance()
		{
			return (DeleteTradeButton)UIPackage.CreateObject("ButtonUI", "DeleteTradeButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (Btn_C1)GetChildAt(0);
		}
	}
}
