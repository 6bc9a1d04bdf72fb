using System.Collections.Generic;

/// <summary>
/// One platform friend who may be invited, from the platform's graph answer: the invite token
/// ("id"), name and picture address. Invited is set once an invitation to the token was sent.
/// </summary>
public class FacebookInvitableFriendData
{
    public string Token { get; private set; }
    public string Name { get; private set; }
    public string Url { get; private set; }
    public bool Invited { get; set; }

    public void Reload(Dictionary<string, object> data)
    {
        this.Token = DictionaryConvert.stringValue(data, "id");
        this.Name = DictionaryConvert.stringValue(data, "name", string.Empty);
        this.Url = GraphUtil.DeserializePictureURL(data);
    }
}
