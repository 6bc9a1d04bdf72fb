/*
 * Holds one foreman entry from chat data. ReloadData keeps the dictionary in Data and reads the
 * id, grade, level and tier into properties.
 */
using System.Collections.Generic;

public class ChatForemanData : IChatReloadData
{
    public ChatForemanData()
    {
    }

    public int ForemanId
    {
        get; private set;
    }

    public int Grade
    {
        get; private set;
    }

    public int Level
    {
        get; private set;
    }

    public int Tier
    {
        get; private set;
    }

    public Dictionary<string, object> Data
    {
        get; private set;
    }

    /// <summary>
    /// Each call replaces all values rather than merging them with earlier data.
    /// </summary>
    public void ReloadData(Dictionary<string, object> data)
    {
        this.Data = data;
        this.ForemanId = data.intValue("foremanId");
        this.Grade = data.intValue("grade");
        this.Level = data.intValue("level");
        this.Tier = data.intValue("tier");
    }
}
