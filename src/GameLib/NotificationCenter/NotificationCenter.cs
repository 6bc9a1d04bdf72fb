using System.Collections.Generic;

namespace GameLib.NotificationCenter
{
    /// <summary>
    /// Named notifications with owners: Register adds a listener (owner, delegate) under a name,
    /// Post calls the name's listeners in the order they registered, RemoveRegister takes them
    /// off by owner. Default serves the whole game; Battle is the battle's own centre, cleared
    /// by each battle.
    /// </summary>
    public sealed class NotificationCenter
    {
        private sealed class Listener
        {
            public object Owner;
            public NotificationDelegate Callback;
        }

        public static readonly NotificationCenter Default = new NotificationCenter();

        public static readonly NotificationCenter Battle = new NotificationCenter();

        private readonly Dictionary<string, List<Listener>> _listeners = new Dictionary<string, List<Listener>>();

        /// <summary>
        /// The same owner may register several delegates under one name, and each is called.
        /// A null name or delegate is ignored.
        /// </summary>
        public void Register(string name, object owner, NotificationDelegate callback)
        {
            if (name == null || callback == null)
            {
                return;
            }
            List<Listener> list;
            if (!_listeners.TryGetValue(name, out list))
            {
                list = new List<Listener>();
                _listeners.Add(name, list);
            }
            list.Add(new Listener { Owner = owner, Callback = callback });
        }

        /// <summary>
        /// Calls every listener of the name with one message holding source and userInfo. A
        /// listener added or removed while the post runs takes effect from the next post. With
        /// recycle false the message is not returned to the pool, for listeners that keep it.
        /// </summary>
        public void Post(string name, object source = null, object userInfo = null, bool recycle = true)
        {
            List<Listener> list;
            if (name == null || !_listeners.TryGetValue(name, out list) || list.Count == 0)
            {
                return;
            }
            Listener[] snapshot = list.ToArray();
            NotificationMessage msg = NotificationMessage.Get(source, userInfo);
            try
            {
                foreach (Listener listener in snapshot)
                {
                    // A listener removed by an earlier one in this post is skipped.
                    if (list.Contains(listener))
                    {
                        listener.Callback(msg);
                    }
                }
            }
            finally
            {
                if (recycle)
                {
                    NotificationMessage.Release(msg);
                }
            }
        }

        /// <summary>
        /// Removes every listener of the owner under every name.
        /// </summary>
        public void RemoveRegister(object owner)
        {
            foreach (var list in _listeners.Values)
            {
                list.RemoveAll(l => Equals(l.Owner, owner));
            }
        }

        /// <summary>
        /// Removes the owner's listeners under the name.
        /// </summary>
        public void RemoveRegister(string name, object owner)
        {
            List<Listener> list;
            if (name != null && _listeners.TryGetValue(name, out list))
            {
                list.RemoveAll(l => Equals(l.Owner, owner));
            }
        }

        /// <summary>
        /// Removes the owner's listeners under the name whose delegate equals callback (the same
        /// method on the same target); a null callback, as the callers pass, removes them all.
        /// </summary>
        public void RemoveRegister(string name, object owner, NotificationDelegate callback)
        {
            List<Listener> list;
            if (name != null && _listeners.TryGetValue(name, out list))
            {
                list.RemoveAll(l => Equals(l.Owner, owner) && (callback == null || Equals(l.Callback, callback)));
            }
        }

        /// <summary>
        /// Removes every listener.
        /// </summary>
        public void Clear()
        {
            foreach (var list in _listeners.Values)
            {
                list.Clear();
            }
            _listeners.Clear();
        }
    }
}
