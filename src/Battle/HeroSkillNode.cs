/*
 * Shows one hero skill button and keeps it in step with a HeroSkillBattleData object through a
 * small state machine. Assigning heroSkillBattleData runs reloadData, which fills in the icon,
 * count and level text and picks the starting state. After that, updateStatus runs as a per-frame
 * timer (added in Awake, removed in OnDestroy), polls the data and moves between Useing,
 * Cooldowning, CanUse and NotUse. The private status setter applies a state's visuals only when
 * the state actually changes. Two Spine effects sit in graph holders: the top loop scales in while
 * a skill is in use, and the bottom one plays once when use begins.
 */
using System.Collections.Generic;
using FairyGUI;
using Spine.Unity;
using DG.Tweening;
using UnityEngine;

namespace Battle
{
    public class HeroSkillNode : GComponent
    {
        /// <summary>
        /// When true, entering CanUse plays alertAni at once, and updateStatus replays it every
        /// _delay seconds while the skill stays usable.
        /// </summary>
        public bool IsTipsAni;

        /// <summary>
        /// Seconds added up from Time.deltaTime since alertAni last started; compared with _delay,
        /// which is set to 2 on entering CanUse.
        /// </summary>
        private float _curDelay;

        private float _delay;

        private HeroSkillBattleData _heroSkillBattleData;

        public HeroSkillBattleData heroSkillBattleData
        {
            get
            {
                return _heroSkillBattleData;
            }
            set
            {
                _heroSkillBattleData = value;
                reloadData();
            }
        }

        private HeroSkillNodeStatus _status;

        private HeroSkillNodeStatus status
        {
            get
            {
                return _status;
            }
            set
            {
                // Setting the same state does nothing. Callers that need a refresh while the state
                // is unchanged, such as reloadData, must call updateStatus themselves.
                if (_status == value)
                {
                    return;
                }
                _status = value;

                if (_status == HeroSkillNodeStatus.CanUse)
                {
                    heroSkillBtn.skillMaskBarNode.visible = false;
                    heroSkillBtn.skillIcon.grayed = false;
                    heroSkillBtn.touchable = true;
                    effectTopSaGraph.scale = new Vector2(0, 0);
                    // A mask value of 0 clears the cooldown overlay; Cooldowning leaves the value
                    // for updateStatus to fill in.
                    heroSkillBtn.skillMaskBarNode.value = 0;
                    heroSkillBtn.noneLabel.visible = false;
                    heroSkillBtn.skillIcon.visible = true;
                    if (IsTipsAni)
                    {
                        alertAni.Play();
                        _curDelay = 0;
                        _delay = 2.0f;
                    }
                }
                else if (_status == HeroSkillNodeStatus.Cooldowning)
                {
                    heroSkillBtn.skillMaskBarNode.visible = true;
                    heroSkillBtn.skillIcon.grayed = false;
                    heroSkillBtn.touchable = false;
                    effectTopSaGraph.scale = new Vector2(0, 0);
                    heroSkillBtn.skillIcon.visible = true;
                    heroSkillBtn.noneLabel.visible = false;
                    alertAni.Stop();
                }
                else if (_status == HeroSkillNodeStatus.NotUse)
                {
                    heroSkillBtn.skillMaskBarNode.visible = false;
                    heroSkillBtn.skillIcon.grayed = true;
                    heroSkillBtn.touchable = false;
                    effectTopSaGraph.scale = new Vector2(0, 0);
                    heroSkillBtn.skillMaskBarNode.value = 0;
                    heroSkillBtn.noneLabel.visible = false;
                    heroSkillBtn.skillIcon.visible = true;
                    alertAni.Stop();
                }
                else if (_status == HeroSkillNodeStatus.Useing)
                {
                    effectTopSaGraph.scale = new Vector2(0, 0);
                    heroSkillBtn.noneLabel.visible = false;
                    heroSkillBtn.skillIcon.visible = true;
                    alertAni.Stop();
                }
                else if (_status == HeroSkillNodeStatus.NULL)
                {
                    // No skill assigned: the icon is cleared and hidden, the none label is shown
                    // and the mask is filled to 100.
                    effectTopSaGraph.scale = new Vector2(0, 0);
                    heroSkillBtn.skillIcon.url = null;
                    countLabel.text = string.Empty;
                    heroSkillBtn.noneLabel.visible = true;
                    heroSkillBtn.skillMaskBarNode.value = 100;
                    heroSkillBtn.skillIcon.visible = false;
                    alertAni.Stop();
                }
            }
        }

        public GImage bg;
        public GGraph effectBottomSaGraph;

        private Spine.Unity.SkeletonAnimation _effectBottomSa;

        public GGraph effectTopSaGraph;

        private Spine.Unity.SkeletonAnimation _effectTopSa;
        public HeroSkillBtn heroSkillBtn;
        public GImage skillMask;
        public GTextField countLabel;
        public GTextField skillLevelLabel;
        public Transition alertAni;
        public const string URL = "ui://14mji3uqirwv3e";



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
        private void OnDestroy()
        {
            Timers.inst.Remove(updateStatus);
        }
        private void Awake()
        {
            Timers.inst.AddUpdate(updateStatus);

            // The top effect loops "ui1" on track 0 but starts at scale zero, so it stays
            // invisible until showUseingEffect scales it up.
            _effectTopSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_266", 2, effectTopSaGraph);
            _effectTopSa.setAnimationForTrack(0, "ui1", true, 0);


            effectTopSaGraph.scale = new Vector2(0, 0);


            effectBottomSaGraph.scale = new Vector2(1, 1);


            // The bottom effect is created while its holder is at scale 1; the holder is then
            // halved and hidden until showUseingEffect plays it.
            _effectBottomSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_271", 2, effectBottomSaGraph);

            effectBottomSaGraph.scale = new Vector2(0.5f, 0.5f);
            effectBottomSaGraph.visible = false;
        }

        private void showUseingEffect()
        {
            FairyGUIAction.stopAllActions(effectBottomSaGraph);

            effectBottomSaGraph.visible = true;
            skillMask.visible = true;
            skillMask.alpha = 0;


            // setAnimation returns the clip's length, and the interval below uses it to hide the
            // bottom effect once its single play ends.
            var duration = _effectBottomSa.setAnimation("ui2", false, 0);

            var seq1 = FairyGUIAction.CreateSequence(effectBottomSaGraph);
            seq1.AppendInterval((float)duration).OnComplete(() =>
            {
                effectBottomSaGraph.visible = false;
            });


            // The mask fades in over 1/6 s while the top effect scales to full size over 0.5 s.
            // Its earlier actions are stopped first so a hide tween still running does not compete
            // with this one.
            GObjectConvert.DoTweenFade(skillMask, 1, 1.0f / 3.0f / 2.0f);

            FairyGUIAction.stopAllActions(effectTopSaGraph);
            GObjectConvert.DoTweenScale(effectTopSaGraph, Vector2.one, 0.5f);
        }

        private void hideUseingEffect()
        {
            FairyGUIAction.stopAllActions(effectTopSaGraph);
            GObjectConvert.DoTweenScale(effectTopSaGraph, Vector2.zero, 0.5f);


            FairyGUIAction.stopAllActions(effectBottomSaGraph);
            effectBottomSaGraph.visible = false;

            skillMask.visible = false;
            GObjectConvert.DoTweenFade(skillMask, 0, 1.0f / 3.0f / 2.0f);
        }

        private void updateStatus(object param = null)
        {
            // The timer can fire after disposal or before any data is assigned; in both cases it
            // returns without touching the children.
            if (this.displayObject == null || this.displayObject.isDisposed)
            {
                return;
            }
            if (_heroSkillBattleData == null)
            {
                return;
            }
            if (_status == HeroSkillNodeStatus.Useing)
            {
                // When use ends, a skill with no charges left becomes NotUse; otherwise it starts
                // cooling down.
                if (!_heroSkillBattleData.isEffect)
                {
                    hideUseingEffect();
                    if (_heroSkillBattleData.curCount <= 0)
                    {
                        status = HeroSkillNodeStatus.NotUse;
                    }
                    else
                    {
                        status = HeroSkillNodeStatus.Cooldowning;
                    }
                }
            }
            else if (_status == HeroSkillNodeStatus.Cooldowning)
            {
                if (_heroSkillBattleData.curCooldown <= 0)
                {
                    status = HeroSkillNodeStatus.CanUse;
                }
                else
                {
                    // The overlay shows the remaining cooldown as a share of the full cooldown,
                    // rounded to a whole percent, so it shrinks toward 0 as curCooldown falls.
                    int percent = Mathf.RoundToInt((_heroSkillBattleData.curCooldown / _heroSkillBattleData.cooldown) * 100.0f);
                    heroSkillBtn.skillMaskBarNode.value = percent;
                }
            }
            else if (_status == HeroSkillNodeStatus.CanUse)
            {
                if (IsTipsAni)
                {
                    _curDelay += Time.deltaTime;
                    if (_curDelay >= _delay)
                    {
                        _curDelay = 0;
                        alertAni.Play();
                    }

                }
            }
        }

        private void reloadData()
        {
            if (_heroSkillBattleData == null)
            {
                status = HeroSkillNodeStatus.NULL;
                return;
            }
            heroSkillBtn.skillIcon.url = _heroSkillBattleData.iconUrl;
            countLabel.text = _heroSkillBattleData.curCount.ToString();
            // The level text uses the localized format for the key "LV.{0}", with HeroSkillLevel
            // substituted.
            skillLevelLabel.text = string.Format(Common.LocalizedStringForKey("LV.{0}", true), _heroSkillBattleData.HeroSkillLevel);
            // The checks run in order: an active effect wins, then no charges, then a finished
            // cooldown. For example, a skill with charges and curCooldown above 0 ends in
            // Cooldowning, and updateStatus is called at once so the overlay percentage is set
            // without waiting for the next frame.
            if (_heroSkillBattleData.isEffect)
            {
                status = HeroSkillNodeStatus.Useing;
                updateStatus();
                showUseingEffect();
            }
            else if (_heroSkillBattleData.curCount <= 0)
            {
                status = HeroSkillNodeStatus.NotUse;
            }
            else if (_heroSkillBattleData.curCooldown <= 0)
            {
                status = HeroSkillNodeStatus.CanUse;
            }
            else
            {
                status = HeroSkillNodeStatus.Cooldowning;
                updateStatus();
            }
        }

        public static new HeroSkillNode CreateInstance()
        {
            return (HeroSkillNode)UIPackage.CreateObject("Battle", "HeroSkillNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            bg = (GImage)GetChildAt(0);
            effectBottomSaGraph = (GGraph)GetChildAt(1);
            effectTopSaGraph = (GGraph)GetChildAt(2);
            heroSkillBtn = (HeroSkillBtn)GetChildAt(3);
            skillMask = (GImage)GetChildAt(4);
            countLabel = (GTextField)GetChildAt(5);
            // Child 6 is not bound to a field.
            skillLevelLabel = (GTextField)GetChildAt(7);
            alertAni = GetTransitionAt(0);
        }
    }
}
