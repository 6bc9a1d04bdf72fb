/*
 * Typed wrapper for the free-rewards component. The base class builds children, controllers and
 * transitions from package XML, then two controllers, twelve children and one transition are bound
 * to fields by index. CreateInstance returns this type only once FreeRewardsUIBinder.BindAll has
 * registered its URL.
 */
namespace FreeRewardsUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class FreeRewardsNode : GComponent
    {
        public GButton adBtn;
        public Transition alertTra;
        public GGraph bgGraph;
        public GTextField bigPrizeCount;
        public Controller bigPrizeType;
        public GLoader bigPrizeIcon;
        public GTextField bigTipsLabel;
        public GButton closeButton;
        public GTextField cooldownLabel;
        public GTextField littlePrizeCount;
        public GLoader littlePrizeIcon;
        public GTextField littleTipsLabel;
        public GComponent packStarNode;
        public GLabel speedUpPropsNode;
        public Controller status;
        public const string URL = "ui://o4lh64mmm7tv9";

        public static FreeRewardsNode CreateInstance()
        {
            return (FreeRewardsNode) UIPackage.CreateObject("FreeRewardsUI", "FreeRewardsNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Controller order follows the package: index 0 is status and index 1 is bigPrizeType.
            this.status = base.GetControllerAt(0);
            this.bigPrizeType = base.GetControllerAt(1);
            // Child 0 is skipped and indices 1 to 12 are bound in order, so inserting a child in
            // the package shifts every later binding.
            this.bgGraph = (GGraph) base.GetChildAt(1);
            this.bigPrizeIcon = (GLoader) base.GetChildAt(2);
            this.speedUpPropsNode = (GLabel) base.GetChildAt(3);
            this.littlePrizeIcon = (GLoader) base.GetChildAt(4);
            this.packStarNode = (GComponent) base.GetChildAt(5);
            this.littleTipsLabel = (GTextField) base.GetChildAt(6);
            this.littlePrizeCount = (GTextField) base.GetChildAt(7);
            this.bigTipsLabel = (GTextField) base.GetChildAt(8);
            this.cooldownLabel = (GTextField) base.GetChildAt(9);
            this.adBtn = (GButton) base.GetChildAt(10);
            this.closeButton = (GButton) base.GetChildAt(11);
            this.bigPrizeCount = (GTextField) base.GetChildAt(12);
            // Only transition index 0 is exposed.
            this.alertTra = base.GetTransitionAt(0);
        }
    }
}
