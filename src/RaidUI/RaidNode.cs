/*
 * Raid chapter screen wrapper that exposes the chapter list and close button, read from children 1
 * and 4 after the base build. Children 0, 2 and 3 stay unbound, and these indices move if the
 * layout's child order changes.
 */
namespace RaidUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class RaidNode : GComponent
    {
        public GList chapterList;
        public GButton closeButton;
        public const string URL = "ui://o99nyc71e3g10";

        public static RaidNode CreateInstance()
        {
            return (RaidNode)UIPackage.CreateObject("RaidUI", "RaidNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.chapterList = (GList)this.GetChildAt(1);
            this.closeButton = (GButton)this.GetChildAt(4);
        }
    }
}
