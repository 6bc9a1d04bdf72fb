/*
 * Shows a worker's skill state on a small button and keeps it current. Reload resets to "ready",
 * then picks the first matching page: "countdown" while EffectTime is ahead of the clock,
 * "cooldownLocked" while Cooldown is ahead and the skill-refresh system is locked, or "cooldown"
 * with its cost shown once that system is unlocked. For any of these pages the end time is kept
 * and a one-second timer redraws the label that page uses. When the time runs out, Reload is
 * called again, so a finished countdown can move straight into cooldown.
 */
using FairyGUI;

namespace ForemanUI
{
    public class ForemanSmallSkillStatusNode : GButton
    {
        public const string URL = "ui://i08k0kn7smpc12";

        private DateTimeFormatter _dateTimeFormatter;

        public ForemanData _foremanData;

        /// <summary>
        /// Holds the end timestamp of the current phase, not a duration. It stays zero on "ready",
        /// which is how Reload decides whether to start the timer.
        /// </summary>
        private int _remainingTime = 0;

        public Controller status;

        public GLoader bg;

        public GImage activeSkillIcon;

        public GTextField timeLabel;

        public GLoader costIcon;

        public GTextField costLabel;

        public GTextField cooldownLabel;

        public GGraph aniNode;

        public Transition alert;

        public ForemanData foremanData
        {
            get { return _foremanData; }
            set
            {
                _foremanData = value;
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

        private void Awake()
        {
            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
            
        }

        private void OnDestroy()
        {
            Timers.inst.Remove(UpdateTimeView);
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
        }

        private void setStatusReady()
        {
            status.selectedPage = "ready";
            _remainingTime = 0;
            Timers.inst.Remove(UpdateTimeView);
        }

        private void Reload()
        {
            // Resetting first removes any timer left from the previous state, so the Add below
            // never registers the callback twice.
            setStatusReady();
            if (_foremanData == null)
            {
                return;
            }
            int now = NTPManger.Instance.time;

            // An active effect is checked before cooldown, so a skill with both times ahead shows
            // the countdown first. Example: EffectTime 500, Cooldown 800 and a clock of 450 show
            // 50 left. At 500, Reload finds only the cooldown ahead and shows 300 left.
            if (_foremanData.EffectTime > now)
            {
                status.selectedPage = "countdown";
                timeLabel.text = _dateTimeFormatter.GetFormatString(_foremanData.EffectTime - now);
                _remainingTime = _foremanData.EffectTime;
            }
            else if (_foremanData.Cooldown > now && !DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("foremanSkillRefresh"))
            {
                status.selectedPage = "cooldownLocked";
                cooldownLabel.text = _dateTimeFormatter.GetFormatString(_foremanData.Cooldown - NTPManger.Instance.time);
                _remainingTime = _foremanData.Cooldown;
            }
            //如果技能冷却中
            else if (_foremanData.Cooldown > now)
            {
                status.selectedPage = "cooldown";
                // The cost count is read through the public property, which returns the same
                // _foremanData field.
                long count = foremanData.CooldownCostCount;
                costLabel.text = ObjectConvert.toString(count);
                cooldownLabel.text = _dateTimeFormatter.GetFormatString(_foremanData.Cooldown - NTPManger.Instance.time);
                _remainingTime = _foremanData.Cooldown;
            }
            if (_remainingTime > 0)
            {
                Timers.inst.Add(1, -1, UpdateTimeView);
            }
        }

        private void UpdateTimeView(object param = null)
        {
            if (_foremanData == null)
            {
                setStatusReady();
                return;
            }
            int remainingTime = _remainingTime - NTPManger.Instance.time;
            if (remainingTime <= 0)
            {
                Reload();
                return;
            }

            // Both cooldown pages draw into cooldownLabel; only "countdown" uses timeLabel.
            if (status.selectedPage == "countdown")
            {
                timeLabel.text = _dateTimeFormatter.GetFormatString(remainingTime);
            }
            else
            {
                cooldownLabel.text = _dateTimeFormatter.GetFormatString(remainingTime);
            }
        }

        public static ForemanSmallSkillStatusNode CreateInstance()
        {
            return (ForemanSmallSkillStatusNode)UIPackage.CreateObject("ForemanUI", "ForemanSmallSkillStatusNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            status = GetControllerAt(0);
            bg = (GLoader)GetChildAt(0);
            activeSkillIcon = (GImage)GetChildAt(1);
            timeLabel = (GTextField)GetChildAt(2);
            costIcon = (GLoader)GetChildAt(4);
            costLabel = (GTextField)GetChildAt(5);
            cooldownLabel = (GTextField)GetChildAt(7);
            aniNode = (GGraph)GetChildAt(9);
            alert = GetTransitionAt(0);
        }
    }
}
