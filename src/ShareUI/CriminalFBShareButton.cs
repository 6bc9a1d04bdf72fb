/*
 * Share button wrapper that exposes a status controller, a nested background button, a reward
 * count label and a reward icon loader. Child 1 is left unbound, so rewardCount and rewardIcon sit
 * at indices 2 and 3 and shift if the layout gains or loses a child before them.
 */
namespace ShareUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class CriminalFBShareButton : GButton
    {
        public Controller status;
        public GButton bg;
        public GTextField rewardCount;
        public GLoader rewardIcon;
        public const string URL = "ui://1n3opahkqvbyu";

        public static CriminalFBShareButton CreateInstance()
        {
            return (CriminalFBShareButton)UIPackage.CreateObject("ShareUI", "CriminalFBShareButton");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.status = this.GetControllerAt(0);
            this.bg = (GButton)this.GetChildAt(0);
            this.rewardCount = (GTextField)this.GetChildAt(2);
            this.rewardIcon = (GLoader)this.GetChildAt(3);
        }
    }
}
