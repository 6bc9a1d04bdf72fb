/*
 * Component from the CommonUI package that binds a CommonAlertNode, three buttons, a rich text
 * field and two plain text fields once the base component has been constructed from XML.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class UpgradeAllCowboyNode : GComponent
    {
        public CommonAlertNode bg;
        public GButton closeButton;
        public GButton okBtn;
        public GRichTextField contentLabel;
        public GTextField tipLabel;
        public GTextField remindLabel;
        public GButton selectedBtn;
        public const string URL = "ui://qplaitbvwtqqtag8";

        public static UpgradeAllCowboyNode CreateInstance()
        {
            return (UpgradeAllCowboyNode) UIPackage.CreateObject("CommonUI", "UpgradeAllCowboyNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (CommonAlertNode) base.GetChildAt(0);
            this.closeButton = (GButton) base.GetChildAt(1);
            this.okBtn = (GButton) base.GetChildAt(2);
            // Child 3 is skipped, so contentLabel is child 4 and the last three fields follow at
            // 5, 6 and 7, with selectedBtn being a GButton.
            this.contentLabel = (GRichTextField) base.GetChildAt(4);
            this.tipLabel = (GTextField) base.GetChildAt(5);
            this.remindLabel = (GTextField) base.GetChildAt(6);
            this.selectedBtn = (GButton) base.GetChildAt(7);
        }
    }
}
