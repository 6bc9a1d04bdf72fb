using FairyGUI;

namespace TrialUI
{
    /// <summary>
    /// The next trial floor: its title, the enemies with their total power, the rewards and the
    /// fight button.
    /// </summary>
    public class TrialLevelInfoNode : GComponent
    {
        public GLabel bg;
        public GButton closeButton;
        public GTextField levelTitle;
        public GComponent enemyPowerLabel;
        public GList enemysList;
        public GList rewardsList;
        public GButton okBtn;
        // The item id is made up within the package id (k1i6p7z2); no file gives it.
        public const string URL = "ui://k1i6p7z2trn1";

        public static TrialLevelInfoNode CreateInstance()
        {
            return (TrialLevelInfoNode)UIPackage.CreateObject("TrialUI", "TrialLevelInfoNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            bg = (GLabel)GetChildAt(0);
            closeButton = (GButton)GetChildAt(1);
            levelTitle = (GTextField)GetChildAt(2);
            enemyPowerLabel = (GComponent)GetChildAt(3);
            enemysList = (GList)GetChildAt(4);
            rewardsList = (GList)GetChildAt(5);
            okBtn = (GButton)GetChildAt(6);
        }
    }
}
