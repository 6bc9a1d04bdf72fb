/*
 * Wraps the ForemanGradeNode package item and exposes a single child, the list at index 0, after
 * CreateInstance and ConstructFromXML have run.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class ForemanGradeNode : GComponent
	{
		public GList list;

		public const string URL = "ui://i5c3g3lsg1jjadinf";

		public ForemanGradeNode()
		{
		}

		public static ForemanGradeNode CreateInstance()
		{
			return (ForemanGradeNode)UIPackage.CreateObject("EducationUI", "ForemanGradeNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			list = (GList)GetChildAt(0);
		}
	}
}
