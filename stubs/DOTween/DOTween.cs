// Stand-in for DOTween (Demigiant), namespace DG.Tweening: the static DOTween entry points, the enums
// and delegates that the game's scripts name. Tweens advance on the engine stand-in's frame loop
// (EngineHost.onFrame); nothing is rendered.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>A custom ease: the eased fraction at this time of the duration.</summary>
    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);

    public enum Ease { Linear, OutQuad, OutSine, InOutSine, InQuad, OutCubic, OutQuart, InExpo }

    public enum LoopType { Restart }

    public enum UpdateType { Normal }

    public enum LogBehaviour { Verbose, ErrorsOnly }

    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    public static class DOTween
    {
        class Initializer : IDOTweenInit
        {
            public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity) { return this; }
        }

        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            TweenManager.Hook();
            return new Initializer();
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static TweenerCore<double, double, NoOptions> To(DOGetter<double> getter, DOSetter<double> setter, double endValue, float duration)
        {
            return new TweenerCore<double, double, NoOptions>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
        }

        public static TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, VectorOptions> To(DOGetter<UnityEngine.Vector2> getter, DOSetter<UnityEngine.Vector2> setter, UnityEngine.Vector2 endValue, float duration)
        {
            return new TweenerCore<UnityEngine.Vector2, UnityEngine.Vector2, VectorOptions>(getter, setter, endValue, duration,
                (a, b, t) => new UnityEngine.Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t));
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        /// <summary>Kills the running tweens whose target or id is the given object; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenManager.KillAll(targetOrId, complete);
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    public struct FloatOptions { }
    public struct NoOptions { }
    public struct VectorOptions { }
}
