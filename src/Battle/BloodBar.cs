/*
 * Drives one unit's health bar and the floating text above it. Each call to PlayDamgeAnimation,
 * PlayEffectLabelAnimation or PlayHPEffectLabelAnimation creates a new animation object bound to
 * this bar and records it in _list or _effectLabelList. ConstructFromResource registers
 * BattleUpdate as a per-frame timer callback that repositions every damage animation, and Dispose
 * removes it again. prepareRound and OnDestroy destroy every recorded animation and empty both
 * lists, so finished animations stay in the lists until one of those runs.
 */
using System.Collections.Generic;
using FairyGUI;
using Spine.Unity;
using DG.Tweening;
using UnityEngine;

namespace Battle
{
    public class BloodBar : FairyGUI.GProgressBar
    {
        public Controller status;
        public Controller iconStatus;
        public GImage bg1;
        public GImage bg;
        public GImage healthIcon;
        public GComponent buffNode;
        public GImage bossIconBg;
        public GLoader bossIcon;
        public const string URL = "ui://14mji3uqjla3a";





        /// <summary>
        /// Damage animations still being tracked; BattleUpdate calls UpdateXY on each of them every
        /// frame.
        /// </summary>
        public List<BloodBarAnimation> _list = new List<BloodBarAnimation>();

        public List<BloodBarEffectLabelAnimation> _effectLabelList = new List<BloodBarEffectLabelAnimation>();

        /// <summary>
        /// Ends all pending damage and label animations, for example between rounds, but unlike
        /// OnDestroy it leaves the per-frame timer registered.
        /// </summary>
        public void prepareRound()
        {
            foreach (BloodBarAnimation animaiton in _list)
            {
                animaiton.OnDestroy();
            }

            foreach (BloodBarEffectLabelAnimation animaiton in _effectLabelList)
            {
                animaiton.OnDestroy();
            }

            _list.Clear();
            _effectLabelList.Clear();
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();

            Awake();

            // Paired with Timers.inst.Remove in OnDestroy; without that removal the timer would
            // keep calling into a disposed bar.
            Timers.inst.AddUpdate(BattleUpdate);
        }
        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }
        private void OnDestroy()
        {
            Timers.inst.Remove(BattleUpdate);
            foreach (BloodBarAnimation animaiton in _list)
            {
                animaiton.OnDestroy();
            }

            foreach (BloodBarEffectLabelAnimation animaiton in _effectLabelList)
            {
                animaiton.OnDestroy();
            }

            _list.Clear();
            _effectLabelList.Clear();
        }
        private void BattleUpdate(object param = null)
        {
            foreach (BloodBarAnimation animaiton in _list)
            {
                animaiton.UpdateXY();
            }
        }
        private void Awake()
        {
        }

        public void PlayDamgeAnimation(int damage, bool isMaxDamageLevel, string heroType)
        {
            BloodBarAnimation animaiton = new BloodBarAnimation(this);

            _list.Add(animaiton);

            animaiton.PlayDamgeAnimation(damage, isMaxDamageLevel, heroType);
        }

        public void PlayEffectLabelAnimation(string title)
        {
            BloodBarEffectLabelAnimation animaiton = new BloodBarEffectLabelAnimation(this);

            _effectLabelList.Add(animaiton);

            animaiton.PlayDamgeAnimation(title, "other");
        }

        /// <summary>
        /// Shows the amount with a leading plus on the "hp" page, so 25 becomes "+25".
        /// </summary>
        public void PlayHPEffectLabelAnimation(int hp)
        {
            BloodBarEffectLabelAnimation animaiton = new BloodBarEffectLabelAnimation(this);

            _effectLabelList.Add(animaiton);

            animaiton.PlayDamgeAnimation("+" + hp, "hp");
        }

        public static new BloodBar CreateInstance()
        {
            return (BloodBar)UIPackage.CreateObject("Battle", "BloodBar");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            // Children 1 and 3 are not bound to fields. The indices follow the child order in the
            // package layout, so reordering children there breaks these casts.
            status = GetControllerAt(0);
            iconStatus = GetControllerAt(1);
            bg1 = (GImage)GetChildAt(0);
            bg = (GImage)GetChildAt(2);
            healthIcon = (GImage)GetChildAt(4);
            buffNode = (GComponent)GetChildAt(5);
            bossIconBg = (GImage)GetChildAt(6);
            bossIcon = (GLoader)GetChildAt(7);
        }
    }
}
