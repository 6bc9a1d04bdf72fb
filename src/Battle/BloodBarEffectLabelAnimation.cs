/*
 * Animates one floating text label on a BloodBar. The constructor creates the label and adds it as
 * a child of the bar. PlayDamgeAnimation centres the label, fades it in while it rises, then fades
 * it out. The sequence reports completion through AnimationEnd, and a one-shot timer set to the
 * sequence's duration calls TimerEnd as a backup that destroys the label if completion was never
 * reported. OnDestroy kills the tween, removes the label, clears both references and unregisters
 * the timer, so the object cannot be played again afterwards.
 */
using System.Collections.Generic;
using FairyGUI;
using Spine.Unity;
using DG.Tweening;
using UnityEngine;

namespace Battle
{
    public class BloodBarEffectLabelAnimation
    {
        private BloodBar _bloodNode;


        private EffectLabel _tipsLabel;


        private Sequence _seq;


        public BloodBarAnimationStatus status;
        public BloodBarEffectLabelAnimation(BloodBar bloodNode)
        {
            _bloodNode = bloodNode;

            _tipsLabel = EffectLabel.CreateInstance();
            _bloodNode.AddChild(_tipsLabel);
        }

        public void PlayDamgeAnimation(string title, string selectedPage)
        {

            status = BloodBarAnimationStatus.Run;

            // Both texts get the title, so whichever page selectedPage picks shows it.
            _tipsLabel.status.selectedPage = selectedPage;
            _tipsLabel.otherLabel.text = title;
            _tipsLabel.hpLabel.text = title;

            _tipsLabel.SetPivot(0.5f, 0.5f, true);
            _tipsLabel.xy = new Vector2(_bloodNode.actualWidth / 2.0f, _bloodNode.actualHeight / 2.0f);

            _tipsLabel.alpha = 0;

            _seq = FairyGUIAction.CreateSequence(_tipsLabel);
            _seq.Append(GObjectConvert.DoTweenFade(_tipsLabel, 1, 1.0f / 3.0f));
            // The 150 px rise is joined to the 1/3 s fade-in and lasts 4/3 s. The fade-out
            // appended next therefore starts at 4/3 s, and the whole sequence lasts 5/3 s.
            _seq.Join(GObjectConvert.DoTweenMoveY(_tipsLabel, _tipsLabel.y - 150, 1.0f / 3.0f * 4.0f));
            _seq.Append(GObjectConvert.DoTweenFade(_tipsLabel, 0, 1.0f / 3.0f));
            _seq.OnComplete(AnimationEnd);

            Timers.inst.Add(_seq.Duration(), 1, TimerEnd);
        }

        public void AnimationEnd()
        {
            status = BloodBarAnimationStatus.Done;
            OnDestroy();
        }

        public void TimerEnd(object param = null)
        {
            if (status != BloodBarAnimationStatus.Done)
            {
                OnDestroy();
            }
        }

        public void OnDestroy()
        {
            if (_seq != null)
            {
                if (_seq.IsActive())
                {
                    _seq.Pause();
                    _seq.Kill();
                }
                _seq = null;
            }
            // Exceptions during removal are swallowed, so the references below are still cleared
            // and the timer is still removed.
            try
            {
                if (_tipsLabel != null)
                {
                    if (_tipsLabel.displayObject != null)
                    {
                        if (!_tipsLabel.isDisposed)
                        {
                            _tipsLabel.visible = false;
                            _bloodNode.RemoveChild(_tipsLabel, true);
                        }
                    }
                }

            }
            catch { }

            _bloodNode = null;
            _tipsLabel = null;

            Timers.inst.Remove(TimerEnd);
        }
    }
}
