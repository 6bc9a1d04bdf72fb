/*
 * Lets the player choose how much of an order's first required ore to donate, then submits it.
 * Setting orderData runs reload. It reads the ore config, the stock and the current donation, caps
 * the amount at the smaller of stock and remaining need, and shows one unit. The slider and the
 * plus and minus buttons change _fillCount, and holding a button repeats through FairyGUI Timers.
 * refresh or slideEvent then redraws the count, the after-bar and the progress text. Confirm sends
 * the amount to the alliance handler and closes the owning window.
 */
using UnityEngine;
using System.Collections.Generic;
using FairyGUI;
using DG.Tweening;

namespace TrainOrdersUI
{
    public class TrainOrdersFillNode : GComponent
    {
        long _fillCount;
        long _currentCount;
        long _afterCount;
        long _maxCount;
        /// <summary>
        /// Direction of the last plus or minus press; refresh uses it to decide which bound to
        /// clamp.
        /// </summary>
        bool _isAdd = false;
        int _speedupCount;
        long _needCount;

        /// <summary>
        /// Owning window, closed by ConfirmBtnEvent; it must be assigned before confirm is pressed.
        /// </summary>
        public TrainOrdersFillWindow window;
        private AllianceTradeOrderData _orderData;
        public AllianceTradeOrderData orderData
        {
            get{return _orderData; }
            set
            {
                _orderData = value;
                reload();
            }
        }
        
        public GLoader haveIcon;
        public GLoader requireIcon;
        public GProgressBar afterBar;
        public GProgressBar beforeBar;
        public GTextField progressLabel;
        public GTextField haveCountLabel;
        public GTextField fillCountLabel;
        public GButton plusBtn;
        public GButton minusBtn;
        public GSlider sliderNode;
        public GButton confirmBtn;
        public GButton closeButton;
        public const string URL = "ui://nnsyhaj0uo8nc";

        public static TrainOrdersFillNode CreateInstance()
        {
            return (TrainOrdersFillNode)UIPackage.CreateObject("TrainOrdersUI", "TrainOrdersFillNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            haveIcon = (GLoader)GetChildAt(4);
            requireIcon = (GLoader)GetChildAt(5);
            afterBar = (GProgressBar)GetChildAt(6);
            beforeBar = (GProgressBar)GetChildAt(7);
            progressLabel = (GTextField)GetChildAt(9);
            haveCountLabel = (GTextField)GetChildAt(10);
            fillCountLabel = (GTextField)GetChildAt(12);
            plusBtn = (GButton)GetChildAt(13);
            minusBtn = (GButton)GetChildAt(14);
            sliderNode = (GSlider)GetChildAt(16);
            confirmBtn = (GButton)GetChildAt(17);
            closeButton = (GButton)GetChildAt(18);
        }
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            awake();
        }
        public override void Dispose()
        {
            onDestroy();
            base.Dispose();
        }

        private void awake()
        {
            sliderNode.onChanged.Add(slideEvent);
            confirmBtn.onClick.Add(ConfirmBtnEvent);
            
            plusBtn.onTouchBegin.Add(ClickAddEvent);
            plusBtn.onTouchEnd.Add(StopEvent);
            minusBtn.onTouchBegin.Add(ClickSubtractEvent);
            minusBtn.onTouchEnd.Add(StopEvent);
        }
        private void onDestroy()
        {

        }
        private void reload()
        {
            AllianceTradePoolConfig tmpTradeConfig = DataHandler<AllianceTradeDataHandler>.Instance.getAllianceTradeConfig(_orderData.ConfigId);
            ObjectKeyCount tmpOre = tmpTradeConfig.getFirstOre();

            ObjectConfig tmpConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(tmpOre.Key);
            this.requireIcon.url = tmpConfig.FullUrl;
            this.haveIcon.url = tmpConfig.FullUrl;
            long tmpHave = tmpConfig.numerableInst.count;

            this.haveCountLabel.text = ObjectConvert.toString(tmpHave);

            _needCount = tmpOre.Count;
            _currentCount = _orderData.getCurrentDonate();
            long tmpNeed = _needCount - _currentCount;
            _fillCount = 1;
            _afterCount = _currentCount + _fillCount;
            // Example: need 100, donated 40 and stock 25 give a remaining need of 60 and a
            // _maxCount of 25. Both bars start at 40, then refresh moves the after-bar to 41 and
            // the label to 41/100.
            _maxCount = Mathl.Min(tmpHave, tmpNeed);

            // The before-bar shows only what was already donated; refresh recomputes the after-bar
            // with the fill amount added.
            beforeBar.value = (_currentCount / (double)_needCount) * 100;
            afterBar.value = (_currentCount / (double)_needCount) * 100;
            progressLabel.text = string.Format("{0}/{1}", _currentCount,_needCount);

            refresh();
        }
        /// <summary>
        /// Maps the slider's 0–100 value onto 0.._maxCount, so 50 with a _maxCount of 30 gives 15,
        /// and a result of 0 is raised to 1. Unlike refresh, it does not write the slider back.
        /// </summary>
        void slideEvent()
        {
            double tmpPercent = sliderNode.value;
            int tmpValue = ObjectConvert.toInt(tmpPercent * _maxCount / 100);

            _fillCount = tmpValue > 0 ? tmpValue : 1;
            this.fillCountLabel.text = ObjectConvert.toString(_fillCount);

            _afterCount = _currentCount + _fillCount;

            afterBar.value = (_afterCount / (float)_needCount) * 100;
            progressLabel.text = string.Format("{0}/{1}", _afterCount, _needCount);
        }
        private void refresh()
        {
            // After a plus press the count is capped at _maxCount; otherwise it is held at no less
            // than 1, so only the bound in the direction of change is applied.
            _fillCount = _isAdd ? Mathl.Min(_fillCount, _maxCount) : Mathl.Max(_fillCount, 1);
            this.fillCountLabel.text = ObjectConvert.toString(_fillCount);
            sliderNode.value = (_fillCount / (float)_maxCount) * 100;

            _afterCount = _currentCount + _fillCount;
            afterBar.value = (_afterCount / (float)_needCount) * 100;
            progressLabel.text = string.Format("{0}/{1}", _afterCount, _needCount);
        }

        private void ClickAddEvent()
        {
            _isAdd = true;
            TouchBegin();
        }
        private void ClickSubtractEvent()
        {
            _isAdd = false;
            TouchBegin();
        }
        /// <summary>
        /// Applies one step at once, then arms a one-shot 0.3 s timer that starts auto-repeat if
        /// the press is still held.
        /// </summary>
        private void TouchBegin()
        {
            _fillCount += _isAdd ? 1 : -1;
            refresh();
            Timers.inst.Add(0.3f, 1, DelayEvent);
        }
        /// <summary>
        /// After the hold delay, registers a repeating 0.1 s timer; the step resets to 1 here, so
        /// the first repeat adds 2.
        /// </summary>
        private void DelayEvent(object param)
        {
            _speedupCount = 1;
            Timers.inst.Add(0.1f, -1, SpeedupEvent);
        }
        /// <summary>
        /// Each tick grows the step by one, so a held plus adds 2, 3, 4 and so on, and refresh
        /// clamps the result.
        /// </summary>
        private void SpeedupEvent(object param)
        {
            _speedupCount++;
            _fillCount += _isAdd ? _speedupCount : -_speedupCount;
            refresh();
        }
        /// <summary>
        /// Removes both timers on release, which stops the repeat whether or not the hold delay has
        /// passed.
        /// </summary>
        private void StopEvent()
        {
            Timers.inst.Remove(SpeedupEvent);
            Timers.inst.Remove(DelayEvent);
        }

        /// <summary>
        /// Sends the chosen amount for this order's config. A non-success code goes to the popup
        /// error handler, and the window closes in either case.
        /// </summary>
        private void ConfirmBtnEvent()
        {
            ServerErrorCode tmpErrorCode = DataHandler<AllianceDataHandler>.Instance.DonateTrade(_orderData.ConfigId, _fillCount);
            if(tmpErrorCode != ServerErrorCode.Success)
            {
                PopupManager.ProcessErrorCode(tmpErrorCode);
            }
            
            window.CloseBtnEvent();
        }
    }
}
