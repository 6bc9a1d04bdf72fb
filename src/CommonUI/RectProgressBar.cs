/*
 * Progress bar from the CommonUI package with the same fields as ProgressBarRoundrect but
 * different child positions: whiteStripes is taken from child 3, not child 0.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class RectProgressBar : GProgressBar
    {
        public Controller status;
        public GImage whiteStripes;
        public GTextField countLabel;
        public const string URL = "ui://qplaitbvxjmbta7a";

        public static RectProgressBar CreateInstance()
        {
            return (RectProgressBar) UIPackage.CreateObject("CommonUI", "RectProgressBar");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // countLabel still comes from child 4, and children 0 to 2 stay unbound.
            this.status = base.GetControllerAt(0);
            this.whiteStripes = (GImage) base.GetChildAt(3);
            this.countLabel = (GTextField) base.GetChildAt(4);
        }
    }
}
