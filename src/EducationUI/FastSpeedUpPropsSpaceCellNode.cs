/*
 * Holds one graph, the child at index 0, for the FastSpeedUpPropsSpaceCellNode package item.
 * CreateInstance loads the item by name and ConstructFromXML binds the field.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class FastSpeedUpPropsSpaceCellNode : GComponent
	{
		public GGraph sa;

		public const string URL = "ui://i5c3g3lsnj60tadiv1";

		public FastSpeedUpPropsSpaceCellNode()
		{
		}

		public static FastSpeedUpPropsSpaceCellNode CreateInstance()
		{
			return (FastSpeedUpPropsSpaceCellNode)UIPackage.CreateObject("EducationUI", "FastSpeedUpPropsSpaceCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			sa = (GGraph)GetChildAt(0);
		}
	}
}
