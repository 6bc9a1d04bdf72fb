/** This is an automatically generated class by FairyGUI. Please do not modify it. **/

namespace EducationAllianceUI
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using FairyGUI;
    using FairyGUI.Utils;
    using GameLib.NotificationCenter;
    
    public class AllianceActivityContentNode : GComponent
    {
        public AllianceOrdersEntryBtn ordersBtn;
        public const string URL = "ui://gehr1k36qklx0";

        /// <summary>
        /// Trade info held from the last reload while the player has an alliance; it stays null
        /// before that, which the timer check allows for.
        /// </summary>
        private AllianceTradeInfoData _data;

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            // Runs after the base call, so ordersBtn is already bound when awake attaches its
            // handler.
            awake();
        }

        public override void Dispose()
        {
            // Stops the timer and notification handlers before the base disposal, so none of them
            // fires on a disposed component.
            onDestroy();
            base.Dispose();
        }

        private void awake()
        {
            this.ordersBtn.onClick.Add(this.ordersBtnEvent);
            reload();
            // Fires every second with a repeat count of -1, which never counts down to zero, so it
            // runs until onDestroy removes it.
            FairyGUI.Timers.inst.Add(1, -1, this.refreshOrderStatus);

            // Any donate, start, info, join or quit notification rebuilds the button state through
            // reload.
            NotificationCenter.Default.Register("AllianceDonateTradeNotification", this, (NotificationMessage msg) =>
            {
                this.reload();
            });

            NotificationCenter.Default.Register("AllianceStartTradeNotification", this, (NotificationMessage msg) =>
            {
                this.reload();
            });

            NotificationCenter.Default.Register("AllianceGetInfoNotification", this, (NotificationMessage msg) =>
            {
                this.reload();
            });

            NotificationCenter.Default.Register("AllianceJoinNotification", this, (NotificationMessage msg) =>
            {
                this.reload();
            });

            NotificationCenter.Default.Register("AllianceQuitNotification", this, (NotificationMessage msg) =>
            {
                this.reload();
            });

        }

        private void onDestroy()
        {
            FairyGUI.Timers.inst.Remove(this.refreshOrderStatus);
            NotificationCenter.Default.RemoveRegister("AllianceDonateTradeNotification", this, null);
            NotificationCenter.Default.RemoveRegister("AllianceStartTradeNotification", this, null);
            NotificationCenter.Default.RemoveRegister("AllianceGetInfoNotification", this, null);
            NotificationCenter.Default.RemoveRegister("AllianceJoinNotification", this, null);
            NotificationCenter.Default.RemoveRegister("AllianceQuitNotification", this, null);
        }

        private void reload()
        {
            var isUnlockedAlliance = DataHandler<AllianceDataHandler>.Instance.HadAlliance;
            // Button visibility depends only on the system unlock, while the progress label below
            // also needs alliance membership.
            this.ordersBtn.visible = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("alliance");
            if (false == isUnlockedAlliance)
            {
                this.ordersBtn.progressLabel.visible = false;
                return;
            }

            this._data = DataHandler<AllianceDataHandler>.Instance.MyAllianceData.ActivityData.TradeData.CurrentInfoData;
            // The progress label is shown only while the trade is in cooldown; otherwise it is
            // hidden and the order count is skipped.
            if (false == this._data.IsCooldown)
            {
                this.ordersBtn.progressLabel.visible = false;
                return;
            }

            this.ordersBtn.progressLabel.visible = true;
            var orders = this._data.OrderList;
            var completeCount = 0;
            // OrderList is iterated as key/value pairs and only the values are tested. For
            // example, 5 orders with 3 finished produce "(3/5)".
            foreach (var order in orders)
            {
                if (order.Value.checkIsFinish())
                {
                    completeCount++;
                }
            }
            this.ordersBtn.progressLabel.text = string.Format("({0}/{1})", completeCount, orders.Count);
        }

        private void ordersBtnEvent()
        {
            var window = new TrainOrdersWindow();
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        /// <summary>
        /// Called by the one-second timer. It can only hide the label once the cooldown has ended;
        /// showing it again is left to reload.
        /// </summary>
        private void refreshOrderStatus(object param = null)
        {
            if(this._data != null && false == this._data.IsCooldown)
            {
                this.ordersBtn.progressLabel.visible = false;
            }
        }

        public static AllianceActivityContentNode CreateInstance()
        {
            return (AllianceActivityContentNode)UIPackage.CreateObject("EducationAllianceUI", "AllianceActivityContentNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Only child 0 is bound here.
            ordersBtn = (AllianceOrdersEntryBtn)GetChildAt(0);
        }
    }
}
