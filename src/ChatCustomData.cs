/*
 * Holds custom chat data and builds a ChatForemanData for each entry of its Foreman list on
 * ReloadData.
 */
using System.Collections.Generic;

public class ChatCustomData: IChatReloadData
{
	public ChatCustomData()
	{
	}

    public Dictionary<string, object> Data
    {
        get;private set;
    }

    public List<ChatForemanData> Foreman
    {   
        get;private set;
    }

    public void ReloadData(Dictionary<string, object> data)
    {
        this.Data = data;
        var listData = data.listValue("Foreman");
        // An empty or absent Foreman list leaves the previous entries untouched. Otherwise the
        // existing list object is cleared and refilled, so anything holding it sees the new
        // entries.
        if(!listData.isEmpty())
        {
            if (Foreman != null)
            {
                Foreman.Clear();
            }else
            {
                Foreman = new List<ChatForemanData>();
            }
            foreach (var item in listData)
            {
                var dic = item.toDictionary();
                var chatData = new ChatForemanData();
                chatData.ReloadData(dic);
                this.Foreman.Add(chatData);
            }
        }
    }
}
