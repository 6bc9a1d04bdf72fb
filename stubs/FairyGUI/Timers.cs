// Stands in for FairyGUI's runtime: Timers, the callbacks that run every interval seconds on the
// engine's frame loop (EngineHost.onFrame).
using System.Collections.Generic;

namespace FairyGUI
{
    /// <summary>
    /// Calls callbacks by interval from a dictionary keyed by the callback, stepped with the engine
    /// host's frame time through FrameDriver, which in the same tick also steps tweens, running
    /// transitions and component updates, in that order; FairyGUI drives its timers from an engine
    /// update object of its own.
    /// </summary>
    public delegate void TimerCallback(object param);

    public class Timers
    {
        class Anymous_T
        {
            public float interval;
            public int repeat;
            public TimerCallback callback;
            public object param;
            public float elapsed;
            public bool deleted;
        }

        static Timers _inst;

        public static Timers inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new Timers();
                    FrameDriver.Ensure();
                }
                return _inst;
            }
        }

        readonly Dictionary<TimerCallback, Anymous_T> _items = new Dictionary<TimerCallback, Anymous_T>();

        public void Add(float interval, int repeat, TimerCallback callback)
        {
            Add(interval, repeat, callback, null);
        }

        /// <summary>Calls callback every interval seconds, repeat times (0: until removed). Adding a callback again replaces its timer.</summary>
        public void Add(float interval, int repeat, TimerCallback callback, object callbackParam)
        {
            if (callback == null)
                return;
            Anymous_T t;
            if (_items.TryGetValue(callback, out t) && !t.deleted)
            {
                t.interval = interval;
                t.repeat = repeat;
                t.param = callbackParam;
                t.elapsed = 0;
                return;
            }
            t = new Anymous_T();
            t.interval = interval;
            t.repeat = repeat;
            t.callback = callback;
            t.param = callbackParam;
            _items[callback] = t;
        }

        public void AddUpdate(TimerCallback callback)
        {
            Add(0, 0, callback, null);
        }

        public void Remove(TimerCallback callback)
        {
            Anymous_T t;
            if (callback != null && _items.TryGetValue(callback, out t))
            {
                t.deleted = true;
                _items.Remove(callback);
            }
        }

        internal void Update(float dt)
        {
            List<Anymous_T> list = new List<Anymous_T>(_items.Values);
            foreach (Anymous_T t in list)
            {
                if (t.deleted)
                    continue;
                t.elapsed += dt;
                if (t.elapsed < t.interval)
                    continue;
                t.elapsed -= t.interval;
                if (t.elapsed < 0 || t.elapsed > 0.03f)
                    t.elapsed = 0;
                if (t.repeat > 0)
                {
                    t.repeat--;
                    if (t.repeat == 0)
                    {
                        t.deleted = true;
                        Anymous_T cur;
                        if (_items.TryGetValue(t.callback, out cur) && cur == t)
                            _items.Remove(t.callback);
                    }
                }
                t.callback(t.param);
            }
        }
    }

    /// <summary>Hooks the stand-in's timers, tweens, transitions and component updates to the engine's frame loop.</summary>
    internal static class FrameDriver
    {
        static bool _hooked;
        static readonly List<Transition> _transitions = new List<Transition>();
        static readonly List<GComponent> _updates = new List<GComponent>();

        internal static void Ensure()
        {
            if (_hooked)
                return;
            _hooked = true;
            UnityEngine.EngineHost.onFrame += Tick;
        }

        internal static void AddTransition(Transition t)
        {
            Ensure();
            if (!_transitions.Contains(t))
                _transitions.Add(t);
        }

        internal static void RemoveTransition(Transition t)
        {
            _transitions.Remove(t);
        }

        internal static void AddUpdate(GComponent c)
        {
            Ensure();
            if (!_updates.Contains(c))
                _updates.Add(c);
        }

        internal static void RemoveUpdate(GComponent c)
        {
            _updates.Remove(c);
        }

        static void Tick()
        {
            float dt = UnityEngine.EngineHost.frameTime;
            Timers.inst.Update(dt);
            GTween.Update(dt);
            foreach (Transition t in _transitions.ToArray())
                t.Advance(dt);
            foreach (GComponent c in _updates.ToArray())
                if (c.onStage && !c.isDisposed)
                    c.CallUpdate();
        }
    }
}
