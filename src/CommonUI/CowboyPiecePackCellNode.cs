using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class CowboyPiecePackCellNode : GComponent
    {
        public Controller fullStatus;
        public GLoader iconNode;
        public GProgressBar fullBar;
        public GProgressBar notFullBar;
        public GTextField progressLabel;
        public StarGradeNode pieceStarNode;
        public CoboyPieceAlertBubbleAniNode bubbleNode;

        public const string URL = "ui://qplaitbvpkh0tacq";

        public CowboyPiecePackCellNode()
        {
        }

        public static CowboyPiecePackCellNode CreateInstance()
        {
            return (CowboyPiecePackCellNode)UIPackage.CreateObject("CommonUI", "CowboyPiecePackCellNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            fullStatus = GetControllerAt(0);
            iconNode = (GLoader)GetChildAt(0);
            fullBar = (GProgressBar)GetChildAt(1);
            notFullBar = (GProgressBar)GetChildAt(2);
            progressLabel = (GTextField)GetChildAt(3);
            // Child 4 is skipped. The two nested nodes are cast to their own classes, and they are
            // built during base.ConstructFromXML, so their own fields are already bound when these
            // casts run.
            pieceStarNode = (StarGradeNode)GetChildAt(5);
            bubbleNode = (CoboyPieceAlertBubbleAniNode)GetChildAt(6);
        }
    }
}
