/*
 * Typed FairyGUI binding exposing the component's first child as a graph.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class PostmanNode : GComponent
	{
		public GGraph postmanGraph;

		public const string URL = "ui://i5c3g3lsxwcjadigz";

		public PostmanNode()
		{
		}

		public static PostmanNode CreateInstance()
		{
			return (PostmanNode)UIPackage.CreateObject("EducationUI", "PostmanNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// The base call must run first, as it builds the children read by index.
			postmanGraph = (GGraph)GetChildAt(0);
		}
	}
}
