/*
 * Drives the raid battle result screen as a chain of animations that starts whenever
 * battleAniStatus changes. ReloadAni plays a victory or failure clip on the battle-end skeleton,
 * and a "startTranslation" event in that clip makes the hero and enemy nodes play their win and
 * lose animations. When the clip's length has passed, ComparisonAniEnd plays the result skeleton's
 * clip. ResultAni then shows either the "again" transition or the "confirm" transition. Both
 * skeletons are created in Awake, which ConstructFromResource calls after the children have been
 * bound.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using DG.Tweening;
using Spine;
using Spine.Unity;

namespace BattleOverUI
{
    public class BattleRaidResultNode : GComponent
    {
        public const string URL = "ui://0b5tx5ogthxh32";

        public Controller status;
        public Controller resultStatus;
        public GImage bg;
        public GButton shareBtn;
        public GTextField rewardDesLabel;
        public GList grabList;
        public GList powerUpList;
        public GGroup downGroup;
        public GButton confirmButton;
        public GTextField stageLevelLabel;
        public GGraph battleEndAniGraph;
        public HeroPowerNode heroNode;
        public EnemyPowerNode enemyNode;
        public GGraph resultAniGraph;
        public GButton againButton;
        public Transition confirmAnimation;
        public Transition againAnimation;

        /// <summary>
        /// Holds foreman ids that are filled in from outside; this class itself only clears the
        /// list in Dispose.
        /// </summary>
        public List<int> foremanIdList = new List<int>();
        /// <summary>
        /// Number of raids still available. ResultAni offers the again transition only when this is
        /// above zero after a win.
        /// </summary>
        public int raidCount = 0;

        private SkeletonAnimation _resultSa;
        private SkeletonAnimation _battleEndSa;
        private RaidBattleAniStatus _battleAniStatus;

        public RaidBattleAniStatus battleAniStatus
        {
            get { return _battleAniStatus; }
            set
            {
                // Assigning the value the field already holds is ignored, so the animation chain
                // restarts only on a real change.
                if (_battleAniStatus == value)
                {
                    return;
                }
                _battleAniStatus = value;
                this.ReloadAni();
            }
        }

        public static BattleRaidResultNode CreateInstance()
        {
            return (BattleRaidResultNode)UIPackage.CreateObject("BattleOverUI", "BattleRaidResultNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Controllers, children and transitions are fetched by position, so this order must
            // match the layout in the BattleOverUI package; a mismatch throws an invalid cast.
            status = this.GetControllerAt(0);
            resultStatus = this.GetControllerAt(1);
            bg = (GImage)this.GetChildAt(0);
            shareBtn = (GButton)this.GetChildAt(1);
            rewardDesLabel = (GTextField)this.GetChildAt(2);
            grabList = (GList)this.GetChildAt(3);
            powerUpList = (GList)this.GetChildAt(4);
            downGroup = (GGroup)this.GetChildAt(5);
            confirmButton = (GButton)this.GetChildAt(6);
            stageLevelLabel = (GTextField)this.GetChildAt(7);
            battleEndAniGraph = (GGraph)this.GetChildAt(8);
            heroNode = (HeroPowerNode)this.GetChildAt(9);
            enemyNode = (EnemyPowerNode)this.GetChildAt(10);
            resultAniGraph = (GGraph)this.GetChildAt(11);
            againButton = (GButton)this.GetChildAt(12);
            confirmAnimation = this.GetTransitionAt(0);
            againAnimation = this.GetTransitionAt(1);
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            this.Awake();
        }

        private void Awake()
        {
            // Both skeletons are created here, before any status is set, because ReloadAni,
            // ComparisonAniEnd and Dispose use them without null checks.
            _resultSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_281", 2, resultAniGraph);
            _battleEndSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_286", 2, battleEndAniGraph);

            _battleEndSa.state.Event += this.AnimatEvent;

            heroNode.playStartAni();
            enemyNode.playStartAni();
        }

        private void ReloadAni()
        {
            float aniTime = 0;
            // Clearing the tracks and resetting to the setup pose lets the clip replay from its
            // first frame each time the status changes.
            _battleEndSa.clearTracks();
            _battleEndSa.skeleton.SetToSetupPose();

            if (_battleAniStatus == RaidBattleAniStatus.Win)
            {
                 aniTime = _battleEndSa.setAnimation("victory", false, 0);
            }
            else if (_battleAniStatus == RaidBattleAniStatus.Lose)
            {
                aniTime = _battleEndSa.setAnimation("failed", false, 0);
            }
            // The value returned by setAnimation becomes the delay before ComparisonAniEnd. For a
            // status other than Win or Lose nothing plays, and the callback runs after a zero
            // delay.
            FairyGUIAction.runDelayAction(this, aniTime, this.ComparisonAniEnd);
        }

        private void AnimatEvent(TrackEntry trackEntry, Spine.Event e)
        {
            // The hero and enemy swap animations at the keyed "startTranslation" event rather than
            // when the clip starts. Any status other than Win takes the losing branch.
            if (e.Data.Name == "startTranslation")
            {
                if (_battleAniStatus == RaidBattleAniStatus.Win)
                {
                    heroNode.playWinAni();
                    enemyNode.playLoseAni();
                }
                else
                {
                    heroNode.playLoseAni();
                    enemyNode.playWinAni();
                }
            }
        }
      
        private void ComparisonAniEnd()
        {
            float aniTime = 0;
            // Second step of the chain: the result skeleton plays ui1 for a win or ui2 for a loss,
            // and ResultAni is called after that clip's length.
            _resultSa.clearTracks();
            _resultSa.skeleton.SetToSetupPose();

            if (_battleAniStatus == RaidBattleAniStatus.Win)
            {
                aniTime = _resultSa.setAnimation("ui1", false, 0);

            }
            else if (_battleAniStatus == RaidBattleAniStatus.Lose)
            {
                aniTime = _resultSa.setAnimation("ui2", false, 0);
            }
            FairyGUIAction.runDelayAction(this, aniTime, this.ResultAni);
        }

        private void ResultAni()
        {
            // Example: raidCount 2 with Win plays againAnimation, while raidCount 0, or any Lose,
            // plays confirmAnimation.
            if (raidCount > 0 && _battleAniStatus == RaidBattleAniStatus.Win)
            {
                againAnimation.Play();
            }
            else
            {
                confirmAnimation.Play();
            }
        }

        public override void Dispose()
        {
            // The event handler is removed before base.Dispose, so the skeleton keeps no callback
            // into the disposed node.
            _battleEndSa.state.Event -= this.AnimatEvent;
            foremanIdList.Clear();
            base.Dispose();
        }
    }
}
