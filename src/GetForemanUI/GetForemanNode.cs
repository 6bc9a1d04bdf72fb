/*
 * Typed wrapper for the get-foreman component. After the base class builds it from package XML,
 * two controllers and ten children at indices 0 to 9 are bound to fields by position.
 * CreateInstance yields this type only after GetForemanUIBinder.BindAll has registered its URL.
 */
namespace GetForemanUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class GetForemanNode : GComponent
    {
        public GImage Bg;
        public GGraph cowboyAniGraph;
        public GTextField cowboyNameLabel;
        public GComponent heroInfoNode;
        public GLabel levelNode;
        public GButton okBtn;
        public GLoader promotedIcon;
        public GComponent starNode;
        public Controller status;
        public GButton shareBtn;
        public Controller type;
        public GComponent confirmNode;
        public const string URL = "ui://mfo2cj8qho9g0";

        public static GetForemanNode CreateInstance()
        {
            return (GetForemanNode) UIPackage.CreateObject("GetForemanUI", "GetForemanNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Controller 0 is status and controller 1 is type, so the package must keep that
            // order.
            this.status = base.GetControllerAt(0);
            this.type = base.GetControllerAt(1);
            this.Bg = (GImage) base.GetChildAt(0);
            // heroInfoNode, starNode and confirmNode are bound as plain GComponent, so their own
            // children must be looked up on them when used.
            this.heroInfoNode = (GComponent) base.GetChildAt(1);
            this.starNode = (GComponent) base.GetChildAt(2);
            this.okBtn = (GButton) base.GetChildAt(3);
            this.promotedIcon = (GLoader) base.GetChildAt(4);
            this.levelNode = (GLabel) base.GetChildAt(5);
            this.cowboyNameLabel = (GTextField) base.GetChildAt(6);
            this.shareBtn = (GButton) base.GetChildAt(7);
            this.confirmNode = (GComponent) base.GetChildAt(8);
            this.cowboyAniGraph = (GGraph) base.GetChildAt(9);
        }
    }
}
