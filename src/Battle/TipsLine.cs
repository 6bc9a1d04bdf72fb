/*
 * The marker line that SwingNode shows at the pointer when reading a damage level. Awake creates
 * its Spine animation inside saGraph in the "normal" pose. PlayEffectAnimation starts "ui1" once
 * and returns its duration, which SwingNode uses to time how long the line is shown.
 */
using Spine.Unity;
using FairyGUI;

namespace Battle
{
    public class TipsLine : GComponent
    {
        public SkeletonAnimation EffectSa;

        public GGraph saGraph;

        public const string URL = "ui://14mji3uqruk916";

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            Awake();
        }


        public override void Dispose()
        {
            this.OnDestroy();
            base.Dispose();
        }

        private void OnDestroy()
        {
            // Drops the animation reference when the component is disposed.
            EffectSa = null;
        }

        private void Awake()
        {
            EffectSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_210", 2, saGraph);
            EffectSa.setAnimationForTrack(0, "normal", false, 0);
        }
      
        public float PlayEffectAnimation()
        {
            // Restarts "ui1" on track 0 and returns its length in seconds.
            return EffectSa.setAnimationForTrack(0, "ui1", false, 0).Animation.Duration;
        }

        /// <summary>
        /// Create a new TipsLine
        /// </summary>
        public static TipsLine CreateInstance()
        {
            return (TipsLine) UIPackage.CreateObject("Battle", "TipsLine");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            this.saGraph = (GGraph) this.GetChildAt(0);
        }
    }
}
