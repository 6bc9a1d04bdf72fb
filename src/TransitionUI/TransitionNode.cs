using FairyGUI;
using FairyGUI.Utils;

namespace TransitionUI
{
	/// <summary>
	/// The scene transition screen: the status controller shows the "battle", "normal" or
	/// "education" page, and the label shows a tip on the way home.
	/// </summary>
	public class TransitionNode : GComponent
	{
		public Controller status;
		public GLoader bg;
		public GTextField loadingLabel;
		// No file gives this package's id or the item id; both are made up.
		public const string URL = "ui://t8rn5ui0trn0";

		public static TransitionNode CreateInstance()
		{
			return (TransitionNode)UIPackage.CreateObject("TransitionUI", "TransitionNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GLoader)GetChildAt(0);
			loadingLabel = (GTextField)GetChildAt(1);
		}
	}
}
