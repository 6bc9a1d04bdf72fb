/*
 * Component from the CommonUI package with two bound children, a background image and a title text
 * field. They are kept in bg and titleLabel once the base component has been constructed.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class NotificationNode : GComponent
    {
        public GImage bg;
        public GTextField titleLabel;
        public const string URL = "ui://qplaitbvi81sa43";

        public static NotificationNode CreateInstance()
        {
            return (NotificationNode) UIPackage.CreateObject("CommonUI", "NotificationNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.bg = (GImage) base.GetChildAt(0);
            this.titleLabel = (GTextField) base.GetChildAt(1);
        }
    }
}
