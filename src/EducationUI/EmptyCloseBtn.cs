/*
 * A button type for the EmptyCloseBtn package item. Its only bound part is the loader at child
 * index 0, set once the base button has been constructed.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class EmptyCloseBtn : GButton
	{
		public GLoader closeGraph;

		public const string URL = "ui://i5c3g3lsnjtntadioe";

		public EmptyCloseBtn()
		{
		}

		public static EmptyCloseBtn CreateInstance()
		{
			return (EmptyCloseBtn)UIPackage.CreateObject("EducationUI", "EmptyCloseBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			closeGraph = (GLoader)GetChildAt(0);
		}
	}
}
