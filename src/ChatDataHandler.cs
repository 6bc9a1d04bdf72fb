/*
 * Keeps two in-memory chat histories, global and alliance, filled from raw JSON strings passed to
 * AddChatDatas. Each message is parsed and dropped unless its chatVer equals ChatVer. It is then
 * wrapped in a ChatData, appended to the list for its channel, trimmed to that channel's limit by
 * discarding the oldest entries, and announced through NotificationCenter. Outgoing text is handed
 * to GlobalController together with the channel string, and GetNormalData builds the sender
 * metadata for a message. OnInit must run before AddChatDatas or RemoveDatas, since it creates
 * both lists.
 */
using System.Collections.Generic;
using System.Text;
using GameLib.NotificationCenter;

/// <summary>
/// String names of the notifications posted after a chat list changes; listeners subscribe by these
/// values.
/// </summary>
public class ChatDataNotification
{
    public const string ReloadChat = "ReloadChat";
    public const string ReloadGlobalChat = "ReloadGlobalChat";
    public const string ReloadAllianceChat = "ReloadAllianceChat";
}

public class ChatDataHandler : ConfigHandler<ChatDataHandler> {
    /// <summary>
    /// Compared with ChatData.ChannelType to choose a list; a message with any other channel is
    /// stored in neither list but still triggers ReloadChat.
    /// </summary>
    public const string ChatTypeGlobal = "global";
    public const string ChatTypeAlliance = "alliance";

    public const string TypeSystem = "system";
    public const string TypeSystemForeman = "systemForeman";
    public const string TypeNormal = "normal";

    /// <summary>
    /// Incoming messages whose chatVer field differs from this string are ignored.
    /// </summary>
    public const string ChatVer = "1.0";

    /// <summary>
    /// A limit of zero or less turns truncation off for that channel, so the list grows without
    /// bound.
    /// </summary>
    public int GlobalMessageLimit = 100;
    public int AllianceMessageLimit = 100;

    public int HistoryLengthToFetchAlliance = 100;
    public int HistoryLengthToFetchGlobal = 10;

    public int MessageLengthLimit = 256;

    /// <summary>
    /// Reused across calls to GetNormalData; callers receive the result of
    /// DictionaryConvert.deepCopy rather than this dictionary itself.
    /// </summary>
    private Dictionary<string, object> _cacheUserData;

    public List<ChatData> GlobalChatDatas;

    public List<ChatData> AllianceChatDatas;

    protected override void OnInit()
    {
        GlobalChatDatas = new List<ChatData>();
        AllianceChatDatas = new List<ChatData>();
    }

    public void RemoveDatas()
    {
        GlobalChatDatas.Clear();
        AllianceChatDatas.Clear();
    }

    /// <summary>
    /// Every field is rewritten from the current GameUserData on each call, so the result reflects
    /// the user at call time, and customData gets a new empty dictionary each time.
    /// </summary>
    public Dictionary<string, object> GetNormalData(string type)
    {
        if (null == _cacheUserData)
        {
            _cacheUserData = new Dictionary<string, object>();
        }
        _cacheUserData["userId"] = DataHandler<UserDataHandler>.Instance.GameUserData.userId;
        _cacheUserData["userName"] = DataHandler<UserDataHandler>.Instance.GameUserData.userName;
        _cacheUserData["hashId"] = DataHandler<UserDataHandler>.Instance.GameUserData.hashId;
        _cacheUserData["vipLevel"] = DataHandler<UserDataHandler>.Instance.GameUserData.vipLevel;
        _cacheUserData["avatar"] = DataHandler<UserDataHandler>.Instance.GameUserData.avatar;
        _cacheUserData["type"] = type;
        _cacheUserData["chatVer"] = ChatVer;
        _cacheUserData["customData"] = new Dictionary<string, object>();
        return DictionaryConvert.deepCopy(_cacheUserData);
    }

    public void AddChatDatas(string message)
    {
        UnityEngine.Debug.Log("chat debug: AddChatDatas message " + message);
        // A null result is treated as "not JSON" and the message is discarded without any
        // notification.
        Dictionary<string, object> dataSource = JsonParse.DeserializeObject<Dictionary<string, object>>(message);
        if (null == dataSource)
        {
            UnityEngine.Debug.Log("chat debug: AddChatDatas message is not json ");
            return;
        }
        string chatVer = DictionaryConvert.stringValue(dataSource, "chatVer");
        if (chatVer != ChatVer)
        {
            UnityEngine.Debug.Log("chat debug: AddChatDatas message is not ver, now 1.0, data ver " + chatVer);
            return;
        }

        ChatData chatData = new ChatData();
        chatData.ReloadData(dataSource);
        // The channel-specific notification is posted only after truncation, so listeners see the
        // trimmed list; ReloadChat follows for every version-matched message, including ones with
        // an unknown channel.
        if(ChatTypeGlobal == chatData.ChannelType)
        {
            GlobalChatDatas.Add(chatData);
            TruncateGloadMessages();
            NotificationCenter.Default.Post(ChatDataNotification.ReloadGlobalChat);
        }
        else if (ChatTypeAlliance== chatData.ChannelType)
        {
            AllianceChatDatas.Add(chatData);
            TruncateAllianceMessages();
            NotificationCenter.Default.Post(ChatDataNotification.ReloadAllianceChat);
        }
        NotificationCenter.Default.Post(ChatDataNotification.ReloadChat);
    }
	
	/// <summary>
	/// These four senders only pick the channel string; the returned code comes straight from
	/// GlobalController.
	/// </summary>
	public ServerErrorCode SendSystemChatMessageForGlobalChat(string inputLine)
	{
		return GlobalController.Instance.SendSystemChatMessage(inputLine, ChatTypeGlobal);
	}
	
	public ServerErrorCode SendSystemChatMessageForAllianceChat(string inputLine)
	{
		return GlobalController.Instance.SendSystemChatMessage(inputLine, ChatTypeAlliance);
	}
	
	public ServerErrorCode SendNormalChatMessageForGlobalChat(string inputLine)
	{
		return GlobalController.Instance.SendNormalChatMessage(inputLine, ChatTypeGlobal);
	}
	
	public ServerErrorCode SendNormalChatMessageForAllianceChat(string inputLine)
	{
		  return GlobalController.Instance.SendNormalChatMessage(inputLine, ChatTypeAlliance);
	}

    /// <summary>
    /// Removes the oldest entries from the front. With a limit of 100 and 103 messages, remain is 3
    /// and RemoveRange(0, 3) leaves the newest 100.
    /// </summary>
    private void TruncateGloadMessages()
    {
        if(GlobalMessageLimit<=0 || GlobalChatDatas.Count <=GlobalMessageLimit)
        {
            return;
        }
        int remain = GlobalChatDatas.Count - GlobalMessageLimit;
        GlobalChatDatas.RemoveRange(0, remain);
    }

    private void TruncateAllianceMessages()
    {
        if(AllianceMessageLimit<=0 || AllianceChatDatas.Count <=AllianceMessageLimit)
        {
            return;
        }
        int remain = AllianceChatDatas.Count - AllianceMessageLimit;
        AllianceChatDatas.RemoveRange(0, remain);
    }

    /// <summary>
    /// Debug dump, one line per message with a 1-based position, the HashId and the serialized
    /// Data; the alliance version uses the same format.
    /// </summary>
    public string ToStringGlobalChatMessages()
    {
        StringBuilder builder = new StringBuilder();
        for(int i = 0; i < GlobalChatDatas.Count; i++)
        {
            ChatData data = GlobalChatDatas[i];
            builder.AppendLine(string.Format("id:{0}, {1}: {2}", i + 1, data.HashId, JsonParse.SerializeObject(data.Data)));
        }
        return builder.ToString();
    }

    public string ToStringAllianceChatMessages()
    {
        StringBuilder builder = new StringBuilder();
        for(int i = 0; i < AllianceChatDatas.Count; i++)
        {
            ChatData data = AllianceChatDatas[i];
            builder.AppendLine(string.Format("id:{0}, {1}: {2}", i + 1, data.HashId, JsonParse.SerializeObject(data.Data)));
        }
        return builder.ToString();
    }
}
