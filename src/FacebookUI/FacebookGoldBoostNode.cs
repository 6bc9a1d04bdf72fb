/*
 * Binds the gold-boost panel's controller and children by fixed index: background, images, info
 * node, close and invite buttons, friend list, description and a group. It has no behaviour of its
 * own; the buttons and the list are only exposed as fields.
 */
namespace FacebookUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class FacebookGoldBoostNode : GComponent
    {
        public Controller status;
        public GLabel          background;
        public GImage          listBg;
        public GImage          img;
        public FacebookGoldBoostInfoNode          goldBoostInfoNode;
        public GButton         closeButton;
        public GButton         inviteBtn;
        public GList           list;
        public GTextField      desLabel;
        public GGroup BoostGroup;
        public const string URL = "ui://5lqhrxircryj1";

        public static FacebookGoldBoostNode CreateInstance()
        {
            return (FacebookGoldBoostNode)UIPackage.CreateObject("FacebookUI", "FacebookGoldBoostNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controller 0 and children 0 to 8 must keep this order and these types in the
            // package, or the casts fail.
            status = this.GetControllerAt(0);
            background = (GLabel)this.GetChildAt(0);
            listBg = (GImage)this.GetChildAt(1);
            img = (GImage)this.GetChildAt(2);
            goldBoostInfoNode = (FacebookGoldBoostInfoNode)this.GetChildAt(3);
            closeButton = (GButton)this.GetChildAt(4);
            inviteBtn = (GButton)this.GetChildAt(5);
            list = (GList)this.GetChildAt(6);
            desLabel = (GTextField)this.GetChildAt(7);
            BoostGroup = (GGroup)this.GetChildAt(8);
        }
    }
}
