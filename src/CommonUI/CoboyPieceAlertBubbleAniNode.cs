using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;

namespace CommonUI
{
    public class CoboyPieceAlertBubbleAniNode : GLabel
    {
        public GRichTextField titleLabel;
        public Transition alertTra;

        public const string URL = "ui://qplaitbvlbhttag6";

        public CoboyPieceAlertBubbleAniNode()
        {
        }

        public static CoboyPieceAlertBubbleAniNode CreateInstance()
        {
            return (CoboyPieceAlertBubbleAniNode)UIPackage.CreateObject("CommonUI", "CoboyPieceAlertBubbleAniNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 0 and 1 stay unbound, and the title is the third child.
            titleLabel = (GRichTextField)GetChildAt(2);
            alertTra = GetTransitionAt(0);
        }
    }
}
