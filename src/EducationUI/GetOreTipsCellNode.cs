/*
 * A label type for the GetOreTipsCellNode package item. Its one bound part is the rich text field
 * at child 0, set in ConstructFromXML.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class GetOreTipsCellNode : GLabel
	{
		public GRichTextField label;

		public const string URL = "ui://i5c3g3lsmsq8adihk";

		public GetOreTipsCellNode()
		{
		}

		public static GetOreTipsCellNode CreateInstance()
		{
			return (GetOreTipsCellNode)UIPackage.CreateObject("EducationUI", "GetOreTipsCellNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			label = (GRichTextField)GetChildAt(0);
		}
	}
}
