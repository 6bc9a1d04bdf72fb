/*
 * Loads the cowboy piece config from protobuf bytes and keeps one piece record per configured id
 * with the player's count. Because OnLoadUserData walks CowboyPieceConfigRoot.Config, the config
 * must be loaded before user data. Server pushes in SetCacheData update the existing records, save
 * user data and post a reload notification for each piece. WebCompose checks piece count and
 * resource 1 locally before it sends a compose request. The handler then applies the server's
 * change set and posts the compose result.
 */
using System.Collections.Generic;
using GameHTTP;
using GameLib.NotificationCenter;

internal sealed class CowboyPieceDataHandler : DataHandler<CowboyPieceDataHandler>
{
    public const string WebSocketModuleCowboyPiece = "CowboyPiece";
    public const string WebSocketActionCompose = "compose";

    //基本id-CowboyPieceConfig
    Dictionary<int, CowboyPieceConfig> _cowboyPieceConfigs;
    //基本id-CowboyPieceData
    Dictionary<int, CowboyPieceData> _cowboyPieceDatas;

    /// <summary>
    /// Built at the end of OnLoadUserData; getCowboyPieceDatas filters and sorts from it.
    /// </summary>
    List<CowboyPieceData> _cowboyPieceDataList;

    public CowboyPieceConfigRoot CowboyPieceConfigRoot;

    protected override void OnInit()
    {
        _configRelativeURL = "cowboyPiece.bytes";
        _tableName = "cowboyPiece";
        _cowboyPieceConfigs = new Dictionary<int, CowboyPieceConfig>();
        _cowboyPieceDatas = new Dictionary<int, CowboyPieceData>();
        // Marks the config as protobuf, matching the .bytes file that OnLoadConfig parses with the
        // generated Parser.
        isProtobuf = true;
    }

    public override void CleanCacheData()
    {
        _cowboyPieceDatas.Clear();
    }

    protected override void OnLoadConfig(UnityEngine.TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);

        // Entries are stored under their own Id rather than the map key. If two entries share an
        // Id, the later one overwrites the earlier.
        CowboyPieceConfigRoot = CowboyPieceConfigRoot.Parser.ParseFrom(textAsset.bytes);
        _cowboyPieceConfigs.Clear();

        foreach (var value in CowboyPieceConfigRoot.Config)
        {
            value.Value.ReloadData();
            _cowboyPieceConfigs[value.Value.Id] = value.Value;
        }
    }

    protected override void OnLoadUserData()
    {
        // Missing or null "main" is treated as an empty set, so every piece then starts at count
        // 0.
        Dictionary<string, object> dataArray = DictionaryConvert.dictionaryValue(_userData, "main");
        if (dataArray == null)
            dataArray = new Dictionary<string, object>();

        //dataArray 存储的是服务器发回的有数据的配置key，不存在reload的情况，可以使用CowboyPieceConfigRoot存储的全部配置进行一次遍历，有则改，无则创建
        foreach (var value in CowboyPieceConfigRoot.Config)
        {
            var cowboyPieceData = new CowboyPieceData();
            object tempData = null;
            if (dataArray.TryGetValue(ObjectConvert.toString(value.Key), out tempData))
            {
                cowboyPieceData.ReloadData(ObjectConvert.toDictionary(tempData));
            }
            else
            {
                // Ids the server did not send get a record with count 0, so GetCacheData finds
                // every configured id.
                cowboyPieceData.ReloadData(new Dictionary<string, object>() { { "id", value.Key }, { "count", 0 } });
            }

            // Add throws on an id already present, so CleanCacheData has to run before user data
            // is loaded again.
            _cowboyPieceDatas.Add(cowboyPieceData.Id, cowboyPieceData);
        }

        _cowboyPieceDataList = DictionaryConvert.getValuesList(_cowboyPieceDatas);
    }

    public override void ChangeLanguage()
    {
        foreach (KeyValuePair<int, CowboyPieceConfig> pair in _cowboyPieceConfigs)
        {
            pair.Value.ChangeLanguage();
        }
    }

    /// <summary>
    /// Returns a new list each call, holding only pieces with a positive Count.
    /// </summary>
    public List<CowboyPieceData> getCowboyPieceDatas()
    {
        List<CowboyPieceData> datas = _cowboyPieceDataList.FindAll(x => x.Count > 0);
        datas.Sort((x, y) =>
        {
            //grade piece sort forward.
            bool isxGradePiece = x.IsGradePiece;
            bool isyGradePiece = y.IsGradePiece;
            // A false-before-true comparison is negated, so grade pieces come first.
            int res = isxGradePiece.CompareTo(isyGradePiece);
            if (res != 0) return -res;
            //grade min sort forward.
            res = x.Config.Grade.CompareTo(y.Config.Grade);
            if (res != 0) return res;
            //grade same, foreman sort forward.
            int foremanDefaultIsX = (x.ForemanConfig == null) ? 0 : x.ForemanConfig.DefaultGrade;
            int foremanDefaultIsY = (y.ForemanConfig == null) ? 0 : y.ForemanConfig.DefaultGrade;
            return foremanDefaultIsX.CompareTo(foremanDefaultIsY);
        });
        return datas;
    }

    /// <summary>
    /// True if any piece reports CanCompose and resource 1's ShowCount covers that piece's
    /// NeedGold; the piece-count check is left to CanCompose.
    /// </summary>
    public bool hadCanComposePiece()
    {
        ResourceData golfeData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(1);
        foreach (KeyValuePair<int, CowboyPieceData> pair in _cowboyPieceDatas)
        {
            if (pair.Value.CanCompose && golfeData.ShowCount >= pair.Value.NeedGold)
                return true;
        }
        return false;
    }

    public CowboyPieceConfig GetCacheConfig(int id)
    {
        return DictionaryConvert.objectValue(_cowboyPieceConfigs, id, null);
    }

    public CowboyPieceData GetCacheData(int id)
    {
        return DictionaryConvert.objectValue(_cowboyPieceDatas, id, null);
    }

    /// <summary>
    /// Unlike the initial load, this updates only the ids in the payload, and it posts DataReload
    /// once per updated piece with that piece as the payload.
    /// </summary>
    public override void SetCacheData(object userData)
    {
        //初始化userData
        Dictionary<string, object> socketData = ObjectConvert.toDictionary(userData);
        if (DictionaryConvert.isEmpty(socketData))
        {
            return;
        }

        Dictionary<string, object> dataArray = DictionaryConvert.dictionaryValue(socketData, "main", null);
        if (dataArray == null)
            dataArray = new Dictionary<string, object>();
        Dictionary<string, object> mainDict = DictionaryConvert.dictionaryValue(_userData, "main", null);
        // Creates "main" when it is absent, so that the writes below reach _userData and are
        // saved.
        if (mainDict == null)
        {
            mainDict = new Dictionary<string, object>();
            _userData["main"] = mainDict;
        }


        foreach (var entry in dataArray)
        {
            string key = entry.Key;
            Dictionary<string, object> data = ObjectConvert.toDictionary(entry.Value);
            CowboyPieceData cowboyPieceData = GetCacheData(ObjectConvert.toInt(key));
            cowboyPieceData.ReloadData(data);
            mainDict[key] = cowboyPieceData.Data;
            NotificationCenter.Default.Post(CowboyPieceNotification.DataReload, null, cowboyPieceData);
        }

        // Saved once, after all entries have been merged.
        SaveUserData();
    }

    #region websocket

    /// <summary>
    /// Piece count is checked before resource 1. With 8 pieces and NeedCount 10 it returns
    /// COWBOY_PIECE_NOT_ENOUGH without looking at the resource. NO_ERROR only means the request was
    /// sent.
    /// </summary>
    public ServerErrorCode WebCompose(int cowboyPieceId)
    {
        CowboyPieceData cowboyPieceData = GetCacheData(cowboyPieceId);
        int pieceCount = cowboyPieceData.Count;
        if (pieceCount < cowboyPieceData.NeedCount)
        {
            return ServerErrorCode.COWBOY_PIECE_NOT_ENOUGH;
        }
        ResourceData resourceData = DataHandler<ResourceDataHandler>.Instance.GetCacheData(1);
        if (resourceData.ShowCount < cowboyPieceData.NeedGold)
        {
            return ServerErrorCode.GOLD_NOT_ENOUGH;
        }
        WebSocketRequest request = WebSocketRequest.CreateRequest(WebSocketModuleCowboyPiece, WebSocketActionCompose, WebComposeHandler);
        request.SetParams("cowboyPieceId", cowboyPieceId);
        request.RequestStart();

        return ServerErrorCode.NO_ERROR;
    }

    void WebComposeHandler(HTTPRequest request, HTTPMessage response)
    {
        // The change set is applied only when the server reports no error.
        if (response.ErrorCode == ServerErrorCode.NO_ERROR)
        {
            Dictionary<string, object> dataArray = ObjectConvert.toDictionary(response.Data);
            Dictionary<string, object> changeObject = DictionaryConvert.dictionaryValue(dataArray, "changeObject");
            ConfigHandler<ModuleManager>.Instance.SetObjects(changeObject);
        }
        //合成结果(成功/失败)
        NotificationCenter.Default.Post(CowboyPieceNotification.ComposeResult, request, response);
    }
    #endregion
}
