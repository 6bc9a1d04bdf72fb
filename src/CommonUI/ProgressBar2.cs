/*
 * Progress bar from the CommonUI package whose first controller is kept in status after the base
 * bar is built. This lets callers change its controller page directly.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class ProgressBar2 : GProgressBar
    {
        public Controller status;
        public const string URL = "ui://qplaitbvgqjrtaen";

        public static ProgressBar2 CreateInstance()
        {
            return (ProgressBar2) UIPackage.CreateObject("CommonUI", "ProgressBar2");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
        }
    }
}
