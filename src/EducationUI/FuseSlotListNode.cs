/*
 * Lists the fuse slots as FuseSlotBtn items and refreshes them. Reload empties the list, fetches
 * the slot show list and sets the item count, and the renderer gives each button this node and its
 * slot data. Reload runs on construction and whenever the "FuseSlotDataReload" or
 * "UnlockSystemReloadData" notification arrives. It also makes the list touchable again after a
 * slot collect has locked it.
 */
using CommonUI;
using FairyGUI;
using GameLib.NotificationCenter;
using System.Collections.Generic;

namespace EducationUI
{
    public class FuseSlotListNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsjjhdadiil";

        public Controller level;
        public GList slotList;

        private List<FuseSlotData> _slotDatas;

        /// <summary>
        /// Returns the first button whose status controller is on the page named "fusing", or null
        /// if none is; each child is treated as a FuseSlotBtn.
        /// </summary>
        public FuseSlotBtn GetFusingSlotBtn()
        {
            FuseSlotBtn result = null;
            foreach (GObject btn in this.slotList.GetChildren())
            {
                FuseSlotBtn tempBtn = btn as FuseSlotBtn;
                if (tempBtn.status.selectedPage == "fusing")
                {
                    result = tempBtn;
                    break;
                }
            }
            return result;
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
            this.slotList.itemRenderer = ListItemRenderer;
            // Stops touch-begin events inside the list from reaching parent components, so
            // dragging the slots does not also act on the enclosing view.
            this.slotList.rootContainer.onTouchBegin.Add(stopChangeTabEvent);
            Reload();
            NotificationCenter.Default.Register("FuseSlotDataReload", this, msg =>
            {
                Reload();
            });
            NotificationCenter.Default.Register("UnlockSystemReloadData", this, msg =>
            {
                Reload();
            });
        }

        void OnDestroy()
        {
            this.slotList.rootContainer.onTouchBegin.Remove(stopChangeTabEvent);
            NotificationCenter.Default.RemoveRegister("FuseSlotDataReload", this);
            NotificationCenter.Default.RemoveRegister("UnlockSystemReloadData", this);
        }

        private void ListItemRenderer(int index, GObject obj)
        {
            FuseSlotBtn slotBtn = obj as FuseSlotBtn;
            // listNode is set before slotData, because assigning slotData runs the button's Reload
            // and a click handler can then read listNode.
            slotBtn.listNode = this;
            slotBtn.slotData = ListConvert.objectValue(_slotDatas, index);
        }

        public FuseSlotBtn GetSlotBtn(int index)
        {
            return this.slotList.GetChildAt(index) as FuseSlotBtn;
        }

        public void Reload()
        {
            // Dropping to zero items first makes every item render again with fresh data, even
            // when the count has not changed.
            this.slotList.numItems = 0;
            _slotDatas = DataHandler<FuseSlotDataHandler>.Instance.GetSlotShowList();
            this.slotList.numItems = _slotDatas.Count;
            // Undoes the lock that FuseSlotBtn.CollectComplexEvent sets after a successful
            // collect.
            touchable = true;
        }

        private void stopChangeTabEvent(EventContext context)
        {
            context.StopPropagation();
        }

        /// <summary>
        /// Create a new FuseSlotListNode
        /// </summary>
        /// <returns></returns>
        new public static FuseSlotListNode CreateInstance()
        {
            return (FuseSlotListNode)UIPackage.CreateObject("EducationUI", "FuseSlotListNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.level = GetControllerAt(0);
            this.slotList = (GList)this.GetChildAt(1);
        }
    }
}
