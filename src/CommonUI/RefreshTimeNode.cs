/*
 * Component from the CommonUI package whose first three children are bound in display order once
 * the base component has been built from XML. They are a background image and the text fields
 * titleLabel and leftTimeLabel.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class RefreshTimeNode : GComponent
    {
        public GImage background;
        public GTextField titleLabel;
        public GTextField leftTimeLabel;
        public const string URL = "ui://qplaitbvlp6ut";

        public static RefreshTimeNode CreateInstance()
        {
            return (RefreshTimeNode) UIPackage.CreateObject("CommonUI", "RefreshTimeNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.background = (GImage) base.GetChildAt(0);
            this.titleLabel = (GTextField) base.GetChildAt(1);
            this.leftTimeLabel = (GTextField) base.GetChildAt(2);
        }
    }
}
