/*
 * Component from the CommonUI package that binds a CommonAlertNode, two buttons and a rich text
 * field after the base component has been built.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class UpgradeAllCowboyNoEnoughNode : GComponent
    {
        public CommonAlertNode bg;
        public GButton closeButton;
        public GButton okBtn;
        public GRichTextField contentLabel;
        public const string URL = "ui://qplaitbvwtqqtage";

        public static UpgradeAllCowboyNoEnoughNode CreateInstance()
        {
            return (UpgradeAllCowboyNoEnoughNode) UIPackage.CreateObject("CommonUI", "UpgradeAllCowboyNoEnoughNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (CommonAlertNode) base.GetChildAt(0);
            // Child 1 is skipped here, so closeButton is child 2, unlike UpgradeAllCowboyNode
            // where it is child 1.
            this.closeButton = (GButton) base.GetChildAt(2);
            this.okBtn = (GButton) base.GetChildAt(3);
            this.contentLabel = (GRichTextField) base.GetChildAt(4);
        }
    }
}
