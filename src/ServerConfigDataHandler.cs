/*
 * Holds the server-side config dictionary. It starts with built-in defaults and is replaced whole
 * by UpdateServerConfig; after each change, UpdateValue re-derives the public share flag and
 * ad-weight dictionary.
 */
using System.Collections.Generic;

public sealed class ServerConfigDataHandler : ConfigHandler<ServerConfigDataHandler>
{
    /// <summary>
    /// Defaults used until a non-empty server config arrives: three ad weights of 100 each and a
    /// share flag of false.
    /// </summary>
    private Dictionary<string , object> _serverConfig = new Dictionary<string, object>() { { "adWeight", new Dictionary<string, object>() { { "AppLovin", 100 }, { "Unity", 100 }, { "Vungle", 100 } } }, { "facebookShare", false } };
     
    /// <summary>
    /// 广告管理
    /// </summary>
    public Dictionary<string, object> AdWeight;

    /// <summary>
    /// 是否可以facebook分享
    /// </summary>
    public bool CanFacebookShare;

    protected override void OnInit()
    {
        isProtobuf = false;
        UpdateValue();
    }

    /// <summary>
    /// Must run after every change to _serverConfig, because the public fields are read from it
    /// only here.
    /// </summary>
    private void UpdateValue()
    {
        CanFacebookShare = DictionaryConvert.boolValue(_serverConfig, "facebookShare");
        AdWeight = DictionaryConvert.dictionaryValue(_serverConfig, "adWeight", null);
    }

    /// <summary>
    /// Null or empty input keeps the current config. Otherwise the dictionary is replaced rather
    /// than merged, so keys absent from the new config are no longer read from the defaults.
    /// </summary>
    public void UpdateServerConfig(Dictionary<string, object> config)
    {
        if (DictionaryConvert.isEmpty(config))
        {
            return;
        };
        _serverConfig = config;

        UpdateValue();
    }
}
