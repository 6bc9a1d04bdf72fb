/*
 * Shows what is needed for the next exchange trade as a list of item icons. Assigning
 * exchangeGroupData reloads the list: null empties it; otherwise the need list is fetched from the
 * trade handler and at most ten entries are shown, each rendered by NextExchangeTradeItemNode. The
 * renderer is attached in Awake, which runs during ConstructFromResource.
 */
using FairyGUI;
using System.Collections.Generic;
using UnityEngine;

namespace EducationUI
{
    public class NextExchangeTradeNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsm74padin1";

        public GTextField needLabel;
        public GList needList;
        public GTextField tipsLabel;

        private List<ObjectKeyCount> _needObjectList;

        private ExchangeGroupData _exchangeGroupData;

        public ExchangeGroupData exchangeGroupData
        {
            get
            {
                return (_exchangeGroupData);
            }
            set
            {
                _exchangeGroupData = value;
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

        void Awake()
        {
            this.needList.itemRenderer = ListItemRenderer;
        }

        void OnDestroy()
        {

        }

        void Reload()
        {
            if (_exchangeGroupData == null)
            {
                // A null group empties the list without fetching anything.
                this.needList.numItems = 0;
                return;
            }
            // The items come from the trade handler, not from the assigned group, which only
            // decides whether anything is shown.
            _needObjectList = DataHandler<TradeDataHandler>.Instance.GetExchangeTradeNeedObject();

            // Caps the list at ten items: 14 entries show 10, and 6 show 6.
            this.needList.numItems = _needObjectList.Count<=10? _needObjectList.Count:10;
        }

        private void ListItemRenderer(int index, GObject obj)
        {
            NextExchangeTradeItemNode node = obj as NextExchangeTradeItemNode;
            // index is below numItems, so it always falls inside _needObjectList.
            node.ObjectKeyCount = _needObjectList[index];
        }

        /// <summary>
        /// Create a new NextExchangeTradeNode
        /// </summary>
        /// <returns></returns>
        new public static NextExchangeTradeNode CreateInstance()
        {
            return (NextExchangeTradeNode)UIPackage.CreateObject("EducationUI", "NextExchangeTradeNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.needLabel = (GTextField)this.GetChildAt(0);
            this.needList = (GList)this.GetChildAt(1);
            this.tipsLabel = (GTextField)this.GetChildAt(2);
        }
    }
}
