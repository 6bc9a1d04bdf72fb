/*
 * Drives the animated end-of-battle result panel. It binds the package's children and transitions
 * by index, attaches Spine effects to placeholder graphs, and registers hooks so that transitions
 * call back into its methods when their timelines reach named labels. The star transition plays
 * one star effect per label and stops early according to winCount, while each gold burst replays a
 * label animation whose hook counts the plunder figure up. Entering the hero or enemy group
 * applies targetAniStatus through resultAnimeStatus. For CupRank battles a timer later switches
 * the status to Over, which staggers the grab nodes in grabList and shows the mask.
 */
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
using CommonUI;

namespace BattleOverUI
{
    public class BattleResultNode : GComponent
    {
        public const string URL = "ui://0b5tx5ogqbwf1y";
        /// <summary>
        /// Battle mode of the shown result. Only CupRank is checked, to decide whether the Over
        /// status is scheduled after the group enters.
        /// </summary>
        public BattleModeType resultStatus;

        private SkeletonAnimation _resultSa;
        private SkeletonAnimation _star1Sa;
        private SkeletonAnimation _star2Sa;
        private SkeletonAnimation _star3Sa;
        private SkeletonAnimation _star4Sa;
        private SkeletonAnimation _star5Sa;
        /// <summary>
        /// Number of stars to reveal. The AniEnd hooks stop starAniamtion once the star at this
        /// count has played, and values of 3 or more trigger gold bursts.
        /// </summary>
        public int winCount;
        /// <summary>
        /// Divisor for the gold labels. The first star sets it to winCount minus 2, and each
        /// wordsEffect call decrements it until it reaches 0.
        /// </summary>
        public int wordsEffectIndex;
        /// <summary>
        /// Seconds that playResultAnimation waits after the star transition completes.
        /// </summary>
        public float delay;
        public Dictionary<string, object> result;
        /// <summary>
        /// Extra seconds added to the win or lose effect length when computing _allAniDelay.
        /// </summary>
        private float _nodeDelay = 0.33333334f;
        public bool isPopupHirePack = false;
        /// <summary>
        /// Wait before switching to Over. It stays 0 unless the last status change was Win or Lose.
        /// </summary>
        private float _allAniDelay = 0f;
        private float _aniDelay;

		/// <summary>
		/// Status applied when an enter hook fires; the caller sets it before the group transitions
		/// play.
		/// </summary>
		public ResultAnimeStatus targetAniStatus;

		private ResultAnimeStatus _resultAnimeStatus;
		/// <summary>
		/// Setting the same value again returns early, so effects are not restarted. Win plays ui1
		/// and Lose plays ui2 on the result skeleton, and each stores the value setAnimation
		/// returns plus _nodeDelay as the wait before Over. Over plays the grab nodes instead, and
		/// any other status only clears the wait to 0.
		/// </summary>
		public ResultAnimeStatus resultAnimeStatus
		{
			get
			{
				return _resultAnimeStatus;
			}
			set
			{
				if (_resultAnimeStatus == value)
				{
					return;
				}
				_allAniDelay = 0f;
				_resultAnimeStatus = value;
				if (_resultAnimeStatus == ResultAnimeStatus.Win)
				{
					_aniDelay = _resultSa.setAnimation("ui1", false);
					_allAniDelay = _aniDelay + _nodeDelay;
				}
				else if (_resultAnimeStatus == ResultAnimeStatus.Lose)
				{
					_aniDelay = _resultSa.setAnimation("ui2", false);
					_allAniDelay = _aniDelay + _nodeDelay;
				}
				else if (_resultAnimeStatus == ResultAnimeStatus.Over)
				{
					playNodeAni();
				}
			}
		}

        public Controller battleResult;
        public Controller typeStatus;
        public Controller rewardStatus;
        public GImage bg;
        public GButton shareBtn;
        public GLoader enemyBg;
        public GList enemyStarList;
        public GButton enemyAvatarNode;
        public GTextField enemyNameLabel;
        public GLoader enemyCupIcon;
        public GTextField enemyCubLabel;
        public GImage enemyGoldIcon;
        public GTextField enemyGoldLabel;
        public GGraph enemyGoldPos;
        public GGroup enemyGroup;
        public GLoader heroBg;
        public GList heroStarList;
        public GButton heroAvatarNode;
        public GTextField heroNameLabel;
        public GLoader heroCupIcon;
        public GTextField heroCubLabel;
        public GImage heroGoldIcon;
        public GTextField heroGoldLabel;
        public GGraph starPos1;
        public GGraph starPos2;
        public GGraph starPos3;
        public GGraph starPos4;
        public GGraph starPos5;
        public GImage firstStar;
        public GImage secondStar;
        public GImage thirdStar;
        public GImage fourthStar;
        public GImage fifthStar;
        public GGraph heroGoldPos;
        public GGroup heroGroup;
        public GGraph aniGraph;
        public GGraph maskGraph;
        public GTextField rewardDesLabel;
        public GTextField allSlotsLabel;
        public GList grabList;
        public GRichTextField leagueTipsLabel;
        public GGroup downGroup;
        public GImage equipmentBg;
        public GList equipmentList;
        public GTextField desLabel;
        public GGroup middleGroup;
        public GRichTextField leagueInfoLabel;
        public GButton confirmButton;
        public GTextField heroWinnerLabel;
        public GTextField enemyWinnerLabel;
        public Transition heroWinnerAnimation;
        public Transition enemyWinnerAnimation;
        public Transition leagueHeroWinerAnimation;
        public Transition leagueResultAnimation;
        public Transition leagueEnemyWinerAnimation;
        public Transition starAniamtion;
        public Transition goldLabelAnimation;
        public Transition maskShowAnimation;
        public Transition mashHideAnimation;
        public Transition resultAnimation;

        public static BattleResultNode CreateInstance()
        {
            // The explicit cast throws InvalidCastException unless the package item is created as
            // a BattleResultNode.
            return (BattleResultNode)UIPackage.CreateObject("BattleOverUI", "BattleResultNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            // Fields are bound purely by controller, child and transition index. The calls below
            // must therefore follow the order of the package layout; a reordered child makes its
            // cast throw or binds the wrong object.
            base.ConstructFromXML(xml);

            battleResult = GetControllerAt(0);
            typeStatus = GetControllerAt(1);
            rewardStatus = GetControllerAt(2);
            bg = (GImage)GetChildAt(0);
            shareBtn = (GButton)GetChildAt(1);
            enemyBg = (GLoader)GetChildAt(2);
            enemyStarList = (GList)GetChildAt(3);
            enemyAvatarNode = (GButton)GetChildAt(4);
            enemyNameLabel = (GTextField)GetChildAt(5);
            enemyCupIcon = (GLoader)GetChildAt(6);
            enemyCubLabel = (GTextField)GetChildAt(7);
            enemyGoldIcon = (GImage)GetChildAt(8);
            enemyGoldLabel = (GTextField)GetChildAt(9);
            enemyGoldPos = (GGraph)GetChildAt(10);
            enemyGroup = (GGroup)GetChildAt(11);
            heroBg = (GLoader)GetChildAt(12);
            heroStarList = (GList)GetChildAt(13);
            heroAvatarNode = (GButton)GetChildAt(14);
            heroNameLabel = (GTextField)GetChildAt(15);
            heroCupIcon = (GLoader)GetChildAt(16);
            heroCubLabel = (GTextField)GetChildAt(17);
            heroGoldIcon = (GImage)GetChildAt(18);
            heroGoldLabel = (GTextField)GetChildAt(19);
            starPos1 = (GGraph)GetChildAt(20);
            starPos2 = (GGraph)GetChildAt(21);
            starPos3 = (GGraph)GetChildAt(22);
            starPos4 = (GGraph)GetChildAt(23);
            starPos5 = (GGraph)GetChildAt(24);
            firstStar = (GImage)GetChildAt(25);
            secondStar = (GImage)GetChildAt(26);
            thirdStar = (GImage)GetChildAt(27);
            fourthStar = (GImage)GetChildAt(28);
            fifthStar = (GImage)GetChildAt(29);
            heroGoldPos = (GGraph)GetChildAt(30);
            heroGroup = (GGroup)GetChildAt(31);
            aniGraph = (GGraph)GetChildAt(32);
            maskGraph = (GGraph)GetChildAt(33);
            rewardDesLabel = (GTextField)GetChildAt(34);
            allSlotsLabel = (GTextField)GetChildAt(35);
            grabList = (GList)GetChildAt(36);
            leagueTipsLabel = (GRichTextField)GetChildAt(37);
            downGroup = (GGroup)GetChildAt(38);
            equipmentBg = (GImage)GetChildAt(39);
            equipmentList = (GList)GetChildAt(40);
            desLabel = (GTextField)GetChildAt(41);
            middleGroup = (GGroup)GetChildAt(42);
            leagueInfoLabel = (GRichTextField)GetChildAt(43);
            confirmButton = (GButton)GetChildAt(44);
            heroWinnerLabel = (GTextField)GetChildAt(45);
            enemyWinnerLabel = (GTextField)GetChildAt(46);
            heroWinnerAnimation = GetTransitionAt(0);
            enemyWinnerAnimation = GetTransitionAt(1);
            leagueHeroWinerAnimation = GetTransitionAt(2);
            leagueResultAnimation = GetTransitionAt(3);
            leagueEnemyWinerAnimation = GetTransitionAt(4);
            starAniamtion = GetTransitionAt(5);
            goldLabelAnimation = GetTransitionAt(6);
            maskShowAnimation = GetTransitionAt(7);
            mashHideAnimation = GetTransitionAt(8);
            resultAnimation = GetTransitionAt(9);
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            // Awake runs after the base construction, so the fields bound in ConstructFromXML
            // exist when effects and hooks are attached.
            Awake();
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// Creates the six Spine effects on their placeholder graphs and links transition labels to
        /// methods. Each hook name must match a label in its transition, and the hero and enemy
        /// winner transitions share the same handlers.
        /// </summary>
        private void Awake()
        {
            _resultSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_281", 2, aniGraph);
            _star1Sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_246", 2, starPos1);
            _star2Sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_246", 2, starPos2);
            _star3Sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_246", 2, starPos3);
            _star4Sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_246", 2, starPos4);
            _star5Sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_246", 2, starPos5);

            heroWinnerAnimation.SetHook("heroOrEnemyGroupEnter", playHeroGroupEnterAnimation);
            enemyWinnerAnimation.SetHook("heroOrEnemyGroupEnter", playHeroGroupEnterAnimation);

            heroWinnerAnimation.SetHook("heroOrEnemyGroupLoseStart", playHeroGroupLoseStartAnimation);
            enemyWinnerAnimation.SetHook("heroOrEnemyGroupLoseStart", playHeroGroupLoseStartAnimation);

            heroWinnerAnimation.SetHook("heroOrEnemyGroupStart", playHeroGroupStartAnimation);
            enemyWinnerAnimation.SetHook("heroOrEnemyGroupStart", playHeroGroupStartAnimation);

			leagueEnemyWinerAnimation.SetHook("heroOrEnemyGroupEnter", playHeroGroupEnterAnimation);
			leagueHeroWinerAnimation.SetHook("heroOrEnemyGroupEnter", playHeroGroupEnterAnimation);

			starAniamtion.SetHook("playFirstStarEffect", playFirstStarEffect);
            starAniamtion.SetHook("playSecondStarEffect", playSecondStarEffect);
            starAniamtion.SetHook("playThirdStarEffect", playThirdStarEffect);
            starAniamtion.SetHook("playFourthStarEffect", playFourthStarEffect);
            starAniamtion.SetHook("playFifthStarEffect", playFifthStarEffect);
            starAniamtion.SetHook("firstAniEnd", firstAniEnd);
            starAniamtion.SetHook("secondAniEnd", secondAniEnd);
            starAniamtion.SetHook("thirdAniEnd", thirdAniEnd);
            starAniamtion.SetHook("fourthAniEnd", fourthAniEnd);

            goldLabelAnimation.SetHook("wordsEffect", wordsEffect);

            heroWinnerAnimation.SetHook("playEquipmentEffect", playAniamtion);
            enemyWinnerAnimation.SetHook("playEquipmentEffect", playAniamtion);
            leagueResultAnimation.SetHook("playEquipmentEffect", playAniamtion);
            leagueResultAnimation.SetHook("animationOver", animationOver);

            heroStarList.numItems = 0;
        }

        /// <summary>
        /// Plays the star reveal, and once that transition finishes, schedules resultAnimation
        /// after delay seconds.
        /// </summary>
        public void playHeroStarAnimation()
        {
            starAniamtion.Play(() =>
            {
                this.playResultAnimation();
            });
        }

        /// <summary>
        /// Defers the durability animation of each equipment node through a sequence callback. The
        /// foreach casts every child of equipmentList to ForemanEquipmentNode, so any other child
        /// type throws InvalidCastException.
        /// </summary>
        public void playAniamtion()
        {
            var sequence = this.CreateSequence();
            sequence.AppendCallback(() =>
            {
                GObject[] nodes = equipmentList.GetChildren();
                foreach (ForemanEquipmentNode node in nodes)
                {
                    node.PlayEquipmentCostDurabilityAnimation();
                }
            });
        }

        /// <summary>
        /// Each AniEnd hook stops the star transition when winCount is at or below its star number.
        /// For winCount 2, firstAniEnd lets it run (2 &lt;= 1 is false) and secondAniEnd stops it,
        /// so two stars play. A winCount of 0 or 1 stops at the first hook.
        /// </summary>
        private void firstAniEnd()
        {
            if (winCount <= 1)
            {
                starAniamtion.Stop();
            }
        }

        private void secondAniEnd()
        {
            if (winCount <= 2)
            {
                starAniamtion.Stop();
            }
        }

        private void thirdAniEnd()
        {
            if (winCount <= 3)
            {
                starAniamtion.Stop();
            }
        }

        private void fourthAniEnd()
        {
            if (winCount <= 4)
            {
                starAniamtion.Stop();
            }
        }

        /// <summary>
        /// From three wins upward, this seeds the gold countdown. For example, winCount 5 sets
        /// wordsEffectIndex to 3, and with the fourth and fifth star bursts the labels show gold /
        /// 3, gold / 2 and gold / 1 in turn.
        /// </summary>
        private void playFirstStarEffect()
        {
            if (winCount >= 3)
            {
                wordsEffectIndex = this.winCount - 2;
                golsEffect();
            }
            _star1Sa.setAnimation("ui1", false);
        }

        private void playSecondStarEffect()
        {
            _star2Sa.setAnimation("ui1", false);
        }

        private void playThirdStarEffect()
        {
            _star3Sa.setAnimation("ui1", false);
        }

        /// <summary>
        /// Adds a gold burst only above three wins, and the fifth star only above four, matching
        /// the countdown seeded by the first star. Stars four and five play ui2 while the first
        /// three play ui1.
        /// </summary>
        private void playFourthStarEffect()
        {
            if (winCount > 3)
            {
                golsEffect();
            }
            _star4Sa.setAnimation("ui2", false);
        }

        private void playFifthStarEffect()
        {
            if (winCount > 4)
            {
                golsEffect();
            }
            _star5Sa.setAnimation("ui2", false);
        }

        /// <summary>
        /// Spawns a temporary gold effect at heroGoldPos and hands its removal to
        /// runRemoveActionByAnimation with ui1. After 0.4 seconds it plays goldLabelAnimation,
        /// whose wordsEffect hook updates the gold labels.
        /// </summary>
        private void golsEffect()
        {
            SkeletonAnimation sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_250", 2);
            this.AddChild(sa.graph);
            sa.graph.xy = heroGoldPos.xy;
            sa.runRemoveActionByAnimation("ui1");
            var sequence = this.CreateSequence();
            sequence.AppendInterval(0.4f).OnComplete(() =>
            { 
                goldLabelAnimation.Play(); 
            });
        }

        /// <summary>
        /// Starts count locus animations from startPos to endPos and returns the longest of their
        /// delays, so a caller can wait for all of them. A count of 0 or less returns 0.
        /// </summary>
        private float Animation(Vector2 startPos, Vector2 endPos, ObjectConfig objectData, int count)
        {
            float delays = 0;
            for (int i = 0; i < count; i++)
            {
                ObjectLocusNode objectLocus = GlobalController.Instance.SetLocusAnimation(startPos, endPos, objectData, true, false, 0.5f, "locus2");
                delays = Mathf.Max(delays, objectLocus.delay);
            }
            return delays;
        }

        private void playResultAnimation()
        {
            var sequence = this.CreateSequence();
            sequence.AppendInterval(this.delay).OnComplete(() =>
            { 
                resultAnimation.Play(); 
            });
        }

        /// <summary>
        /// Runs from the enter hook of all four group transitions. For CupRank it schedules Over
        /// once, after the _allAniDelay the setter has just computed. For example, if setAnimation
        /// returns 1 for the Win effect, Over follows after about 1.33 seconds.
        /// </summary>
        private void playHeroGroupEnterAnimation()
        {
            resultAnimeStatus = targetAniStatus;
            if (resultStatus == BattleModeType.CupRank)
            {
                Timers.inst.Add(_allAniDelay, 1, (o) =>
                {
                    resultAnimeStatus = ResultAnimeStatus.Over;
                });
            }
        }

        /// <summary>
        /// Shows plunderGold divided by wordsEffectIndex using integer division, negative on the
        /// enemy label and positive on the hero label, then counts the index down. For 1000 gold
        /// and index 3 the labels read 333. At index 0 the labels are left unchanged, which also
        /// avoids a division by zero.
        /// </summary>
        private void wordsEffect()
        {
            long gold = DictionaryConvert.longValue(result, "plunderGold");
            if (wordsEffectIndex != 0)
            {
                var plunderGold = ObjectConvert.toMPString(gold / wordsEffectIndex);
                enemyGoldLabel.text = "-" + plunderGold;
                heroGoldLabel.text = "+" + plunderGold;
                wordsEffectIndex--;
            }
        }

        /// <summary>
        /// Hooked to the end of leagueResultAnimation. It opens the boost window only when
        /// isPopupHirePack is set.
        /// </summary>
        private void animationOver()
        {
            if (isPopupHirePack)
            {
                BoostWindow startBoostWindow = new BoostWindow(2);
                SingletonData<PopupManager>.Instance.ShowWindow(startBoostWindow);
            }
        }

        private void playHeroGroupStartAnimation() { }

        /// <summary>
        /// Adds a second result skeleton on aniGraph, separate from _resultSa, and plays its ui2
        /// animation once on track 0.
        /// </summary>
        private void playHeroGroupLoseStartAnimation()
        {
            SkeletonAnimation sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_281", 2, aniGraph);
            sa.graph.xy = aniGraph.xy;
            sa.setAnimationForTrack(0, "ui2", false);
        }

		/// <summary>
		/// Moves each selected grab node to NotSelected and, after 2 seconds, to NotSelectedOver.
		/// GrabNode.Update makes the same switch after 2 seconds, and the setter ignores a repeated
		/// value, so whichever runs second has no effect. Every child must be a GrabNode, because
		/// the result of the as cast is dereferenced.
		/// </summary>
		private void unelectedItem()
		{
			GObject[] nodes = grabList.GetChildren();
			foreach (GObject node in nodes)
			{
				GrabNode grabNode = node as GrabNode;
				if (grabNode.selected)
				{
					grabNode.animeStatus = GrabNodeAnimeStatus.NotSelected;
					this.runDelayAction(2f, () =>
					{
						grabNode.animeStatus = GrabNodeAnimeStatus.NotSelectedOver;
					});
				}
			}
		}

        /// <summary>
        /// Reached through the Over status. Each grab node delays its own show by its nodeIndex,
        /// while the mask transition starts at once.
        /// </summary>
        private void playNodeAni()
        {
            GObject[] nodes = grabList.GetChildren();
            foreach (GrabNode node in nodes)
            {
                node.playAni();
            }
            maskShowAnimation.Play();
        }


    }
}
