/*
 * Drives one fuse slot button whose look and click action follow the slot's status. Assigning
 * slotData runs Reload, which first clears the countdown timer and click handlers and then picks a
 * page of the status controller: empty, complete (collect), fusing or free (speed-up confirm), or
 * one of three locked pages for waiting slots. While fusing, UpdateTime ticks each second to drain
 * the progress bar and, when time runs out, reloads the whole slot list through the global
 * education node. Collecting locks the owning FuseSlotListNode until its next Reload. Purchases
 * and speed-ups go through a confirm window, then a server call whose error paths offer a retry.
 */
using CommonUI;
using FairyGUI;
using GameLib.NotificationCenter;
using System.Collections.Generic;
using UnityEngine;

namespace EducationUI
{
    public class FuseSlotBtn : GButton
    {
        public const string URL = "ui://i5c3g3lsjjhdadiik";
        /// <summary>
        /// Page indices of the status controller; their order must match the controller's pages in
        /// the UI package.
        /// </summary>
        private const int complete = 0;
        private const int fusing = 1;
        private const int waiting = 2;
        private const int empty = 3;
        private const int levelLock = 4;
        private const int dollarLock = 5;
        private const int unknown = 6;
        private const int free = 7;

        /// <summary>
        /// Set only in the Fusing branch of Reload: true when the speed-up costs nothing.
        /// </summary>
        private bool isFree = false;
        /// <summary>
        /// Original unlock-level text, kept as a format template because Reload overwrites the
        /// label.
        /// </summary>
        private string _levelLabel;

        private DateTimeFormatter _dateTimeFormatter;
        private RectProgressBar _progressBarNode;

        private ComplexConfig _complexData;
        private FuseSlotConfig _slotConfig;
        private FuseSlotData _slotData;

        /// <summary>
        /// Owning list, set by FuseSlotListNode when it renders this item; CollectComplexEvent
        /// reads and locks it.
        /// </summary>
        public FuseSlotListNode listNode;

        public Controller status;
        public GImage completeBg;
        public GImage operatingBg;
        public GImage lockedBg;
        public GImage emptyBg;
        public GLoader complexIcon;
        public GTextField unlockLevelLabel;
        public GProgressBar fusingProgress;
        public GImage dollarIcon;
        public GTextField costDollar;
        public GTextField dollarLabel;
        public GTextField fuseDollarLabel;
        public Transition grabableAni;

        public FuseSlotData slotData
        {
            get
            {
                return (_slotData);
            }
            set
            {
                _slotData = value;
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
            // Formatter for the remaining fuse time; disposed in OnDestroy.
            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);
            // Stays null if the progress bar component is not a RectProgressBar.
            _progressBarNode = this.fusingProgress as RectProgressBar;
            // Captured once here, before any Reload replaces the text with a formatted level.
            _levelLabel = this.unlockLevelLabel.text;
            TextFormat currentTextFormat = dollarLabel.textFormat;
            // French and German get a 50 font size for the dollar label and other languages 60.
            if (Common.GetCurrentLanguage() == "fr" || Common.GetCurrentLanguage() == "de")
            {
                currentTextFormat.size = 50;
            }
            else
            {
                currentTextFormat.size = 60;
            }
            dollarLabel.textFormat = currentTextFormat;
        }

        void OnDestroy()
        {
            listNode = null;
            Timers.inst.Remove(UpdateTime);
            // The timer is removed before the formatter is disposed, so UpdateTime cannot run
            // against a disposed formatter.
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
        }

        void Reload()
        {
            // Clearing the timer and click handlers first stops repeated slotData assignments from
            // stacking timers or click actions.
            Timers.inst.Remove(UpdateTime);
            onClick.Clear();
            touchable = true;

            _slotConfig = DataHandler<FuseSlotDataHandler>.Instance.GetConfigData(_slotData.Id);
            _complexData = DataHandler<ComplexDataHandler>.Instance.GetConfigData(_slotData.ComplexId);

            if (_slotData.Status == global::FuseSlotStatus.Empty)
            {
                // Empty slots ignore touches.
                touchable = false;
                status.selectedIndex = empty;
            }
            else if (_slotData.Status == global::FuseSlotStatus.Complete)
            {
                ReloadIcon(_slotData);
                status.selectedIndex = complete;
                onClick.Add(CollectComplexEvent);
            }
            else if (_slotData.Status == global::FuseSlotStatus.Fusing)
            {
                // Resets scale to 1.
                this.SetScale(1, 1);
                ReloadIcon(_slotData);
                status.selectedIndex = fusing;
                onClick.Add(SpeedUpFuseEvent);
                long useAmount = _slotData.SpeedUpCostData.Count;
                // A cost of zero or less switches to the free page, replacing the fusing page
                // chosen above.
                isFree = useAmount <= 0;
                if (isFree)
                {
                    status.selectedIndex = free;
                }
                fuseDollarLabel.text = ObjectConvert.toMPString(useAmount);
                _progressBarNode.countLabel.visible = true;
                // Runs once at once so the bar is correct before the first tick, then repeats
                // every second until UpdateTime removes itself.
                UpdateTime();
                Timers.inst.Add(1, 0, UpdateTime);
            }
            else if (_slotData.Status == global::FuseSlotStatus.Waiting)
            {
                bool isUnknown = DataHandler<FuseSlotDataHandler>.Instance.isUnknownSlot(_slotConfig.Id);
                // A cost id other than 1 on a known slot shows the dollar price and buys on click;
                // other than 1 on an unknown slot shows the unknown page; id 1 shows the level
                // lock with UserUnlockLevel filled into the saved template.
                if (_slotConfig.UnlockCostId != 1 && !isUnknown)
                {
                    ObjectKeyCount costDollarData = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_slotConfig.UnlockCostId);
                    costDollar.text = costDollarData.Count.toString();
                    status.selectedIndex = dollarLock;
                    onClick.Add(BuySlotEvent);
                }
                else if (_slotConfig.UnlockCostId != 1 && isUnknown)
                {
                    touchable = false;
                    status.selectedIndex = unknown;
                }
                else
                {
                    touchable = false;
                    this.unlockLevelLabel.text = string.Format(_levelLabel, _slotConfig.UserUnlockLevel);
                    status.selectedIndex = levelLock;
                }
            }

            // The grab animation runs for complete slots and free fusing slots, and is stopped for
            // other states while isFree is false.
            if (_slotData.Status == global::FuseSlotStatus.Complete && !grabableAni.playing)
            {
                grabableAni.Play();
            }
            else if (isFree && _slotData.Status == global::FuseSlotStatus.Fusing && !grabableAni.playing)
            {
                grabableAni.Play();
            }
            else if (_slotData.Status != global::FuseSlotStatus.Complete && !isFree)
            {
                grabableAni.Stop();
            }
        }

        void ReloadIcon(FuseSlotData data)
        {
            // The icon is looked up by the "complex" type and the slot's ComplexId.
            ObjectConfig objectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("complex", data.ComplexId);
            this.complexIcon.icon = objectData.FullUrl;
        }

        void UpdateTime(object param = null)
        {
            // The guards end the tick quietly if the button is disposed, or with an error log if
            // any data it reads is missing; the timer stays registered in those cases.
            if (this.displayObject == null || this.displayObject.isDisposed)
            {
                return;
            }
            if (_slotData == null)
            {
                Debug.LogError("_slotData is null");
                return;
            }
            if (_slotData.SpeedUpCostData == null)
            {
                Debug.LogError("_slotData.SpeedUpCostData is null");
                return;
            }
            if (_complexData == null)
            {
                Debug.LogError("_complexData is null");
                return;
            }
            if (EducationNode.educationNode == null)
            {
                Debug.LogError("EducationNode.educationNode is null");
                return;
            }

            int remainTimenT = _slotData.RemainTime;
            int remainTime = Mathf.Max(0, remainTimenT);

            // At zero the list node is reloaded, which assigns fresh slotData to every button. The
            // timer is then removed so the finished slot does not repeat the sound or reload.
            if (remainTimenT <= 0)
            {
                if (GlobalController.Instance.IsEduScene())
                {
                    GameSoundManager.playSFX(CommonDefine.FuseCompleteSFX);
                }
                EducationNode.educationNode.subTopBar.tradeBar.slotListNode.Reload();

                Timers.inst.Remove(UpdateTime);
            }
            else
            {
                this.costDollar.text = _slotData.SpeedUpCostData.Count.toString();
                // The bar shows the fraction of time left, so it drains. For example, 30 seconds
                // left of a 120-second fuse gives 30 / 120 × 100 = 25.
                _progressBarNode.value = (remainTime / (float)_complexData.FuseTime) * 100f;
                _progressBarNode.countLabel.text = _dateTimeFormatter.GetFormatString(remainTime);
            }
        }

        void CollectComplexEvent()
        {
            // Both checks block double collects, because a successful collect turns the list
            // untouchable until FuseSlotListNode.Reload sets it back.
            if (!this.touchable || !this.listNode.touchable)
            {
                return;
            }
            // The icon position is taken before the server call so the reward animation starts
            // from the slot.
            Vector2 iconGlobalPoint = complexIcon.TransformPoint(new Vector2(complexIcon.x + complexIcon.width / 2, this.y), root);
            ServerErrorCode distResult = DataHandler<FuseSlotDataHandler>.Instance.WebCollectComplex(_slotData.Id);
            // A full storage offers a popup whose action opens the product storage window; other
            // errors go to the shared error handler.
            if (distResult == ServerErrorCode.STORAGE_REACH_LIMIT)
            {
                AlertSurePopupWindow popup = new AlertSurePopupWindow(string.Empty, Common.LocalizedStringForKey("product depot full tips desc"), Common.LocalizedStringForKey("move to depot"), true, goToDepotWindow);
                PopupManager.Instance.ShowWindow(popup);
            }
            else if (distResult != ServerErrorCode.NONE)
            {
                PopupManager.ProcessErrorCode(distResult);
            }
            else
            {
                List<ObjectKeyCount> dataList = ConfigHandler<RewardDataHandler>.Instance.GetRewardList(_complexData.RewardId);
                GlobalController.Instance.CollectObjectsAnimation(dataList, iconGlobalPoint, this.size);
                this.SetScale(1, 1);
                this.listNode.touchable = false;
                GameSoundManager.playSFX(CommonDefine.GetComplexSFX);
            }
            // Posted whatever the collect result was.
            NotificationCenter.Default.Post("GuideStepInTouchCollectComplexButtonNotification");
        }

        private void goToDepotWindow()
        {
            StorageWindow storageWindow = new StorageWindow(StorageId.product);
            PopupManager.Instance.ShowWindow(storageWindow);
        }

        void SpeedUpFuseEvent()
        {
            string title = Common.LocalizedStringForKey("confirm");
            string confirmDesc = Common.LocalizedStringForKey("to spend up?");
            string cost = _slotData.SpeedUpCostData.Count.toString();
            // Confirming runs SpeedupEvent.
            SpendConfirmWindow confirmWindow = new SpendConfirmWindow(title, confirmDesc, cost, "sure", SpeedupEvent);
            PopupManager.Instance.ShowWindow(confirmWindow);
        }

        private void SpeedupEvent()
        {
            ServerErrorCode result = DataHandler<FuseSlotDataHandler>.Instance.WebSpeedUpFuse(_slotData.Id, "isUsingDollar");
            // The cost is read after the server call and is used both for the shortfall amount and
            // to decide whether dollars were spent.
            long usedCount = _slotData.SpeedUpCostData.Count;
            if (result != ServerErrorCode.NONE)
            {
                if (result == ServerErrorCode.DOLLAR_NOT_ENOUGH)
                {
                    long lackCount = DataHandler<ResourceDataHandler>.Instance.GetLackCount(CurrencyType.DOLLAR, usedCount);
                    // SpeedupEvent is passed as the retry action once the missing dollars are
                    // covered.
                    PopupManager.ProcessErrorCodeForLackCount(result, lackCount
                    , SpeedupEvent);
                }
                else
                {
                    PopupManager.ProcessErrorCode(result);
                }
            }
            else
            {
                if (usedCount > 0)
                {
                    // Boost usage is checked only when a non-zero amount was spent, so free
                    // speed-ups skip it.
                    DataHandler<BoostDataHandler>.Instance.checkShow("BoostUsageDollarCount");
                }
                if (GlobalController.Instance.IsEduScene())
                {
                    GameSoundManager.playSFX(CommonDefine.FuseCompleteSFX);
                }
            }
        }

        void BuySlotEvent()
        {
            string title = Common.LocalizedStringForKey("unlock slot");
            string confirmDesc = Common.LocalizedStringForKey("to unlock slot?");
            // The price comes from the first cost entry of the slot's unlock cost id.
            string cost = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_slotConfig.UnlockCostId).Count.toString();
            SpendConfirmWindow confirmWindow = new SpendConfirmWindow(title, confirmDesc, cost, "sure", confirmUnlockEvent);
            PopupManager.Instance.ShowWindow(confirmWindow);
        }

        private void confirmUnlockEvent()
        {
            ServerErrorCode result = DataHandler<FuseSlotDataHandler>.Instance.WebUnlockSlot(_slotData.Id);
            long usedCount = ConfigHandler<CostDataHandler>.Instance.GetFirstCost(_slotConfig.UnlockCostId).Count;
            if (result != ServerErrorCode.NONE)
            {
                if (result == ServerErrorCode.DOLLAR_NOT_ENOUGH)
                {
                    long lackCount = DataHandler<ResourceDataHandler>.Instance.GetLackCount(CurrencyType.DOLLAR, usedCount);
                    // On a dollar shortage the retry goes back to BuySlotEvent, so the confirm
                    // window shows again.
                    PopupManager.ProcessErrorCodeForLackCount(result, lackCount
                    , BuySlotEvent);
                }
                else
                {
                    PopupManager.ProcessErrorCode(result);
                }
            }
            else
            {
                if (usedCount > 0)
                {
                    DataHandler<BoostDataHandler>.Instance.checkShow("BoostUsageDollarCount");
                }
            }
        }

        /// <summary>
        /// Follows the same server path as SpeedupEvent. On success it also disables touch and
        /// stops the countdown at once, and it passes itself as the retry action.
        /// </summary>
        private void confirmSpeedUpEvent()
        {
            ServerErrorCode result = DataHandler<FuseSlotDataHandler>.Instance.WebSpeedUpFuse(_slotData.Id, "isUsingDollar");
            long usedCount = _slotData.SpeedUpCostData.Count;
            if (result != ServerErrorCode.NONE)
            {
                if (result == ServerErrorCode.DOLLAR_NOT_ENOUGH)
                {
                    long lackCount = DataHandler<ResourceDataHandler>.Instance.GetLackCount(CurrencyType.DOLLAR, usedCount);
                    PopupManager.ProcessErrorCodeForLackCount(result, lackCount
                    , confirmSpeedUpEvent);
                }
                else
                {
                    PopupManager.ProcessErrorCode(result);
                }
            }
            else
            {
                if (usedCount > 0)
                {
                    DataHandler<BoostDataHandler>.Instance.checkShow("BoostUsageDollarCount");
                }
                this.touchable = false;
                if (GlobalController.Instance.IsEduScene())
                {
                    GameSoundManager.playSFX(CommonDefine.FuseCompleteSFX);
                }
                Timers.inst.Remove(UpdateTime);
            }
        }

        /// <summary>
        /// Create a new FuseSlotBtn
        /// </summary>
        /// <returns></returns>
        new public static FuseSlotBtn CreateInstance()
        {
            return (FuseSlotBtn)UIPackage.CreateObject("EducationUI", "FuseSlotBtn");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Child indices are bound by position and must match the component's layout in the UI
            // package.
            this.status = GetControllerAt(0);
            this.completeBg = (GImage)this.GetChildAt(0);
            this.operatingBg = (GImage)this.GetChildAt(1);
            this.lockedBg = (GImage)this.GetChildAt(2);
            this.emptyBg = (GImage)this.GetChildAt(3);
            this.complexIcon = (GLoader)this.GetChildAt(4);
            this.unlockLevelLabel = (GTextField)this.GetChildAt(5);
            this.fusingProgress = (GProgressBar)this.GetChildAt(6);
            this.dollarIcon = (GImage)this.GetChildAt(7);
            this.costDollar = (GTextField)this.GetChildAt(8);
            this.dollarLabel = (GTextField)this.GetChildAt(10);
            this.fuseDollarLabel = (GTextField)this.GetChildAt(16);
            this.grabableAni = GetTransitionAt(0);
        }
    }
}
