using FairyGUI;

namespace UnlockMantoUI
{
    /// <summary>
    /// The mine unlock and upgrade screen: the status controller picks the unlock, upgrade or get
    /// page, and each page has its play transition.
    /// </summary>
    public class UnlockMantoMainNode : GComponent
    {
        public Controller status;
        public GGraph bg;
        public UnlockMantoNode unlockPropNode;
        public UpgradeMantoNode upgradeNode;
        public GetUnlockPropNode getNode;
        public Transition playUnlockAni;
        public Transition playUpgradeAni;
        public Transition playGetAni;
        // The item id is made up within the package id (ohybhit5); no file gives it.
        public const string URL = "ui://ohybhit5vlam0";

        public static UnlockMantoMainNode CreateInstance()
        {
            return (UnlockMantoMainNode)UIPackage.CreateObject("UnlockMantoUI", "UnlockMantoMainNode");
        }

        /// <summary>
        /// The three child nodes must be registered before this node is created, or the casts fail.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            bg = (GGraph)GetChildAt(0);
            unlockPropNode = (UnlockMantoNode)GetChildAt(1);
            upgradeNode = (UpgradeMantoNode)GetChildAt(2);
            getNode = (GetUnlockPropNode)GetChildAt(3);
            playUnlockAni = GetTransitionAt(0);
            playUpgradeAni = GetTransitionAt(1);
            playGetAni = GetTransitionAt(2);
        }
    }
}
