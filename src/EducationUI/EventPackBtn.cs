/*
 * A button that opens the event pack window and shows a countdown for a gift pack. Reload works
 * out the remaining seconds from the config's end time minus NTP time. If the pack exists and time
 * is left, it shows the label and starts a one-second repeating timer. RefreshDeadline counts down
 * locally and calls Reload again at zero. A purchase result with a product, or an unlock reload
 * for giftPack, also calls Reload. OnDestroy removes the timer, the formatter and the
 * registrations.
 */
namespace EducationUI{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Assertions;
    using DG.Tweening;
    using FairyGUI;
    using GameLib.NotificationCenter;

    public class EventPackBtn : GButton {
        public const string URL = "ui://i5c3g3lshij7tadisr";

        public GImage redPoint;
        public GTextField timeLabel;

        /// <summary>
        /// Created in Awake and disposed in OnDestroy, so it exists only while the button is alive.
        /// </summary>
        private DateTimeFormatter _dateTimeFormatter;
        /// <summary>
        /// Remaining seconds, decremented once per timer tick rather than read again from the
        /// clock.
        /// </summary>
        private int _remainTime;

        #region life cycle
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

        private void OnDestroy()
        {
            Timers.inst.Remove(RefreshDeadline);
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
            NotificationCenter.Default.RemoveRegister("BuyProductResult", this);
            NotificationCenter.Default.RemoveRegister("UnlockSystemReloadData",this);
        }

        private void Awake()
        {
            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);
            Reload();
            this.onClick.Add(ClickEventPackBtnEvent);
            NotificationCenter.Default.Register ("BuyProductResult", this, delegate (NotificationMessage msg) {
                ShopProductConfig pro = msg.UserInfo as ShopProductConfig;
                if (pro != null)
                {
                    Reload ();
                }
            });
            NotificationCenter.Default.Register("UnlockSystemReloadData", this, delegate(NotificationMessage msg) {
                string key = ObjectConvert.toString(msg.Source);
                if(key == "giftPack")
                {
                    Reload();
                }
            });
        }
        #endregion

        /// <summary>
        /// Example: end time 1000 and NTP time 940 give 60, so the label shows 60 seconds and
        /// counts down. If the pack data is missing or the difference is 0 or less, the label stays
        /// hidden and no timer runs.
        /// </summary>
        private void Reload()
        {
            _remainTime = DataHandler<GiftPackDataHandler>.Instance.GetCacheConfig(13102).EndTime - NTPManger.Instance.time;
            // 移除现有计时器
            Timers.inst.Remove(RefreshDeadline);
            timeLabel.visible = false;
            // 检查是否存在
            var giftPackData =  DataHandler<GiftPackDataHandler>.Instance.GetThanksgivingCowboyPack();
            if (!ObjectConvert.isNull(giftPackData) && _remainTime > 0)
            {
                timeLabel.visible = true;
                RefreshDeadline();
                // Fires every second until Timers.inst.Remove is called in Reload or OnDestroy.
                Timers.inst.Add(1f, -1, RefreshDeadline);
            }
        }

        /// <summary>
        /// 刷新截止时间
        /// </summary>
        private void RefreshDeadline(object param = null)
        {
            // A tick can still arrive after the display object is gone, so the label is not
            // touched then.
            if (displayObject == null || displayObject.isDisposed)
                return;

            // 刷新文本
            if (_remainTime > 0)
            {
                timeLabel.text = _dateTimeFormatter.GetFormatString(_remainTime);
                _remainTime-- ;
            }
            else
            {
                // At zero, Reload recomputes the time; if none is left, the label stays hidden and
                // no new timer starts.
                timeLabel.visible = false;
                Reload();
            }
        }

        private void ClickEventPackBtnEvent()
        {
            EventPackWindow window = new EventPackWindow(3);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        public static new EventPackBtn CreateInstance()
        {
            return (EventPackBtn)UIPackage.CreateObject("EducationUI", "EventPackBtn");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Only children 2 and 3 are bound; the earlier children belong to the button's own
            // layout.
            this.redPoint = (GImage)this.GetChildAt(2);
            this.timeLabel = (GTextField)this.GetChildAt(3);
        }
    }
}
