using System.Collections.Generic;

/// <summary>
/// One entry of the cup rank board; the player fields are read from the whole merged record.
/// </summary>
public class CupRankUserData
{
	public Dictionary<string, object> Data;

	public PlayerData PlayerData = new PlayerData();

	public int Rank;

	public bool IsMySelf
	{
		get
		{
			if (PlayerData == null)
			{
				return false;
			}
			return PlayerData.userId == DataHandler<UserDataHandler>.Instance.GameUserData.userId;
		}
	}

	public void ReloadData(Dictionary<string, object> data)
	{
		if (DictionaryConvert.isEmpty(data))
		{
			return;
		}
		if (Data == null)
		{
			Data = data;
		}
		else
		{
			DictionaryConvert.addEntriesFromDictionary(Data, data);
		}
		PlayerData.ReloadData(Data);
		Rank = DictionaryConvert.intValue(Data, "rank", 0);
	}
}
