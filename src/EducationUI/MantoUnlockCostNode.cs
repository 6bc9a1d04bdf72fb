/*
 * Exposes a loader and a text field of the MantoUnlockCostNode package item, taken from children 1
 * and 2; child 0 is left unbound.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class MantoUnlockCostNode : GComponent
	{
		public GLoader costIcon;
		public GTextField costLabel;

		public const string URL = "ui://i5c3g3lseug4taditw";

		public MantoUnlockCostNode()
		{
		}

		public static MantoUnlockCostNode CreateInstance()
		{
			return (MantoUnlockCostNode)UIPackage.CreateObject("EducationUI", "MantoUnlockCostNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			costIcon = (GLoader)GetChildAt(1);
			costLabel = (GTextField)GetChildAt(2);
		}
	}
}
