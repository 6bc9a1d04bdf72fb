/*
 * One bullet slot in the ammo row, with a base Spine effect and a two-layer "part crit" effect on
 * top. partCritStatus is a small state machine. Setting Delay starts a timer, and OnUpdate
 * advances it each frame by Time.deltaTime until partCritDelay has passed, then switches to
 * Prepare, which shows and plays the crit layers. Over hides the layers and drops the state back
 * to None. Awake creates the three animations once, after ConstructFromXML has bound their graph
 * holders, and Dispose drops them.
 */
using CommonUI;
using DarkTonic.MasterAudio;
using FairyGUI;
using Spine.Unity;

namespace Battle
{
    public class BulletNode : GComponent
    {
        private float _currentDelay;
        private float _delay;
        private CritEffectBulletStatus _partCritStatus;
        /// <summary>
        /// Seconds to wait in Delay before Prepare. It is copied into _delay only when Delay is
        /// entered, so it must be set before that assignment.
        /// </summary>
        public float partCritDelay;


        private SkeletonAnimation _effectSa;
        private SkeletonAnimation _partCritSa;
        private SkeletonAnimation _partCritEffectSa;


        public Controller status;

        public GImage bg;
        public GImage iconSprite;
        public GGraph saEffectGraphBottom;
        public GGraph saEffectGraphMiddle;
        public GGraph saEffectGraphTop;

        public const string URL = "ui://14mji3uqjla34";

        public CritEffectBulletStatus partCritStatus
        {
            get => _partCritStatus;
            set
            {
                // Assigning the current state again does nothing, so the timer does not restart
                // and no animation is replayed.
                if (_partCritStatus == value)
                {
                    return;
                }

                _partCritStatus = value;
                // The elapsed timer restarts on every real state change.
                _currentDelay = 0;
                if (_partCritStatus == CritEffectBulletStatus.Delay)
                {
                    _delay = partCritDelay;
                }
                else if (_partCritStatus == CritEffectBulletStatus.Prepare)
                {
                    runPartCritPrepareAction();
                }
                else if (_partCritStatus == CritEffectBulletStatus.Over)
                {
                    runPartCritOverAction();
                }
            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            Awake();
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            if (_partCritStatus == CritEffectBulletStatus.Delay)
            {
                _currentDelay += UnityEngine.Time.deltaTime;
                // For example, with partCritDelay 0.5 at 60 fps (deltaTime about 0.0167), Prepare
                // begins after about 30 frames.
                if (_currentDelay >= _delay)
                {
                    partCritStatus = CritEffectBulletStatus.Prepare;
                }
            }
        }

        public override void Dispose()
        {
            this.OnDestroy();
            base.Dispose();
        }

        private void OnDestroy()
        {
            _effectSa = null;
            _partCritSa = null;
            _partCritEffectSa = null;
        }

        private void Awake()
        {
            // The base effect sits in the bottom holder in its "normal" pose. The two crit
            // animations go in the middle and top holders, which stay hidden until Prepare.
            _effectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_211", 2, saEffectGraphBottom);
            _effectSa.setAnimationForTrack(0, "normal", false, 0);

            _partCritSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_227", 2, saEffectGraphMiddle);

            _partCritEffectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_227", 2, saEffectGraphTop);

            saEffectGraphMiddle.visible = false;
            saEffectGraphTop.visible = false;
        }

        /// <summary>
        /// Returns the length in seconds of the "ui1" clip just started on track 0, so callers can
        /// time what follows.
        /// </summary>
        public float PlayEffectAnimation()
        {
            Spine.TrackEntry trackEntry = _effectSa.setAnimationForTrack(0, "ui1", false, 0);

            return trackEntry.Animation.Duration;
        }

        private void runPartCritPrepareAction()
        {
            saEffectGraphMiddle.visible = true;
            saEffectGraphTop.visible = true;
            // The top layer plays "ui1" once, while the middle layer loops "ui2" until Over hides
            // both.
            _partCritEffectSa.setAnimation("ui1", false, 0, 0f);
            _partCritSa.setAnimation("ui2", true, 0, 0f);
        }

        private void runPartCritOverAction()
        {
            // Writes the field rather than the property so the setter is not re-entered. Because
            // the state ends at None and not Over, a later assignment of Over runs this method
            // again.
            _partCritStatus = CritEffectBulletStatus.None;
            try
            {
                saEffectGraphMiddle.visible = false;
                saEffectGraphTop.visible = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Create a new BulletNode
        /// </summary>
        public static BulletNode CreateInstance()
        {
            return (BulletNode) UIPackage.CreateObject("Battle", "BulletNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Bound by child position; the package order must match.
            this.status = this.GetControllerAt(0);
            this.bg = (GImage) this.GetChildAt(0);
            this.iconSprite = (GImage) this.GetChildAt(1);
            this.saEffectGraphBottom = (GGraph) this.GetChildAt(2);
            this.saEffectGraphMiddle = (GGraph) this.GetChildAt(3);
            this.saEffectGraphTop = (GGraph) this.GetChildAt(4);
        }
    }
}
