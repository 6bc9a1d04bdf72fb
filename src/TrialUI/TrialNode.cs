using FairyGUI;

namespace TrialUI
{
    /// <summary>
    /// The trial tower: the background that scrolls with the list of floors, and the title.
    /// </summary>
    public class TrialNode : GComponent
    {
        public GImage bg;
        public GList trialList;
        public GLabel titleBg;
        public GButton closeButton;
        // The item id is made up within the package id (k1i6p7z2); no file gives it.
        public const string URL = "ui://k1i6p7z2trn0";

        public static TrialNode CreateInstance()
        {
            return (TrialNode)UIPackage.CreateObject("TrialUI", "TrialNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            bg = (GImage)GetChildAt(0);
            trialList = (GList)GetChildAt(1);
            titleBg = (GLabel)GetChildAt(2);
            closeButton = (GButton)GetChildAt(3);
        }
    }
}
