/*
 * Typed FairyGUI binding for the NoRecommand component, exposing its one text field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class NoRecommand : GComponent
	{
		public GTextField label;

		public const string URL = "ui://i5c3g3lsoxf1dibw";

		public NoRecommand()
		{
		}

		public static NoRecommand CreateInstance()
		{
			return (NoRecommand)UIPackage.CreateObject("EducationUI", "NoRecommand");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Child 0 must be a text field, or this cast throws.
			label = (GTextField)GetChildAt(0);
		}
	}
}
