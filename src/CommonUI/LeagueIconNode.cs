/*
 * Label from the CommonUI package that exposes two controllers, an image, a text field and a group
 * after base construction. Callers switch its controller pages through status and lvStatus.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class LeagueIconNode : GLabel
    {
        public Controller status;
        public Controller lvStatus;
        public GImage lvBg;
        public GTextField lvLabel;
        public GGroup levelGroup;
        public const string URL = "ui://qplaitbvs4y4ta65";

        public static LeagueIconNode CreateInstance()
        {
            return (LeagueIconNode) UIPackage.CreateObject("CommonUI", "LeagueIconNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.status = base.GetControllerAt(0);
            this.lvStatus = base.GetControllerAt(1);
            // Child 0 is left unbound, so these fields map to indices 1 to 3.
            this.lvBg = (GImage) base.GetChildAt(1);
            this.lvLabel = (GTextField) base.GetChildAt(2);
            this.levelGroup = (GGroup) base.GetChildAt(3);
        }
    }
}
