/*
 * Shows one cowboy piece card with its hire button. reload stores the data first, because
 * reloadNode draws from the stored field rather than from its parameter. It then sets the gold
 * cost, the description and the button state. The card picks the plain or grade piece page and
 * icon, turns collected/needed into a capped fill percentage and prints the counts. The hire
 * button's two pages, enough pieces and enough gold, are refreshed again whenever ResourceUIReload
 * is posted, so a gold change updates a card already on screen.
 */
using System;
using CommonUI;
using FairyGUI;

namespace CowboyPieceUI
{
    public class CowboyPiecePack : GComponent
    {
        private CowboyPieceData _pieceConfigData;

        public Controller type;
        public GImage Bg;
        public GImage PieceBg;
        public GTextField title;
        public CowboyPieceCellNode iconNode;
        public GTextField pieceLabel;
        public CowboyDetailsBtn detailsBtn;
        public CowboyDetailsBtn hireBtn;

        public const string URL = "ui://kwvzxlfc1203n9";

        public override void ConstructFromResource()
        {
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

            // Each card registers on its own; the registration is removed in OnDestroy, which
            // Dispose calls.
            GameLib.NotificationCenter.NotificationCenter.Default.Register("ResourceUIReload", this, a =>
            {
                reloadBtnView();
            });
        }

        void OnDestroy()
        {
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("ResourceUIReload", this);
        }

        public void reload(CowboyPieceData data)
        {
            _pieceConfigData = data;
            reloadNode(data);
            hireBtn.countLabel.text = _pieceConfigData.NeedGold.toMPString();
            pieceLabel.text = _pieceConfigData.ShowDesc;
            reloadBtnView();
        }

        private void reloadBtnView()
        {
            // The pieces check comes from the data's CanCompose. The gold check compares resource
            // 1's shown count with the hire cost, so 900 against 1000 gives "NO".
            hireBtn.enoughStatus.selectedPage = _pieceConfigData.CanCompose ? "YES" : "NO";
            var resourceData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(1);
            hireBtn.resourcesStatus.selectedPage = resourceData.ShowCount >= _pieceConfigData.NeedGold ? "YES" : "NO";
        }

        void reloadNode(CowboyPieceData data)
        {
            var iconCell = iconNode;
            var starNode = iconCell.starNode as StarGradeNode;
            if (!data.IsGradePiece)
            {
                type.selectedPage = "cowboyPiece";
                // Plain pieces take the icon from their own object config; grade pieces read it
                // from the nested Config below.
                iconCell.icon = _pieceConfigData.ObjectConfig.FullUrl;
                title.text = _pieceConfigData.ShowName;
                starNode.reload(_pieceConfigData.ShowGrade);
            }
            else
            {
                // Each kind sets its own type page, so a reused card never keeps the grade page.
                type.selectedPage = "cowboyGradePiece";
                iconCell.icon = _pieceConfigData.Config.ObjectConfig.FullUrl;
                title.text = _pieceConfigData.ShowName;
                starNode.reload(_pieceConfigData.ShowGrade);
            }

            // Rounded up and capped at 100: 50 of 80 gives 62.5, shown as 63. A value of 100
            // switches the cell to its full page.
            var fullScale = UnityEngine.Mathf.CeilToInt(_pieceConfigData.Count / (float)_pieceConfigData.NeedCount * 100);

            fullScale = UnityEngine.Mathf.Min(fullScale, 100);
            iconCell.fullBar.value = fullScale;
            iconCell.notFullBar.value = fullScale;
            iconCell.fullStatus.selectedPage = fullScale == 100 ? "YES" : "NO";
            iconCell.progressLabel.text = string.Format("{0}/{1}", _pieceConfigData.Count,
                _pieceConfigData.NeedCount);
        }

        public static CowboyPiecePack CreateInstance()
        {
            return (CowboyPiecePack)UIPackage.CreateObject("CowboyPieceUI", "CowboyPiecePack");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.type = this.GetControllerAt(0);
            this.Bg = (FairyGUI.GImage)this.GetChildAt(0);
            this.PieceBg = (FairyGUI.GImage)this.GetChildAt(1);
            this.title = (FairyGUI.GTextField)this.GetChildAt(2);
            this.iconNode = (CowboyPieceCellNode)this.GetChildAt(3);
            this.pieceLabel = (FairyGUI.GTextField)this.GetChildAt(4);
            this.detailsBtn = (CowboyDetailsBtn)this.GetChildAt(5);
            this.hireBtn = (CowboyDetailsBtn)this.GetChildAt(6);
        }
    }
}
