/*
 * Label from the CommonUI package. After the base label is built, its child at index 0 is cast to
 * GImage and kept in background.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class PopupTitle : GLabel
    {
        public GImage background;
        public const string URL = "ui://qplaitbvdcx51k";

        public static PopupTitle CreateInstance()
        {
            return (PopupTitle) UIPackage.CreateObject("CommonUI", "PopupTitle");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.background = (GImage) base.GetChildAt(0);
        }
    }
}
