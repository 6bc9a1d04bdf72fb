/*
 * Binds the HeroEquipmentNode package item: controllers 0 and 1 plus five children (three loaders,
 * a label and a nested component), taken in layout order.
 */
namespace EducationUI
{
	using FairyGUI;
	using FairyGUI.Utils;
	
	public class HeroEquipmentNode : GComponent
	{
		public Controller bgStatus;
		public Controller type;
		public GLoader bgIcon;
		public GLoader emptyIcon;
		public GLoader iconNode;
		public GLabel levelNode;
		public GComponent starNode;

		public const string URL = "ui://i5c3g3lsmrfzadil8";

		public HeroEquipmentNode()
		{
		}

		public static HeroEquipmentNode CreateInstance()
		{
			return (HeroEquipmentNode)UIPackage.CreateObject("EducationUI", "HeroEquipmentNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Controllers are numbered separately from children, so bgStatus and bgIcon both use
			// index 0 without clashing.
			bgStatus = GetControllerAt(0);
			type = GetControllerAt(1);
			bgIcon = (GLoader)GetChildAt(0);
			emptyIcon = (GLoader)GetChildAt(1);
			iconNode = (GLoader)GetChildAt(2);
			levelNode = (GLabel)GetChildAt(3);
			starNode = (GComponent)GetChildAt(4);
		}
	}
}
