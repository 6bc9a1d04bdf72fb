/*
 * Exposes controller 0 and the graph at child 0 of the MatesListExtraNode package item. The two
 * index 0 lookups read separate collections.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class MatesListExtraNode : GComponent
	{
		public Controller status;
		public GGraph tempNode;

		public const string URL = "ui://i5c3g3lsib4t8h";

		public MatesListExtraNode()
		{
		}

		public static MatesListExtraNode CreateInstance()
		{
			return (MatesListExtraNode)UIPackage.CreateObject("EducationUI", "MatesListExtraNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			tempNode = (GGraph)GetChildAt(0);
		}
	}
}
