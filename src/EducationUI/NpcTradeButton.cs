/*
 * Typed FairyGUI button binding exposing one graph child.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class NpcTradeButton : GButton
	{
		public GGraph effectGraph;

		public const string URL = "ui://i5c3g3lso6eg43";

		public NpcTradeButton()
		{
		}

		public static NpcTradeButton CreateInstance()
		{
			return (NpcTradeButton)UIPackage.CreateObject("EducationUI", "NpcTradeButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Child 0 is left unbound, and child 1 must be a GGraph or the cast throws.
			effectGraph = (GGraph)GetChildAt(1);
		}
	}
}
