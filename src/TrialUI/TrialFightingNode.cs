using FairyGUI;

namespace TrialUI
{
    /// <summary>
    /// The waiting screen shown while a trial battle is settled; it binds no children.
    /// </summary>
    public class TrialFightingNode : GComponent
    {
        // The item id is made up within the package id (k1i6p7z2); no file gives it.
        public const string URL = "ui://k1i6p7z2trn2";

        public static TrialFightingNode CreateInstance()
        {
            return (TrialFightingNode)UIPackage.CreateObject("TrialUI", "TrialFightingNode");
        }
    }
}
