/*
 * Fills the three lists of the cowboy panel: pieces, foremen from GetLackForemans, and foremen
 * from GetHighStarSortForemans. Awake sets the item renderers before the first Reload, because
 * assigning numItems renders items through them. Reload rebuilds all three lists from the data
 * handlers and resizes each list to its item count. Six notification names trigger the same full
 * Reload, and OnDestroy unregisters them. Clicking a piece opens a window built from that piece's
 * data.
 */
using UnityEngine;
using FairyGUI;
using System.Collections.Generic;
using GameLib.NotificationCenter;
using GameLib;
using System;

namespace CowboyPackUI
{
    public class CowboyListNode : GComponent
    {
        public const string URL = "ui://gb6c1bmsdw85q";
        /// <summary>
        /// Fixed height given to the empty piece list while tipsLabel is shown.
        /// </summary>
        private const int HiredListH = 300;

        /// <summary>
        /// Set by Reload and read by index in the renderers, so these stay in step with each list's
        /// numItems.
        /// </summary>
        private ForemanConfig[] _lackForemans;
        private List<CowboyPieceData> _pieceConfigDatas;
        private ForemanData[] _getForemans;

        public GTextField moreLabel;
        public GTextField tipsLabel;
        public GTextField cowboyPieceLabel;
        public GList pieceList;
        public GTextField cowboyLabel;
        public GList moreList;
        public GList hiredList;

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

        private void Awake()
        {
            // Renderers are set before Reload, since assigning numItems calls them to fill each
            // item.
            pieceList.itemRenderer = ListPieceRenderer;
            moreList.itemRenderer = ListMoreRenderer;
            hiredList.itemRenderer = ListHiredRenderer;
            
            pieceList.onClickItem.Add(checkedItemEvent);

            //Init
            Reload();

            //NotificationCenter
            NotificationCenter.Default.Register("CowboyPackageDataReload", this, delegate (NotificationMessage msg) { Reload(); });
            // Each of these events rebuilds all three lists; the lists keep no incremental state
            // between reloads.
            NotificationCenter.Default.Register("UpgradeForemanNotification", this, delegate (NotificationMessage msg) { Reload(); });
            NotificationCenter.Default.Register("UpgradeStarNotification", this, delegate (NotificationMessage msg) { Reload(); });
            NotificationCenter.Default.Register("CowboyPieceComposeResult", this, delegate (NotificationMessage msg) { Reload(); });
            NotificationCenter.Default.Register("CowboyPieceDataReload", this, delegate (NotificationMessage msg) { Reload(); });
            NotificationCenter.Default.Register("UpgradeCowboyAdResult", this, delegate (NotificationMessage msg) { Reload(); });

        }

        private void OnDestroy()
        {
            NotificationCenter.Default.RemoveRegister("CowboyPackageDataReload", this);
            NotificationCenter.Default.RemoveRegister("UpgradeForemanNotification", this);
            NotificationCenter.Default.RemoveRegister("UpgradeStarNotification", this);
            NotificationCenter.Default.RemoveRegister("UpgradeCowboyAdResult", this);
            NotificationCenter.Default.RemoveRegister("CowboyPieceComposeResult", this);
            NotificationCenter.Default.RemoveRegister("CowboyPieceDataReload", this);
            NotificationCenter.Default.RemoveRegister("UpgradeCowboyAdResult", this);

            // Removes the click handler added in Awake.
            pieceList.onClickItem.Remove(checkedItemEvent);
        }

        private void Reload()
        {
            //Piece List
            _pieceConfigDatas = DataHandler<CowboyPieceDataHandler>.Instance.getCowboyPieceDatas();
            pieceList.numItems = _pieceConfigDatas.Count;
            // An empty piece list gets a fixed height and shows the tips label; otherwise the list
            // is resized to fit every piece row.
            if (_pieceConfigDatas.Count == 0)
            {
                pieceList.height = HiredListH;
                tipsLabel.visible = true;
            }
            else
            {
                tipsLabel.visible = false;
                pieceList.ResizeToFit(_pieceConfigDatas.Count);
            }

            _lackForemans = DataHandler<ForemanDataHandler>.Instance.GetLackForemans();
            moreList.numItems = _lackForemans.Length;
            // The other two lists are always resized to show all their items, including when they
            // are empty.
            moreList.ResizeToFit(_lackForemans.Length);

            //Sort rows
            _getForemans = DataHandler<ForemanDataHandler>.Instance.GetHighStarSortForemans();

            hiredList.numItems = _getForemans.Length;
            hiredList.ResizeToFit(_getForemans.Length);
        }

        #region List Renderer

        private void ListPieceRenderer(int index, GObject obj)
        {
            CommonUI.CowboyPieceNode pieceNode = obj as CommonUI.CowboyPieceNode;
            // Renderers index the data cached by the latest Reload, for index 0 to numItems-1.
            pieceNode.pieceConfigData = ListConvert.objectValue(_pieceConfigDatas, index);
        }

        private void ListMoreRenderer(int index, GObject obj)
        {
            MoreCowboyCellNode cellNode = obj as MoreCowboyCellNode;
            cellNode.ForemanConfig = _lackForemans[index];
        }

        private void ListHiredRenderer(int index, GObject obj)
        {
            HiredNode cellNode = obj as HiredNode;
            cellNode.ForemanItemReload(_getForemans[index], false, false);
        }
        #endregion

        #region Event

        /// <summary>
        /// eventContext.data is the clicked list item, and the window receives that item's piece
        /// data.
        /// </summary>
        private void checkedItemEvent(EventContext eventContext)
        {
            CommonUI.CowboyPieceNode node = eventContext.data as CommonUI.CowboyPieceNode;
            CowboyPieceWindow window = new CowboyPieceWindow(node.pieceConfigData);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }
        #endregion

        public static CowboyListNode CreateInstance()
        {
            return (CowboyListNode)UIPackage.CreateObject("CowboyPackUI", "CowboyListNode");
        }

        /// <summary>
        /// Binds fields by fixed child index, so the indices must match the component's published
        /// layout.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.moreLabel = (GTextField)GetChildAt(1);
            this.tipsLabel = (GTextField)GetChildAt(3);
            this.cowboyPieceLabel = (GTextField)GetChildAt(4);
            this.pieceList = (GList)GetChildAt(5);
            this.cowboyLabel = (GTextField)GetChildAt(7);
            this.moreList = (GList)GetChildAt(8);
            this.hiredList = (GList)GetChildAt(9);
        }
    }
}
