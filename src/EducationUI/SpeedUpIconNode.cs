/*
 * Shows a speed-up badge either for all active speed-ups or for one ore's speed-up, with a
 * countdown title refreshed every second. ReloadAll and ReloadOre set the controller page, the
 * rate label and _data, then ReloadTime restarts the one-second timer that formats _data.EndTime
 * minus server time. OnDestroy stops the timer before disposing the formatter.
 */
using System.Collections.Generic;

namespace EducationUI
{
	/// <summary>
	/// Generated from FairyGUI Editor.
	/// 
	/// URL: ui://i5c3g3lssxq9tadisg
	/// </summary>
	public class SpeedUpIconNode : FairyGUI.GLabel
	{
		public FairyGUI.Controller target;
		public FairyGUI.GTextField speedLabel;
		public FairyGUI.Transition t0;
		public const string URL = "ui://i5c3g3lssxq9tadisg";
		/// <summary>
		/// Page indexes for the target controller: all selects the combined view, ore the
		/// single-ore view.
		/// </summary>
		const int all = 0;
		const int ore = 1;
		private SpeedUpPropsData _data;
		private DateTimeFormatter _dateTimeFormatter;

		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			this.Awake();
		}

		public override void Dispose()
		{
			this.OnDestroy();
			base.Dispose();
		}

		public static SpeedUpIconNode CreateInstance()
		{
			return (SpeedUpIconNode)FairyGUI.UIPackage.CreateObject("EducationUI", "SpeedUpIconNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			this.target = base.GetControllerAt(0);
			this.speedLabel = (FairyGUI.GTextField)base.GetChildAt(2);
			this.t0 = base.GetTransitionAt(0);
		}

		private void Awake()
		{
			_dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 1);
		}
		private void OnDestroy()
		{
			FairyGUI.Timers.inst.Remove(this.RefreshTime);
			_dateTimeFormatter.Dispose();
			_dateTimeFormatter = null;
		}
		public void ReloadAll()
		{
			target.selectedIndex = all;
			var recoverDataList = DataHandler<SpeedUpPropsDataHandler>.Instance.GetRecoverDataList();
			// Keeps the entry with the latest EndTime: for end times 300, 900, 600 the one at 900
			// is kept. Only entries above 0 can be chosen, and an empty list leaves _data
			// unchanged.
			int endTime = 0;
			foreach (SpeedUpPropsData data in recoverDataList)
            {
				if(data.EndTime>endTime){
					endTime = data.EndTime;
					_data = data;
				}
            }
			// The label uses the handler's combined ShowAllSpeed, not the chosen entry's rate.
			speedLabel.text = string.Format(Common.LocalizedStringForKey("X{0}", true), DataHandler<SpeedUpPropsDataHandler>.Instance.ShowAllSpeed);

			ReloadTime();
		}

		public void ReloadOre(SpeedUpPropsData speedUpPropsData)
		{
			_data = speedUpPropsData;
			target.selectedIndex = ore;
			// The icon comes from the "ore" config for the speed-up's TargetOreId.
			var restoreOreConfig = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig("ore", _data.Config.TargetOreId);
			this.icon = restoreOreConfig.FullUrl;
			speedLabel.text =string.Format(Common.LocalizedStringForKey("X{0}", true), _data.ShowRate);
			ReloadTime();
		}
		
		private void ReloadTime()
		{
			// Removing before adding leaves one timer running; it fires immediately, then every
			// second until removed.
			FairyGUI.Timers.inst.Remove(this.RefreshTime);
			this.RefreshTime();
			FairyGUI.Timers.inst.Add(1, 0, this.RefreshTime);
		}

		private void RefreshTime(object param = null)
		{
			// Remaining time is EndTime minus server time, e.g. 500 minus 440 formats 60.
			this.title = _dateTimeFormatter.GetFormatString(_data.EndTime-NTPManger.Instance.time);
		}
	}
}
