/*
 * Exposes the loader at child 0 and the text field at child 1 of the IncomeCountNode package item.
 * CreateInstance creates the item and ConstructFromXML binds the fields.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class IncomeCountNode : GComponent
	{
		public GLoader oreIcon;
		public GTextField countLabel;

		public const string URL = "ui://i5c3g3ls8y28iab";

		public IncomeCountNode()
		{
		}

		public static IncomeCountNode CreateInstance()
		{
			return (IncomeCountNode)UIPackage.CreateObject("EducationUI", "IncomeCountNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			oreIcon = (GLoader)GetChildAt(0);
			countLabel = (GTextField)GetChildAt(1);
		}
	}
}
