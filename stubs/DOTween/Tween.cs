// Stand-in for DOTween (Demigiant): Tween, Tweener, Sequence and DG.Tweening.Core.TweenerCore. A tween plays from the
// frame after it is made, moves its value through the setter on every frame of the
// engine stand-in's loop, calls OnUpdate each frame and OnComplete when all its loops are done.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal object id;
        internal TweenCallback onComplete;
        internal TweenCallback onUpdate;
        internal int loops = 1;
        internal Ease easeType = Ease.OutQuad;
        internal Func<float, float> customEase;
        internal bool isIndependentUpdate;
        internal bool active = true;
        internal bool playing = true;
        internal bool sequenced;
        internal bool completed;
        internal float position;
        internal int completedLoops;

        protected Tween()
        {
            TweenManager.Add(this);
        }

        /// <summary>Length of one loop in seconds.</summary>
        internal abstract float LoopDuration();

        /// <summary>Puts the tween in the state it has at this time of the current loop.</summary>
        internal abstract void Render(float loopPosition);

        /// <summary>Goes back to the start of a loop.</summary>
        internal abstract void Rewind();

        internal float FullDuration()
        {
            if (loops < 0) return float.PositiveInfinity;
            return LoopDuration() * loops;
        }

        /// <summary>Moves to a time counted from the start of the first loop; true when the last loop has ended.</summary>
        internal bool Goto(float newPosition)
        {
            float loopDuration = LoopDuration();
            if (loopDuration <= 0f)
            {
                Render(0f);
                position = 0f;
                completed = true;
                return true;
            }
            float full = FullDuration();
            if (newPosition > full) newPosition = full;
            int loopIndex = (int)(newPosition / loopDuration);
            float loopPosition = newPosition - loopIndex * loopDuration;
            if (loops > 0 && loopIndex >= loops)
            {
                loopIndex = loops - 1;
                loopPosition = loopDuration;
            }
            while (completedLoops < loopIndex)
            {
                Render(loopDuration);
                completedLoops++;
                Rewind();
            }
            Render(loopPosition);
            position = newPosition;
            completed = loops > 0 && newPosition >= full;
            return completed;
        }

        /// <summary>One frame of a tween that is not inside a sequence.</summary>
        internal void Update(float deltaTime)
        {
            if (!active || !playing || sequenced) return;
            bool done = Goto(position + deltaTime);
            if (onUpdate != null) onUpdate();
            if (done)
            {
                active = false;
                TweenManager.Remove(this);
                if (onComplete != null) onComplete();
            }
        }

        internal void DoKill(bool complete)
        {
            if (!active || sequenced) return;
            active = false;
            TweenManager.Remove(this);
            if (complete && loops > 0)
            {
                Goto(FullDuration());
                if (onComplete != null) onComplete();
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.OutCubic: { float u = t - 1f; return u * u * u + 1f; }
                case Ease.OutQuart: { float u = t - 1f; return 1f - u * u * u * u; }
                case Ease.InExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1f));
                default: return -t * (t - 2f);
            }
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public sealed class Sequence : Tween
    {
        class Item
        {
            public float time;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        readonly List<Item> items = new List<Item>();
        float duration;
        float lastInsertTime;

        internal Sequence() { }

        internal override float LoopDuration() { return duration; }

        internal void Insert(float atPosition, Tween t)
        {
            TweenManager.Remove(t);
            t.sequenced = true;
            if (t.loops < 0) t.loops = 1;
            items.Add(new Item { time = atPosition, tween = t });
            lastInsertTime = atPosition;
            duration = Math.Max(duration, atPosition + t.FullDuration());
        }

        internal void Append(Tween t) { Insert(duration, t); }

        internal void Join(Tween t) { Insert(lastInsertTime, t); }

        internal void AppendInterval(float interval) { duration += interval; }

        internal void InsertCallback(float atPosition, TweenCallback callback)
        {
            items.Add(new Item { time = atPosition, callback = callback });
            duration = Math.Max(duration, atPosition);
        }

        /// <summary>
        /// The sequence's own ease and custom ease are never read here, so SetEase on a Sequence
        /// changes nothing, whereas DOTween eases the whole sequence timeline with it; each nested
        /// tween still uses its own ease.
        /// </summary>
        internal override void Render(float loopPosition)
        {
            for (int i = 0; i < items.Count; i++)
            {
                Item item = items[i];
                if (loopPosition < item.time) continue;
                if (item.callback != null)
                {
                    if (!item.fired)
                    {
                        item.fired = true;
                        item.callback();
                    }
                    continue;
                }
                if (item.fired) continue;
                Tween t = item.tween;
                bool done = t.Goto(Math.Min(loopPosition - item.time, t.FullDuration()));
                if (t.onUpdate != null) t.onUpdate();
                if (done)
                {
                    item.fired = true;
                    if (t.onComplete != null) t.onComplete();
                }
            }
        }

        internal override void Rewind()
        {
            for (int i = 0; i < items.Count; i++)
            {
                Item item = items[i];
                item.fired = false;
                if (item.tween != null)
                {
                    item.tween.completedLoops = 0;
                    item.tween.completed = false;
                    item.tween.position = 0f;
                    item.tween.Rewind();
                }
            }
        }
    }

    /// <summary>Runs every playing tween once a frame on EngineHost.onFrame.</summary>
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        internal static void Hook()
        {
            if (hooked) return;
            hooked = true;
            UnityEngine.EngineHost.onFrame += Step;
        }

        internal static void Add(Tween t)
        {
            Hook();
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        static void Step()
        {
            float frame = UnityEngine.EngineHost.frameTime;
            float scaled = frame * UnityEngine.Time.timeScale;
            foreach (Tween t in tweens.ToArray())
            {
                t.Update(t.isIndependentUpdate ? frame : scaled);
            }
        }

        internal static int KillAll(object targetOrId, bool complete)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.active && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId)))
                {
                    t.DoKill(complete);
                    count++;
                }
            }
            return count;
        }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        readonly DOGetter<T1> getter;
        readonly DOSetter<T1> setter;
        readonly T2 endValue;
        readonly float duration;
        readonly Func<T1, T2, float, T1> lerp;
        T1 startValue;
        bool started;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T2, float, T1> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override float LoopDuration() { return duration; }

        internal override void Render(float loopPosition)
        {
            if (!started)
            {
                // The start value is read when the tween starts, as DOTween does.
                startValue = getter();
                started = true;
            }
            float t = duration > 0f ? Math.Min(1f, loopPosition / duration) : 1f;
            setter(lerp(startValue, endValue, customEase != null ? customEase(t) : Evaluate(easeType, t)));
        }

        internal override void Rewind() { }
    }
}
