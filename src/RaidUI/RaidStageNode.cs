/*
 * Raid stage screen wrapper that binds a background label, the stage list, an embedded refresh
 * bar, a close button and an animation container from children 0 and 2 to 5, leaving child 1
 * unbound.
 */
namespace RaidUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    using UnityEngine;

    public class RaidStageNode : GComponent
    {
        public GLabel bgNode;
        public GList stageList;
        public RaidRefreshTopNode refreshNode;
        public GButton closeButton;
        public GComponent aniNode;
        public const string URL = "ui://o99nyc71e3g11";

        /// <summary>
        /// FairyGUI's factory creates registered extension types through a public parameterless
        /// constructor, so any constructor added later must keep this one.
        /// </summary>
        public RaidStageNode()
        {
        }

        public static RaidStageNode CreateInstance()
        {
            return (RaidStageNode)UIPackage.CreateObject("RaidUI", "RaidStageNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.bgNode = (GLabel)this.GetChildAt(0);
            this.stageList = (GList)this.GetChildAt(2);
            // This cast holds only when RaidRefreshTopNode is registered for this child's item
            // before this node is built.
            this.refreshNode = (RaidRefreshTopNode)this.GetChildAt(3);
            this.closeButton = (GButton)this.GetChildAt(4);
            this.aniNode = (GComponent)this.GetChildAt(5);
        }
    }
}
