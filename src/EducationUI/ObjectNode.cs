/*
 * Typed FairyGUI binding exposing the component's first child as a loader.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class ObjectNode : GComponent
	{
		public GLoader node;

		public const string URL = "ui://i5c3g3lsslkdadig5";

		public ObjectNode()
		{
		}

		public static ObjectNode CreateInstance()
		{
			return (ObjectNode)UIPackage.CreateObject("EducationUI", "ObjectNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Needs the base call first, which builds the children read here.
			node = (GLoader)GetChildAt(0);
		}
	}
}
