/*
 * Holds one Facebook app request, whether sent or received, and converts it to and from the
 * dictionary form that FacebookManager stores under "requests".
 */
using System.Collections.Generic;

public class FacebookRequestData
{
    private string _requestId;
    private string _fromId;
    private string _requestType;
    private int _requestTime;
    private string _toId;
    private bool _synced;
    /// <summary>
    /// Completed is used only for received requests and is never written by Data or read by Reload.
    /// </summary>
    private bool _completed;

    /// <summary>
    /// Recipient tokens are held only while the request is pending; they are not stored.
    /// </summary>
    public List<string> toTokens;

    public string RequestId
    {
        get { return _requestId; }
        set { _requestId = value; }
    }
    public string FromId
    {
        get { return _fromId; }
        set { _fromId = value; }
    }
    public string RequestType
    {
        get { return _requestType; }
        set { _requestType = value; }
    }
    public int RequestTime
    {
        get { return _requestTime; }
        set { _requestTime = value; }
    }
    public string ToId
    {
        get { return _toId; }
        set { _toId = value; }
    }
    public bool Synced
    {
        get { return _synced; }
        set { _synced = value; }
    }
    public bool Completed
    {
        get { return _completed; }
        set { _completed = value; }
    }

    /// <summary>
    /// Builds a new dictionary on each call. Null string fields are left out, while requestTime and
    /// synced are always included.
    /// </summary>
    public Dictionary<string, object> Data
    {
        get
        {
            Dictionary<string, object> jsonObject = new Dictionary<string, object>();
            if(this._requestId != null)
            {
                jsonObject["requestId"] = this._requestId;
            }
            if (this._requestType != null)
            {
                jsonObject["requestType"] = this._requestType;
            }
            jsonObject["requestTime"] = this._requestTime;
            if (this._fromId != null)
            {
                jsonObject["fromId"] = this._fromId;
            }
            if (this._toId != null)
            {
                jsonObject["toId"] = this._toId;
            }
            jsonObject["synced"] = this._synced;
            return jsonObject;
        }
    }

    /// <summary>
    /// Reads the keys that Data writes, so a stored request round-trips without Completed or
    /// toTokens.
    /// </summary>
    public void Reload(Dictionary<string, object> data)
    {
        this._requestId = DictionaryConvert.stringValue(data, "requestId");
        this._requestType = DictionaryConvert.stringValue(data, "requestType");
        this._requestTime = DictionaryConvert.intValue(data, "requestTime");
        this._fromId = DictionaryConvert.stringValue(data, "fromId");
        this._toId = DictionaryConvert.stringValue(data, "toId");
        this._synced = DictionaryConvert.boolValue(data, "synced");
    }

}
