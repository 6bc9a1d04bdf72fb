using FairyGUI;

namespace TrialUI
{
    /// <summary>
    /// A floor's chest; the type controller shows it closed, getable or empty, and the graph holds
    /// the getable chest's effect.
    /// </summary>
    public class TreasureBtn : GButton
    {
        public Controller type;
        public GGraph getableChestGraph;
        // The item id is made up within the package id (k1i6p7z2); no file gives it.
        public const string URL = "ui://k1i6p7z2trn3";

        public static TreasureBtn CreateInstance()
        {
            return (TreasureBtn)UIPackage.CreateObject("TrialUI", "TreasureBtn");
        }

        /// <summary>
        /// Controller index 1, not 0: index 0 is the button's own controller.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            type = GetControllerAt(1);
            getableChestGraph = (GGraph)GetChildAt(0);
        }
    }
}
