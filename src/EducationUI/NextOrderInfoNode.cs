/*
 * Shows the next order section: a countdown to the order refresh, the cowboy grade and level
 * required against the current totals, and the reward list. Reload restarts the one-second
 * RefreshTime timer, sums Grade and Level over foremen with a non-zero MantoId, colours totals
 * below the requirement, and refills the rewards. Reload runs on construction, on
 * "ForemanDataReloadList", and on "CompleteOrderSectionResult" when RefreshSetTime is non-zero.
 * OnDestroy removes the timer and both registrations before disposing the formatter.
 */
using CommonUI;
using FairyGUI;
using GameLib.NotificationCenter;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EducationUI
{
    public class NextOrderInfoNode : GComponent
    {
        public const string URL = "ui://i5c3g3lspb3ktadiqq";

        public GTextField refreshTimeLabel;
        public GRichTextField needDescLabel;
        public GList rewardList;
        public GButton infoBtn;

        private DateTimeFormatter _dateTimeFormatter;

        private List<ObjectKeyCount> _rewardList;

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
            this.infoBtn.onClick.Add(InfoBtnEvent);
            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);
            this.rewardList.itemRenderer = ListItemRenderer;
            Reload();
            NotificationCenter.Default.Register("ForemanDataReloadList", this, msg =>
            {
                Reload();
            });
            NotificationCenter.Default.Register("CompleteOrderSectionResult", this, msg =>
            {
                // Reloads after an order section completes only when RefreshSetTime is non-zero.
                if (DataHandler<OrderSectionDataHandler>.Instance.RefreshSetTime != 0)
                {
                    Reload();
                }
            });
        }

        void OnDestroy()
        {
            Timers.inst.Remove(RefreshTime);
            NotificationCenter.Default.RemoveRegister("ForemanDataReloadList", this);
            NotificationCenter.Default.RemoveRegister("CompleteOrderSectionResult", this);
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
        }

        void Reload()
        {
            // Removing the timer first stops repeated reloads from adding several one-second
            // timers.
            Timers.inst.Remove(RefreshTime);
            int refreshTime = DataHandler<OrderSectionDataHandler>.Instance.RefreshRemainTime;
            // A negative remaining time skips the countdown, so the label keeps its previous text.
            if (refreshTime >= 0)
            {
                RefreshTime();
                Timers.inst.Add(1, 0, RefreshTime);
            }
            // Only foremen with a non-zero MantoId count toward the totals.
            List<ForemanData> foremanList = DataHandler<ForemanDataHandler>.Instance.GetForemanList((x) =>
            {
                return x.MantoId != 0;
            });

            int totalGrade = 0;
            int totalLevel = 0;
            foreach (var data in foremanList)
            {
                totalGrade += data.Grade;
                totalLevel += data.Level;
            }

            OrderSectionConfig nextOrderSection = DataHandler<OrderSectionDataHandler>.Instance.GetNextOrderSectionConfig();
            // A total below the requirement is wrapped in a colour tag. For example, grades 3 + 4
            // = 7 against a required 8 shows a coloured 7, while 8 or more shows plain text.
            string gradeDesc = totalGrade < nextOrderSection.OnMantoCowboyGrade ? string.Format("[color=#ff2a00]{0}[/color]", totalGrade) : totalGrade.toString();
            string levelDesc = totalLevel < nextOrderSection.OnMantoCowboyLevel ? string.Format("[color=#ff2a00]{0}[/color]", totalLevel) : totalLevel.toString();
            // The localized template takes the current grade, required grade, current level and
            // required level, in that order.
            needDescLabel.text = string.Format(Common.LocalizedStringForKey("NextOrderInfoNodeTipsKey"), gradeDesc, nextOrderSection.OnMantoCowboyGrade, levelDesc, nextOrderSection.OnMantoCowboyLevel);

            _rewardList = DataHandler<OrderSectionDataHandler>.Instance.GetNextOrderSectionReward();
            this.rewardList.numItems = _rewardList.Count;
            // Resizes the list to fit all of its reward items.
            this.rewardList.ResizeToFit(_rewardList.Count);
        }

        private void ListItemRenderer(int index, GObject obj)
        {
            ObjectIconNode2 node = obj as ObjectIconNode2;
            node.Reload(_rewardList[index]);
        }

        private void InfoBtnEvent()
        {
            PopupManager.Instance.ShowWindow<OrderChestWindow>();
        }

        void RefreshTime(object param = null)
        {
            if (this.displayObject == null || this.displayObject.isDisposed)
            {
                return;
            }
            // Negative remaining time is clamped to 0, so the label shows zero before the timer
            // stops.
            int refreshTime = Mathf.Max(DataHandler<OrderSectionDataHandler>.Instance.RefreshRemainTime, 0);
            string refreshTimeDesc = _dateTimeFormatter.GetFormatString(refreshTime);
            refreshTimeLabel.text = string.Format(Common.LocalizedStringForKey("next orders refresh in [color=#00fff0]{0}[/color]"), refreshTimeDesc);
            if (refreshTime <= 0)
            {
                Timers.inst.Remove(RefreshTime);
            }
        }

        /// <summary>
        /// Create a new NextOrderInfoNode
        /// </summary>
        /// <returns></returns>
        new public static NextOrderInfoNode CreateInstance()
        {
            return (NextOrderInfoNode)UIPackage.CreateObject("EducationUI", "NextOrderInfoNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are bound by index, and indices 1, 2, 4 and 5 are not bound; the indices
            // must match the component's layout in the UI package.
            this.refreshTimeLabel = (GTextField)this.GetChildAt(0);
            this.needDescLabel = (GRichTextField)this.GetChildAt(3);
            this.rewardList = (GList)this.GetChildAt(6);
            this.infoBtn = (GButton)this.GetChildAt(7);
        }
    }
}
