/*
 * Binds a GiftPackUI pack cell to typed fields: a controller, a background loader, a cell list,
 * VIP and limit labels, and a buy button. ConstructFromXML fills these fields once base
 * construction has created the children.
 */
namespace GiftPackUI
{
	using FairyGUI;
	
	public class SkillandEquipCellPackNode : GComponent
	{
		public Controller type;
		public GLoader bg;
		public GList cellList;
		public GImage vipBg;
		public GTextField vipLabel;
		public GTextField vipPointLabel;
		public GImage limitBg;
		public GTextField limitLabel;
		public GGroup limitGroup;
		public GButton buyBtn;
		public const string URL = "ui://6hi904vrm12a1f";
		
		public SkillandEquipCellPackNode () : base()
		{
		}
		
		public static SkillandEquipCellPackNode CreateInstance()
		{
			return (SkillandEquipCellPackNode)UIPackage.CreateObject("GiftPackUI", "SkillandEquipCellPackNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			// Controllers have their own index sequence, separate from children, so index 0 here
			// and child index 0 below refer to different things.
			this.type = this.GetControllerAt(0);
			this.bg = (GLoader)(this.GetChildAt(0));
			this.cellList = (GList)(this.GetChildAt(1));
			this.vipBg = (GImage)(this.GetChildAt(2));
			this.vipLabel = (GTextField)(this.GetChildAt(3));
			this.vipPointLabel = (GTextField)(this.GetChildAt(4));
			this.limitBg = (GImage)(this.GetChildAt(5));
			// Child 6 is skipped, so every index from this line down stays one higher than its
			// position among the bound fields.
			this.limitLabel = (GTextField)(this.GetChildAt(7));
			this.limitGroup = (GGroup)(this.GetChildAt(8));
			this.buyBtn = (GButton)(this.GetChildAt(9));
		}
	}
}
