/*
 * Builds a layered background panel from the EducationUI package and fills three of its graph
 * placeholders with looping Spine animations. ConstructFromXML binds the child fields first.
 * ConstructFromResource then calls Awake, which needs those graphs to be set already. Dispose runs
 * OnDestroy before the base teardown.
 */
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
using DG.Tweening;
using Spine;

namespace EducationUI {
    public class BackgroundNode : GComponent {
        public GImage bg;
        public GGroup middle;
        public GGraph dustGraph;
        public GGraph cloudGraph;
        public GGraph trainGraph;
        public GGroup front;

        public const string URL = "ui://i5c3g3lsdtkriaj";

        private Spine.Unity.SkeletonAnimation _cloud;
        private Spine.Unity.SkeletonAnimation _train;
        private Spine.Unity.SkeletonAnimation _dust;

        public BackgroundNode() {
        }

        /// <summary>
        /// FairyGUI runs ConstructFromXML while the base constructs from the resource, so the graph
        /// fields are bound by the time Awake is called here.
        /// </summary>
        public override void ConstructFromResource() {
            base.ConstructFromResource();

            this.Awake();
        }

        public override void Dispose() {
            this.OnDestroy();
            base.Dispose();
        }

        private void Awake() {
            // Each effect is created at scale 2 inside its own graph and started looping on track
            // 0. The cloud plays "hold", while the train and dust play "bg1".
            this._cloud = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_bg_101", 2f, this.cloudGraph);
            this._cloud.setAnimationForTrack(0, "hold", true);

            this._train = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_bg_102", 2f, this.trainGraph);
            this._train.setAnimationForTrack(0, "bg1", true);

            this._dust = Spine.Unity.SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_bg_103", 2f, this.dustGraph);
            this._dust.setAnimationForTrack(0, "bg1", true);
        }
        private void AnimatEvent(TrackEntry trackEntry, Spine.Event e)
        {
            GameSoundManager.handlerSpineEvent(ObjectConvert.toString(e));
        }
        
        private void OnDestroy() {
        }

        public static BackgroundNode CreateInstance() {
            return (BackgroundNode)UIPackage.CreateObject("EducationUI", "BackgroundNode");
        }

        public override void ConstructFromXML(XML xml) {
            base.ConstructFromXML(xml);

            // Children are fetched by display-list index, so these indices must match the package
            // layout; children 1-9 and 14-22 are not kept in fields. An explicit cast throws if
            // the child at an index has another type.
            this.bg = (GImage)this.GetChildAt(0);
            this.middle = (GGroup)this.GetChildAt(10);
            this.dustGraph = (GGraph)this.GetChildAt(11);
            this.cloudGraph = (GGraph)this.GetChildAt(12);
            this.trainGraph = (GGraph)this.GetChildAt(13);
            this.front = (GGroup)this.GetChildAt(23);
        }
    }
}
