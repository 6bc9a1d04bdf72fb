/*
 * Drives the PVE result screen. Construction binds the children and hooks resultAnimation so that
 * each of its three foreman hooks plays the next foreman node's own transition. It also creates a
 * Spine skeleton on resultAniGraph and subscribes to a share success notification that shows a
 * confirmation tip mid-screen. playAni switches aniStatus to targetAniStatus after a sixth of a
 * second, which plays the Win or Lose clip. Dispose clears the foreman ids, resets the hook
 * counter and removes the subscription.
 */
using System.Collections.Generic;
using DG.Tweening;
using FairyGUI;
using GameLib.NotificationCenter;
using Spine.Unity;
using UnityEngine;
using ResultAniStatus = ResultAnimeStatus;

namespace BattleOverUI
{
    public class BattlePVEResultNode : GComponent
    {
        /// <summary>
        /// Position of the next foreman node to animate; each hook advances it, and only Dispose
        /// resets it to 0.
        /// </summary>
        private int _animationIndex;
        private PVEHeroNode[] _heroNodeArray;
        private SkeletonAnimation resultSa;

        public List<int> foremanIdList = new List<int>();
        public ResultAniStatus targetAniStatus;
        private ResultAniStatus _aniStatus;
        public int resultStatus;
        
        public Controller status;
        public GImage bg;
        public GGraph downGraph;
        public GButton shareBtn;
        public GTextField rewardDesLabel;
        public GList grabList;
        public GList powerUpList;
        public GGroup downGroup;
        public GButton confirmButton;
        public GLoader resultBg;
        public GTextField stageLabel;
        public PVEHeroNode firstForemanNode;
        public PVEHeroNode secondForemanNode;
        public PVEHeroNode thirdForemanNode;
        public GTextField stageLevelLabel;
        public GGraph resultAniGraph;
        public GComponent confirmAniNode;
        public Transition resultAnimation;
        public const string URL = "ui://0b5tx5ogg3wq23";

        
        public ResultAniStatus aniStatus
        {
            get { return _aniStatus; }
            set
            {
                // An unchanged status plays nothing; only Win and Lose start a clip, played once
                // on track 0.
                if (_aniStatus == value)
                {
                    return;
                }
                _aniStatus = value;
                if (_aniStatus == ResultAniStatus.Win)
                {
                    resultSa.setAnimationForTrack(0,"ui1", false, 0);
                }
                else if (_aniStatus == ResultAniStatus.Lose)
                {
                    resultSa.setAnimationForTrack(0,"ui2", false, 0);
                }
            }
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            Awake();
        }

        public override void Dispose()
        {
            foremanIdList.Clear();
            _animationIndex = 0;
            // Unregistered before base disposal so the notification handler no longer runs against
            // this node.
            NotificationCenter.Default.RemoveRegister("ShareSuccessNotification", this);
            base.Dispose();
        }

        private void Awake()
        {
            resultAnimation.SetHook("firstForemanAni", playForemanAni);
            resultAnimation.SetHook("secondForemanAni", playForemanAni);
            resultAnimation.SetHook("thirdForemanAni", playForemanAni);
            resultAnimation.SetHook("animationOver", animationOver);
            
            resultSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_281", 2, resultAniGraph);
            // The array order matches the first, second and third hook names on resultAnimation,
            // so the hooks firing in order pick the nodes in that order.
            _heroNodeArray = new[] {firstForemanNode, secondForemanNode, thirdForemanNode};

            NotificationCenter.Default.Register("ShareSuccessNotification", this, (msg) =>
            {
                playConfirmAni("successfully" ,(Screen.height/2f));
            });
        }


        private void playForemanAni()
        {
            _heroNodeArray[_animationIndex].ani.Play();
            _animationIndex++;
        }

        //进行刷新
        public void reloadForeman()
        {
            
        }

        //准备动画
        public void playAni()
        {
            // One-shot timer, so the status assignment and its clip start a sixth of a second
            // after the call.
            Timers.inst.Add(1f / 6f, 1, (a) => { aniStatus = targetAniStatus; });
        }


        #region 提示词（网络）

        /// <summary>
        /// Shows the tip text at a y given in screen pixels, scaled to this component's height:
        /// with Screen.height 1080, y 540 and height 1334, the tip sits at 667. The share handler
        /// passes half the screen height, which places the tip at mid-component.
        /// </summary>
        public void playConfirmAni(string str ,float y)
        {
            CommonUI.ConfirmAniNode confirmAniNode = this.confirmAniNode as CommonUI.ConfirmAniNode;
            confirmAniNode.visible = true;
            confirmAniNode.tipsLabel.text = str;
            y = y / Screen.height * height;
            confirmAniNode.y = y;
            //播放淡入
            confirmAniNode.showAni.Play();
            // The "hide" hook on the show transition hides the node again.
            confirmAniNode.showAni.SetHook("hide", () => { confirmAniNode.visible = false; });
        }
        #endregion
        
        private  void animationOver()
        {
         }

        /// <summary>
        /// Creates the component from the "BattleOverUI" package item of the same name.
        /// </summary>
        public new static BattlePVEResultNode CreateInstance()
        {
            return (BattlePVEResultNode)UIPackage.CreateObject("BattleOverUI", "BattlePVEResultNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Fields are bound by position, skipping children 10 and 11, so the order must match
            // the package layout.
            status = GetControllerAt(0);
            bg = (GImage)GetChildAt(0);
            downGraph = (GGraph)GetChildAt(1);
            shareBtn = (GButton)GetChildAt(2);
            rewardDesLabel = (GTextField)GetChildAt(3);
            grabList = (GList)GetChildAt(4);
            powerUpList = (GList)GetChildAt(5);
            downGroup = (GGroup)GetChildAt(6);
            confirmButton = (GButton)GetChildAt(7);
            resultBg = (GLoader)GetChildAt(8);
            stageLabel = (GTextField)GetChildAt(9);
            firstForemanNode = (PVEHeroNode)GetChildAt(12);
            secondForemanNode = (PVEHeroNode)GetChildAt(13);
            thirdForemanNode = (PVEHeroNode)GetChildAt(14);
            stageLevelLabel = (GTextField)GetChildAt(15);
            resultAniGraph = (GGraph)GetChildAt(16);
            confirmAniNode = (GComponent)GetChildAt(17);
            resultAnimation = GetTransitionAt(0);
        }
    }
}
