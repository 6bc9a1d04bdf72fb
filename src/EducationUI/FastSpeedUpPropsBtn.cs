/*
 * A button for one speed-up prop whose status controller shows one of four pages: ready, in use,
 * cooling down or locked. Reload reads the cached prop data for the config and picks the page. It
 * also restarts the one-second countdown for the in-use or cooldown page and sets the count label
 * and the ready effect. Several notifications call Reload again when this prop's data, use result,
 * unlock state or activation changes. A click either opens a window or sends a use request, and a
 * sent request disables the button until the matching use result arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using CommonUI;
using GameHTTP;
using GameLib.NotificationCenter;

namespace EducationUI
{
	public class FastSpeedUpPropsBtn : GButton
	{
        /// <summary>
        /// These values are selectedIndex pages of the status controller.
        /// </summary>
        private const int _none = 0;
        private const int _using = 1;
        private const int _cooldown = 2;
        private const int _locked = 3;

        public SpeedUpPropsConfig propsConfig = null;

        private SpeedUpPropsData _propsData = null;
        private DateTimeFormatter _dateTimeFormatter = null;
        private CommonUI.SpeedUpPropsIconNode _propsNode = null;
        /// <summary>
        /// True only when the prop is unlocked and TotalCount is above zero. It decides the count
        /// label, the ready effect and the click action.
        /// </summary>
        private bool _usable = false;

		public Controller status;
		public GLoader bg;
		public GLabel speedUpPropsNode;
		public GTextField cooldownLabel;
		public GTextField usingTimeLabel;
		public GTextField lockLabel;
		public GGraph guideTouch;
		public GTextField countLabel;
		public GMovieClip effectGa;
		public Transition usingTra;
		public Transition alertTra;

		public const string URL = "ui://i5c3g3lsfypetadit8";

		public FastSpeedUpPropsBtn() : base()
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
            _propsNode = this.speedUpPropsNode as CommonUI.SpeedUpPropsIconNode;
            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 2);

            this.onClick.Add(this.UseBtnEvent);

            // Compares the speedUpPropsId in the request params with this button's config. Only
            // the button that sent the request reloads and becomes touchable again.
            NotificationCenter.Default.Register("SpeedUpPropsUseResult", this, (msg) => {
                if(ObjectConvert.isNull(propsConfig)) { return; }
                var request = msg.Source as WebSocketRequest;
                int propsId = DictionaryConvert.intValue(request.Params, "speedUpPropsId");
                if (propsConfig.Id == propsId)
                {
                    Reload(propsConfig);
                    this.touchable = true;
                }
            });

            // Reacts only to data for this button's prop, then posts the guide notification.
            NotificationCenter.Default.Register("SpeedUpPropsDataReload", this, (msg) => {
                SpeedUpPropsData speedUpPropsData = msg.UserInfo as SpeedUpPropsData;
                if(ObjectConvert.isNull(propsConfig) || propsConfig.Id != speedUpPropsData.Id) {return;}
                Reload(propsConfig);
                NotificationCenter.Default.Post("GuideUseSpeedUpPropsNotification");
            });

            NotificationCenter.Default.Register("SpeedUpEndNotification", this, (msg) => {
                SpeedUpPropsData speedUpPropsData = msg.UserInfo as SpeedUpPropsData;
                if(ObjectConvert.isNull(propsConfig) || propsConfig.Id != speedUpPropsData.Id) {return;}
                Reload(propsConfig);
                NotificationCenter.Default.Post("GuideUseSpeedUpPropsNotification");
            });

            NotificationCenter.Default.Register("UnlockSystemReloadData", this, (msg) => {
                string systemName = ObjectConvert.toString(msg.Source);

                if (systemName == "speedupPropsItem")
                {
                    Reload(propsConfig);
                }
            });

            // The locked label shows activation progress, so an activation result refreshes it.
            NotificationCenter.Default.Register("MantoActivateResult", this, msg => {
                if(ObjectConvert.isNull(propsConfig)) { return; }
                Reload(propsConfig);
            });
        }
        void OnDestroy()
        {
            // Releases both countdown timers and all five notification registrations made in
            // Awake.
            Timers.inst.Remove(this.RefreshUsingTime);
            Timers.inst.Remove(this.RefreshCooldownTime);
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
            NotificationCenter.Default.RemoveRegister("SpeedUpPropsDataReload", this);
            NotificationCenter.Default.RemoveRegister("SpeedUpPropsUseResult", this);
            NotificationCenter.Default.RemoveRegister("UnlockSystemReloadData", this);
            NotificationCenter.Default.RemoveRegister("MantoActivateResult", this);
            NotificationCenter.Default.RemoveRegister("SpeedUpEndNotification", this);
        }
        /// <summary>
        /// Rebinds the button to a config. Both timers are removed first, so repeated reloads never
        /// leave duplicate countdowns; at most one timer is added again below.
        /// </summary>
        public void Reload(SpeedUpPropsConfig config)
        {
            propsConfig = config;
            _propsData = DataHandler<SpeedUpPropsDataHandler>.Instance.GetCacheData(propsConfig.Id);
            Timers.inst.Remove(this.RefreshUsingTime);
            Timers.inst.Remove(this.RefreshCooldownTime);
            _propsNode.Config = config.ObjectConfig;
      
            if(!_propsData.Config.isUnlocked){
                this.status.selectedIndex = _locked;
                UnlockConditionConfig unlockConditionConfig = DataHandler<UnlockSystemDataHandler>.Instance.GetUnlockConditionConfig("speedupPropsItem", config.Id);
                // A positive MantoId takes priority over Level. The label shows the last activated
                // id against the required one, e.g. "(3/5)", inside the localized text.
                if(unlockConditionConfig.MantoId > 0)
                {
                    string temp = string.Format("({0}[color=#872F18]/{1}[/color])", DataHandler<MantoDataHandler>.Instance.LastActivateMantoData.id, unlockConditionConfig.MantoId);
                    this.lockLabel.text = string.Format(Common.LocalizedStringForKey("layer {0}"), temp);
                }
                else if(unlockConditionConfig.Level > 0)
                {
                    string temp = string.Format("[color=#872F18]{0}[/color]", unlockConditionConfig.Level);
                    this.lockLabel.text = string.Format(Common.LocalizedStringForKey("player Lv.{0}"), temp);
                }
            } else if(_propsData.RemainTime >= 0) {
                // A RemainTime of zero or more means the prop is in use. The label is drawn now
                // and then again each second.
                this.status.selectedIndex = _using;
                RefreshUsingTime();
                Timers.inst.Add(1, 0, this.RefreshUsingTime);
            } else {
                // When the prop is not in use, remaining charges select the ready page. No charges
                // select the cooldown page, which runs its own ticking timer.
                this.status.selectedIndex = _propsData.TotalCount > 0 ? _none : _cooldown;
                if(this.status.selectedIndex == _cooldown) {
                    RefreshCooldownTime();
                    Timers.inst.Add(1, 0, this.RefreshCooldownTime);
                }
            }

            _usable = _propsData.Config.isUnlocked && _propsData.TotalCount > 0;
            
            if(_usable){
                countLabel.visible = true;
                this.countLabel.text = ObjectConvert.toString(_propsData.TotalCount);
            } else{
                countLabel.visible = false;
            }

            // The effect plays only on the ready page with charges, restarting from frame 0.
            if(this.status.selectedIndex == _none && _usable){
                effectGa.visible = true;
                effectGa.frame = 0;
                effectGa.playing = true;
            } else {
                effectGa.visible = false;
                effectGa.playing = false;
            }
        }

        protected override void OnUpdate()
        {   
            base.OnUpdate();
            // While the ready effect plays, alertTra is played on each update in which the clip is
            // on frame 1.
            if(effectGa.playing && this.status.selectedIndex == _none && _usable && effectGa.frame == 1)
            {
                alertTra.Play();
            }
        }

        void RefreshUsingTime(object param = null)
        {
            // Does nothing while EndTime is not positive.
            if(_propsData.EndTime <= 0) {return;}

            this.usingTimeLabel.text = _dateTimeFormatter.GetFormatString(_propsData.PositiveRemainTime);

            // Once RemainTime turns negative the use has ended. Reload then switches to another
            // page and drops this timer.
            if(_propsData.RemainTime < 0){
                 Reload(propsConfig);
            }
        }

        void RefreshCooldownTime(object param = null)
        {
            if(_propsData.RecoverTime <= 0) {return;}
            // Example: RecoverTime 1000 and NTP time 940 leave 60, which is formatted. At zero or
            // below, Reload recomputes the page.
            int remainTime = _propsData.RecoverTime - NTPManger.Instance.time; 
            this.cooldownLabel.text = _dateTimeFormatter.GetFormatString(remainTime);

            if(remainTime <= 0){
                Reload(propsConfig);
            }
        }
         
        /// <summary>
        /// A prop that is not usable opens SpeedUpPropsWindow. Config Id 6 opens
        /// SpeedUpPropsUseWindow instead of being used directly. All other props send WebUse.
        /// </summary>
        void UseBtnEvent()
        {
            if(!_usable)
            {
                SingletonData<PopupManager>.Instance.ShowWindow<SpeedUpPropsWindow>();
            } else if(propsConfig.Id == 6) {
                SingletonData<PopupManager>.Instance.ShowWindow<SpeedUpPropsUseWindow>();
            } else {
                var errorCode = DataHandler<SpeedUpPropsDataHandler>.Instance.WebUse(propsConfig.Id);
                if(errorCode != ServerErrorCode.OK)
                {
                    PopupManager.ProcessErrorCode(errorCode, 0);
                    return;
                }
                // Touch stays off until SpeedUpPropsUseResult for this prop id reloads the button.
                this.touchable = false;
                NotificationCenter.Default.Post("GuideStepUseSpeedUpPropsByFastTrackNotification");
            }
        }

		public static FastSpeedUpPropsBtn CreateInstance()
		{
			return (FastSpeedUpPropsBtn)UIPackage.CreateObject("EducationUI", "FastSpeedUpPropsBtn");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			// The status controller is controller 1, and children are taken by position from the
			// package layout.
			status = this.GetControllerAt(1);
			bg = (GLoader)this.GetChildAt(0);
			speedUpPropsNode = (GLabel)this.GetChildAt(1);
			cooldownLabel = (GTextField)this.GetChildAt(4);
			usingTimeLabel = (GTextField)this.GetChildAt(5);
			lockLabel = (GTextField)this.GetChildAt(6);
			guideTouch = (GGraph)this.GetChildAt(7);
			countLabel = (GTextField)this.GetChildAt(8);
			effectGa = (GMovieClip)this.GetChildAt(9);
			usingTra = this.GetTransitionAt(0);
			alertTra = this.GetTransitionAt(1);
		}
	}
}
