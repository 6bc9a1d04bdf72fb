/*
 * Wraps one CD-key record: ReloadData stores the dictionary, reads its fields into properties and
 * derives a display date from the creation time.
 */
using System;
using System.Collections.Generic;

public class CdKeyData
{
	private Dictionary<string, object> _data;
	public CdKeyData()
	{
	}

    public string CdKey { get; private set; }

    public bool Effect { get; private set; }

    public int CreateTime { get; private set; }

    public int RewardId { get; private set; }

    public string TimeString { get; private set; }

    public void ReloadData(Dictionary<string, object> data)
    {
        _data = data;
        this.CdKey = _data.stringValue("cdKey");
        this.Effect = _data.boolValue("effect");
        this.CreateTime = _data.intValue("createTime");
        this.RewardId = _data.intValue("rewardId");
        // TimeString keeps only the date, written as a four-digit year, two-digit month and
        // two-digit day joined by dashes; the time of day is dropped.
        DateTime dateTime = this.CreateTime.GetDateTime();
        this.TimeString = dateTime.ToString("yyyy-MM-dd");
    }
}
