using System.Collections.Generic;

namespace GameHTTP
{
    /// <summary>
    /// A message that came over the web socket: a reply to a request, or a message the server
    /// pushed, which carries its own Answer id. The same push may come again (the server sends
    /// what was not acknowledged when the connection is made again); the ids already handed on
    /// are kept here until Clear, so each push is handed on once.
    /// </summary>
    public class WebSocketMessage : HTTPMessage
    {
        private static HashSet<string> _handedOnAnswers = new HashSet<string>();

        protected string _answer;

        public WebSocketMessage(Dictionary<string, object> message)
            : base(message)
        {
        }

        public string Answer
        {
            get { return _answer; }
        }

        protected override void Init(Dictionary<string, object> message)
        {
            base.Init(message);
            _answer = message.stringValue("answer");
        }

        /// <summary>
        /// True the first time a pushed message's Answer id is seen since the last Clear.
        /// </summary>
        internal bool FirstHandOn()
        {
            return _handedOnAnswers.Add(_answer);
        }

        /// <summary>
        /// Forgets the Answer ids of the pushes already handed on.
        /// </summary>
        public static void Clear()
        {
            _handedOnAnswers.Clear();
        }
    }
}
