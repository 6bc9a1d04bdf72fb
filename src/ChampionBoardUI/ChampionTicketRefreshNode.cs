/*
 * Shows a ticket count with a countdown to the next one, plus a paid refresh button for the match
 * list. Setup in awake reads cached resource 4, prices the button and subscribes to the
 * ResourceDataReload notification, which re-reads both. A one-second timer runs only while the
 * node is on the stage and redraws the count and the countdown. Clicking refresh asks
 * CupRankDataHandler to reload matches and, on success, requests the new match list.
 */
using System;
using FairyGUI;
using UnityEngine;
using GameLib.NotificationCenter;

namespace ChampionBoardUI {
    public class ChampionTicketRefreshNode : GComponent {
        
        public Controller status;
        public GImage rivalTopBg;
        public GComponent ticketNode;
        public GButton refreshBtn;
        public GTextField timeLabel;
        
        public const string URL = "ui://nqyh9sctqbwfo";

        /// <summary>
        /// Refresh cost last read by setRefreshBtnStatus; refreshBtnEvent uses it to decide whether
        /// to run the boost check.
        /// </summary>
        long _dollarCount;
        DateTimeFormatter _dateTimeFormatter;
        ResourceData _resourceData;
        CommonUI.ResourceNode _ticketNode;

        public ChampionTicketRefreshNode() {}
        
        public override void ConstructFromResource() {
            base.ConstructFromResource();
            // Runs after base.ConstructFromResource, which fills the child fields through
            // ConstructFromXML, so awake can already use refreshBtn and ticketNode.
            awake();
        }
        
        public override void Dispose() {
            // Unhooks the timer, the click handler and the notification before the base disposes
            // the children, so no callback reaches a disposed node.
            onDestroy();
            base.Dispose();
        }
        
        void awake() {
            onAddedToStage.Add(AddedToStage);
            onRemovedFromStage.Add(RemovedFromStage);
            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
            refreshBtn.onClick.Add(refreshBtnEvent);
            
            // The handler re-prices the button and replaces the cached resource object, because
            // reload reads whichever object _resourceData holds at that moment.
            NotificationCenter.Default.Register("ResourceDataReload", this, delegate(NotificationMessage msg) {
                setRefreshBtnStatus();
                _resourceData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(4);
                _ticketNode.count.text = _resourceData.ShowCount.toString();
            });
            
            _resourceData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(4);
            _ticketNode = this.ticketNode as CommonUI.ResourceNode;
            _ticketNode.count.text = _resourceData.ShowCount.toString();
            
            setRefreshBtnStatus();
            reload();
        }        
        
        void AddedToStage() {
            // A repeat count of 0 makes the FairyGUI timer fire every second until
            // RemovedFromStage or onDestroy removes it.
            Timers.inst.Add(1f, 0 , this.timeUpdate);
        }
        void RemovedFromStage() {
            Timers.inst.Remove(this.timeUpdate);
        }
        void timeUpdate(object param) {
            this.reload();
        }
        
        void onDestroy() {
            refreshBtn.onClick.Remove(refreshBtnEvent);
            
            Timers.inst.Remove(this.timeUpdate);
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
            
            NotificationCenter.Default.RemoveRegister("ResourceDataReload", this);
        }
        
        void refreshBtnEvent() {
            ServerErrorCode code = ConfigHandler<CupRankDataHandler>.Instance.ReloadMatchDatasEvent();
            if (!code.Equals(ServerErrorCode.Success)) {
                // On failure the error code, the current cost and this method as a retry callback
                // are passed to the popup handler.
                PopupManager.ProcessErrorCodeForLackCount(code, ConfigHandler<CupRankDataHandler>.Instance.reloadMatchCostData.Count, refreshBtnEvent);
            } else {
                ConfigHandler<CupRankDataHandler>.Instance.GetMatchListEvent(false);
                
                // Only a paid refresh triggers the boost check; _dollarCount is the cost from the
                // last setRefreshBtnStatus call.
                if (_dollarCount > 0) {
                    DataHandler<BoostDataHandler>.Instance.checkShow("BoostUsageDollarCount");
                }
            }
        }
        
        void reload() {
            // Null when the cache lookup returned nothing; the count and countdown then keep their
            // current text.
            if (_resourceData == null) return;
            _ticketNode.count.text = _resourceData.ShowCount.toString();
            int totalSec = _resourceData.NextRemainingTime();
            timeLabel.text = _dateTimeFormatter.GetFormatString(totalSec);
            // When NextRemainingTime returns 0, the label is hidden instead of showing a zero
            // duration.
            timeLabel.visible = (totalSec != 0);
        }
        
        void setRefreshBtnStatus() {
            _dollarCount = ConfigHandler<CupRankDataHandler>.Instance.reloadMatchCostData.Count;
            // The button shows the "enough" page when resource 2 covers the cost, otherwise
            // "lack"; a click still attempts the refresh either way.
            bool isEnough = DataHandler<ResourceDataHandler>.Instance.CheckEnough(2, _dollarCount);
            ButtonUI.OrangeButton12 button = this.refreshBtn as ButtonUI.OrangeButton12;
            button.status.SetSelectedPage(isEnough ? "enough" : "lack");
            button.countLabel.text = _dollarCount.toMPString();
        }
        
        public static ChampionTicketRefreshNode CreateInstance() {
            return (ChampionTicketRefreshNode)UIPackage.CreateObject("ChampionBoardUI", "ChampionTicketRefreshNode");
        }
        
        public override void ConstructFromXML(FairyGUI.Utils.XML xml) {
            base.ConstructFromXML(xml);
            // Child indices follow the order in the package layout; if the layout is reordered,
            // these casts pick the wrong child or throw.
            status = this.GetControllerAt(0);
            rivalTopBg = (GImage)this.GetChildAt(0);
            ticketNode = (GComponent)this.GetChildAt(1);
            refreshBtn = (GButton)this.GetChildAt(2);
            timeLabel = (GTextField)this.GetChildAt(3);
        }
    }
}
