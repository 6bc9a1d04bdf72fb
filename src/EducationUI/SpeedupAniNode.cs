/*
 * Typed FairyGUI binding exposing a title text field and a value text field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class SpeedupAniNode : GComponent
	{
		public GTextField speedTitleLabel;

		public GTextField speedLabel;

		public const string URL = "ui://i5c3g3lsecwvtadiry";

		public SpeedupAniNode()
		{
		}

		public static SpeedupAniNode CreateInstance()
		{
			return (SpeedupAniNode)UIPackage.CreateObject("EducationUI", "SpeedupAniNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			speedTitleLabel = (GTextField)GetChildAt(0);
			// Both are text fields, so swapping children 0 and 1 in the editor swaps these fields
			// silently.
			speedLabel = (GTextField)GetChildAt(1);
		}
	}
}
