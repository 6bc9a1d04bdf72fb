/*
 * A button for the HolidayInnBtn package item with controller 0, a graph and a BuildingIconNode,
 * bound by child position.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class HolidayInnBtn : GButton
	{
		public Controller levelStatus;
		public GGraph effectGraph;
		public BuildingIconNode innAlertNode;

		public const string URL = "ui://i5c3g3lstqr096";

		public HolidayInnBtn()
		{
		}

		public static HolidayInnBtn CreateInstance()
		{
			return (HolidayInnBtn)UIPackage.CreateObject("EducationUI", "HolidayInnBtn");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			levelStatus = GetControllerAt(0);
			// Child 0 is left unbound; child binding starts at index 1.
			effectGraph = (GGraph)GetChildAt(1);
			innAlertNode = (BuildingIconNode)GetChildAt(2);
		}
	}
}
