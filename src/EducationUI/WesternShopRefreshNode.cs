/*
 * Shows the western shop's refresh countdown and offers two ways to refresh every slot: paying a
 * resource cost, or watching an ad, which VIP players may skip. Awake wires the clicks, sets the
 * price from RefreshCostId and registers notifications. The countdown timer runs only while the
 * node is on stage. Both buttons call WebRefresh, and the "RefreshResult" notification shows a
 * success message and turns touch back on. _isWatchingAd ties a finished ad to this node, and
 * _isLast lets the last-skip confirmation call AdBtnEvent again without asking twice.
 */
namespace EducationUI
{
	public class WesternShopRefreshNode : FairyGUI.GComponent
    {
        /// <summary>
        /// Created in Awake and disposed in OnDestroy.
        /// </summary>
        private DateTimeFormatter _dateTimeFormatter;

        // 是否正在观看刷新广告
        private bool _isWatchingAd = false;
        // 刷新的时候，是否是最后一次跳过广告
        private bool _isLast = false;

        // 时间标签
        public FairyGUI.GTextField timeLabel;
        // 时间的一组
        public FairyGUI.GGroup timeGroup;
        // 刷新按钮
        public FairyGUI.GButton refreshBtn;
        // 广告按钮
        public WestShopAdBtn adBtn;

        public const string URL = "ui://i5c3g3lsk089adinb";

        public static WesternShopRefreshNode CreateInstance()
        {
            return (WesternShopRefreshNode)FairyGUI.UIPackage.CreateObject("EducationUI", "WesternShopRefreshNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are fetched by index, so these numbers must follow the component's order in
            // the UI package.
            timeLabel = (FairyGUI.GTextField)GetChildAt(2);
            timeGroup = (FairyGUI.GGroup)GetChildAt(3);
            refreshBtn = (FairyGUI.GButton)GetChildAt(4);
            adBtn = (WestShopAdBtn)GetChildAt(5);
        }

        public override void ConstructFromResource() {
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
            // The countdown starts and stops with stage membership, so a hidden node runs no
            // timer.
            onAddedToStage.Add(AddedToStage);
            onRemovedFromStage.Add(RemovedFromStage);

            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);

            adBtn.onClick.Add(AdBtnEvent);

            // The refresh price label is set once, here in Awake.
            ObjectKeyCount costConfig = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(DataHandler<WestShopDataHandler>.Instance.RefreshCostId);
            refreshBtn.onClick.Add(refreshBtnEvent);
            refreshBtn.title = ObjectConvert.toMPString(costConfig.Count);
            GameLib.NotificationCenter.NotificationCenter.Default.Register("RefreshResult", this, (msg) =>
            {
                GameHTTP.HTTPMessage response = msg.UserInfo as GameHTTP.HTTPMessage;
                // A failed refresh turns touch back on at once, and no message is shown.
                if (response.ErrorCode != ServerErrorCode.NO_ERROR)
                {
                    this.touchable = true;
                    return;
                }
                GameHTTP.WebSocketRequest sendRequest = msg.Source as GameHTTP.WebSocketRequest;
                string type = DictionaryConvert.stringValue(sendRequest.Params, "type", null);
                // Only "ad" and "resource" refreshes show the message, placed at half the root's
                // height.
                if (type == "ad" || type == "resource")
                {
                    float showY = root.actualHeight / 2;
                    string showStr = Common.LocalizedStringForKey("refresh success!");
                    EducationNode.educationNode.PlayConfirmAni(showStr, showY);
                }
                ReloadAdBtn();
                // This undoes the touch block set by refreshBtnEvent. Errors return early above
                // after turning touch back on.
                this.touchable = true;
            });
            
            
            GameLib.NotificationCenter.NotificationCenter.Default.Register("RequestAdResult", this, (msg) => {
                if(adBtn.status.selectedPage == "loading") {
                    ReloadAdBtn();
                }
            });
            GameLib.NotificationCenter.NotificationCenter.Default.Register("PlayAdResult", this, (msg) => {
                bool isSucc = ObjectConvert.toBool(msg.UserInfo, false);
                // Shop cells receive PlayAdResult too. The flag ensures a refresh is sent only for
                // an ad that this node started.
                if(isSucc && _isWatchingAd) {
                    DataHandler<WestShopDataHandler>.Instance.WebRefresh("ad");
                }
                _isWatchingAd = false;
                ReloadAdBtn();
            });
            GameLib.NotificationCenter.NotificationCenter.Default.Register("PlayAdOut", this, (msg) => {
                ReloadAdBtn();
            });
            GameLib.NotificationCenter.NotificationCenter.Default.Register("VipDataReload", this, (msg) => {
                ReloadAdBtn();
            });
            GameLib.NotificationCenter.NotificationCenter.Default.Register("AdModuleDataReload", this, a => {
                ReloadAdBtn();
            });
            ReloadAdBtn();
        }

        private void AddedToStage()
        {
            refreshTime();
            // Interval 1 second, and a repeat count of 0 means the timer repeats until it is
            // removed.
            FairyGUI.Timers.inst.Add(1f, 0, refreshTime);
        }

        private void RemovedFromStage()
        {
            FairyGUI.Timers.inst.Remove(refreshTime);
        }
        private void OnDestroy()
        {
            FairyGUI.Timers.inst.Remove(refreshTime);
            onAddedToStage.Remove(AddedToStage);
            onRemovedFromStage.Remove(RemovedFromStage);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("RefreshResult", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("RequestAdResult", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PlayAdResult", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PlayAdOut", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("VipDataReload", this);
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("AdModuleDataReload", this);
            // The formatter is released last, after the timer that uses it is removed.
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
        }

        // 刷新时间
        private void refreshTime(object param = null)
        { 
            // The handler's remaining time is formatted as the countdown text.
            int time = DataHandler<WestShopDataHandler>.Instance.remainRefreshTime;
            timeLabel.text = _dateTimeFormatter.GetFormatString(time);
        }

        // 刷新广告按钮
        private void ReloadAdBtn() {
            // The ad button stays visible only while uses remain. For example, a max of 3 with 3
            // used hides it.
            int count = DataHandler<AdModuleDataHandler>.Instance.AdRefreshWestShopCount;
            int max = DataHandler<AdModuleDataHandler>.Instance.AdModuleConfig.AdRefreshMaxCount;
            adBtn.visible = (max > count);
            if(!adBtn.visible) {
                return;
            }
            bool hasAuthority = DataHandler<VipDataHandler>.Instance.GetVipScoreData().getPrivilege(1);
            if (hasAuthority && DataHandler<AdModuleDataHandler>.Instance.vipCanSkipAd)
            {
                adBtn.status.selectedPage = "vip";
            }
            else
            {
                adBtn.status.selectedPage = SingletonData<AdsManager>.Instance.HasVideoAd ? "normal" : "loading";
                if (!SingletonData<AdsManager>.Instance.HasVideoAd)
                {
                    SingletonData<AdsManager>.Instance.ScheduleRequestVideoAd();
                }
            }
        }

        // 广告刷新
        private void AdBtnEvent()
        {
            bool hasAuthority = DataHandler<VipDataHandler>.Instance.GetVipScoreData().getPrivilege(1);
            if (hasAuthority && DataHandler<AdModuleDataHandler>.Instance.vipCanSkipAd)
            {
                // 只有一次了
                if(!_isLast && DataHandler<AdModuleDataHandler>.Instance.VipSkipLimitCount - DataHandler<AdModuleDataHandler>.Instance.VipAlreadySkipAdTotalCount == 1) {
                    CommonUI.SimpleAlertWindow alertWindow = new CommonUI.SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey("vipWatchLastTimeTips"), AdBtnEvent);
                    SingletonData<PopupManager>.Instance.ShowWindow(alertWindow);
                    _isLast = true;
                } else {
                   
                    // Resetting the flag means the next "last skip" check asks for confirmation
                    // again.
                    _isLast = false;
                    // VIP免广告刷新
                    ServerErrorCode errorCode = DataHandler<WestShopDataHandler>.Instance.WebRefresh("ad");
                    if (errorCode != ServerErrorCode.NO_ERROR)
                    {
                        PopupManager.ProcessErrorCode(errorCode);
                    }
                }
                
            }
            else
            {
                // The refresh is sent later by the PlayAdResult handler if the ad succeeds.
                SingletonData<AdsManager>.Instance.ShowVideoAd();
                _isWatchingAd = true;
                
            }
        }

        // 资源刷新
        private void refreshBtnEvent()
        {
            ServerErrorCode errorCode = DataHandler<WestShopDataHandler>.Instance.WebRefresh("resource");
            if (errorCode != ServerErrorCode.NO_ERROR)
            {
                long needCount = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(DataHandler<WestShopDataHandler>.Instance.RefreshCostId).Count;
                // The lack is computed for resource id 2 against the refresh cost count.
                // refreshBtnEvent is passed as the retry action.
                long lackCount = DataHandler<ResourceDataHandler>.Instance.GetLackCount(2, needCount);
                PopupManager.ProcessErrorCodeForLackCount(errorCode, lackCount, refreshBtnEvent);
            }
            else
            {
                // Touch stays blocked until the RefreshResult handler turns it back on.
                this.touchable = false;
            }
        }
    }
}
