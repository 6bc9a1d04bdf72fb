/*
 * Component from the CommonUI package that binds a CommonAlertNode, two buttons and two text
 * fields once the base component has been constructed. Fields follow child order, so the editor
 * layout fixes each index.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class SpendConfirmNode : GComponent
    {
        public CommonAlertNode commonNode;
        public GButton closeButton;
        public GButton sureBtn;
        public GTextField content;
        public GTextField countLabel;
        public const string URL = "ui://qplaitbvdc5lta88";

        public static SpendConfirmNode CreateInstance()
        {
            return (SpendConfirmNode) UIPackage.CreateObject("CommonUI", "SpendConfirmNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.commonNode = (CommonAlertNode) base.GetChildAt(0);
            this.closeButton = (GButton) base.GetChildAt(1);
            this.sureBtn = (GButton) base.GetChildAt(2);
            this.content = (GTextField) base.GetChildAt(3);
            // countLabel comes from child 6, and children 4 and 5 are not bound to fields.
            this.countLabel = (GTextField) base.GetChildAt(6);
        }
    }
}
