/*
 * Exposes the list at child 0 and the graph at child 1 of the FastSpeedUpPropListNode package
 * item. CreateInstance creates the item and ConstructFromXML binds both fields.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class FastSpeedUpPropListNode : GComponent
	{
		public GList propsList;
		public GGraph mask;

		public const string URL = "ui://i5c3g3lsm3s7tadiu6";

		public FastSpeedUpPropListNode()
		{
		}

		public static FastSpeedUpPropListNode CreateInstance()
		{
			return (FastSpeedUpPropListNode)UIPackage.CreateObject("EducationUI", "FastSpeedUpPropListNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			propsList = (GList)GetChildAt(0);
			mask = (GGraph)GetChildAt(1);
		}
	}
}
