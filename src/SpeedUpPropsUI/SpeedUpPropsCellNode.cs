/*
 * Shows one speed-up prop as a cell: whether it is locked, usable or recovering, its remaining
 * effect time, its current and next rate and effect time, and how many the player owns. Reload
 * reads the cached data for a config, rebuilds every label and restarts one-second timers that
 * RefreshProgress and RefreshCooldown use to update the display. Pressing the use button sends a
 * request and blocks input on the parent window. The "SpeedUpPropsUseResult" and
 * "SpeedUpPropsDataReload" notifications registered in Awake unblock it and reload the cell they
 * concern. Dispose stops both timers and drops both registrations before the component is torn
 * down.
 */
using UnityEngine;
using GameLib.NotificationCenter;
using GameHTTP;
using FairyGUI;
using FairyGUI.Utils;

namespace SpeedUpPropsUI
{
	public class SpeedUpPropsCellNode : GComponent
	{
		public static SpeedUpPropsCellNode CreateInstance()
		{
			return (SpeedUpPropsCellNode)UIPackage.CreateObject("SpeedUpPropsUI", "SpeedUpPropsCellNode");
		}
		
		public const string URL = "ui://hjhe94y7gjn5u";

		/// <summary>
		/// Page indices of the status controller; Reload picks exactly one of them.
		/// </summary>
		const int usable = 0;
		const int cooldown = 1;
		const int locked = 2;

		public Controller status;
		public GLoader background;
		public GTextField countLabel;
		public GLabel propsIconNode;
		public GTextField speedLabel;
		public GTextField nextSpeedLabel;
		public GTextField effectLabel;
		public GTextField nextEffectLabel;
		public GTextField nameLabel;
		public GProgressBar progressBar;
		public GTextField progressLabel;
		public UseSpeedUpPropsBtn useBtn;
		public GTextField cooldownLable;
		public GTextField levelLabel;
		public DescNode descNode;
		public GGraph maskGraph;

		public SpeedUpPropsConfig propsConfig;
		public SpeedUpPropsData propsData;
		DateTimeFormatter _dateTimeFormatter;
		public SpeedUpPropsWindow window;

		bool _isWatchingAd;
		bool _isLast;

		/// <summary>
		/// Children are bound by their position in the published layout, so reordering the package
		/// breaks these casts; positions 1–3, 13, 15 and 16 are left unbound.
		/// </summary>
		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			status = this.GetControllerAt(0);
			background = (GLoader)this.GetChildAt(0);
			countLabel = (GTextField)this.GetChildAt(4);
			propsIconNode = (GLabel)this.GetChildAt(5);
			speedLabel = (GTextField)this.GetChildAt(6);
			nextSpeedLabel = (GTextField)this.GetChildAt(7);
			effectLabel = (GTextField)this.GetChildAt(8);
			nextEffectLabel = (GTextField)this.GetChildAt(9);
			nameLabel = (GTextField)this.GetChildAt(10);
			progressBar = (GProgressBar)this.GetChildAt(11);
			progressLabel = (GTextField)this.GetChildAt(12);
			useBtn = (UseSpeedUpPropsBtn)this.GetChildAt(14);
			cooldownLable = (GTextField)this.GetChildAt(17);
			levelLabel = (GTextField)this.GetChildAt(18);
			descNode = (DescNode)this.GetChildAt(19);
			maskGraph = (GGraph)this.GetChildAt(20);
		}

		/// <summary>
		/// Awake runs only after base construction has bound the children, so useBtn exists when
		/// its click handler is added.
		/// </summary>
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();

			this.Awake();
		}

		/// <summary>
		/// Timers and observers are removed first so no callback reaches a child that base.Dispose
		/// has already released.
		/// </summary>
		public override void Dispose()
		{
			this.OnDestroy();

			base.Dispose();
		}

		private void Awake()
		{
			_dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto);

			this.useBtn.onClick.Add(this.UseBtnEvent);

			// Every cell receives this broadcast, so each one unblocks the window but reloads only
			// if the request's speedUpPropsId matches its own config.
			NotificationCenter.Default.Register("SpeedUpPropsUseResult", this, (NotificationMessage obj)=>{
				if(ObjectConvert.isNull(window) || ObjectConvert.isNull(propsConfig)){
					return;
				}

				window.touchable = true;

				WebSocketRequest res = obj.Source as WebSocketRequest;
				int speedUpPropsId = DictionaryConvert.intValue(res.Params, "speedUpPropsId");
				if(propsConfig.Id == speedUpPropsId){
					this.Reload(propsConfig);
				}
				
			});

			// The window is unblocked even when the reloaded data belongs to another cell; only
			// the matching cell reloads and posts the guide notification.
			NotificationCenter.Default.Register("SpeedUpPropsDataReload", this, (NotificationMessage obj)=>{
				if(ObjectConvert.isNull(window)){
					return;
				}

				window.touchable = true;

				SpeedUpPropsData data = obj.UserInfo as SpeedUpPropsData;
				if(ObjectConvert.isNull(propsConfig) || propsConfig.Id != data.Id){
					return;
				}

				this.Reload(propsConfig);
				NotificationCenter.Default.Post("GuideUseSpeedUpPropsNotification");
			});
		}

		private void OnDestroy()
		{
			// Both timers stop before the formatter is disposed, because each tick formats text
			// with it.
			Timers.inst.Remove(this.RefreshProgress);
			Timers.inst.Remove(this.RefreshCooldown);

			_dateTimeFormatter.Dispose();
			_dateTimeFormatter = null;

			NotificationCenter.Default.RemoveRegister("SpeedUpPropsDataReload", this);
			NotificationCenter.Default.RemoveRegister("SpeedUpPropsUseResult", this);
		}

		/// <summary>
		/// The data is fetched from the cache again on every call, so reloading with the same
		/// config picks up new counts and times.
		/// </summary>
		public void Reload(SpeedUpPropsConfig config)
		{
			this.propsConfig = config;
			this.propsData = DataHandler<SpeedUpPropsDataHandler>.Instance.GetCacheData(this.propsConfig.Id);

			// Both timers are cleared first so that repeated reloads (from notifications or an
			// expired cooldown) never leave two tickers running.
			Timers.inst.Remove(this.RefreshProgress);
			Timers.inst.Remove(this.RefreshCooldown);

			this.RefreshProgress();

			if(this.propsData.RemainTime >= 0){
				// Repeats every second without limit while RemainTime is not negative; the
				// progress bar displays PositiveRemainTime.
				Timers.inst.Add(1, 0, this.RefreshProgress);
			}
			
			if(!this.propsConfig.isUnlocked){
				this.status.selectedIndex = locked;

				UnlockConditionConfig unlockConditionConfig = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockConditionConfig("speedupPropsItem", config.Id);
				// A MantoId requirement takes precedence over a player level; if both are zero,
				// levelLabel keeps whatever text it had.
				if(unlockConditionConfig.MantoId > 0){
					this.levelLabel.text = string.Format(Common.LocalizedStringForKey("layer {0}"), unlockConditionConfig.MantoId);
				}else if(unlockConditionConfig.Level > 0){
					this.levelLabel.text = string.Format(Common.LocalizedStringForKey("player Lv.{0}"), unlockConditionConfig.Level);
				}
			}else{
				// An unlocked prop with no stock is shown as recovering, with a countdown to
				// RecoverTime measured against the NTP clock.
				this.status.selectedIndex = propsData.TotalCount > 0 ? usable : cooldown;
				if(this.status.selectedIndex == cooldown){
					this.cooldownLable.text = _dateTimeFormatter.GetFormatString(this.propsData.RecoverTime - NTPManger.Instance.time);
					Timers.inst.Add(1, 0, this.RefreshCooldown);
				}
			}

			this.nameLabel.text = Common.LocalizedStringForKey(this.propsData.GetObjectData.Title);
			
			CommonUI.SpeedUpPropsIconNode speedUpPropsIconNode = this.propsIconNode as CommonUI.SpeedUpPropsIconNode;
			speedUpPropsIconNode.Config = this.propsData.GetObjectData;

			this.speedLabel.text = string.Format(Common.LocalizedStringForKey("speeduppropscurrentrate{0}"), config.Rate);
			this.speedLabel.visible = true;
			this.descNode.visible = false;
			// For the config with Id 6, the speed label is replaced by a rich-text description
			// that inlines a star image and the rate from GetShowRate(3).
			if(config.Id == 6){
				this.speedLabel.visible = false;
				this.descNode.visible = true;

				string desc = string.Format(Common.LocalizedStringForKey("over {0} cowboy(s) speed X{1} at least"), "<img src='ui://CommonUI/StarIcon3'/>", config.GetShowRate(3));
				this.descNode.SetDesc(desc);
			}

			int nextRate = config.NextRate;
			// A next value of zero hides the matching "next" label entirely.
			this.nextSpeedLabel.visible = nextRate == 0 ? false : true;
			if(this.nextSpeedLabel.visible){
				this.nextSpeedLabel.text = string.Format(Common.LocalizedStringForKey("speeduppropsnextrate{0}{1}"), nextRate, config.RateChangeMantoId);
			}
			
			this.effectLabel.text = string.Format(Common.LocalizedStringForKey("speeduppropscurrenteffecttime{0}"), config.EffectTime);
			
			int nextEffectTime = config.NextEffectTime;
			this.nextEffectLabel.visible = nextEffectTime == 0 ? false : true;
			if(this.nextEffectLabel.visible){
				this.nextEffectLabel.text = string.Format(Common.LocalizedStringForKey("speeduppropsnexteffecttime{0}{1}"), nextEffectTime, config.EffectTimeChangeMantoId);
			}

			// The count is wrapped in a UBB colour tag before it is inserted into the localized
			// text.
			string totalText = string.Format("[color=#55412D]{0}[/color]", this.propsData.TotalCount);
			this.countLabel.text = string.Format(Common.LocalizedStringForKey("speeduppropsown:{0}"), totalText);
		}

		private void RefreshProgress(object param = null)
		{
			this.progressLabel.text = _dateTimeFormatter.GetFormatString(this.propsData.PositiveRemainTime);
			// Percent of the time limit that remains; for example, 300 remaining of a TimeLimit of
			// 600 gives 50.
			this.progressBar.value = (float)this.propsData.PositiveRemainTime / (float)this.propsConfig.TimeLimit * 100;
		}

		private void RefreshCooldown(object param = null)
		{
			this.cooldownLable.text = _dateTimeFormatter.GetFormatString(this.propsData.RecoverTime - NTPManger.Instance.time);

			// When the countdown reaches zero, Reload recomputes the status and removes this timer
			// before it would tick again.
			if(this.propsData.RecoverTime - NTPManger.Instance.time <= 0){
				this.Reload(this.propsConfig);
			}
		}

		private void UseBtnEvent()
		{
			// WebUse reports request errors at once; on success, input stays blocked until a
			// result or reload notification arrives.
			ServerErrorCode error = DataHandler<SpeedUpPropsDataHandler>.Instance.WebUse(this.propsConfig.Id);
			if(error != ServerErrorCode.ERROR_NONE){
				PopupManager.ProcessErrorCode(error);
				return;
			}

			this.window.touchable = false;
		}
	}
}
