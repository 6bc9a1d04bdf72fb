/*
 * Label subclass for one chapter reward cell that binds its first child as a graph once the base
 * label is built, so that child must stay a GGraph at index 0.
 */
namespace RaidUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class RaidChapterRewardCellNode : GLabel
    {
        public GGraph graph;
        public const string URL = "ui://o99nyc71gghaq";

        public static RaidChapterRewardCellNode CreateInstance()
        {
            return (RaidChapterRewardCellNode)UIPackage.CreateObject("RaidUI", "RaidChapterRewardCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.graph = (GGraph)this.GetChildAt(0);
        }
    }
}
