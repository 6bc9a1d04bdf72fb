/*
 * Registers three ChallengeUI package items with their classes and wraps the ChallengeNode panel.
 * BindAll pairs each item address with a type. ChallengeNode then stores its list and close button
 * by child index.
 */
namespace ChallengeUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class ChallengeNode : GComponent
    {
        public GList list;
        public GButton closeButton;
        public const string URL = "ui://a2mlnv4ai9oe5";

		public static ChallengeNode CreateInstance()
        {
            return (ChallengeNode)UIPackage.CreateObject("ChallengeUI", "ChallengeNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            this.list = ((GList)(this.GetChildAt(2)));
            this.closeButton = ((GButton)(this.GetChildAt(4)));
        }
    }
}
namespace ChallengeUI
{
    using FairyGUI;
    
    public class ChallengeUIBinder
    {
        public static void BindAll()
        {
            // This must run before these items are created, so that CreateInstance receives the
            // registered types and its cast succeeds.
            UIObjectFactory.SetPackageItemExtension("ui://a2mlnv4afncfl", typeof(ChallengeDescNode));
            UIObjectFactory.SetPackageItemExtension("ui://a2mlnv4ai9oe3", typeof(ChallengeCellNode));
            UIObjectFactory.SetPackageItemExtension(ChallengeNode.URL, typeof(ChallengeNode));
        }
    }
}
