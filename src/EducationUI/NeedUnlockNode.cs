/*
 * A label type for the NeedUnlockNode package item, exposing its image at child 0 and text field
 * at child 1, bound in ConstructFromXML.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class NeedUnlockNode : GLabel
	{
		public GImage bg;
		public GTextField titleLabel;

		public const string URL = "ui://i5c3g3lsio8aadihf";

		public NeedUnlockNode()
		{
		}

		public static NeedUnlockNode CreateInstance()
		{
			return (NeedUnlockNode)UIPackage.CreateObject("EducationUI", "NeedUnlockNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)GetChildAt(0);
			titleLabel = (GTextField)GetChildAt(1);
		}
	}
}
