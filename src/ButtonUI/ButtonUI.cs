/*
 * Typed wrappers for the button items of the ButtonUI package, with one class per button. Each
 * CreateInstance asks UIPackage to build the item by package name and item name, then casts the
 * result to its class. Each ConstructFromXML override first lets GButton run its own setup from
 * the same XML. It then stores chosen controllers, a transition and children into public fields by
 * fixed index. Those fields stay null until ConstructFromXML has run. Every index and cast mirrors
 * the item's layout in the package, so if children are reordered there, the matching lines here
 * must change too.
 */
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class OrangeButton8 : GButton
    {
        public Controller status;
        public GTextField dollarCount;
        public GTextField originalDollar;
        /// <summary>
        /// This is the package item address. The binders in this document pass constants like this
        /// one to UIObjectFactory.SetPackageItemExtension, so that creating the item yields this
        /// class instead of a plain GButton.
        /// </summary>
        public const string URL = "ui://1urp4ybgi58na2t";

		/// <summary>
		/// The explicit cast works only when the item is registered with OrangeButton8 as its
		/// extension type. If a plain GButton comes back, the cast throws InvalidCastException. A
		/// null result passes through the cast as null.
		/// </summary>
		public static OrangeButton8 CreateInstance()
        {
            return (OrangeButton8)UIPackage.CreateObject("ButtonUI", "OrangeButton8");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            // GButton finishes reading its own settings from the XML before any field below is
            // assigned, so the base call stays first.
            base.ConstructFromXML(xml);
            
            // Status is the controller at index 1; the controller at index 0 is not stored in any
            // field of this class.
            this.status = base.GetControllerAt(1);
            // Children 3 and 4 are read as text fields, and children 0 to 2 are left uncached. A
            // child of another type at these indices makes the cast throw InvalidCastException.
            this.dollarCount = ((GTextField)(this.GetChildAt(3)));
            this.originalDollar = ((GTextField)(this.GetChildAt(4)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class OrangeButton9 : GButton
    {
        public Controller status;
        public GLoader background;
        public GImage redPoint;
        public const string URL = "ui://1urp4ybgcp535";

		public static OrangeButton9 CreateInstance()
        {
            return (OrangeButton9)UIPackage.CreateObject("ButtonUI", "OrangeButton9");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Here status is controller 0, while OrangeButton8 reads index 1. Each class follows
            // its own item's controller list, so the index cannot be copied between classes.
            this.status = base.GetControllerAt(0);
            this.background = ((GLoader)(this.GetChildAt(0)));
            // Child 1 is skipped, so redPoint is the third child.
            this.redPoint = ((GImage)(this.GetChildAt(2)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class OrangePNBtn : GButton
    {
        public Controller status;
        public const string URL = "ui://1urp4ybgyhuta45";

		public static OrangePNBtn CreateInstance()
        {
            return (OrangePNBtn)UIPackage.CreateObject("ButtonUI", "OrangePNBtn");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Only the controller at index 1 is kept; no child is cached.
            this.status = base.GetControllerAt(1);
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class Pop2TabButton : GButton
    {
        public Btn_C3 selectedBg;
        public GImage unselectedBg;
        public const string URL = "ui://1urp4ybgi302a28";

		public static Pop2TabButton CreateInstance()
        {
            return (Pop2TabButton)UIPackage.CreateObject("ButtonUI", "Pop2TabButton");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Child 0 must have been created as a Btn_C3 instance, or this cast throws
            // InvalidCastException; child 1 is a plain image.
            this.selectedBg = ((Btn_C3)(this.GetChildAt(0)));
            this.unselectedBg = ((GImage)(this.GetChildAt(1)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class Pop5TabButton : GButton
    {
        public Btn_C1 selectedBg;
        public Btn_C3 unselectedBg;
        public GImage redPoint;
        public const string URL = "ui://1urp4ybgmy4pa2j";

		public static Pop5TabButton CreateInstance()
        {
            return (Pop5TabButton)UIPackage.CreateObject("ButtonUI", "Pop5TabButton");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // The two backgrounds have different types, Btn_C1 at child 0 and Btn_C3 at child 1.
            // Child 2 is not cached, so redPoint is child 3.
            this.selectedBg = ((Btn_C1)(this.GetChildAt(0)));
            this.unselectedBg = ((Btn_C3)(this.GetChildAt(1)));
            this.redPoint = ((GImage)(this.GetChildAt(3)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class PowerButton : GButton
    {
        public Controller status;
        public const string URL = "ui://1urp4ybgs70ma4l";

		public static PowerButton CreateInstance()
        {
            return (PowerButton)UIPackage.CreateObject("ButtonUI", "PowerButton");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // The one cached member is the controller at index 0.
            this.status = base.GetControllerAt(0);
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class RankFightingButton : GButton
    {
        public Controller status;
        public Btn_C2 bg;
        public GImage ticketIcon;
        public GTextField countLabel;
        public GTextField desLabel;
        public GGroup ticketGroup;
        public GTextField duelLabel;
        public const string URL = "ui://1urp4ybgw35ha3t";

		public static RankFightingButton CreateInstance()
        {
            return (RankFightingButton)UIPackage.CreateObject("ButtonUI", "RankFightingButton");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Every child from 0 to 5 is cached in order. Adding or removing a child in the
            // package shifts every later cast.
            this.status = base.GetControllerAt(0);
            // ChampionFightingButton uses the same field names and indices, except that its bg is
            // a GImage rather than a Btn_C2.
            this.bg = ((Btn_C2)(this.GetChildAt(0)));
            this.ticketIcon = ((GImage)(this.GetChildAt(1)));
            this.countLabel = ((GTextField)(this.GetChildAt(2)));
            this.desLabel = ((GTextField)(this.GetChildAt(3)));
            this.ticketGroup = ((GGroup)(this.GetChildAt(4)));
            this.duelLabel = ((GTextField)(this.GetChildAt(5)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class RedButton : GButton
    {
        public Btn_C2 bg;
        public const string URL = "ui://1urp4ybgz4cja3g";

		public static RedButton CreateInstance()
        {
            return (RedButton)UIPackage.CreateObject("ButtonUI", "RedButton");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            this.bg = ((Btn_C2)(this.GetChildAt(0)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class RedButton1 : GButton
    {
        /// <summary>
        /// This holds child 0 as a Btn_C2, the same slot and type that RedButton stores as bg and
        /// RedButton2 stores as background.
        /// </summary>
        public Btn_C2 deleteButton;
        public const string URL = "ui://1urp4ybgi2sea2v";

		public static RedButton1 CreateInstance()
        {
            return (RedButton1)UIPackage.CreateObject("ButtonUI", "RedButton1");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            this.deleteButton = ((Btn_C2)(this.GetChildAt(0)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class RedButton2 : GButton
    {
        public Btn_C2 background;
        public const string URL = "ui://1urp4ybgidc9w";

		public static RedButton2 CreateInstance()
        {
            return (RedButton2)UIPackage.CreateObject("ButtonUI", "RedButton2");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            this.background = ((Btn_C2)(this.GetChildAt(0)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class RedButton3 : GButton
    {
        public Controller status;
        public GGraph saGraph;
        public GImage newIcon;
        public const string URL = "ui://1urp4ybgpg2oa3i";

		public static RedButton3 CreateInstance()
        {
            return (RedButton3)UIPackage.CreateObject("ButtonUI", "RedButton3");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Children 0 and 1 are not cached. saGraph is child 2, read as a GGraph, and newIcon
            // is child 3.
            this.status = base.GetControllerAt(0);
            this.saGraph = ((GGraph)(this.GetChildAt(2)));
            this.newIcon = ((GImage)(this.GetChildAt(3)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class RedButton4 : GButton
    {
        public Btn_C2 bg;
        public const string URL = "ui://1urp4ybgpg2oa3j";

		public static RedButton4 CreateInstance()
        {
            return (RedButton4)UIPackage.CreateObject("ButtonUI", "RedButton4");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // This has the same shape as RedButton: one Btn_C2 at child 0, named bg.
            this.bg = ((Btn_C2)(this.GetChildAt(0)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class SettingButton : GButton
    {
        public GImage background;
        public const string URL = "ui://1urp4ybgavi0h";

		public static SettingButton CreateInstance()
        {
            return (SettingButton)UIPackage.CreateObject("ButtonUI", "SettingButton");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Child 0 is read as a plain GImage here, where the red buttons read a Btn_C2 at the
            // same index.
            this.background = ((GImage)(this.GetChildAt(0)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class SingleSelectedBtn : GButton
    {
        public Controller status;
        public const string URL = "ui://1urp4ybger5qa61";

		public static SingleSelectedBtn CreateInstance()
        {
            return (SingleSelectedBtn)UIPackage.CreateObject("ButtonUI", "SingleSelectedBtn");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Like PowerButton, this keeps only controller 0.
            this.status = base.GetControllerAt(0);
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class SkillTab : GButton
    {
        public Controller type;
        public Controller lockStatus;
        public GLoader background;
        public GLoader lockIcon;
        public GImage redPoint;
        public const string URL = "ui://1urp4ybgcp53a";

		public static SkillTab CreateInstance()
        {
            return (SkillTab)UIPackage.CreateObject("ButtonUI", "SkillTab");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Two controllers are cached, at indices 1 and 2, while index 0 is not.
            this.type = base.GetControllerAt(1);
            this.lockStatus = base.GetControllerAt(2);
            this.background = ((GLoader)(this.GetChildAt(0)));
            // background and lockIcon are both GLoader, at children 0 and 2; child 1 is skipped.
            this.lockIcon = ((GLoader)(this.GetChildAt(2)));
            this.redPoint = ((GImage)(this.GetChildAt(3)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class SmallUpgradeButton : GButton
    {
        public Controller status;
        public Transition normalAni;
        public const string URL = "ui://1urp4ybgedfba4i";

		public static SmallUpgradeButton CreateInstance()
        {
            return (SmallUpgradeButton)UIPackage.CreateObject("ButtonUI", "SmallUpgradeButton");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            this.status = base.GetControllerAt(0);
            // The transition at index 0 is found the same way controllers are found by index. The
            // field stays null until this method runs.
            this.normalAni = base.GetTransitionAt(0);
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class TabBtn2 : GButton
    {
        public GTextField whiteTitle;
        public GTextField blackTitle;
        public const string URL = "ui://1urp4ybgi58na2u";

		public static TabBtn2 CreateInstance()
        {
            return (TabBtn2)UIPackage.CreateObject("ButtonUI", "TabBtn2");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Two text fields sit at children 2 and 3, and children 0 and 1 are not cached.
            this.whiteTitle = ((GTextField)(this.GetChildAt(2)));
            this.blackTitle = ((GTextField)(this.GetChildAt(3)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class TabBtn3 : GButton
    {
        public Controller status;
        public GImage selectedBg;
        public Btn_C3 unselectedBg;
        public GLoader lockIcon;
        public GImage redPoint;
        public const string URL = "ui://1urp4ybgv5a5r";

		public static TabBtn3 CreateInstance()
        {
            return (TabBtn3)UIPackage.CreateObject("ButtonUI", "TabBtn3");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Status is controller 1. The background types are the reverse of Pop2TabButton: here
            // selectedBg is a GImage and unselectedBg is the Btn_C3.
            this.status = base.GetControllerAt(1);
            this.selectedBg = ((GImage)(this.GetChildAt(0)));
            this.unselectedBg = ((Btn_C3)(this.GetChildAt(1)));
            // Child 2 is not cached, so lockIcon is child 3 and redPoint is child 4.
            this.lockIcon = ((GLoader)(this.GetChildAt(3)));
            this.redPoint = ((GImage)(this.GetChildAt(4)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class TrashCanButton : GButton
    {
        public GImage bg;
        public GImage trashCan;
        public const string URL = "ui://1urp4ybgvjag1i";

		public static TrashCanButton CreateInstance()
        {
            return (TrashCanButton)UIPackage.CreateObject("ButtonUI", "TrashCanButton");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Both cached children are plain images, at indices 0 and 1.
            this.bg = ((GImage)(this.GetChildAt(0)));
            this.trashCan = ((GImage)(this.GetChildAt(1)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class UpAllButton : GButton
    {
        public Btn_C6 background;
        public const string URL = "ui://1urp4ybgwtqqa60";

		public static UpAllButton CreateInstance()
        {
            return (UpAllButton)UIPackage.CreateObject("ButtonUI", "UpAllButton");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Child 0 must be a Btn_C6 instance for this cast to succeed.
            this.background = ((Btn_C6)(this.GetChildAt(0)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class UseAllSkillButton : GButton
    {
        public Btn_C6 background;
        public GTextField title2;
        public const string URL = "ui://1urp4ybgcub9a5p";

		public static UseAllSkillButton CreateInstance()
        {
            return (UseAllSkillButton)UIPackage.CreateObject("ButtonUI", "UseAllSkillButton");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            this.background = ((Btn_C6)(this.GetChildAt(0)));
            // title2 is the GTextField at child 1, next to the Btn_C6 background at child 0.
            this.title2 = ((GTextField)(this.GetChildAt(1)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class YellowButton : GButton
    {
        public Controller status;
        public Btn_C4 bg;
        public GImage newIcon;
        public const string URL = "ui://1urp4ybgqbwfa36";

		public static YellowButton CreateInstance()
        {
            return (YellowButton)UIPackage.CreateObject("ButtonUI", "YellowButton");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            this.status = base.GetControllerAt(0);
            this.bg = ((Btn_C4)(this.GetChildAt(0)));
            this.newIcon = ((GImage)(this.GetChildAt(2)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class YellowButton1 : GButton
    {
        public Controller status;
        public Btn_C4 bg;
        public GImage newIcon;
        public const string URL = "ui://1urp4ybgyhuta41";

		public static YellowButton1 CreateInstance()
        {
            return (YellowButton1)UIPackage.CreateObject("ButtonUI", "YellowButton1");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // This reads the same controller and child indices, with the same types, as
            // YellowButton; only the package item differs.
            this.status = base.GetControllerAt(0);
            this.bg = ((Btn_C4)(this.GetChildAt(0)));
            this.newIcon = ((GImage)(this.GetChildAt(2)));
        }
    }
}
namespace ButtonUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class YellowButton2 : GButton
    {
        public Btn_C4 bg;
        public const string URL = "ui://1urp4ybge7kia4c";

		public static YellowButton2 CreateInstance()
        {
            return (YellowButton2)UIPackage.CreateObject("ButtonUI", "YellowButton2");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // This keeps only the Btn_C4 at child 0, which the other two yellow buttons also
            // cache, with no controller and no newIcon.
            this.bg = ((Btn_C4)(this.GetChildAt(0)));
        }
    }
}
