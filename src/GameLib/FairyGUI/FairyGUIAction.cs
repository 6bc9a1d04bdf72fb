using System;
using DG.Tweening;

namespace FairyGUI
{
    /// <summary>
    /// The maker's timed actions on UI objects, built on DOTween: sequences targeted at an object
    /// (so stopAllActions ends every one of them), delayed calls, fades, showing or hiding after a
    /// time, and callbacks that show or remove an object at a point of a sequence.
    /// </summary>
    public static class FairyGUIAction
    {
        /// <summary>
        /// An empty sequence that belongs to obj; with isIndependentUpdate it runs on unscaled
        /// time.
        /// </summary>
        public static Sequence CreateSequence(this GObject obj, UpdateType updateType = UpdateType.Normal, bool isIndependentUpdate = false)
        {
            return DOTween.Sequence().SetTarget(obj).SetUpdate(updateType, isIndependentUpdate);
        }

        /// <summary>
        /// An empty sequence of owner that animates target: stopping the actions of either one
        /// ends it.
        /// </summary>
        public static Sequence CreateSequence(this GObject owner, GObject target)
        {
            return DOTween.Sequence().SetTarget(target).SetId(owner);
        }

        /// <summary>
        /// Kills every tween and sequence of obj, completing them first when complete is true.
        /// </summary>
        public static void stopAllActions(this GObject obj, bool complete = false)
        {
            DOTween.Kill(obj, complete);
        }

        /// <summary>
        /// Calls callback after delay seconds, unless obj's actions are stopped first.
        /// </summary>
        public static Sequence runDelayAction(this GObject obj, float delay, TweenCallback callback)
        {
            return CreateSequence(obj).AppendInterval(delay).AppendCallback(callback);
        }

        public static Tweener runAlphaAction(this GObject obj, float alpha, float duration)
        {
            return obj.DoTweenFade(alpha, duration);
        }

        /// <summary>
        /// After duration seconds obj's visibility becomes visibleAfter: shown for a clip's length
        /// and then hidden, or the reverse.
        /// </summary>
        public static Sequence runShowActionByDuration(this GObject obj, float duration, bool visibleAfter = false)
        {
            return runDelayAction(obj, duration, () => obj.visible = visibleAfter);
        }

        public static TweenCallback showCallBack(this GObject obj)
        {
            return () => obj.visible = true;
        }

        public static TweenCallback hideCallBack(this GObject obj)
        {
            return () => obj.visible = false;
        }

        /// <summary>
        /// A callback that takes obj off its parent and disposes it.
        /// </summary>
        public static TweenCallback removeCallBack(this GObject obj)
        {
            return () => FairyGUIChild.removeFromParent(obj, true);
        }

        /// <summary>
        /// Eases the tween along the cubic Bezier curve from (0, 0) to (1, 1) with the control
        /// points (x1, y1) and (x2, y2), as CSS's cubic-bezier does.
        /// </summary>
        public static Tweener setCurveEase(this Tweener tweener, float x1, float y1, float x2, float y2)
        {
            return tweener.SetEase((time, duration, overshootOrAmplitude, period) =>
                CubicBezier(x1, y1, x2, y2, duration > 0f ? time / duration : 1f));
        }

        private static float CubicBezier(float x1, float y1, float x2, float y2, float x)
        {
            if (x <= 0f)
            {
                return 0f;
            }
            if (x >= 1f)
            {
                return 1f;
            }
            // x(s) rises from 0 to 1 for control x values in [0, 1], so s is found by bisection.
            double low = 0, high = 1, s = x;
            for (int i = 0; i < 40; i++)
            {
                s = (low + high) / 2;
                if (Bezier(x1, x2, s) < x)
                {
                    low = s;
                }
                else
                {
                    high = s;
                }
            }
            return (float)Bezier(y1, y2, s);
        }

        private static double Bezier(double p1, double p2, double s)
        {
            double u = 1 - s;
            return 3 * u * u * s * p1 + 3 * u * s * s * p2 + s * s * s;
        }
    }
}
