/*
 * Label from the CommonUI package that binds a CommonAlertNode, an AlertConfirmButton, a loader
 * and three graphs to fields once the base label has been built.
 */
namespace CommonUI
{
    using FairyGUI;
    using UnityEngine;

    public class PreviewDecorationNode : GLabel
    {
        public CommonAlertNode background;
        public AlertConfirmButton closeButton;
        public GGraph decorationAniGraph;
        public GLoader mantoLayerIcon;
        public GGraph minerGraph;
        public GGraph foremanGraph;
        public const string URL = "ui://qplaitbvedbctabm";

        public static PreviewDecorationNode CreateInstance()
        {
            return (PreviewDecorationNode) UIPackage.CreateObject("CommonUI", "PreviewDecorationNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.background = (CommonAlertNode) base.GetChildAt(0);
            // Children 1 and 3 are skipped, so closeButton is index 2 and the remaining fields run
            // from index 4 to 7.
            this.closeButton = (AlertConfirmButton) base.GetChildAt(2);
            this.decorationAniGraph = (GGraph) base.GetChildAt(4);
            this.mantoLayerIcon = (GLoader) base.GetChildAt(5);
            this.minerGraph = (GGraph) base.GetChildAt(6);
            this.foremanGraph = (GGraph) base.GetChildAt(7);
        }
    }
}
