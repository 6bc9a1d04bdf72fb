/*
 * Progress bar from the CommonUI package that binds its first controller, an image at child 0 and
 * a text field at child 4 after base construction.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class ProgressBarRoundrect : GProgressBar
    {
        public Controller status;
        public GImage whiteStripes;
        public GTextField countLabel;
        public const string URL = "ui://qplaitbvcp53i";

        public static ProgressBarRoundrect CreateInstance()
        {
            return (ProgressBarRoundrect) UIPackage.CreateObject("CommonUI", "ProgressBarRoundrect");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            this.whiteStripes = (GImage) base.GetChildAt(0);
            // Children 1 to 3 are left unbound.
            this.countLabel = (GTextField) base.GetChildAt(4);
        }
    }
}
