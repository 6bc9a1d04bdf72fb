/*
 * Holds one chat message parsed from a server dictionary. ReloadData overwrites each property from
 * the given map and keeps that map as Data. It reuses a single ChatCustomData instance, refreshed
 * from the nested customData map. Until the first reload, every property stays at its default.
 */
using Message.Common.Protocol;
using System.Collections.Generic;

public class ChatData : IChatReloadData
{
	public ChatData() {
	}

	public string Title {
		get;
		private set;
	}

	public string Msg {
		get;
		private set;
	}

	public int UserId {
		get;
		private set;
	}

	public string Avatar {
		get;
		private set;
	}

	public int HashId {
		get;
		private set;
	}

	public string UserName {
		get;
		private set;
	}

	public int VipLevel {
		get;
		private set;
	}

	public int SendTime {
		get;
		private set;
	}

	public string Type {
		get;
		private set;
	}

	public string ChannelType {
		get;
		private set;
	}

	public string ChatVer {
		get;
		private set;
	}

	public ChatCustomData CustomData {
		get;
		private set;
	}

	public Dictionary<string, object> Data {
		get;
		private set;
	}

	/// <summary>
	/// Unlike the merging ReloadData methods elsewhere, this assigns Data to the given map itself
	/// and re-reads each scalar property from it, so no scalar value from an earlier payload is
	/// kept.
	/// </summary>
	public void ReloadData(Dictionary<string, object> data) {
		Data = data;
		Title = DictionaryConvert.stringValue(data, "title");
		Msg = DictionaryConvert.stringValue(data, "msg");
		HashId = DictionaryConvert.intValue(data, "hashId");
		UserId = DictionaryConvert.intValue(data, "userId");
		VipLevel = DictionaryConvert.intValue(data, "vipLevel");
		UserName = DictionaryConvert.stringValue(data, "userName");
		SendTime = DictionaryConvert.intValue(data, "sendTime");
		Type = DictionaryConvert.stringValue(data, "type");
		Avatar = DictionaryConvert.stringValue(data, "avatar");
		ChannelType = DictionaryConvert.stringValue(data, "channelType");
		ChatVer = DictionaryConvert.stringValue(data, "chatVer");
		Dictionary<string, object> customData = DictionaryConvert.dictionaryValue(data, "customData");
		// CustomData is created only once, so references to it held elsewhere stay the same object
		// across reloads.
		if (CustomData == null) {
			CustomData = new ChatCustomData();
		}
		CustomData.ReloadData(customData);
	}
}
