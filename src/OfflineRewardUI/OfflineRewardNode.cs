/*
 * Types the offline reward window. It binds a label background, a grab button, nested content and
 * description nodes, an animation graph and its first transition.
 */
namespace OfflineRewardUI
{
	using FairyGUI;
	using FairyGUI.Utils;

	public class OfflineRewardNode : GComponent
	{
		public GLabel bg;
		public GButton grabButton;
		public OfflineRewardContentNode contentNode;
		public OfflineRewardDescNode descNode;
		public GGraph aniGraph;
		public Transition showButton;
		public const string URL = "ui://3ziko0axicjh6";

		public static OfflineRewardNode CreateInstance()
		{
			return (OfflineRewardNode)UIPackage.CreateObject("OfflineRewardUI", "OfflineRewardNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GLabel)GetChildAt(0);
			// Child 1 is skipped. Indices 3 and 4 must hold the registered content and description
			// classes.
			grabButton = (GButton)GetChildAt(2);
			contentNode = (OfflineRewardContentNode)GetChildAt(3);
			descNode = (OfflineRewardDescNode)GetChildAt(4);
			aniGraph = (GGraph)GetChildAt(5);
			showButton = GetTransitionAt(0);
		}
	}
}
