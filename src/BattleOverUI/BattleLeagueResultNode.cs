/*
 * Runs the league result screen's animation chain. Construction binds the children, creates a
 * Spine skeleton on aniGraph and hooks the hero and enemy win transitions. Those hooks set
 * resultAnimeStatus to targetAniStatus and schedule Over once the skeleton clip plus a third of a
 * second has passed. playHeroStarAnimation plays the star transition and, when it ends, waits
 * delay seconds before playing resultAnimation. Star hooks spawn gold and star effects, and the
 * gold label transition splits plunderGold from result across the remaining star count, while
 * clicking a grab item marks it chosen and moves the others to not-selected states.
 */
using DG.Tweening;
using FairyGUI;
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;

namespace BattleOverUI
{
    public class BattleLeagueResultNode : GComponent
    {
        public BattleModeType resultStatus;
        private SkeletonAnimation _resultSa;
        public int winCount;
        /// <summary>
        /// Number of gold label updates still pending; it is seeded from winCount on the first star
        /// hook and counted down by wordsEffect.
        /// </summary>
        public int wordsEffectIndex;
        /// <summary>
        /// Seconds between the end of the star transition and the start of resultAnimation.
        /// </summary>
        public float delay;
        /// <summary>
        /// wordsEffect reads "plunderGold" from this, using 0 when the key is absent.
        /// </summary>
        public Dictionary<string, object> result;
        private GrabNode grabNode;
        private bool _aniEnd;
        /// <summary>
        /// Total wait before the skeleton status switches to Over: the clip delay plus _nodeDelay,
        /// or 0 for any other state.
        /// </summary>
        private float _allAniDelay;
        private float _aniDelay;
        private float _currentDelay;
        private float _nodeDelay = 1f / 3f;
        public ResultAnimeStatus targetAniStatus;
        private ResultAnimeStatus _resultAnimeStatus;
        public int leagueWinCount;
        /// <summary>
        /// Count of star hooks that have shown a star effect, used to build the starPos child name.
        /// </summary>
        private int leagueAniIndex;
        
        
        public Controller battleResult;
        public GImage bg;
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
        public GImage starIcon1;
        public GImage starIcon2;
        public GImage starIcon3;
        public GImage starIcon4;
        public GImage starIcon5;
        public GGraph heroGoldPos;
        public GGroup heroGroup;
        public GGraph aniGraph;
        public GTextField rewardDesLabel;
        public GList grabList;
        public GRichTextField leagueTipsLabel;
        public GGroup downGroup;
        public GRichTextField leagueInfoLabel;
        public GButton confirmButton;
        public Transition leagueHeroWinerAnimation;
        public Transition leagueEnemyWinerAnimation;
        public Transition starAniamtion;
        public Transition goldLabelAnimation;
        public Transition resultAnimation;
        public const string URL = "ui://0b5tx5ogf5tj31";
        
        
        public ResultAnimeStatus resultAnimeStatus
        {
            get { return _resultAnimeStatus; }
            set
            {
                // An unchanged value returns early and leaves _allAniDelay from the previous
                // change.
                if (_resultAnimeStatus == value)
                {
                    return;
                }
                // Reset first so that any state other than Win or Lose yields no wait.
                _allAniDelay = 0.0f;
                _resultAnimeStatus = value;
                if (_resultAnimeStatus == ResultAnimeStatus.Win)
                {
                    // The float returned by setAnimation for clip "ui1" on track 0 becomes the
                    // wait; a return of 1.0 gives an _allAniDelay of about 1.33.
                    this._aniDelay = this._resultSa.setAnimation("ui1", false, 0, 0.0f);
                    this._allAniDelay = this._aniDelay + this._nodeDelay;
                }
                else if (_resultAnimeStatus == ResultAnimeStatus.Lose)
                {
                    this._aniDelay = this._resultSa.setAnimation("ui2", false, 0, 0.0f);
                    this._allAniDelay = this._aniDelay + this._nodeDelay;
                }
            }
        }
        
        public override void ConstructFromResource()
        {
            // Children are bound during the base call, so Awake can use aniGraph and the
            // transitions.
            base.ConstructFromResource();
            Awake();
        }


        /// <summary>
        /// Registers start and end hooks with name suffixes 1 to leagueWinCount, so call it after
        /// leagueWinCount is set and before the star transition plays; a count of zero or less
        /// registers none.
        /// </summary>
        public void setStarAniamtionSetHook()
        {
            for (int i = 1; i <= leagueWinCount; i++)
            {
                starAniamtion.SetHook("playStarAniStart" + i, playStarAniStart);
                starAniamtion.SetHook("playStarAniEnd" + i, playStarAniEnd);
            }
        }


        private void Awake()
        {
            // The result skeleton lives on aniGraph and is reused for both the Win and the Lose
            // clip.
            _resultSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_281", 2, aniGraph);
            leagueEnemyWinerAnimation.SetHook("heroOrEnemyGroupEnter", playHeroGroupEnterAnimation);
            leagueHeroWinerAnimation.SetHook("heroOrEnemyGroupEnter", playHeroGroupEnterAnimation);
            goldLabelAnimation.SetHook("wordsEffect", wordsEffect);

            //确认反馈
            grabList.onClickItem.Add(checkedItemEvent);
        }


        /// <summary>
        /// The first hook seeds wordsEffectIndex from winCount. With winCount of 1 or less nothing
        /// plays; otherwise each call starts a gold effect and puts a star effect on the next
        /// starPos child, so the first star uses starPos1.
        /// </summary>
        private void playStarAniStart()
        {
            if (leagueAniIndex == 0)
            {
                wordsEffectIndex = winCount;
            }
            if (winCount <= 1)
            {
                return;
            }
            golsEffect();
            //发光
            leagueAniIndex++;
            // The child is looked up by name, so only starPos1 to starPos5 exist to receive an
            // effect.
            GObject starG = GetChild("starPos" + leagueAniIndex);
            starEffect(starG.xy, "ui1");
        }

        private void playStarAniEnd()
        {
        }

        /// <summary>
        /// Entry point for the star-and-result sequence; the completion callback starts
        /// playResultAnimation.
        /// </summary>
        public void playHeroStarAnimation()
        {
            starAniamtion.Play(() => playResultAnimation());
        }

        //自己的金币
        private void golsEffect()
        {
            // The effect is placed at heroGoldPos, and the gold label transition follows 0.4
            // seconds later so its wordsEffect hook updates the amounts.
            SkeletonAnimation skeleton = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_250", 2);
            AddChild(skeleton.graph);
            skeleton.graph.xy = heroGoldPos.xy;
            skeleton.runRemoveActionByAnimation("ui1");
            
            
            Sequence enterAsequence = FairyGUIAction.CreateSequence(this);
            enterAsequence.AppendInterval(0.4f).OnComplete(() =>
            {
                //出现
                goldLabelAnimation.Play();
            });
        }

        //计星反馈
        private void starEffect(Vector2 xy, string ui)
        {
            // The effect clip loops and stays at the given position.
            SkeletonAnimation skeleton = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_246", 2);
            AddChild(skeleton.graph);
            skeleton.graph.xy = xy;
            skeleton.setAnimation(ui, true, 0, 0.0f);
        }

        /// <summary>
        /// Starts count locus animations from startPos to endPos and returns the longest of their
        /// delays, or 0 when count is 0.
        /// </summary>
        private float Animation(Vector2 startPos, Vector2 endPos, ObjectConfig objectData, int count)
        {
            float delay = 0f;
            for (int i = 0; i < count; i++)
            {
                CommonUI.ObjectLocusNode objectLocusNode =
                    GlobalController.Instance.SetLocusAnimation(startPos, endPos, objectData, true, false, 0.5f,
                        "locus2");
                delay = Mathf.Max(delay, objectLocusNode.delay);
            }
            return delay;
        }


        //整体的播放动画
        private void playResultAnimation()
        {
            // The sequence is created on this component and plays resultAnimation after delay
            // seconds.
            Sequence sequence = FairyGUIAction.CreateSequence(this);
            sequence.AppendInterval(delay).OnComplete(() =>
            {
                resultAnimation.Play();
            });
        }

        //播放英雄动画，直接播放
        private void playHeroGroupEnterAnimation()
        {
            // Status is set before the timer so _allAniDelay already holds the new wait; the
            // one-shot timer then sets Over.
            resultAnimeStatus = targetAniStatus;
            Timers.inst.Add(_allAniDelay, 1, (a) => { resultAnimeStatus = ResultAnimeStatus.Over; });
        }

        //文字效果
        private void wordsEffect()
        {
            // Splits plunderGold by the remaining count with integer division: 900 with index 3
            // shows 300, then 450 with index 2, then 900 with index 1. A zero index leaves the
            // labels unchanged and so avoids dividing by zero.
            long plunderGold = DictionaryConvert.longValue(result, "plunderGold", 0);
            
            if (wordsEffectIndex != 0)
            {
                string str = ObjectConvert.toMPString(plunderGold / wordsEffectIndex);
                enemyGoldLabel.text = "-" + str;
                heroGoldLabel.text = "+" + str;
                wordsEffectIndex--;
            }
        }

        private void animationOver()
        {
        }
        
        /// <summary>
        /// The clicked item is marked selected first so that unelectedItem skips it.
        /// </summary>
        private void checkedItemEvent(EventContext eventContext)
        {
            GrabNode node = eventContext.data as GrabNode;
            node.selected = true;
            node.animeStatus = GrabNodeAnimeStatus.SelectedOver;
            unelectedItem();
        }

        //点击其他的物品 设置状态
        private void unelectedItem() {
             // Every other grab node moves to NotSelected and, two seconds later, to
             // NotSelectedOver; a node already selected is left alone.
             GObject[] _children = grabList.GetChildren();
            foreach (GObject grabNode in _children)
            {
                GrabNode node = grabNode as GrabNode;
                if (!node.selected)
                {
                    node.animeStatus = GrabNodeAnimeStatus.NotSelected;
                    Sequence enterAsequence = FairyGUIAction.CreateSequence(node);
                    enterAsequence.AppendInterval(2f).AppendCallback(() =>
                    {
                        node.animeStatus = GrabNodeAnimeStatus.NotSelectedOver;
                    });
                }
            }
        }
        
        /// <summary>
        /// Creates the component from the "BattleOverUI" package item of the same name.
        /// </summary>
        public new static BattleLeagueResultNode CreateInstance()
        {
            return (BattleLeagueResultNode)UIPackage.CreateObject("BattleOverUI", "BattleLeagueResultNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children are bound by position and indices 2 and 13 are not bound; all positions
            // must match the package layout.
            battleResult = GetControllerAt(0);
            bg = (GImage)GetChildAt(0);
            enemyBg = (GLoader)GetChildAt(1);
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
            starIcon1 = (GImage)GetChildAt(25);
            starIcon2 = (GImage)GetChildAt(26);
            starIcon3 = (GImage)GetChildAt(27);
            starIcon4 = (GImage)GetChildAt(28);
            starIcon5 = (GImage)GetChildAt(29);
            heroGoldPos = (GGraph)GetChildAt(30);
            heroGroup = (GGroup)GetChildAt(31);
            aniGraph = (GGraph)GetChildAt(32);
            rewardDesLabel = (GTextField)GetChildAt(33);
            grabList = (GList)GetChildAt(34);
            leagueTipsLabel = (GRichTextField)GetChildAt(35);
            downGroup = (GGroup)GetChildAt(36);
            leagueInfoLabel = (GRichTextField)GetChildAt(37);
            confirmButton = (GButton)GetChildAt(38);
            leagueHeroWinerAnimation = GetTransitionAt(0);
            leagueEnemyWinerAnimation = GetTransitionAt(1);
            starAniamtion = GetTransitionAt(2);
            goldLabelAnimation = GetTransitionAt(3);
            resultAnimation = GetTransitionAt(4);
        }
    }
}
