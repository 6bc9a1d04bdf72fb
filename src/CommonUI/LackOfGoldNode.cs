/*
 * Component from the CommonUI package that binds a text field and two buttons to fields after the
 * base component is built.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class LackOfGoldNode : GComponent
    {
        public GTextField tipsLabel;
        public GButton confirmBtn;
        public GButton closeButton;
        public const string URL = "ui://qplaitbvvyp7tafe";

        public static LackOfGoldNode CreateInstance()
        {
            return (LackOfGoldNode) UIPackage.CreateObject("CommonUI", "LackOfGoldNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // Binding starts at index 1, and the child at index 0 is not kept in any field.
            this.tipsLabel = (GTextField) base.GetChildAt(1);
            this.confirmBtn = (GButton) base.GetChildAt(2);
            this.closeButton = (GButton) base.GetChildAt(3);
        }
    }
}
