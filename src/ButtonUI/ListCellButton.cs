/*
 * Wraps the ListCellButton item of the ButtonUI package. After the base build, ConstructFromXML
 * caches child 0, cast to Btn_C1, as bg.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class ListCellButton : GButton
	{
		public Btn_C1 bg;
		public const string URL = "ui://1urp4ybgpvpsa1x";

		public ListCellButton()
		{
		}

		public static ListCellButton CreateInstance()
		{
			return (ListCellButton)UIPackage.CreateObject("ButtonUI", "ListCellButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (Btn_C1)GetChildAt(0);
		}
	}
}
