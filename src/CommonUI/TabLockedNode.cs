/*
 * Component from the CommonUI package that binds one controller and its first eight children after
 * base construction. The children are a CommonAlertNode, a close button, three text fields, a
 * ConfirmButton, a loader and a group.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class TabLockedNode : GComponent
    {
        public Controller status;
        public CommonAlertNode background;
        public GButton closeButton;
        public GTextField contentLabel;
        public GTextField iconLable;
        public GTextField unlockInfo;
        public ConfirmButton okButton;
        public GLoader icon;
        public GGroup mainGroup;
        public const string URL = "ui://qplaitbvxrxeta5y";

        public static TabLockedNode CreateInstance()
        {
            return (TabLockedNode) UIPackage.CreateObject("CommonUI", "TabLockedNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // All eight child indices from 0 to 7 are bound in order, so inserting a child in the
            // editor shifts every later cast.
            this.status = base.GetControllerAt(0);
            this.background = (CommonAlertNode) base.GetChildAt(0);
            this.closeButton = (GButton) base.GetChildAt(1);
            this.contentLabel = (GTextField) base.GetChildAt(2);
            this.iconLable = (GTextField) base.GetChildAt(3);
            this.unlockInfo = (GTextField) base.GetChildAt(4);
            this.okButton = (ConfirmButton) base.GetChildAt(5);
            this.icon = (GLoader) base.GetChildAt(6);
            this.mainGroup = (GGroup) base.GetChildAt(7);
        }
    }
}
