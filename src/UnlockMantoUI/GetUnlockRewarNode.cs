using FairyGUI;

namespace UnlockMantoUI
{
    /// <summary>
    /// One reward of the get page's list; rewardNode is the object icon that GetUnlockPropNode
    /// reloads.
    /// </summary>
    public class GetUnlockRewarNode : GComponent
    {
        public GComponent rewardNode;
        // The item id is made up within the package id (ohybhit5); no file gives it.
        public const string URL = "ui://ohybhit5vlam2";

        public static GetUnlockRewarNode CreateInstance()
        {
            return (GetUnlockRewarNode)UIPackage.CreateObject("UnlockMantoUI", "GetUnlockRewarNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            rewardNode = (GComponent)GetChildAt(0);
        }
    }
}
