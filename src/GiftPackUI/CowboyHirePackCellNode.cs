/*
 * Wraps a GiftPackUI package component so callers reach its reward icons, name and count labels,
 * star element, VIP and limit texts and buy button through typed fields instead of child indexes.
 * CreateInstance asks UIPackage to build the item. The framework then runs ConstructFromXML, and
 * only after that are the fields set.
 */
namespace GiftPackUI
{
	using FairyGUI;
	
	public class CowboyHirePackCellNode : GComponent
	{
		public GLoader reward1Icon;
		public GComponent starNode;
		public GLoader reward2Icon;
		public GTextField reward1NameLabel;
		public GTextField reward2NameLabel;
		public GTextField reward1CountLabel;
		public GTextField reward2CountLabel;
		public GImage vipBg;
		public GTextField vipLabel;
		public GTextField vipPointLabel;
		public GImage limitBg;
		public GTextField limitLabel;
		public GGroup limitGroup;
		public GButton buyBtn;
		/// <summary>
		/// CreateInstance's cast succeeds only if this URL was registered to this class through
		/// UIObjectFactory.SetPackageItemExtension before the object was created.
		/// </summary>
		public const string URL = "ui://6hi904vraqqbi";
		
		public CowboyHirePackCellNode () : base()
		{
		}
		
		public static CowboyHirePackCellNode CreateInstance()
		{
			return (CowboyHirePackCellNode)UIPackage.CreateObject("GiftPackUI", "CowboyHirePackCellNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			// The base call has to run first, because it creates the children that GetChildAt
			// reads below.
			base.ConstructFromXML(xml);
			// Children 0 to 2 and 14 are never bound. Each index must follow the package's child
			// order, or the cast throws InvalidCastException.
			this.reward1Icon = (GLoader)(this.GetChildAt(3));
			this.starNode = (GComponent)(this.GetChildAt(4));
			this.reward2Icon = (GLoader)(this.GetChildAt(5));
			this.reward1NameLabel = (GTextField)(this.GetChildAt(6));
			this.reward2NameLabel = (GTextField)(this.GetChildAt(7));
			this.reward1CountLabel = (GTextField)(this.GetChildAt(8));
			this.reward2CountLabel = (GTextField)(this.GetChildAt(9));
			this.vipBg = (GImage)(this.GetChildAt(10));
			this.vipLabel = (GTextField)(this.GetChildAt(11));
			this.vipPointLabel = (GTextField)(this.GetChildAt(12));
			this.limitBg = (GImage)(this.GetChildAt(13));
			this.limitLabel = (GTextField)(this.GetChildAt(15));
			this.limitGroup = (GGroup)(this.GetChildAt(16));
			this.buyBtn = (GButton)(this.GetChildAt(17));
		}
	}
}
