/*
 * Typed FairyGUI binding exposing the component's first child as a graph.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class WeaponListExtraNode : GComponent
	{
		public GGraph graph;

		public const string URL = "ui://i5c3g3lsng5n5e";

		public WeaponListExtraNode()
		{
		}

		public static WeaponListExtraNode CreateInstance()
		{
			return (WeaponListExtraNode)UIPackage.CreateObject("EducationUI", "WeaponListExtraNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Needs the base call first, as it builds the children read here.
			graph = (GGraph)GetChildAt(0);
		}
	}
}
