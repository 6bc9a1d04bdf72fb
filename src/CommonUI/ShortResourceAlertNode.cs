/*
 * Component from the CommonUI package that binds one controller, two text fields and two buttons
 * after base construction. Its controller pages are switched through status.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class ShortResourceAlertNode : GComponent
    {
        public Controller status;
        public GTextField getCount;
        public GTextField tipsLabel;
        public GButton confirmBtn;
        public GButton closeButton;
        public const string URL = "ui://qplaitbvbziwta86";

        public static ShortResourceAlertNode CreateInstance()
        {
            return (ShortResourceAlertNode) UIPackage.CreateObject("CommonUI", "ShortResourceAlertNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            // Binding starts at child 3, so children 0 to 2 have no field. getCount holds a text
            // field, not a number.
            this.getCount = (GTextField) base.GetChildAt(3);
            this.tipsLabel = (GTextField) base.GetChildAt(4);
            this.confirmBtn = (GButton) base.GetChildAt(5);
            this.closeButton = (GButton) base.GetChildAt(6);
        }
    }
}
