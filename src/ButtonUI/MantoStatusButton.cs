/*
 * Wraps the MantoStatusButton item of the ButtonUI package, exposing two controllers and six of
 * its children, bound by position after the base build from XML.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace ButtonUI
{
	public class MantoStatusButton : GButton
	{
		public Controller status;
		public Controller vipStatus;
		public Btn_C1 bg;
		public GTextField costLabel;
		public GLoader costIcon;
		public GTextField normalCostLabel;
		public GTextField vipCostLabel;
		public GLoader vipCostIcon;
		public const string URL = "ui://1urp4ybgcp534";

		public MantoStatusButton()
		{
		}

		public static MantoStatusButton CreateInstance()
		{
			return (MantoStatusButton)UIPackage.CreateObject("ButtonUI", "MantoStatusButton");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			vipStatus = GetControllerAt(1);
			// Children 2, 5 and 6 are not bound. The indices track the package's child order, so
			// reordering children there breaks these casts.
			bg = (Btn_C1)GetChildAt(0);
			costLabel = (GTextField)GetChildAt(1);
			costIcon = (GLoader)GetChildAt(3);
			normalCostLabel = (GTextField)GetChildAt(4);
			vipCostLabel = (GTextField)GetChildAt(7);
			vipCostIcon = (GLoader)GetChildAt(8);
		}
	}
}
