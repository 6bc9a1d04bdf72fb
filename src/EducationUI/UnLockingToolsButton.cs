/*
 * Typed FairyGUI button binding exposing a controller, a loader background and four text fields.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class UnLockingToolsButton : GButton
	{
		public Controller status;

		public GLoader background;

		public GTextField reduceLabel;

		public GTextField boostTime;

		public GTextField adsDescLabel;

		public GTextField vipSkipDescLabel;

		public const string URL = "ui://i5c3g3lsc3lw1t";

		public UnLockingToolsButton()
		{
		}

		public static UnLockingToolsButton CreateInstance()
		{
			return (UnLockingToolsButton)UIPackage.CreateObject("EducationUI", "UnLockingToolsButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			background = (GLoader)GetChildAt(0);
			// Children 1, 4 and 6 are left unbound, and the text fields sit at 2, 3, 5 and 7.
			reduceLabel = (GTextField)GetChildAt(2);
			boostTime = (GTextField)GetChildAt(3);
			adsDescLabel = (GTextField)GetChildAt(5);
			// All four text fields share one type, so moving them in the editor swaps the fields
			// without throwing.
			vipSkipDescLabel = (GTextField)GetChildAt(7);
		}
	}
}
