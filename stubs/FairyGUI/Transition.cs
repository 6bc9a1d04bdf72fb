// Stands in for FairyGUI's runtime: Transition, a component's timeline. Nothing is animated; the
// timeline runs on the engine's frame loop, applies its Visible keys, calls its hooks at their
// labels and its completion callback at the end.
using System;
using System.Collections.Generic;
using FairyGUI.Utils;

namespace FairyGUI
{
    /// <summary>
    /// Keeps a timeline read from the editor's XML, with item times in frames turned into seconds,
    /// and steps it on the engine host's frames; of all item types only Visible is applied, setting
    /// visible on the owner or on the child with the target id, while FairyGUI also tweens
    /// positions, sizes, colors and the other properties.
    /// </summary>
    public delegate void PlayCompleteCallback();
    public delegate void TransitionHook();

    public class Transition
    {
        class Item
        {
            public float time;
            public float duration;
            public string type;
            public string targetId;
            public string value;
            public string label;
            public string label2;
        }

        public string name = string.Empty;
        /// <summary>
        /// Never read here; FairyGUI uses it to redo the owner's batching on every frame while the
        /// transition plays.
        /// </summary>
        public bool invalidateBatchingEveryFrame;

        readonly GComponent _owner;
        readonly List<Item> _items = new List<Item>();
        readonly Dictionary<string, TransitionHook> _hooks = new Dictionary<string, TransitionHook>();
        float _totalDuration;
        bool _autoPlay;
        int _autoPlayTimes = 1;
        float _autoPlayDelay;

        bool _playing;
        int _totalTimes;
        float _delay;
        float _elapsed;
        readonly List<bool> _fired = new List<bool>();
        readonly List<bool> _firedEnd = new List<bool>();
        PlayCompleteCallback _onComplete;

        internal Transition(GComponent owner)
        {
            _owner = owner;
        }

        public bool playing { get { return _playing; } }

        public void Play()
        {
            Play(1, 0, null);
        }

        public void Play(PlayCompleteCallback onComplete)
        {
            Play(1, 0, onComplete);
        }

        public void Play(int times, float delay)
        {
            Play(times, delay, null);
        }

        /// <summary>Plays times loops (negative: forever) after delay seconds, then calls onComplete.</summary>
        public void Play(int times, float delay, PlayCompleteCallback onComplete)
        {
            Stop(true, true);
            _totalTimes = times == 0 ? 1 : times;
            _delay = delay;
            _onComplete = onComplete;
            _playing = true;
            StartLoop();
            FrameDriver.AddTransition(this);
            if (_delay <= 0)
                Advance(0);
        }

        public void Stop()
        {
            Stop(true, false);
        }

        /// <summary>Stops; with setToComplete the remaining keys are applied, with processCallback the completion callback runs.</summary>
        public void Stop(bool setToComplete, bool processCallback)
        {
            if (!_playing)
                return;
            _playing = false;
            FrameDriver.RemoveTransition(this);
            if (setToComplete)
                ApplyRemaining();
            PlayCompleteCallback func = _onComplete;
            _onComplete = null;
            if (processCallback && func != null)
                func();
        }

        public void SetAutoPlay(bool value, int times, float delay)
        {
            if (_autoPlay == value)
                return;
            _autoPlay = value;
            _autoPlayTimes = times;
            _autoPlayDelay = delay;
            if (value)
            {
                if (_owner.onStage)
                    Play(times, delay, null);
            }
            else if (!_owner.onStage)
                Stop(false, true);
        }

        public void SetHook(string label, TransitionHook callback)
        {
            _hooks[label] = callback;
        }

        internal void OnOwnerAddedToStage()
        {
            if (_autoPlay && !_playing)
                Play(_autoPlayTimes, _autoPlayDelay, null);
        }

        internal void OnOwnerRemovedFromStage()
        {
            if (_autoPlay)
                Stop(false, true);
        }

        void StartLoop()
        {
            _elapsed = 0;
            _fired.Clear();
            _firedEnd.Clear();
            foreach (Item it in _items)
            {
                _fired.Add(false);
                _firedEnd.Add(false);
            }
        }

        /// <summary>One frame of dt seconds.</summary>
        internal void Advance(float dt)
        {
            if (!_playing)
                return;
            if (_delay > 0)
            {
                _delay -= dt;
                if (_delay > 0)
                    return;
                dt = -_delay;
                _delay = 0;
            }
            _elapsed += dt;
            for (int i = 0; i < _items.Count && _playing; i++)
            {
                Item it = _items[i];
                if (!_fired[i] && it.time <= _elapsed)
                {
                    _fired[i] = true;
                    ApplyItem(it);
                    CallHook(it.label);
                }
                if (!_firedEnd[i] && it.time + it.duration <= _elapsed && _fired[i])
                {
                    _firedEnd[i] = true;
                    CallHook(it.label2);
                }
            }
            if (!_playing || _elapsed < _totalDuration)
                return;
            if (_totalTimes > 0)
                _totalTimes = _totalDuration > 0 ? _totalTimes - 1 : 0;
            if (_totalTimes == 0)
            {
                _playing = false;
                FrameDriver.RemoveTransition(this);
                PlayCompleteCallback func = _onComplete;
                _onComplete = null;
                if (func != null)
                    func();
            }
            else if (_totalDuration > 0)
                StartLoop();
        }

        void ApplyRemaining()
        {
            for (int i = 0; i < _items.Count && i < _fired.Count; i++)
                if (!_fired[i])
                {
                    _fired[i] = true;
                    ApplyItem(_items[i]);
                }
        }

        void CallHook(string label)
        {
            TransitionHook hook;
            if (label != null && _hooks.TryGetValue(label, out hook) && hook != null)
                hook();
        }

        void ApplyItem(Item it)
        {
            // Any type but Visible is ignored here, so Stop with setToComplete leaves such targets
            // as they are, unlike FairyGUI, which sets them to their end values.
            if (it.type != "Visible")
                return;
            GObject target = string.IsNullOrEmpty(it.targetId) ? _owner : _owner.GetChildById(it.targetId);
            if (target != null)
                target.visible = it.value == "true";
        }

        /// <summary>&lt;transition name="t0" autoPlay="true" autoPlayRepeat="1" frameRate="24"&gt;&lt;item time="0" type="Visible" target="n1" value="true" label="hook"/&gt;…: times in frames.</summary>
        internal void Setup(XML xml)
        {
            name = xml.GetAttribute("name", string.Empty);
            float frameRate = xml.GetAttributeInt("frameRate", 24);
            _autoPlay = xml.GetAttributeBool("autoPlay", false);
            _autoPlayTimes = xml.GetAttributeInt("autoPlayRepeat", 1);
            _autoPlayDelay = xml.GetAttributeFloat("autoPlayDelay", 0);
            foreach (XML ix in xml.Elements("item"))
            {
                Item it = new Item();
                it.time = ix.GetAttributeInt("time", 0) / frameRate;
                it.duration = ix.GetAttributeBool("tween", false) ? ix.GetAttributeInt("duration", 0) / frameRate : 0;
                it.type = ix.GetAttribute("type");
                it.targetId = ix.GetAttribute("target");
                it.value = ix.GetAttribute("value") ?? ix.GetAttribute("endValue");
                it.label = ix.GetAttribute("label");
                it.label2 = ix.GetAttribute("label2");
                _items.Add(it);
                _totalDuration = Math.Max(_totalDuration, it.time + it.duration);
            }
        }
    }
}
