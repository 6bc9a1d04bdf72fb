/*
 * Shows a worker's working countdown next to a looping Spine effect. Assigning foremanData resets
 * the node to "ready"; while the skill's EffectTime is still ahead of the NTP clock, it switches
 * to "working" and starts a repeating one-second timer. Each tick subtracts the clock from the
 * stored end time and redraws the label. Once that reaches zero, the node reloads itself back to
 * "ready". Dispose releases the timer, the Spine object on saGraph and the formatter.
 */
using FairyGUI;
using Spine.Unity;

namespace ForemanUI
{
    public class ForemanCdNode : GComponent
    {
        public const string URL = "ui://i08k0kn7j6r01d";

        public ForemanData _foremanData;

        public Controller status;

        public GTextField timeLabel;

        public GGraph mask;

        public GGraph saGraph;

        private SkeletonAnimation _sa;

        private DateTimeFormatter _dateTimeFormatter;

        /// <summary>
        /// Despite its name, this holds the absolute end time copied from EffectTime, not a
        /// duration. UpdateTimeView subtracts the current clock from it on each tick.
        /// </summary>
        private int _remainingTime = 0;

        private bool _isPlayAni = false;

        public ForemanData foremanData
        {
            get { return _foremanData; }
            set
            {
                _foremanData = value;
                reload();
            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            _sa = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_263", 2.0f, saGraph);
            _sa.setAnimation("ui1", true);

            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Auto, DateTimeFormatType.Normal, 3);
        }

        public override void Dispose()
        {
            Timers.inst.Remove(UpdateTimeView);
            saGraph.SetNativeObject(null);
            _dateTimeFormatter.Dispose();
            _dateTimeFormatter = null;
            base.Dispose();
        }

        /// <summary>
        /// Always passes through setStatusReady first, so any running timer is stopped before the
        /// page is chosen; a null worker, or one whose skill is not working, leaves the node on
        /// "ready". A working one counts down to the skill's end time each second.
        /// </summary>
        private void reload()
        {
            setStatusReady();
            if(_foremanData == null || _foremanData.EffectTime <= NTPManger.Instance.time)
            {
                return;
            }
            status.selectedPage = "working";
            _remainingTime = _foremanData.EffectTime;
            // Called once directly so the label is filled before the first one-second tick.
            UpdateTimeView();
            // A repeat count of -1 keeps the callback running until setStatusReady or Dispose
            // removes it. Because reload always removes it first, the callback is never registered
            // twice.
            Timers.inst.Add(1, -1, UpdateTimeView);
        }

        private void setStatusReady()
        {
            status.selectedPage = "ready";
            _remainingTime = 0;
            Timers.inst.Remove(UpdateTimeView);
        }

        private void UpdateTimeView(object param = null)
        {
            if (_foremanData == null)
            {
                setStatusReady();
                return;
            }
            // Example: an end time of 1000 and a clock of 940 leave 60 for the formatter. At a
            // clock of 1000 or later the value is at most zero, and reload falls back to "ready".
            int remainingTime = _remainingTime - NTPManger.Instance.time;
            if (remainingTime <= 0)
            {
                reload();
                return;
            }
            timeLabel.text = _dateTimeFormatter.GetFormatString(remainingTime);
        }

        public static ForemanCdNode CreateInstance()
        {
            return (ForemanCdNode)UIPackage.CreateObject("ForemanUI", "ForemanCdNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Child indices follow the component's layout in the UI package, and children 0, 1 and
            // 3 have no field here. Reordering children in the editor breaks these casts.
            status = GetControllerAt(0);
            timeLabel = (GTextField)GetChildAt(2);
            mask = (GGraph)GetChildAt(4);
            saGraph = (GGraph)GetChildAt(5);
        }
    }
}
