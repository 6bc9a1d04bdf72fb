/*
 * Typed FairyGUI binding exposing a countdown text field, with no timing logic of its own.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class SkillCountDownNode : GComponent
	{
		public GTextField countdownLabel;

		public const string URL = "ui://i5c3g3lserdw2l";

		public SkillCountDownNode()
		{
		}

		public static SkillCountDownNode CreateInstance()
		{
			return (SkillCountDownNode)UIPackage.CreateObject("EducationUI", "SkillCountDownNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Child 0 must be a text field, or this cast throws.
			countdownLabel = (GTextField)GetChildAt(0);
		}
	}
}
