/*
 * Lists the free workers that can be assigned to a given MantoData. Assigning MantoData passes it
 * to the current-worker node, fetches the free worker list, sizes a virtual list to it and shows a
 * tip when the list is empty. A "ForemanDataReloadList" notification repeats that refresh. Each
 * list item is a ForemanCellNode filled by the item renderer. Two lookup methods walk the created
 * items to find particular cells.
 */
using FairyGUI;
using System.Collections.Generic;
using GameLib.NotificationCenter;
using UnityEngine;

namespace ForemanUI
{
    public class ForemanNode : GComponent
    {
        public const string URL = "ui://i08k0kn7nb7o2";

        private MantoData _mantoData;

        /// <summary>
        /// Replaced on every Reload with the handler's current free list. The renderer indexes into
        /// it, so numItems is set from the same list right after.
        /// </summary>
        private List<ForemanData> _foremans;

        public Controller status;

        public GLabel popupTitle;

        public GButton closeButton;

        public CurrentForemanNode currentNode;

        public GImage buttomBar;

        public GList activeList;

        public GButton hireButton;

        public GRichTextField noCowboyTips;

        public GGraph guideTouch;

        public MantoData MantoData
        {
            get { return _mantoData; }
            set
            {
                _mantoData = value;
                Reload();
            }
        }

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
            // A virtual list creates only the item objects it needs and calls ListItemRenderer as
            // items come into view, so one cell object is reused for different workers.
            activeList.itemRenderer = ListItemRenderer;
            activeList.SetVirtual();

            // At construction _mantoData is still unset, so this returns at once; the list is
            // filled when MantoData is assigned.
            Reload();

            NotificationCenter.Default.Register("ForemanDataReloadList", this, (NotificationMessage msg) =>
            {
                Reload();
            });

            noCowboyTips.text = "noCowboyTips".LocalizedString();
        }

        private void OnDestroy()
        {
            _mantoData = null;
            NotificationCenter.Default.RemoveRegister("ForemanDataReloadList", this);
        }

        private void Reload()
        {
            if (_mantoData == null)
            {
                return;
            }

            currentNode.MantoData = _mantoData;
            _foremans = DataHandler<ForemanDataHandler>.Instance.GetFreeForemans();
            activeList.numItems = _foremans.Count;

            noCowboyTips.visible = _foremans.Count == 0;
        }

        private void ListItemRenderer(int index, GObject obj)
        {
            ForemanCellNode cowboyBtn = obj as ForemanCellNode;
            // Both values are assigned on every render because a reused cell may have shown
            // another worker before. Only the ForemanData setter redraws it.
            cowboyBtn.MantoData = _mantoData;
            cowboyBtn.ForemanData = ListConvert.objectValue<ForemanData>(_foremans, index);
        }

        /// <summary>
        /// Returns the first created cell that has a worker, or null if none has one. As a side
        /// effect it sets maskStatus to "show" on each later cell with a worker; cells without a
        /// worker are skipped and left unchanged.
        /// </summary>
        public ForemanCellNode GetMantoFirstCellNode()
        {
            ForemanCellNode cellNode = null;
            foreach (GObject obj in activeList.GetChildren())
            {
                ForemanCellNode _cellNode = obj as ForemanCellNode;
                if (_cellNode == null)
                {
                    continue;
                }

                if (_cellNode.ForemanData == null)
                {
                    continue;
                }

                if (cellNode == null)
                {
                    cellNode = _cellNode;
                }
                else
                {
                    _cellNode.maskStatus.selectedPage = "show";
                }
            }
            return cellNode;
        }

        /// <summary>
        /// Matches by reference, so the caller must pass the same ForemanData object a cell holds.
        /// Returns null when no created item shows it, which in a virtual list includes workers not
        /// currently rendered.
        /// </summary>
        public ForemanCellNode GetForemanCellNode(ForemanData foremanData)
        {
            ForemanCellNode cellNode = null;
            foreach (GObject obj in activeList.GetChildren())
            {
                ForemanCellNode _cellNode = obj as ForemanCellNode;
                if (_cellNode == null)
                {
                    continue;
                }

                if (_cellNode.ForemanData == foremanData)
                {
                    cellNode = _cellNode;
                    break;
                }
            }
            return cellNode;
        }

        /// <summary>
        /// Returns the stored list itself. It is null until the first Reload runs with a manto set.
        /// </summary>
        public List<ForemanData> getForemanDatas()
        {
            return _foremans;
        }

        public static ForemanNode CreateInstance()
        {
            return (ForemanNode)UIPackage.CreateObject("ForemanUI", "ForemanNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            popupTitle = (GLabel)GetChildAt(1);
            closeButton = (GButton)GetChildAt(2);
            currentNode = (CurrentForemanNode)GetChildAt(3);
            buttomBar = (GImage)GetChildAt(4);
            activeList = (GList)GetChildAt(5);
            hireButton = (GButton)GetChildAt(6);
            noCowboyTips = (GRichTextField)GetChildAt(7);
            guideTouch = (GGraph)GetChildAt(8);
        }
    }
}
