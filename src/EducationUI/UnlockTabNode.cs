/*
 * Typed FairyGUI binding exposing two graph children.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class UnlockTabNode : GComponent
	{
		public GGraph background;

		public GGraph graph;

		public const string URL = "ui://i5c3g3lsmqx5adigd";

		public UnlockTabNode()
		{
		}

		public static UnlockTabNode CreateInstance()
		{
			return (UnlockTabNode)UIPackage.CreateObject("EducationUI", "UnlockTabNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			background = (GGraph)GetChildAt(0);
			// Both are graphs, so swapping children 0 and 1 in the editor swaps these fields
			// without a cast error.
			graph = (GGraph)GetChildAt(1);
		}
	}
}
