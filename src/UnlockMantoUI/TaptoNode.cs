using FairyGUI;

namespace UnlockMantoUI
{
    /// <summary>
    /// The "tap to continue" hint under the unlock and upgrade pages; it binds no children.
    /// </summary>
    public class TaptoNode : GComponent
    {
        // The item id is made up within the package id (ohybhit5); no file gives it.
        public const string URL = "ui://ohybhit5vlam1";

        public static TaptoNode CreateInstance()
        {
            return (TaptoNode)UIPackage.CreateObject("UnlockMantoUI", "TaptoNode");
        }
    }
}
