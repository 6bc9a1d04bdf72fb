/*
 * Typed FairyGUI label binding that adds a handle to its count text field.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
	public class NotEnoughCellNode : GLabel
	{
		public GTextField countLabel;

		public const string URL = "ui://i5c3g3lspmp5adiir";

		public NotEnoughCellNode()
		{
		}

		public static NotEnoughCellNode CreateInstance()
		{
			return (NotEnoughCellNode)UIPackage.CreateObject("EducationUI", "NotEnoughCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);
			// Child 0 is skipped, and child 1 must be a text field or the cast throws.
			countLabel = (GTextField)GetChildAt(1);
		}
	}
}
