/*
 * Spin button wrapper that binds a status controller and three images after the base button build.
 */
namespace SpinRewardUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class SpinBtn : GButton
    {
        public Controller status;
        public GImage bg;
        public GImage adIcon;
        public GImage vipIcon;
        public const string URL = "ui://sewfrsh9k5i5b";

        public static SpinBtn CreateInstance()
        {
            return (SpinBtn)UIPackage.CreateObject("SpinRewardUI", "SpinBtn");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // status is the second controller, at index 1, and the controller at index 0 stays
            // unbound, so reordering controllers in the layout changes which one this field
            // drives.
            this.status = this.GetControllerAt(1);
            this.bg = (GImage)this.GetChildAt(0);
            this.adIcon = (GImage)this.GetChildAt(2);
            // Child 1 is skipped, so the two icons sit at indices 2 and 3.
            this.vipIcon = (GImage)this.GetChildAt(3);
        }
    }
}
