using System.Collections.Generic;

/// <summary>
/// One platform friend who plays the game; Data and Reload convert to and from the stored
/// dictionary. Synced is set once the friend was reported to the game server.
/// </summary>
public class FacebookFriendData
{
    private string _id;
    private string _name;
    private bool _synced;

    public string Id
    {
        get { return _id; }
    }

    public bool Synced
    {
        get { return _synced; }
        set { _synced = value; }
    }

    /// <summary>
    /// Builds a new dictionary each time; a null name is left out.
    /// </summary>
    public Dictionary<string, object> Data
    {
        get
        {
            Dictionary<string, object> jsonObject = new Dictionary<string, object>();
            jsonObject["id"] = this._id;
            if (this._name != null)
            {
                jsonObject["name"] = this._name;
            }
            jsonObject["synced"] = this._synced;
            return jsonObject;
        }
    }

    /// <summary>
    /// Reads a stored entry or a friend of the platform's graph answer (which has no "synced").
    /// </summary>
    public void Reload(Dictionary<string, object> data)
    {
        this._id = DictionaryConvert.stringValue(data, "id");
        this._name = DictionaryConvert.stringValue(data, "name");
        this._synced = DictionaryConvert.boolValue(data, "synced");
    }
}
