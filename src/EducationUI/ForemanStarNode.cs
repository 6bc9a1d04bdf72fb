/*
 * Exposes the image at child 0 of the ForemanStarNode package item. CreateInstance builds the item
 * from the EducationUI package and ConstructFromXML binds the field.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class ForemanStarNode : GComponent
	{
		public GImage starIcon;

		public const string URL = "ui://i5c3g3lsg1jjading";

		public ForemanStarNode()
		{
		}

		public static ForemanStarNode CreateInstance()
		{
			return (ForemanStarNode)UIPackage.CreateObject("EducationUI", "ForemanStarNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			starIcon = (GImage)GetChildAt(0);
		}
	}
}
