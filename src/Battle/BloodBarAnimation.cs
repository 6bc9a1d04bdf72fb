/*
 * Shows a damage number as a TipsLabel over a BloodBar, either following a Spine bone or bouncing
 * in place. The constructor adds a skeleton graph and the label to the blood node.
 * PlayDamgeAnimation sets the text and resets the label. Normal hits take the skeleton path, where
 * UpdateXY pins the label to the "blood" bone while status is Run. Max-damage hits take a
 * scale-bounce tween path. Both paths end in AnimationEnd, with a one-shot timer as a backup.
 * OnDestroy releases everything and nulls _bloodNode, so each instance plays only once.
 */
using DG.Tweening;
using FairyGUI;
using Spine;
using Spine.Unity;
using UnityEngine;

namespace Battle
{
    public class BloodBarAnimation
    {
        private BloodBar _bloodNode;
        private SkeletonAnimation _sa;
        public BloodBarAnimationStatus status;

        private TipsLabel _tipsLabel;
        private Bone _bloodBone;
        /// <summary>
        /// Horizontal sign used by UpdateXY: +1 when heroType is Lowercase.Left and -1 otherwise,
        /// so the half-width offset points the other way for the other side.
        /// </summary>
        private int _sacle = 1;

        private Sequence _seq1;
        private Sequence _seq2;

        public BloodBarAnimation(BloodBar bloodNode)
        {
            _bloodNode = bloodNode;

            _sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_212", 2f, null);
            _bloodNode.AddChild(_sa.graph);
            _sa.graph.SetPivot(0.5f, 0.5f, true);
            // Centered horizontally and 100 units above the vertical middle; for a 200x40 blood
            // node the graph sits at (100, -80).
            _sa.graph.xy = new Vector2(_bloodNode.actualWidth / 2, _bloodNode.actualHeight / 2 - 100);

            _tipsLabel = TipsLabel.CreateInstance();
            _bloodNode.AddChild(_tipsLabel);
        }

        public void PlayDamgeAnimation(int damage, bool isMaxDamageLevel, string heroType)
        {
            _tipsLabel.normalLabel.text = "-" + damage;
            _tipsLabel.critLabel.text = _tipsLabel.normalLabel.text;
            // The label carries both texts; the isCrit controller page picks which one shows.
            _tipsLabel.isCrit.selectedPage = isMaxDamageLevel ? "YES" : "NO";
            _tipsLabel.visible = true;
            _tipsLabel.alpha = 1;
            _tipsLabel.scale = new Vector2(1, 1);

            // The sign is chosen here, before either path, so UpdateXY always sees the side of the
            // current hit.
            _sacle = heroType == Lowercase.Left ? 1 : -1;
            if (isMaxDamageLevel == false)
            {
                playSkeletonAnimation(heroType);
            }
            else
            {
                playAnimation();
            }
        }

        private void playSkeletonAnimation(string heroType)
        {
            // Left-side hits play "ui2" and every other heroType plays "ui1", both once on track
            // 0.
            var animationName = heroType == Lowercase.Left ? "ui2" : "ui1";
            var entry = _sa.setAnimationForTrack(0, animationName, false);
            var duration = entry.Animation.Duration;

            status = BloodBarAnimationStatus.Run;
            // Status is set to Run first, because UpdateXY returns early in any other state.
            UpdateXY();

            _seq1 = _tipsLabel.CreateSequence();
            // The fade is placed to end exactly when the track ends: a 1.0 s track waits about
            // 0.8667 s, then fades for 0.1333 s.
            _seq1.AppendInterval(duration - 0.13333334f);
            _seq1.Append(_tipsLabel.DoTweenFade(0, 0.13333334f));
            _seq1.OnComplete(AnimationEnd);
            var endDuration = _seq1.Duration(true);
            // The timer fires once after the sequence's full length and cleans up only if
            // OnComplete did not already do so.
            Timers.inst.Add(endDuration, 1, TimerEnd);
        }

        private void playAnimation()
        {
            // Status None stops UpdateXY from moving the label, so it stays centered horizontally
            // over the bar, 100 units above the middle.
            status = BloodBarAnimationStatus.None;
            _tipsLabel.xy = new Vector2(_bloodNode.actualWidth / 2 - _tipsLabel.actualWidth/2, _bloodNode.actualHeight / 2 - 100);

            _seq2 = _tipsLabel.CreateSequence();
            // The scale goes 2, then 1.25, then 1.5, then 1.25 in 0.1 s steps, holds 0.1 s, then
            // fades over 0.3 s, for 0.8 s in total.
            _seq2.Append(_tipsLabel.DoTweenScale(new Vector2(2, 2), 0.1f));
            _seq2.Append(_tipsLabel.DoTweenScale(new Vector2(1.25f, 1.25f), 0.1f));
            _seq2.Append(_tipsLabel.DoTweenScale(new Vector2(1.5f, 1.5f), 0.1f));
            _seq2.Append(_tipsLabel.DoTweenScale(new Vector2(1.25f, 1.25f), 0.1f));
            _seq2.AppendInterval(0.1f);
            _seq2.Append(_tipsLabel.DoTweenFade(0, 0.3f));
            _seq2.OnComplete(AnimationEnd);
            var endDuration = _seq2.Duration(true);
            Timers.inst.Add(endDuration, 1, TimerEnd);
        }

        public void UpdateXY()
        {
            if (status != BloodBarAnimationStatus.Run)
            {
                return;
            }
            if (_tipsLabel == null || _sa == null)
            {
                return ;
            }
            // The bone is looked up once and cached for later calls.
            if (_bloodBone == null)
            {
                _bloodBone = _sa.getBoneByName("blood");
            }
            var bonePos = _sa.getBonePosition(_sa.graph,_bloodBone);
            // The label is offset by half its width times _sacle from the bone position, and it
            // copies the bone's current scale.
            _tipsLabel.xy = new Vector2(bonePos.x + _tipsLabel.actualWidth/2*_sacle, bonePos.y);
            _tipsLabel.SetScale(_bloodBone.ScaleX,_bloodBone.ScaleY);
        }

        public void AnimationEnd()
        {
            status = BloodBarAnimationStatus.Done;
            OnDestroy();
        }

        /// <summary>
        /// Skips cleanup when AnimationEnd already ran; otherwise it ends the effect at the time
        /// the sequence should have finished.
        /// </summary>
        public void TimerEnd(object param = null)
        {
            if (status != BloodBarAnimationStatus.Done)
            {
                OnDestroy();
            }
        }

        public void OnDestroy()
        {
            if (_sa != null)
            {
                // Detaches the skeleton from its graph before the reference is dropped.
                _sa.graph.SetNativeObject(null);
                _sa = null;
            }

            if (_seq1 != null)
            {
                // Only live sequences are paused and killed; finished ones are just dropped.
                if (_seq1.IsActive())
                {
                    _seq1.Pause();
                    _seq1.Kill();
                }
                _seq1 = null;
            }

            if (_seq2 != null)
            {
                if (_seq2.IsActive())
                {
                    _seq2.Pause();
                    _seq2.Kill();
                }
                _seq2 = null;
            }

            // The label is hidden, then removed and disposed only while its display object still
            // exists; after the first call _tipsLabel is null, so a repeat call skips this.
            if (_tipsLabel != null && _tipsLabel.displayObject !=null && !_tipsLabel.displayObject.isDisposed)
            {
               _tipsLabel.visible = false;
               _bloodNode.RemoveChild(_tipsLabel,true);
            }
            
            _bloodNode = null;
            _tipsLabel = null;
            // Removes any pending TimerEnd so it cannot run after an early cleanup.
            Timers.inst.Remove(TimerEnd);
        }
    }
}
