/*
 * Typed FairyGUI binding pairing a controller with a nested WesternEquipDescScrollNode and an icon
 * loader.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class WesternEquipDecNode : GComponent
	{
		public Controller hadSkill;

		public WesternEquipDescScrollNode skillDescLabelNode;

		public GLoader skillIcon;

		public const string URL = "ui://i5c3g3lsg88oadinl";

		public WesternEquipDecNode()
		{
		}

		public static WesternEquipDecNode CreateInstance()
		{
			return (WesternEquipDecNode)UIPackage.CreateObject("EducationUI", "WesternEquipDecNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			hadSkill = GetControllerAt(0);
			skillDescLabelNode = (WesternEquipDescScrollNode)GetChildAt(1);
			// Child 0 is skipped, and child 1 must be a WesternEquipDescScrollNode instance, or
			// its cast throws.
			skillIcon = (GLoader)GetChildAt(2);
		}
	}
}
