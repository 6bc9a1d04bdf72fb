/*
 * A button for the FuseBtn package item, exposing controller 0 and a text field.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class FuseBtn : GButton
	{
		public Controller status;
		public GTextField timeLebel;
		public const string URL = "ui://i5c3g3lsjjhdadiio";

		public FuseBtn()
		{
		}

		public static FuseBtn CreateInstance()
		{
			return (FuseBtn)UIPackage.CreateObject("EducationUI", "FuseBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			// Children 0 to 2 get no field; the text field is taken from index 3.
			timeLebel = (GTextField)GetChildAt(3);
		}
	}
}
