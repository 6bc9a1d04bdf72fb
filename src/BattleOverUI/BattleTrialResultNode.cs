/*
 * Drives a trial battle's end sequence on a FairyGUI component. Building it from the package binds
 * its children by index, creates two Spine skeletons and starts the opening animations of the hero
 * and enemy power nodes. Assigning battleAniStatus starts a timed chain. First the battle-end
 * skeleton plays a victory or failed clip, and its startTranslation event swaps the hero and enemy
 * win and lose animations. After that clip's length the result skeleton plays ui1 or ui2, and
 * after that clip's length the confirm transition plays. Each step waits through a FairyGUIAction
 * delay set to the clip length that setAnimation returns.
 */
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
using Spine.Unity;
using DG.Tweening;
namespace BattleOverUI
{
    public class BattleTrialResultNode : GComponent
    {
        public Controller status;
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
        public Transition confirmAnimation;
        public const string URL = "ui://0b5tx5ogjcdz2r";
        SkeletonAnimation _resultSa;
        SkeletonAnimation _battleEndSa;

        /// <summary>
        /// Public list of foreman ids; within this class it is only cleared, in Dispose.
        /// </summary>
        public List<int> foremanIdList = new List<int>();


        TrialBattleAniStatus _battleAniStatus;
        /// <summary>
        /// Setting a new value restarts the end sequence through ReloadAni; assigning the value
        /// already held returns early, so the sequence does not replay.
        /// </summary>
        public TrialBattleAniStatus battleAniStatus
        {
            get
            {
                return _battleAniStatus;
            }
            set
            {
                if (_battleAniStatus == value)
                {
                    return;
                }
                _battleAniStatus = value;
                ReloadAni();
            }
        }

        public static BattleTrialResultNode CreateInstance()
        {
            return (BattleTrialResultNode)UIPackage.CreateObject("BattleOverUI", "BattleTrialResultNode");
        }

        /// <summary>
        /// Fields are bound by child and controller index, so this order must match the package
        /// layout of BattleTrialResultNode.
        /// </summary>
        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            status = this.GetControllerAt(0);
            bg = (GImage)GetChildAt(0);
            shareBtn = (GButton)GetChildAt(1);
            rewardDesLabel = (GTextField)GetChildAt(2);
            grabList = (GList)GetChildAt(3);
            powerUpList = (GList)GetChildAt(4);
            downGroup = (GGroup)GetChildAt(5);
            confirmButton = (GButton)GetChildAt(6);
            stageLevelLabel = (GTextField)GetChildAt(7);
            battleEndAniGraph = (GGraph)GetChildAt(8);
            heroNode = (HeroPowerNode)GetChildAt(9);
            enemyNode = (EnemyPowerNode)GetChildAt(10);
            resultAniGraph = (GGraph)GetChildAt(11);
            confirmAnimation = GetTransitionAt(0);
        }
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }
        public override void Dispose()
        {
            foremanIdList.Clear();
            base.Dispose();
        }

        /// <summary>
        /// Runs from ConstructFromResource after the children are bound, because both skeletons
        /// attach to graphs found in ConstructFromXML.
        /// </summary>
        void Awake()
        {
           
            _resultSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_281", 2f, resultAniGraph);
            _battleEndSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_286", 2f, battleEndAniGraph);
            heroNode.playStartAni();
            enemyNode.playStartAni();
        }

        private void ReloadAni()
        {
            // Stays 0 for a status that is neither Win nor Lose, so ComparisonAniEnd is scheduled
            // with no delay.
            float tmpDuration = 0;

            if (_battleAniStatus == TrialBattleAniStatus.Win)
            {
                tmpDuration = _battleEndSa.setAnimation("victory", false);
                // The handler is added to the battle-end skeleton's state each time a Win or Lose
                // clip starts here.
                _battleEndSa.state.Event += AnimatEvent;
            }else if(_battleAniStatus == TrialBattleAniStatus.Lose)
            {
                tmpDuration = _battleEndSa.setAnimation("failed", false);
                _battleEndSa.state.Event += AnimatEvent;
            }

            FairyGUIAction.runDelayAction(this, tmpDuration, ComparisonAniEnd);
        }

        /// <summary>
        /// Reacts only to the startTranslation event: Win makes the hero play its win clip and the
        /// enemy its lose clip, and any other status reverses them.
        /// </summary>
        private void AnimatEvent(Spine.TrackEntry trackEntry, Spine.Event e)
        {
            if (e.Data.Name == "startTranslation")
            {
                if (_battleAniStatus == TrialBattleAniStatus.Win)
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
        /// <summary>
        /// Second stage: plays ui1 for Win or ui2 for Lose on the result skeleton, then waits that
        /// clip's length before running ResultAni.
        /// </summary>
        private void ComparisonAniEnd()
        {
            float tmpDuration = 0;

            if (_battleAniStatus == TrialBattleAniStatus.Win)
            {
                tmpDuration = _resultSa.setAnimation("ui1", false);
            }else if (_battleAniStatus == TrialBattleAniStatus.Lose)
            {
                tmpDuration = _resultSa.setAnimation("ui2", false);
            }

            FairyGUIAction.runDelayAction(this, tmpDuration, ResultAni);
        }

        /// <summary>
        /// Final stage, reached once the result clip's duration has passed.
        /// </summary>
        private void ResultAni()
        {
            confirmAnimation.Play();
         
        }
        
    }
}
