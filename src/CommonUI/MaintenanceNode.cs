/*
 * Label from the CommonUI package that keeps its first child, an image, in background once the
 * base label is built, for direct access by callers.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class MaintenanceNode : GLabel
    {
        public GImage background;
        public const string URL = "ui://qplaitbvsfrita9r";

        public static MaintenanceNode CreateInstance()
        {
            return (MaintenanceNode) UIPackage.CreateObject("CommonUI", "MaintenanceNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.background = (GImage) base.GetChildAt(0);
        }
    }
}
