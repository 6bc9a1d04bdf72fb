/*
 * Binds the ChampionBoardUI package items to their classes and defines wrappers for the board's
 * panels, cup display, name row and fight button. BindAll records each item address with
 * UIObjectFactory, so that objects built from the package come back as these types. That includes
 * children nested inside other items. Each ConstructFromXML override calls the base first, then
 * stores controllers and children by fixed index. Several panels cast children to other types from
 * this package, so those casts depend on BindAll having run before the panels are built.
 */
namespace ChampionBoardUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class ChampionBoardUIBinder
    {
        /// <summary>
        /// Fourteen items are registered: seven through a class's URL constant and seven through a
        /// literal address. Both forms just pair an address with a type, so a typo in a literal
        /// shows up only later, when the cast on a created item fails. The order of these calls
        /// does not matter. What matters is that all of them come before creating any panel:
        /// ChampionDefenseLogNode and ChampionRivalNode cast children to ChampionTicketRefreshNode
        /// and ChampionRivalCellNode, and ChampionMainNode casts one to ChampionPersonalNode.
        /// </summary>
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension("ui://nqyh9sctmjf4t", typeof(ChampionSettlementRewardNode));
            UIObjectFactory.SetPackageItemExtension(ChampionCupNode.URL, typeof(ChampionCupNode));
            UIObjectFactory.SetPackageItemExtension(ChampionMainNode.URL, typeof(ChampionMainNode));
            UIObjectFactory.SetPackageItemExtension(ChampionRivalNode.URL, typeof(ChampionRivalNode));
            UIObjectFactory.SetPackageItemExtension(ChampionDefenseLogNode.URL, typeof(ChampionDefenseLogNode));
            UIObjectFactory.SetPackageItemExtension(ChampionRewardsNode.URL, typeof(ChampionRewardsNode));
            UIObjectFactory.SetPackageItemExtension("ui://nqyh9sctqbwf8", typeof(ChampionBoardCellNode));
            UIObjectFactory.SetPackageItemExtension(ChampionRankNameNode.URL, typeof(ChampionRankNameNode));
            UIObjectFactory.SetPackageItemExtension(ChampionFightingButton.URL, typeof(ChampionFightingButton));
            UIObjectFactory.SetPackageItemExtension("ui://nqyh9sctqbwfn", typeof(ChampionRivalCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://nqyh9sctqbwfo", typeof(ChampionTicketRefreshNode));
            UIObjectFactory.SetPackageItemExtension("ui://nqyh9sctqbwfp", typeof(ChampionDefenseLogCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://nqyh9sctqbwfq", typeof(ChampionRewardsCellNode));
            UIObjectFactory.SetPackageItemExtension("ui://nqyh9sctqbwfr", typeof(ChampionPersonalNode));
        }
    }
}
namespace ChampionBoardUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class ChampionCupNode : GComponent
    {
        public Controller status;
        public Controller typeStatus;
        public GImage background;
        public GTextField countLabel;
        public GLoader resourceIcon;
        public const string URL = "ui://nqyh9sctp8wa22";

		public static ChampionCupNode CreateInstance()
        {
            return (ChampionCupNode)UIPackage.CreateObject("ChampionBoardUI", "ChampionCupNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Two controllers, status at 0 and typeStatus at 1, are read, followed by children 0
            // to 2 in order.
            this.status = base.GetControllerAt(0);
            this.typeStatus = base.GetControllerAt(1);
            this.background = ((GImage)(this.GetChildAt(0)));
            this.countLabel = ((GTextField)(this.GetChildAt(1)));
            this.resourceIcon = ((GLoader)(this.GetChildAt(2)));
        }
    }
}
namespace ChampionBoardUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class ChampionDefenseLogNode : GComponent
    {
        public Controller status;
        public GLabel background;
        public GImage listBg;
        public ChampionTicketRefreshNode ticketRefreshNode;
        public GButton closeButton;
        public GList list;
        public GGroup defenseLogGroup;
        public const string URL = "ui://nqyh9sctqbwf2";

		public static ChampionDefenseLogNode CreateInstance()
        {
            return (ChampionDefenseLogNode)UIPackage.CreateObject("ChampionBoardUI", "ChampionDefenseLogNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            this.status = base.GetControllerAt(0);
            this.background = ((GLabel)(this.GetChildAt(0)));
            this.listBg = ((GImage)(this.GetChildAt(1)));
            // Child 2 must have been created as ChampionTicketRefreshNode. That needs its address
            // registered in BindAll; otherwise this cast throws InvalidCastException.
            this.ticketRefreshNode = ((ChampionTicketRefreshNode)(this.GetChildAt(2)));
            this.closeButton = ((GButton)(this.GetChildAt(3)));
            this.list = ((GList)(this.GetChildAt(4)));
            // Child 5 is not cached, so defenseLogGroup is read from index 6.
            this.defenseLogGroup = ((GGroup)(this.GetChildAt(6)));
        }
    }
}
namespace ChampionBoardUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class ChampionFightingButton : GButton
    {
        public Controller status;
        public GImage bg;
        public GImage ticketIcon;
        public GTextField countLabel;
        public GTextField desLabel;
        public GGroup ticketGroup;
        public GTextField duelLabel;
        public const string URL = "ui://nqyh9sctqbwfm";

		public static ChampionFightingButton CreateInstance()
        {
            return (ChampionFightingButton)UIPackage.CreateObject("ChampionBoardUI", "ChampionFightingButton");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // The field names and indices match RankFightingButton in ButtonUI, but bg is read
            // here as a GImage, so the two classes cannot share a child 0 of the same type.
            this.status = base.GetControllerAt(0);
            this.bg = ((GImage)(this.GetChildAt(0)));
            this.ticketIcon = ((GImage)(this.GetChildAt(1)));
            this.countLabel = ((GTextField)(this.GetChildAt(2)));
            this.desLabel = ((GTextField)(this.GetChildAt(3)));
            this.ticketGroup = ((GGroup)(this.GetChildAt(4)));
            this.duelLabel = ((GTextField)(this.GetChildAt(5)));
        }
    }
}
namespace ChampionBoardUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class ChampionMainNode : GComponent
    {
        public Controller status;
        public GGraph bg;
        public GComponent posterImg;
        public GLabel titleBg;
        public GButton logBtn;
        public GButton rewardsBtn;
        public GButton closeButton;
        public GList list;
        public GImage downBg;
        public ChampionPersonalNode personalNode;
        public GButton battleBtn;
        public GGroup downGroup;
        public GTextField resetTimeLabel;
        public const string URL = "ui://nqyh9sctqbwf0";

		public static ChampionMainNode CreateInstance()
        {
            return (ChampionMainNode)UIPackage.CreateObject("ChampionBoardUI", "ChampionMainNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Children 0 to 11 are all cached, one field each in index order. Inserting a child in
            // the package shifts every later cast.
            this.status = base.GetControllerAt(0);
            this.bg = ((GGraph)(this.GetChildAt(0)));
            // posterImg is typed only as GComponent, so any component item at child 1 satisfies
            // the cast.
            this.posterImg = ((GComponent)(this.GetChildAt(1)));
            this.titleBg = ((GLabel)(this.GetChildAt(2)));
            this.logBtn = ((GButton)(this.GetChildAt(3)));
            this.rewardsBtn = ((GButton)(this.GetChildAt(4)));
            this.closeButton = ((GButton)(this.GetChildAt(5)));
            this.list = ((GList)(this.GetChildAt(6)));
            this.downBg = ((GImage)(this.GetChildAt(7)));
            // This cast relies on the ChampionPersonalNode registration in BindAll, which uses a
            // literal address.
            this.personalNode = ((ChampionPersonalNode)(this.GetChildAt(8)));
            this.battleBtn = ((GButton)(this.GetChildAt(9)));
            this.downGroup = ((GGroup)(this.GetChildAt(10)));
            this.resetTimeLabel = ((GTextField)(this.GetChildAt(11)));
        }
    }
}
namespace ChampionBoardUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class ChampionRankNameNode : GComponent
    {
        public Controller status;
        public GTextField nameLabel;
        public GImage vipIcon;
        public GImage friendIcon;
        public GGraph nameTempNode;
        public const string URL = "ui://nqyh9sctqbwf9";

		public static ChampionRankNameNode CreateInstance()
        {
            return (ChampionRankNameNode)UIPackage.CreateObject("ChampionBoardUI", "ChampionRankNameNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // One controller and children 0 to 3 are read in order. nameTempNode is a GGraph, not
            // a text field.
            this.status = base.GetControllerAt(0);
            this.nameLabel = ((GTextField)(this.GetChildAt(0)));
            this.vipIcon = ((GImage)(this.GetChildAt(1)));
            this.friendIcon = ((GImage)(this.GetChildAt(2)));
            this.nameTempNode = ((GGraph)(this.GetChildAt(3)));
        }
    }
}
namespace ChampionBoardUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class ChampionRewardsNode : GComponent
    {
        public Controller rankStatus;
        public GLabel background;
        public GImage listBg;
        public GButton closeButton;
        public GList list;
        public GImage informationBg;
        public GTextField currentRankLabel;
        public GTextField rewardsInfoLabel;
        public GLoader rankIcon;
        public GTextField rankLevel;
        public GTextField noRank;
        public GGroup rewardsGroup;
        public const string URL = "ui://nqyh9sctqbwf3";

		public static ChampionRewardsNode CreateInstance()
        {
            return (ChampionRewardsNode)UIPackage.CreateObject("ChampionBoardUI", "ChampionRewardsNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // The single controller is stored as rankStatus rather than status, unlike the other
            // panels in this package.
            this.rankStatus = base.GetControllerAt(0);
            // All eleven children from 0 to 10 are cached in index order. rankIcon at child 7 is
            // the only loader among them; the rest are text, images, a label, a button, a list and
            // a group.
            this.background = ((GLabel)(this.GetChildAt(0)));
            this.listBg = ((GImage)(this.GetChildAt(1)));
            this.closeButton = ((GButton)(this.GetChildAt(2)));
            this.list = ((GList)(this.GetChildAt(3)));
            this.informationBg = ((GImage)(this.GetChildAt(4)));
            this.currentRankLabel = ((GTextField)(this.GetChildAt(5)));
            this.rewardsInfoLabel = ((GTextField)(this.GetChildAt(6)));
            this.rankIcon = ((GLoader)(this.GetChildAt(7)));
            this.rankLevel = ((GTextField)(this.GetChildAt(8)));
            this.noRank = ((GTextField)(this.GetChildAt(9)));
            this.rewardsGroup = ((GGroup)(this.GetChildAt(10)));
        }
    }
}
namespace ChampionBoardUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class ChampionRivalNode : GComponent
    {
        public Controller status;
        public GLabel background;
        public GImage topBg;
        public GButton closeButton;
        public ChampionTicketRefreshNode ticketTopNode;
        public GList list;
        public GImage downBg;
        public ChampionRivalCellNode friendRivalCellNode;
        public GTextField friendDesLabel;
        public GGroup friendGroup;
        public GTextField topDesLabel;
        public GTextField waitingDesLabel;
        public GGroup rivalGroup;
        public const string URL = "ui://nqyh9sctqbwf1";

		public static ChampionRivalNode CreateInstance()
        {
            return (ChampionRivalNode)UIPackage.CreateObject("ChampionBoardUI", "ChampionRivalNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Every child from 0 to 11 is cached in order, as in ChampionMainNode.
            this.status = base.GetControllerAt(0);
            this.background = ((GLabel)(this.GetChildAt(0)));
            this.topBg = ((GImage)(this.GetChildAt(1)));
            this.closeButton = ((GButton)(this.GetChildAt(2)));
            // ticketTopNode and friendRivalCellNode, at child 6, are both package types registered
            // in BindAll. Their casts need those registrations in place before the panel is built.
            this.ticketTopNode = ((ChampionTicketRefreshNode)(this.GetChildAt(3)));
            this.list = ((GList)(this.GetChildAt(4)));
            this.downBg = ((GImage)(this.GetChildAt(5)));
            this.friendRivalCellNode = ((ChampionRivalCellNode)(this.GetChildAt(6)));
            this.friendDesLabel = ((GTextField)(this.GetChildAt(7)));
            this.friendGroup = ((GGroup)(this.GetChildAt(8)));
            // friendGroup and rivalGroup are read as GGroup at children 8 and 11. Each is fetched
            // by index like any other child.
            this.topDesLabel = ((GTextField)(this.GetChildAt(9)));
            this.waitingDesLabel = ((GTextField)(this.GetChildAt(10)));
            this.rivalGroup = ((GGroup)(this.GetChildAt(11)));
        }
    }
}
