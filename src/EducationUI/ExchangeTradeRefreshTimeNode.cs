/*
 * Shows the time left until the exchange group refreshes, updating the label once per second only
 * while the node is on stage. AddedToStage refreshes the label at once and starts the timer, and
 * RemovedFromStage stops it. OnDestroy also removes the timer and releases the formatter created
 * in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;

namespace EducationUI
{
	public class ExchangeTradeRefreshTimeNode : GComponent
	{
        DateTimeFormatter _dateTimeFormatter = default(DateTimeFormatter);
        public GImage bg;
        public GTextField refreshLabel;
        public GTextField timeLabel;

		public const string URL = "ui://i5c3g3lskbf9adinu";

		public ExchangeTradeRefreshTimeNode() : base()
		{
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
            this.onAddedToStage.Add(AddedToStage);
            this.onRemovedFromStage.Add(RemovedFromStage);
            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto,DateTimeFormatType.Normal,2);
        }
        void AddedToStage()
        {
            ReloadTimeLabel();
            // A repeat count of 0 keeps the timer firing every second until it is removed.
            Timers.inst.Add(1, 0, ReloadTimeLabel);
        }
        void RemovedFromStage()
        {
            Timers.inst.Remove(ReloadTimeLabel);
        }
        void OnDestroy()
        {
            // The timer is removed here as well, for the case where the node is disposed while
            // still on stage.
            Timers.inst.Remove(ReloadTimeLabel);
            this.onAddedToStage.Remove(AddedToStage);
            this.onRemovedFromStage.Remove(RemovedFromStage);
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
        }

        void ReloadTimeLabel(object param = null)
        {
            // The remaining time is read fresh on every tick, and the formatter turns it into the
            // displayed text.
            int time = DataHandler<TradeDataHandler>.Instance.exchangeGroupNextRefreshRemainTime;

            timeLabel.text = _dateTimeFormatter.GetFormatString(time);
        }

		public static ExchangeTradeRefreshTimeNode CreateInstance()
		{
			return (ExchangeTradeRefreshTimeNode)UIPackage.CreateObject("EducationUI", "ExchangeTradeRefreshTimeNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			bg = (GImage)this.GetChildAt(0);
			refreshLabel = (GTextField)this.GetChildAt(1);
			timeLabel = (GTextField)this.GetChildAt(2);
		}
	}
}
