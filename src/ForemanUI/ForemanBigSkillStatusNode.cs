  /*
   * Skill status badge for one foreman that shows ready, the time left on an active effect, or the
   * time left on its cooldown. Setting foremanData runs Reload, which picks the page and starts a
   * repeating one-second timer. UpdateTimeView counts down and calls Reload again once the stored
   * end time passes. Dispose removes the timer and the formatter.
   */
  using UnityEngine;
  using System.Collections.Generic;
  using FairyGUI;

namespace ForemanUI
{
	public class ForemanBigSkillStatusNode : GComponent
	{
		public ForemanData _foremanData;
		/// <summary>
		/// Holds the absolute end time of the current phase, not a duration; 0 means ready.
		/// </summary>
		private int _remainingTime;
		private DateTimeFormatter _dateTimeFormatter;

		public const string URL = "ui://i08k0kn7smpc13";

		public static ForemanBigSkillStatusNode CreateInstance()
		{
			return (ForemanBigSkillStatusNode)UIPackage.CreateObject("ForemanUI", "ForemanBigSkillStatusNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = this.GetControllerAt(0);
			bg = (GImage)this.GetChildAt(0);
			activeSkillIcon = (GImage)this.GetChildAt(1);
			title = (GTextField)this.GetChildAt(2);
			timeLabel = (GTextField)this.GetChildAt(3);
		}

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}
		
		public override void Dispose ()
		{
			OnDestroy ();
			base.Dispose ();
		}

		void Awake ()
		{
			_dateTimeFormatter = DateTimeFormatter.CreateFormatter (
				DateTimeFormatMaxUnit.Auto,
				DateTimeFormatType.Normal,
				3);
		}
		
		void OnDestroy ()
		{
			Timers.inst.Remove(UpdateTimeView);
			_dateTimeFormatter.Dispose ();
			_dateTimeFormatter = null;
		}

		void setStatusReady ()
		{
			this.status.selectedPage = "ready";
			this.title.text = Common.LocalizedStringForKey("READY!");
			_remainingTime = 0;
			Timers.inst.Remove(UpdateTimeView);
		}

		// 刷新
		void Reload ()
		{
			// Resetting to ready first also removes any running timer, so each reload starts from
			// a clean state.
			setStatusReady();

			if(_foremanData == null) {
				return;
			}

			int curTime = NTPManger.Instance.time;

			// The effect takes precedence over the cooldown. With EffectTime 1000, Cooldown 1300
			// and the time at 990, the countdown shows 10 seconds. At 1000 the reload moves to
			// cooldown with 300 seconds, and at 1300 it returns to ready.
			if(_foremanData.EffectTime > curTime)
			{
				this.status.selectedPage = "countdown";
				timeLabel.text = _dateTimeFormatter.GetFormatString(_foremanData.EffectTime - curTime);

				_remainingTime =  _foremanData.EffectTime;
			}
			else if(_foremanData.Cooldown > curTime)
			{
				this.status.selectedPage = "cooldown";
				this.title.text = _dateTimeFormatter.GetFormatString(_foremanData.Cooldown - NTPManger.Instance.time);

				_remainingTime = _foremanData.Cooldown;
			}
			
			if(_remainingTime > 0)
			{
				Timers.inst.Add(1, -1, UpdateTimeView);
			}
		}

		void UpdateTimeView (object param = null)
		{
			if(_foremanData == null) {
				setStatusReady();
				return;
			}
			
			float remain = _remainingTime - NTPManger.Instance.time;
			
			if(remain <= 0)
			{
				Reload();
			}
			else if(status.selectedPage == "countdown")
			{
				// Countdown writes to timeLabel and cooldown writes to title, matching where
				// Reload put the first value.
				timeLabel.text = _dateTimeFormatter.GetFormatString((int)remain);
			}
			else
			{
				this.title.text = _dateTimeFormatter.GetFormatString((int)remain);
			}
		}

		public Controller status;
		public GImage bg;
		public GImage activeSkillIcon;
		public GTextField title;
		public GTextField timeLabel;

		public ForemanData foremanData {
			get {
				return _foremanData;
			} 
			set {
				_foremanData = value;
				Reload();
			}
		}
	}
}
