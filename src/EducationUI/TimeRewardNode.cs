/*
 * Typed FairyGUI button binding exposing two graph children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class TimeRewardNode : GButton
	{
		public GGraph saNode;

		public GGraph effectSaNode;

		public const string URL = "ui://i5c3g3lsmf8ktaditx";

		public TimeRewardNode()
		{
		}

		public static TimeRewardNode CreateInstance()
		{
			return (TimeRewardNode)UIPackage.CreateObject("EducationUI", "TimeRewardNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			saNode = (GGraph)GetChildAt(0);
			// Both are graphs, so reordering children 0 and 1 in the editor swaps these fields
			// without a cast error.
			effectSaNode = (GGraph)GetChildAt(1);
		}
	}
}
