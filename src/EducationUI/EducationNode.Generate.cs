/*
 * Binds the designer-built component's controller, children and transitions to typed fields once
 * its layout is loaded. CreateInstance asks the "EducationUI" package for the item.
 * ConstructFromXML calls the base first so the children exist, then casts each child by its
 * position in the layout. The FairyGUI base ConstructFromResource calls ConstructFromXML, so these
 * fields are filled before EducationNodeMain's ConstructFromResource runs Awake, and every other
 * partial file reads them from then on.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
    public partial class EducationNode : GComponent
    {
        /// <summary>
        /// Package resource address of this component, an alternative to the package and item names
        /// that CreateInstance passes.
        /// </summary>
        public const string URL = "ui://i5c3g3lsgwnt0";

        /// <summary>
        /// The cast succeeds only when EducationNode is registered as the extension class for this
        /// package item; otherwise CreateObject returns a plain GComponent and the cast throws.
        /// </summary>
        public static EducationNode CreateInstance() {
            return (EducationNode)UIPackage.CreateObject("EducationUI", "EducationNode");
        }

        

        /// <summary>
        /// Controller 0 holds the tab pages; the other files read its selectedPage as "manto",
        /// "trade", "battle", "weapon" or "mates" and index tabContentNodes by its selectedIndex,
        /// so its page order must match that array.
        /// </summary>
        public Controller page;
        public GGraph mantoBg;
        public GGraph tradeBg;
        public GGraph battleBg;
        public GGraph shopBg;
        public GGraph matesBg;
        public MatesNode matesNode;
        public WeaponNode weaponNode;
        public BattlePrepareNode battlePrepareNode;
        public MantoNode mantoNode;
        public TradeNode tradeNode;
        public GroundNode groundNode;
        public SubTopBar subTopBar;
        public GoldBoostBtn goldBoostBtn;
        public GButton vipNode;
        public GGroup vipGroup;
        public GProgressBar productProgressBar;
        public GProgressBar oreProgressBar;
        public GGroup depotBarNode;
        public BoostButton boostBtn;
        public EventPackBtn eventPackBtn;
        public GGroup leftTopGroup;
        public EntryComboBox entryComboxBox;
        public FbShareRewardBtn fbShareBtn;
        public ChatBtn chatBtn;
        public FreeAdRewardBtn freeAdRewardBtn;
        public InviteRewardBtn inviteRewardBtn;
        public DailyRewardBtn dailyRewardBtn;
        public GGraph topBtnPos3;
        public GGraph topBtnPos4;
        public GGraph topBtnPos2;
        public GGraph topBtnPos1;
        public GGraph topBtnPos5;
        public GGraph globalFlashGraph;
        public UnlockTabNode unlockTabNode;
        public GLabel tradeAlertNode;
        public GLabel mantoAlertNode;
        public BottomTabNode bottomNode;
        public EduTabButton mantoTabBtn;
        public EduTabButton tradeTabBtn;
        public EduTabButton battleTabBtn;
        public EduTabButton weaponTabBtn;
        public EduTabButton matesTabBtn;
        public GGroup tabRedGroup;
        public StatusBarNode statusNode;
        public FaqBtn faqBtn;
        public GGraph lockedGraph;
        public GGraph postmanGraph;
        public GComponent guideNpcNode;
        public GComponent confirmNode;
        public GButton testBtn;
        public GGraph guideMask;
        public EduAllianceTop allianceTopNode;
        public GGraph newbieGuideMask;
        public GGraph timeRewardSaNode;
        public TimeRewardNode timeRewardNode;
        public Transition upgrade;
        public Transition leftTra;
        public Transition rightTra;
        public Transition goldBoostTra;
        public Transition dailyReward;
        public Transition allianceTra;
        public Transition eventPackTra;

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Child indexes follow the child order in the editor, so adding, removing or
            // reordering a child there shifts every later index; the cast then throws or binds the
            // wrong object.
            page = GetControllerAt(0);
            mantoBg = (GGraph)GetChildAt(0);
            tradeBg = (GGraph)GetChildAt(1);
            battleBg = (GGraph)GetChildAt(2);
            shopBg = (GGraph)GetChildAt(3);
            matesBg = (GGraph)GetChildAt(4);
            matesNode = (MatesNode)GetChildAt(5);
            weaponNode = (WeaponNode)GetChildAt(6);
            battlePrepareNode = (BattlePrepareNode)GetChildAt(7);
            mantoNode = (MantoNode)GetChildAt(8);
            tradeNode = (TradeNode)GetChildAt(9);
            groundNode = (GroundNode)GetChildAt(10);
            subTopBar = (SubTopBar)GetChildAt(11);
            goldBoostBtn = (GoldBoostBtn)GetChildAt(12);
            // Awake and vipNodeReload cast this button to VipIconNode with "as" and use the result
            // at once, so the package item must be of that type.
            vipNode = (GButton)GetChildAt(13);
            // Children 14, 17 and 19 get no field; those positions are skipped.
            vipGroup = (GGroup)GetChildAt(15);
            // Awake casts both progress bars to ProgressBarRoundrect and writes to their
            // countLabel, so both items must be of that type.
            productProgressBar = (GProgressBar)GetChildAt(16);
            oreProgressBar = (GProgressBar)GetChildAt(18);
            depotBarNode = (GGroup)GetChildAt(20);
            boostBtn = (BoostButton)GetChildAt(21);
            eventPackBtn = (EventPackBtn)GetChildAt(22);
            leftTopGroup = (GGroup)GetChildAt(23);
            entryComboxBox = (EntryComboBox)GetChildAt(24);
            fbShareBtn = (FbShareRewardBtn)GetChildAt(25);
            chatBtn = (ChatBtn)GetChildAt(26);
            freeAdRewardBtn = (FreeAdRewardBtn)GetChildAt(27);
            inviteRewardBtn = (InviteRewardBtn)GetChildAt(28);
            dailyRewardBtn = (DailyRewardBtn)GetChildAt(29);
            topBtnPos3 = (GGraph)GetChildAt(30);
            topBtnPos4 = (GGraph)GetChildAt(31);
            topBtnPos2 = (GGraph)GetChildAt(32);
            topBtnPos1 = (GGraph)GetChildAt(33);
            topBtnPos5 = (GGraph)GetChildAt(34);
            globalFlashGraph = (GGraph)GetChildAt(35);
            unlockTabNode = (UnlockTabNode)GetChildAt(36);
            // Awake casts both alert labels to AlertBubbleNode and sets their titles straight
            // away, which requires both package items to be of that type.
            tradeAlertNode = (GLabel)GetChildAt(37);
            mantoAlertNode = (GLabel)GetChildAt(38);
            bottomNode = (BottomTabNode)GetChildAt(39);
            mantoTabBtn = (EduTabButton)GetChildAt(40);
            tradeTabBtn = (EduTabButton)GetChildAt(41);
            battleTabBtn = (EduTabButton)GetChildAt(42);
            weaponTabBtn = (EduTabButton)GetChildAt(43);
            matesTabBtn = (EduTabButton)GetChildAt(44);
            tabRedGroup = (GGroup)GetChildAt(45);
            statusNode = (StatusBarNode)GetChildAt(46);
            faqBtn = (FaqBtn)GetChildAt(47);
            lockedGraph = (GGraph)GetChildAt(48);
            postmanGraph = (GGraph)GetChildAt(49);
            guideNpcNode = (GComponent)GetChildAt(50);
            // Awake casts this child to ConfirmAniNode, and PlayConfirmAni uses that result, so
            // the item must be of that type.
            confirmNode = (GComponent)GetChildAt(51);
            testBtn = (GButton)GetChildAt(52);
            guideMask = (GGraph)GetChildAt(53);
            allianceTopNode = (EduAllianceTop)GetChildAt(54);
            newbieGuideMask = (GGraph)GetChildAt(55);
            timeRewardSaNode = (GGraph)GetChildAt(56);
            timeRewardNode = (TimeRewardNode)GetChildAt(57);
            // Transitions are bound by index in the same way; NpcUpgradeAnimat looks up "upgrade"
            // by name instead, so renaming it in the editor breaks only that call.
            upgrade = GetTransitionAt(0);
            leftTra = GetTransitionAt(1);
            rightTra = GetTransitionAt(2);
            goldBoostTra = GetTransitionAt(3);
            dailyReward = GetTransitionAt(4);
            allianceTra = GetTransitionAt(5);
            eventPackTra = GetTransitionAt(6);
        }
    }
}
