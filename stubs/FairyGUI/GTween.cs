// Stands in for FairyGUI's runtime: GTween and GTweener, value tweens advanced on the engine's
// frame loop (EngineHost.onFrame), calling their callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// Advances value tweens kept in one shared list on each frame of the engine host, with only
    /// linear and sine-out easing and no delay, repeat or update callback, which FairyGUI's
    /// GTweener also offers.
    /// </summary>
    public enum EaseType
    {
        Linear,
        SineOut
    }

    public enum TweenPropType
    {
        None,
        Progress
    }

    public delegate void GTweenCallback();

    internal class TweenValue
    {
        public double d;
    }

    public class GTweener
    {
        internal object _target;
        internal TweenPropType _propType;
        internal bool _killed;
        double _start, _end;
        float _duration, _elapsed;
        /// <summary>
        /// An ease never set stays Linear here, where FairyGUI's GTweener starts at QuadOut.
        /// </summary>
        EaseType _ease;
        GTweenCallback _onComplete;

        internal readonly TweenValue value = new TweenValue();

        internal GTweener(double start, double end, float duration)
        {
            _start = start;
            _end = end;
            _duration = duration;
            value.d = start;
        }

        public GTweener SetEase(EaseType ease)
        {
            _ease = ease;
            return this;
        }

        public GTweener SetTarget(object target, TweenPropType propType)
        {
            _target = target;
            _propType = propType;
            return this;
        }

        public GTweener OnComplete(GTweenCallback callback)
        {
            _onComplete = callback;
            return this;
        }

        /// <summary>Stops the tween; with complete, it jumps to the end value and calls OnComplete.</summary>
        public void Kill(bool complete)
        {
            if (_killed)
                return;
            if (complete)
            {
                _elapsed = _duration;
                Apply();
                _killed = true;
                CallComplete();
            }
            _killed = true;
        }

        internal void Update(float dt)
        {
            GObject g = _target as GObject;
            if (g != null && g.isDisposed)
            {
                _killed = true;
                return;
            }
            _elapsed += dt;
            Apply();
            if (_elapsed >= _duration)
            {
                _killed = true;
                CallComplete();
            }
        }

        void Apply()
        {
            float t = _duration <= 0 ? 1 : Math.Min(_elapsed / _duration, 1);
            double r;
            switch (_ease)
            {
                case EaseType.SineOut: r = Math.Sin(t * Math.PI / 2); break;
                default: r = t; break;
            }
            value.d = _start + (_end - _start) * r;
            if (_propType == TweenPropType.Progress && _target is GProgressBar)
                ((GProgressBar)_target).Update(value.d);
        }

        void CallComplete()
        {
            if (_onComplete == null)
                return;
            if (GTween.catchCallbackExceptions)
            {
                try { _onComplete(); }
                catch (Exception e) { Debug.LogWarning("FairyGUI: error in complete callback > " + e); }
            }
            else
                _onComplete();
        }
    }

    public static class GTween
    {
        /// <summary>When true, an exception thrown by a tween's callback is logged instead of passed on.</summary>
        public static bool catchCallbackExceptions = false;

        static readonly List<GTweener> _active = new List<GTweener>();

        internal static GTweener ToDouble(double start, double end, float duration)
        {
            GTweener t = new GTweener(start, end, duration);
            _active.Add(t);
            FrameDriver.Ensure();
            return t;
        }

        internal static GTweener GetTween(object target, TweenPropType propType)
        {
            foreach (GTweener t in _active)
                if (!t._killed && t._target == target && t._propType == propType)
                    return t;
            return null;
        }

        public static void Kill(object target, TweenPropType propType, bool complete)
        {
            foreach (GTweener t in _active.ToArray())
                if (!t._killed && t._target == target && t._propType == propType)
                    t.Kill(complete);
        }

        internal static void Update(float dt)
        {
            foreach (GTweener t in _active.ToArray())
                if (!t._killed)
                    t.Update(dt);
            _active.RemoveAll(t => t._killed);
        }
    }
}
