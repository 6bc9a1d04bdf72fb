/*
 * Exposes the graph at child 0 of the MantoListExtraNode package item, bound in ConstructFromXML
 * after CreateInstance loads the item by name.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class MantoListExtraNode : GComponent
	{
		public GGraph drag;

		public const string URL = "ui://i5c3g3lsng5n5d";

		public MantoListExtraNode()
		{
		}

		public static MantoListExtraNode CreateInstance()
		{
			return (MantoListExtraNode)UIPackage.CreateObject("EducationUI", "MantoListExtraNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			drag = (GGraph)GetChildAt(0);
		}
	}
}
