/*
 * Shows one cowboy piece as a button. Assigning pieceConfigData stores the data and redraws the
 * inner cell right away; ConstructFromXML resolves that cell as child 1. Reload sets the icon and
 * the star grade, sizes the bubble title by language, and prints the raw counts. It also turns the
 * collected/needed ratio into a fill percentage capped at 100, which drives both bars, the
 * full/not-full page and the HIRE bubble. Because Reload reads cowboyPieceNode, the data should
 * only be assigned after construction.
 */
using System;
using FairyGUI;

namespace CommonUI
{
    public class CowboyPieceNode : GButton
    {
        private CowboyPieceData _pieceConfigData;
        public CowboyPiecePackCellNode cowboyPieceNode;

        public CowboyPieceData pieceConfigData
        {
            get { return _pieceConfigData; }
            set
            {
                _pieceConfigData = value;
                Reload();
            }
        }

        public const string URL = "ui://qplaitbvpkh0tacp";

        public override void ConstructFromResource()
        {
            // The base call builds the children, so the fields set in ConstructFromXML exist
            // before Awake runs.
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        void Awake()
        {
        }

        void OnDestroy()
        {
            _pieceConfigData = null;
        }

        void Reload()
        {
            cowboyPieceNode.iconNode.url = _pieceConfigData.ObjectConfig.FullUrl;
            if (pieceConfigData != null)
            {
                cowboyPieceNode.pieceStarNode.reload(_pieceConfigData.ShowGrade);
            }

            // The format is read, resized and assigned back at the end so the label applies the
            // new size: 60 for "de", 40 for "fr", 80 otherwise.
            var textFormat = cowboyPieceNode.bubbleNode.titleLabel.textFormat;
            if (Common.GetCurrentLanguage() == "de")
            {
                textFormat.size = 60;
            }
            else if (Common.GetCurrentLanguage() == "fr")
            {
                textFormat.size = 40;
            }
            else
            {
                textFormat.size = 80;
            }
            cowboyPieceNode.bubbleNode.titleLabel.textFormat = textFormat;

            // The percentage is rounded up: 3 of 7 gives 42.86, shown as 43. 12 of 10 gives 120,
            // which is capped to 100 below, so over-collection still counts as full.
            var fullScale = UnityEngine.Mathf.CeilToInt(_pieceConfigData.Count / (float) _pieceConfigData.NeedCount * 100);

            fullScale =  UnityEngine.Mathf.Min(fullScale, 100);
            cowboyPieceNode.fullBar.value = fullScale;
            cowboyPieceNode.notFullBar.value =  fullScale;
            cowboyPieceNode.fullStatus.selectedPage = fullScale == 100 ? "YES" : "NO";

            cowboyPieceNode.bubbleNode.titleLabel.text = Common.LocalizedStringForKey("HIRE");
            // The HIRE bubble shows only at exactly 100.
            cowboyPieceNode.bubbleNode.visible = (fullScale == 100);
            cowboyPieceNode.progressLabel.text = String.Format("{0}/{1}", _pieceConfigData.Count,
                _pieceConfigData.NeedCount);
        }

        public static CowboyPieceNode CreateInstance()
        {
            return (CowboyPieceNode)UIPackage.CreateObject("CommonUI", "CowboyPieceNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            this.cowboyPieceNode = (CowboyPiecePackCellNode)this.GetChildAt(1);
        }
    }
}
