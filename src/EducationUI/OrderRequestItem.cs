/*
 * Shows one required object of a request as an icon with an owned/required count and plays Spine
 * effects around it. Setting ObjectKeyCount looks up the object's config, sets the icon and writes
 * the title, while ore and complex reload messages rewrite only the count. Awake, called from
 * ConstructFromResource, builds both skeletons and subscribes, and Dispose unsubscribes before the
 * base disposes.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using Spine.Unity;

namespace EducationUI
{
    public partial class OrderRequestItem : GLabel
    {
        private ObjectConfig _objectData;
        private ObjectKeyCount _objectKeyCount;
        private SkeletonAnimation _eftDownSa;
        private SkeletonAnimation _eftUpSa;

        public ObjectKeyCount ObjectKeyCount
        {
            set
            {
                _objectKeyCount = value;
                Reload();
            }
            get
            {
                return _objectKeyCount;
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
            // Both graphs load the same effect; since eftDownGraph sits below the icon in child
            // order and eftUpGraph above it, PlayEffect's down and up animations layer around the
            // icon.
            _eftDownSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_293", 2, eftDownGraph);
            _eftUpSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_293", 2, eftUpGraph);

            NotificationCenter.Default.Register("OreDataReload", this, (msg) =>
            {
                ReloadProduct();
            });

            NotificationCenter.Default.Register("ComplexDataReload", this, (msg) =>
            {
                ReloadProduct();
            });
        }

        private void OnDestroy()
        {
            _objectData = null;
            NotificationCenter.Default.RemoveRegister("OreDataReload", this);
            NotificationCenter.Default.RemoveRegister("ComplexDataReload", this);
        }

        private void Reload()
        {
            _objectData = ConfigHandler<ObjectDataHandler>.Instance.GetObjectConfig(_objectKeyCount.Key);
            objectIcon.url = _objectData.FullUrl;
            ReloadProduct();
        }

        private void ReloadProduct()
        {
            // Nothing is drawn until Reload has run, so reload messages before the first
            // ObjectKeyCount do nothing.
            if (_objectData == null)
                return;
            long hasCount = _objectData.numerableInst.count;
            // Example: owning 3 of 5 shows the 3 in red, while owning 5 or more shows a plain
            // "5/5"; both numbers pass through toMPString.
            string format = hasCount >= _objectKeyCount.Count ? "{0}/{1}" : "[color=#d6001f]{0}[/color]/{1}";
            title = string.Format(format, ObjectConvert.toMPString(hasCount), ObjectConvert.toMPString(_objectKeyCount.Count));
        }

        public void PlayEffect()
        {
            if (_objectData == null)
                return;
            int showSpeedRate = DataHandler<SpeedUpPropsDataHandler>.Instance.GetShowSpeedRate(_objectData.Fid);
            // Both skeletons go back to setup pose before new looping animations start.
            _eftDownSa.skeleton.SetToSetupPose();
            _eftUpSa.skeleton.SetToSetupPose();
            SpeedUpPropsData speedData = DataHandler<SpeedUpPropsDataHandler>.Instance.GetSingleOrePropsData(_objectData.Fid);
            // An active speed-up prop (RemainTime 0 or more) takes precedence; otherwise a show
            // rate of 50 or more picks the ui2 pair, and below that only the lower ui1 track plays
            // while the upper layer is cleared and hidden.
            bool isLastTime = speedData != null && speedData.RemainTime >= 0;
            if (isLastTime)
            {
                _eftDownSa.setAnimation("ui3down", true);
                _eftUpSa.setAnimation("ui3up", true);
                eftDownGraph.visible = true;
                eftUpGraph.visible = true;
            }
            else if (showSpeedRate >= 50)
            {
                _eftDownSa.setAnimation("ui2down", true);
                _eftUpSa.setAnimation("ui2up", true);
                eftDownGraph.visible = true;
                eftUpGraph.visible = true;
            }
            else
            {
                _eftDownSa.setAnimation("ui1", true);
                _eftUpSa.clearTracks();
                eftDownGraph.visible = true;
                eftUpGraph.visible = false;
            }
        }

        public void StopEffect()
        {
            // Clears both tracks and hides both graphs; a later PlayEffect restarts them.
            _eftDownSa.clearTracks();
            _eftUpSa.clearTracks();
            eftDownGraph.visible = false;
            eftUpGraph.visible = false;
        }
    }
}
