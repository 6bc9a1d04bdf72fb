/*
 * Typed FairyGUI button binding exposing a controller, a nested button, a count text field and an
 * icon loader.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class TradeConfirmButton : GButton
	{
		public Controller status;

		public GButton bg;

		public GTextField refreshResourceCountLabel;

		public GLoader rewardIcon;

		public const string URL = "ui://i5c3g3lswrep4k";

		public TradeConfirmButton()
		{
		}

		public static TradeConfirmButton CreateInstance()
		{
			return (TradeConfirmButton)UIPackage.CreateObject("EducationUI", "TradeConfirmButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			status = GetControllerAt(0);
			bg = (GButton)GetChildAt(0);
			refreshResourceCountLabel = (GTextField)GetChildAt(2);
			// Child 1 is left unbound, and the fields take children 0, 2 and 3.
			rewardIcon = (GLoader)GetChildAt(3);
		}
	}
}
