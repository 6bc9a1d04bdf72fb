/*
 * Top bar wrapper for raid refresh information that binds a count label, an add button and a time
 * label from children 2, 3 and 6. RaidStageNode embeds it, so RaidUIBinder must register this URL
 * before a stage node is created, or that node's cast to this type throws.
 */
namespace RaidUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class RaidRefreshTopNode : GComponent
    {
        public GTextField countLabel;
        public GButton addBtn;
        public GTextField timeLabel;
        public const string URL = "ui://o99nyc71e3g1e";

        public static RaidRefreshTopNode CreateInstance()
        {
            return (RaidRefreshTopNode)UIPackage.CreateObject("RaidUI", "RaidRefreshTopNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.countLabel = (GTextField)this.GetChildAt(2);
            this.addBtn = (GButton)this.GetChildAt(3);
            this.timeLabel = (GTextField)this.GetChildAt(6);
        }
    }
}
