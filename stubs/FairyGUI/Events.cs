// Stands in for FairyGUI's runtime: event callbacks, the context handed to them and the listener
// that adds, removes and calls them.
using System;
using System.Collections.Generic;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);

    public class EventContext
    {
        internal bool _stopsPropagation;

        /// <summary>The object whose listener is being called.</summary>
        public object sender { get; internal set; }

        internal string type;

        public object data { get; set; }

        public void StopPropagation()
        {
            _stopsPropagation = true;
        }
    }

    public class EventListener
    {
        readonly object _owner;
        readonly string _type;
        readonly List<EventCallback1> _callback1 = new List<EventCallback1>();
        readonly List<EventCallback0> _callback0 = new List<EventCallback0>();
        readonly List<EventCallback1> _captureCallback = new List<EventCallback1>();

        public EventListener(object owner, string type)
        {
            _owner = owner;
            _type = type;
        }

        internal bool isEmpty
        {
            get { return _callback1.Count == 0 && _callback0.Count == 0 && _captureCallback.Count == 0; }
        }

        /// <summary>Adding a callback that is already there moves it to the end (it is called once).</summary>
        public void Add(EventCallback0 callback) { if (callback != null) { _callback0.Remove(callback); _callback0.Add(callback); } }
        public void Add(EventCallback1 callback) { if (callback != null) { _callback1.Remove(callback); _callback1.Add(callback); } }
        public void Remove(EventCallback0 callback) { _callback0.Remove(callback); }
        public void Remove(EventCallback1 callback) { _callback1.Remove(callback); }
        public void AddCapture(EventCallback1 callback) { if (callback != null) { _captureCallback.Remove(callback); _captureCallback.Add(callback); } }
        public void RemoveCapture(EventCallback1 callback) { _captureCallback.Remove(callback); }

        public void Clear()
        {
            _callback1.Clear();
            _callback0.Clear();
            _captureCallback.Clear();
        }

        public bool Call()
        {
            return Call(null);
        }

        /// <summary>Calls every callback with data in the context; true when one stopped propagation.</summary>
        public bool Call(object data)
        {
            EventContext context = new EventContext();
            context.data = data;
            Invoke(context);
            return context._stopsPropagation;
        }

        /// <summary>Capture callbacks, then those taking a context, then those taking none; the owner is the sender.</summary>
        internal void Invoke(EventContext context)
        {
            if (isEmpty)
                return;
            context.sender = _owner;
            context.type = _type;
            foreach (EventCallback1 c in _captureCallback.ToArray())
                c(context);
            foreach (EventCallback1 c in _callback1.ToArray())
                c(context);
            foreach (EventCallback0 c in _callback0.ToArray())
                c();
        }
    }
}
