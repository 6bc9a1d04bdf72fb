/*
 * Typed FairyGUI label binding that also exposes its first child as a graph.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class ShopTipsNode : GLabel
	{
		public GGraph bg;

		public const string URL = "ui://i5c3g3lslsasadimy";

		public ShopTipsNode()
		{
		}

		public static ShopTipsNode CreateInstance()
		{
			return (ShopTipsNode)UIPackage.CreateObject("EducationUI", "ShopTipsNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Needs child 0 to be a graph, or the cast throws.
			bg = (GGraph)GetChildAt(0);
		}
	}
}
