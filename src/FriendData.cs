/*
 * One friend entry merged from partial server updates: user id, time and whether the friend comes
 * from Facebook.
 */
using System.Collections.Generic;

public class FriendData : IReloadData
{
	public Dictionary<string, object> Data { get
		{
			return this._data;
		} }
	
	public int userId { get; private set; }

	public int time { get; private set; }

	public bool isFbFriend { get; private set; }

	/// <summary>
	/// Fetched from the user handler on first use and then cached. ReloadData never clears the
	/// cache, so a changed userId keeps returning the earlier player. A null result is fetched
	/// again on the next access.
	/// </summary>
	public PlayerData PlayerData
	{
		get
		{
			if (this._playerData == null)
			{
				this._playerData = DataHandler<UserDataHandler>.Instance.GetPlayerData(this.userId);
			}
			return this._playerData;
		}
	}

	public bool canDonate { get
		{
			return false;
		} }

	public bool canReceive { get
		{
			return false;
		} }

	private PlayerData _playerData;
	private Dictionary<string, object> _data = new Dictionary<string, object>();

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		DictionaryConvert.addEntriesFromDictionary(this._data, data);
		this.userId = DictionaryConvert.intValue(this._data, "id", 0);
		this.time = DictionaryConvert.intValue(this._data, "time", 0);
		this.isFbFriend = DictionaryConvert.boolValue(this._data, "isFbFriend", false);
	}
}
