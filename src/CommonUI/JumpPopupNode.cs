/*
 * Popup component from the CommonUI package whose first four children are bound to fields by index
 * after base construction: a background node, a close button, a text field and a BuyPropButton.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class JumpPopupNode : GComponent
    {
        public AlertBackgroundNode bgNode;
        public GButton closeButton;
        public GTextField contentLabel;
        public BuyPropButton buyProps;
        public const string URL = "ui://qplaitbvehrqa3g";

        public static JumpPopupNode CreateInstance()
        {
            return (JumpPopupNode) UIPackage.CreateObject("CommonUI", "JumpPopupNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // Each cast throws if the child at that index is of another type.
            this.bgNode = (AlertBackgroundNode) base.GetChildAt(0);
            this.closeButton = (GButton) base.GetChildAt(1);
            this.contentLabel = (GTextField) base.GetChildAt(2);
            this.buyProps = (BuyPropButton) base.GetChildAt(3);
        }
    }
}
