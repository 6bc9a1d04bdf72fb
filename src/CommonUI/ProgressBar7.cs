/*
 * Progress bar from the CommonUI package with the same shape as ProgressBar2. Its first controller
 * is bound to status after base construction, from its own package item.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class ProgressBar7 : GProgressBar
    {
        public Controller status;
        public const string URL = "ui://qplaitbvfypetafl";

        public static ProgressBar7 CreateInstance()
        {
            return (ProgressBar7) UIPackage.CreateObject("CommonUI", "ProgressBar7");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
        }
    }
}
