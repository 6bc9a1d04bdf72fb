/*
 * One buff icon in a hero's buff row, with a mask graph whose resize tween shows the buff's
 * remaining time. PlayAni replaces any earlier tween with one that grows mask to the node's own
 * size over the given duration. StopAni and RestoreAni pause and resume that tween and record the
 * state in pause, which HeroNode reads when deciding which buffs to clear.
 */
using FairyGUI;
using DG.Tweening;
using UnityEngine;

namespace Battle
{
    public class BuffAniNode : GComponent
    {
        private Sequence _sequence;


        /// <summary>
        /// HeroNode looks buffs up by this id; 0 marks a slot that has been cleared for reuse.
        /// </summary>
        public int skillId;

        public bool pause;
        public BuffNode buffNode;
        public GGraph mask;
        public Transition animation;
        public const string URL = "ui://14mji3uqwlk142";



        public void PlayAni(float duration)
        {
            // A zero duration leaves the mask and any existing tween untouched.
            if (duration == 0)
            {
                return;
            }
            if (_sequence != null)
            {
                if (_sequence.IsActive())
                {
                    _sequence.Pause();
                    _sequence.Kill();
                }
                _sequence = null;
            }
            _sequence = FairyGUIAction.CreateSequence(mask);
            _sequence.Append(GObjectConvert.DoTweenResize(mask, size, duration));
        }

        public void StopAni()
        {
            if (_sequence == null)
            {
                return;
            }
            if (_sequence.IsPlaying())
            {
                _sequence.Pause();
            }
            pause = true;
        }

        public void RestoreAni()
        {
            if (_sequence == null)
            {
                return;
            }
            if (_sequence.IsActive())
            {
                _sequence.Play();
            }
            pause = false;
        }

        public static new BuffAniNode CreateInstance()
        {
            return (BuffAniNode)UIPackage.CreateObject("Battle", "BuffAniNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);

            buffNode = (BuffNode)GetChildAt(0);
            mask = (GGraph)GetChildAt(1);
            animation = GetTransitionAt(0);
        }

    }
}
