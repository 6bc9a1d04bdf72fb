// Stand-in for Photon Chat (Exit Games; namespaces ExitGames.Client.Photon and
// ExitGames.Client.Photon.Chat). No chat server is reached: Connect walks through the connection
// states and reports connected, and a message published to a channel reaches every ChatClient of this
// process that subscribed to it. As with Photon, the listener's callbacks run inside Service().
using System;
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public enum DebugLevel : byte { ERROR = 1, WARNING = 2 }
}

namespace ExitGames.Client.Photon.Chat
{
    using ExitGames.Client.Photon;

    public enum ChatState
    {
        Uninitialized, ConnectingToNameServer, ConnectedToNameServer, Authenticating, Authenticated,
        DisconnectingFromNameServer, ConnectingToFrontEnd, ConnectedToFrontEnd, DisconnectingFromFrontEnd,
        QueuedComingFromFrontEnd, Disconnecting, Disconnected
    }

    public static class ChatUserStatus
    {
        public const int Online = 2;
    }

    public interface IChatClientListener
    {
        void DebugReturn(DebugLevel level, string message);
        void OnDisconnected();
        void OnConnected();
        void OnChatStateChange(ChatState state);
        void OnGetMessages(string channelName, string[] senders, object[] messages);
        void OnPrivateMessage(string sender, object message, string channelName);
        void OnSubscribed(string[] channels, bool[] results);
        void OnUnsubscribed(string[] channels);
        void OnStatusUpdate(string user, int status, bool gotMessage, object message);
    }

    public class AuthenticationValues
    {
        public string UserId { get; set; }

        public AuthenticationValues(string userId)
        {
            UserId = userId;
        }
    }

    public class ChatSettings
    {
        static ChatSettings instance;

        public string AppId;

        public static ChatSettings Instance
        {
            get
            {
                if (instance == null) instance = new ChatSettings();
                return instance;
            }
        }
    }

    public class ChatChannel
    {
        public readonly List<string> Senders = new List<string>();
        public readonly List<object> Messages = new List<object>();

        internal void Add(string sender, object message)
        {
            Senders.Add(sender);
            Messages.Add(message);
        }
    }

    public class ChatClient
    {
        /// <summary>The channels of this process: their history and who subscribed.</summary>
        class SharedChannel
        {
            public readonly ChatChannel history = new ChatChannel();
            public readonly List<ChatClient> subscribers = new List<ChatClient>();
        }

        static readonly Dictionary<string, SharedChannel> shared = new Dictionary<string, SharedChannel>();

        readonly IChatClientListener listener;
        readonly Queue<Action> callbacks = new Queue<Action>();
        readonly Dictionary<string, ChatChannel> publicChannels = new Dictionary<string, ChatChannel>();
        AuthenticationValues authValues;

        /// <summary>
        /// ChatRegion is never read here, while Photon Chat uses it to choose the region of the
        /// chat server. UseBackgroundWorkerForSending below is likewise ignored, where Photon sends
        /// from a background thread when it is set.
        /// </summary>
        public string ChatRegion = "EU";
        public bool UseBackgroundWorkerForSending;
        public ChatState State { get; private set; }
        public string UserId { get { return authValues != null ? authValues.UserId : null; } }

        public bool CanChat { get { return State == ChatState.ConnectedToFrontEnd; } }

        public ChatClient(IChatClientListener listener)
        {
            this.listener = listener;
            State = ChatState.Uninitialized;
        }

        void ChangeState(ChatState state)
        {
            callbacks.Enqueue(() =>
            {
                State = state;
                listener.OnChatStateChange(state);
            });
        }

        /// <summary>
        /// appId and appVersion are ignored and nothing can fail, so this always returns true and
        /// the next Service() always reaches ConnectedToFrontEnd. Photon Chat instead reports a
        /// failed connection, such as one with an unknown app id, through OnDisconnected.
        /// </summary>
        public bool Connect(string appId, string appVersion, AuthenticationValues authValues)
        {
            this.authValues = authValues;
            ChangeState(ChatState.ConnectingToNameServer);
            ChangeState(ChatState.ConnectedToNameServer);
            ChangeState(ChatState.Authenticating);
            ChangeState(ChatState.Authenticated);
            ChangeState(ChatState.DisconnectingFromNameServer);
            ChangeState(ChatState.ConnectingToFrontEnd);
            ChangeState(ChatState.ConnectedToFrontEnd);
            callbacks.Enqueue(() => listener.OnConnected());
            return true;
        }

        public void Disconnect()
        {
            foreach (string name in new List<string>(publicChannels.Keys)) Leave(name);
            ChangeState(ChatState.Disconnecting);
            ChangeState(ChatState.Disconnected);
            callbacks.Enqueue(() => listener.OnDisconnected());
        }

        /// <summary>Runs the callbacks that came in since the last call.</summary>
        public void Service()
        {
            while (callbacks.Count > 0)
            {
                callbacks.Dequeue()();
            }
        }

        /// <summary>
        /// The status argument is ignored and nothing is sent, so no listener ever gets
        /// OnStatusUpdate. Photon Chat sends the status to the server, which passes it on to users
        /// who added this one as a friend.
        /// </summary>
        public bool SetOnlineStatus(int status)
        {
            return CanChat;
        }

        /// <summary>Joins the channels; each one starts with up to messagesFromHistory of its last messages.</summary>
        public bool Subscribe(string[] channels, int messagesFromHistory)
        {
            if (!CanChat) return false;
            bool[] results = new bool[channels.Length];
            for (int i = 0; i < channels.Length; i++)
            {
                string name = channels[i];
                SharedChannel sc;
                if (!shared.TryGetValue(name, out sc))
                {
                    sc = new SharedChannel();
                    shared[name] = sc;
                }
                if (!sc.subscribers.Contains(this)) sc.subscribers.Add(this);
                ChatChannel channel = new ChatChannel();
                int count = sc.history.Messages.Count;
                int from = messagesFromHistory < 0 ? 0 : Math.Max(0, count - messagesFromHistory);
                for (int m = from; m < count; m++) channel.Add(sc.history.Senders[m], sc.history.Messages[m]);
                publicChannels[name] = channel;
                results[i] = true;
            }
            callbacks.Enqueue(() => listener.OnSubscribed(channels, results));
            return true;
        }

        public bool Unsubscribe(string[] channels)
        {
            if (!CanChat) return false;
            foreach (string name in channels) Leave(name);
            callbacks.Enqueue(() => listener.OnUnsubscribed(channels));
            return true;
        }

        void Leave(string name)
        {
            publicChannels.Remove(name);
            SharedChannel sc;
            if (shared.TryGetValue(name, out sc)) sc.subscribers.Remove(this);
        }

        public bool TryGetChannel(string channelName, out ChatChannel channel)
        {
            return publicChannels.TryGetValue(channelName, out channel);
        }

        /// <summary>Sends the message to every subscriber of the channel in this process, the sender too.</summary>
        public bool PublishMessage(string channelName, object message, bool forwardAsWebhook = false)
        {
            SharedChannel sc;
            if (!CanChat || !shared.TryGetValue(channelName, out sc) || !sc.subscribers.Contains(this)) return false;
            string sender = UserId;
            sc.history.Add(sender, message);
            foreach (ChatClient client in sc.subscribers)
            {
                ChatClient receiver = client;
                receiver.callbacks.Enqueue(() =>
                {
                    ChatChannel channel;
                    if (!receiver.publicChannels.TryGetValue(channelName, out channel)) return;
                    channel.Add(sender, message);
                    receiver.listener.OnGetMessages(channelName, new[] { sender }, new[] { message });
                });
            }
            return true;
        }
    }
}
