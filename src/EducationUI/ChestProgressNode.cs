/*
 * Shows progress toward an order chest as a progress bar with a "points/total" label, plus a
 * horizontal list of speed-up prop buttons. Awake connects the list callbacks and buttons, fills
 * both views, and subscribes to order-completion and system-unlock notifications. OnDestroy
 * removes those subscriptions and the pending timer. Reload tweens the bar to the new percentage.
 * The _uncompleted flag, cleared by a one-shot timer, makes Reload ignore further calls while a
 * tween runs. The prop list pads its configs with one extra item at each end.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using GameHTTP;
using GameLib.NotificationCenter;

namespace EducationUI
{
    public class ChestProgressNode : GComponent
    {
        /// <summary>
        /// True while the bar tween runs. Reload returns early until ProgressAniComplete clears it.
        /// </summary>
        bool _uncompleted = false;
        public int currentMax = 0;
        bool _isMax = false;
        private List<SpeedUpPropsConfig> _configList;
        private int _listCount;
    
        public FastSpeedUpPropListNode propsNode;
        public GGraph tradeBg;
        public GButton chestBtn;
        public GProgressBar orderBar;
        public GTextField orderProgressLabel;
        public GButton propsEntryBtn;
    
        public const string URL = "ui://i5c3g3lspb3ktadiqr";

        public ChestProgressNode() : base()
        {
        }

        /// <summary>
        /// base.ConstructFromResource builds the children through ConstructFromXML, so the child
        /// fields are assigned before Awake uses them.
        /// </summary>
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }
        /// <summary>
        /// OnDestroy runs before base.Dispose because it still reads child objects such as
        /// propsList.
        /// </summary>
        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }
        void Awake()
        {
            this.propsNode.propsList.itemRenderer = ListItemRenderer;
            this.propsNode.propsList.itemProvider = ListItemProvider;

             // Touches that begin on the props list stop here and do not propagate to parent
             // containers.
             this.propsNode.propsList.rootContainer.onTouchBegin.Add(stopChangeTabEvent);
            currentMax = DataHandler<OrderDataHandler>.Instance.CostPoints;
            this.chestBtn.onClick.Add(ChestBtnEvent);
            this.propsEntryBtn.onClick.Add(SpeedUpPropsInfoBtnEvent);
            this._configList = new List<SpeedUpPropsConfig>();
            
            this.Reload();
            this.ReloadPropsList();

            // After a successful submission the bar is set straight to 100 and the label shows
            // OriginalCostPoints over itself, e.g. "5000/5000". Otherwise the normal Reload
            // redraws the progress.
            NotificationCenter.Default.Register("CompleteOrderResult", this, (msg)=>{
                bool isSubmitSuccess = DataHandler<OrderDataHandler>.Instance.CompleteRewardIds.Count > 0;
                if(isSubmitSuccess)
                {
                    int pointsCount = DataHandler<OrderDataHandler>.Instance.OriginalCostPoints;
                    int compPointsCount = pointsCount;
                    float value = 100f;
                    this.orderBar.value = value;
                    string pointsStr = compPointsCount >= 1000000 ? ObjectConvert.toMPString(compPointsCount) : ObjectConvert.toString(compPointsCount);
                    orderProgressLabel.text = string.Format("{0}/{1}", pointsStr, pointsStr);
                }else{
                    this.Reload();
                }
            });

            // Only the "speedUpProps" system changes the entry button's visibility.
            NotificationCenter.Default.Register("UnlockSystemReloadData", this, (msg) =>{
                string systemName = ObjectConvert.toString(msg.Source);

                if(systemName == "speedUpProps"){
                    this.propsEntryBtn.visible = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("speedUpProps");
                }
            });
        }
        void OnDestroy()
        {
            this.propsNode.propsList.rootContainer.onTouchBegin.Remove(stopChangeTabEvent);
            Timers.inst.Remove(ProgressAniComplete);

            NotificationCenter.Default.RemoveRegister("CompleteOrderResult", this);
            NotificationCenter.Default.RemoveRegister("UnlockSystemReloadData", this);
        }

        /// <summary>
        /// Percentage example: PointsCount 300 of CostPoints 1200 gives 25, and the bar tweens
        /// there over about two thirds of a second. If the value already matches the bar, no tween
        /// starts and _uncompleted stays false.
        /// </summary>
        public void Reload()
        {
            if(_uncompleted == true) { return; }
            long pointsCount = DataHandler<OrderDataHandler>.Instance.PointsCount;
            int totalPoints = DataHandler<OrderDataHandler>.Instance.CostPoints;
            this.chestBtn.visible = true;
            // Stops running actions on the bar before a new tween can start.
            FairyGUIAction.stopAllActions(this.orderBar, false);
            float value = ((float)pointsCount/(float)totalPoints)*100;
            if(value != this.orderBar.value)
            {
                _uncompleted = true;
                float duration = 0.666666666667f;
                this.orderBar.TweenValue(value, duration);
                // One-shot timer with the same duration as the tween; it clears _uncompleted when
                // the tween ends.
                Timers.inst.Add(duration, 1, ProgressAniComplete);
            }

            // Counts of one million or more use ObjectConvert.toMPString, and smaller ones use
            // plain toString.
            string totalPointsStr = totalPoints >= 1000000 ? ObjectConvert.toMPString(totalPoints) : ObjectConvert.toString(totalPoints);
            string pointsStr = pointsCount >= 1000000 ? ObjectConvert.toMPString(pointsCount) : ObjectConvert.toString(pointsCount);
            orderProgressLabel.text = string.Format("{0}/{1}", pointsStr, totalPointsStr);

        }

        void ReloadPropsList()
        {
            // Setting the count to zero first empties the list, so every item is requested again
            // through ListItemProvider and ListItemRenderer.
            this.propsNode.propsList.numItems = 0;
            _configList = DataHandler<SpeedUpPropsDataHandler>.Instance.GetRecoverConfigList();
            // Two extra slots pad the configs, at index 0 and at the last index. With 3 configs
            // _listCount is 5, and indices 1 to 3 show configs 0 to 2.
            _listCount = _configList.Count + 2;
            this.propsNode.propsList.numItems = _listCount;
        }

        string ListItemProvider(int index)
        {
            // The first and last positions use a separate resource; all other positions are
            // FastSpeedUpPropsBtn.
            if(index == 0 || index == _listCount - 1)
            {
                return "ui://i5c3g3lsnj60tadiv1";
            }
            return FastSpeedUpPropsBtn.URL;
        }

        void ListItemRenderer(int index, GObject obj)
        {
            if(index == 0 || index == _listCount - 1)
            {
                return;
            }

            FastSpeedUpPropsBtn propsBtn = (obj as FastSpeedUpPropsBtn);
            // Subtracts one to skip the leading padding item.
            propsBtn.Reload(_configList[index - 1]);
        }

        void ProgressAniComplete(object param = null)
        {
            _uncompleted = false;
        }
    
        void ChestBtnEvent()
        {
            
            var orderChestWindow = SingletonData<PopupManager>.Instance.ShowWindow<OrderChestWindow>();
        }
    
        void SpeedUpPropsInfoBtnEvent()
        {
            var window = SingletonData<PopupManager>.Instance.ShowWindow<SpeedUpPropsWindow>();
        }

        void stopChangeTabEvent(EventContext context){
            context.StopPropagation();
        }
    

        public static ChestProgressNode CreateInstance()
        {
            return (ChestProgressNode)UIPackage.CreateObject("EducationUI", "ChestProgressNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are fetched by position, so these indices must match the order of children
            // in the package component.
            propsNode = (FastSpeedUpPropListNode)this.GetChildAt(1);
            tradeBg = (GGraph)this.GetChildAt(2);
            chestBtn = (GButton)this.GetChildAt(4);
            orderBar = (GProgressBar)this.GetChildAt(5);
            orderProgressLabel = (GTextField)this.GetChildAt(7);
            propsEntryBtn = (GButton)this.GetChildAt(8);
        }
    }
}
