/*
 * Exposes the loader at child 0 of the HeroCellItemNode package item. CreateInstance builds the
 * item by name and ConstructFromXML binds the field.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class HeroCellItemNode : GComponent
	{
		public GLoader heroIcon;

		public const string URL = "ui://i5c3g3lst2hhadijr";

		public HeroCellItemNode()
		{
		}

		public static HeroCellItemNode CreateInstance()
		{
			return (HeroCellItemNode)UIPackage.CreateObject("EducationUI", "HeroCellItemNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			heroIcon = (GLoader)GetChildAt(0);
		}
	}
}
