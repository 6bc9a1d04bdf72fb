/*
 * Component for the raid fighting view that exposes a single graph, taken from child 0 after the
 * base build; the cast fails if that child is not a GGraph.
 */
namespace RaidUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class RaidFightingNode : GComponent
    {
        public GGraph aniGraph;
        public const string URL = "ui://o99nyc71ijkkg";

        public static RaidFightingNode CreateInstance()
        {
            return (RaidFightingNode)UIPackage.CreateObject("RaidUI", "RaidFightingNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.aniGraph = (GGraph)this.GetChildAt(0);
        }
    }
}
